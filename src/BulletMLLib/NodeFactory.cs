/*
 * Maps each element name from ENodeName to a new instance of its node class, so a node can be
 * built from an element name alone.
 */
using System;

namespace BulletMLLib
{
    public static class NodeFactory
    {
        public static BulletMLNode CreateNode(ENodeName nodeType)
        {
            // Each call returns a fresh object; actionRef and fireRef map to classes whose
            // ValidateNode resolves their label against the finished tree, and the bulletml root
            // gets a plain BulletMLNode.
            switch (nodeType)
            {
                case ENodeName.bullet:      return new BulletNode();
                case ENodeName.action:      return new ActionNode();
                case ENodeName.fire:        return new FireNode();
                case ENodeName.changeDirection: return new ChangeDirectionNode();
                case ENodeName.changeSpeed: return new ChangeSpeedNode();
                case ENodeName.accel:       return new AccelNode();
                case ENodeName.wait:        return new WaitNode();
                case ENodeName.repeat:      return new RepeatNode();
                case ENodeName.bulletRef:   return new BulletRefNode();
                case ENodeName.actionRef:   return new ActionRefNode();
                case ENodeName.fireRef:     return new FireRefNode();
                case ENodeName.vanish:      return new VanishNode();
                case ENodeName.horizontal:  return new HorizontalNode();
                case ENodeName.vertical:    return new VerticalNode();
                case ENodeName.term:        return new TermNode();
                case ENodeName.times:       return new TimesNode();
                case ENodeName.direction:   return new DirectionNode();
                case ENodeName.speed:       return new SpeedNode();
                case ENodeName.param:       return new ParamNode();
                case ENodeName.trigger:     return new TriggerNode();
                case ENodeName.bulletml:    return new BulletMLNode(ENodeName.bulletml);
                // Any name without a case, including one added to ENodeName later, throws here, so
                // a new element needs its own case.
                default: throw new Exception("Unhandled type of ENodeName: \"" + nodeType.ToString() + "\"");
            }
        }
    }
}
