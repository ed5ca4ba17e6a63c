/*
 * Direction element node whose type may be absolute, relative, sequence or aim; any other value,
 * and the default, become aim.
 */
namespace BulletMLLib
{
    public class DirectionNode : BulletMLNode
    {
        /// <summary>
        /// This assignment goes through the overriding setter below.
        /// </summary>
        public DirectionNode() : base(ENodeName.direction) { NodeType = ENodeType.aim; }

        public override ENodeType NodeType
        {
            get { return base.NodeType; }
            protected set
            {
                switch (value)
                {
                    case ENodeType.absolute:
                    case ENodeType.relative:
                    case ENodeType.sequence:
                        base.NodeType = value;
                        break;
                    default:
                        base.NodeType = ENodeType.aim;
                        break;
                }
            }
        }
    }
}
