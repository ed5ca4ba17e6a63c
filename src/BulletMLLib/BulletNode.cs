/*
 * Bullet element node; the ENodeName constructor lets derived types reuse it.
 */
namespace BulletMLLib
{
    public class BulletNode : BulletMLNode
    {
        public BulletNode() : this(ENodeName.bullet) { }
        public BulletNode(ENodeName eNodeType) : base(eNodeType) { }
    }
}
