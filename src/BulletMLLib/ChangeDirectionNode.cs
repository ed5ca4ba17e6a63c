/*
 * Node for the changeDirection element, adding nothing beyond its name.
 */
namespace BulletMLLib
{
    public class ChangeDirectionNode : BulletMLNode
    {
        public ChangeDirectionNode() : base(ENodeName.changeDirection) { }
    }
}
