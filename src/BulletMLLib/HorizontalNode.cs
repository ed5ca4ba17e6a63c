/*
 * Node for the horizontal element, adding nothing beyond its name.
 */
namespace BulletMLLib
{
    public class HorizontalNode : BulletMLNode
    {
        public HorizontalNode() : base(ENodeName.horizontal) { }
    }
}
