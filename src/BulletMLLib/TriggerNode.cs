/*
 * Node for the trigger element, adding nothing beyond its name.
 */
namespace BulletMLLib
{
    public class TriggerNode : BulletMLNode
    {
        public TriggerNode() : base(ENodeName.trigger) { }
    }
}
