/*
 * Node for the vertical element, adding nothing beyond its name.
 */
namespace BulletMLLib
{
    public class VerticalNode : BulletMLNode
    {
        public VerticalNode() : base(ENodeName.vertical) { }
    }
}
