/*
 * Node for the accel element, adding nothing beyond its name.
 */
namespace BulletMLLib
{
    public class AccelNode : BulletMLNode
    {
        public AccelNode() : base(ENodeName.accel) { }
    }
}
