/*
 * Node for the times element, adding nothing beyond its name.
 */
namespace BulletMLLib
{
    public class TimesNode : BulletMLNode
    {
        public TimesNode() : base(ENodeName.times) { }
    }
}
