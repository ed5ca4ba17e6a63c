/*
 * Node for the speed element, adding nothing beyond its name.
 */
namespace BulletMLLib
{
    public class SpeedNode : BulletMLNode
    {
        public SpeedNode() : base(ENodeName.speed) { }
    }
}
