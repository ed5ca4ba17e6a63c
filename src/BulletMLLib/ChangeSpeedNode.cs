/*
 * Node for the changeSpeed element, adding nothing beyond its name.
 */
namespace BulletMLLib
{
    public class ChangeSpeedNode : BulletMLNode
    {
        public ChangeSpeedNode() : base(ENodeName.changeSpeed) { }
    }
}
