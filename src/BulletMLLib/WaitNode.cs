/*
 * Node for the wait element, adding nothing beyond its name.
 */
namespace BulletMLLib
{
    public class WaitNode : BulletMLNode
    {
        public WaitNode() : base(ENodeName.wait) { }
    }
}
