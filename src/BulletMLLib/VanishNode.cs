/*
 * Node for the vanish element, adding nothing beyond its name.
 */
namespace BulletMLLib
{
    public class VanishNode : BulletMLNode
    {
        public VanishNode() : base(ENodeName.vanish) { }
    }
}
