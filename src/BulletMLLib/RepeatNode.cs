/*
 * Node for the repeat element, adding nothing beyond its name.
 */
namespace BulletMLLib
{
    public class RepeatNode : BulletMLNode
    {
        public RepeatNode() : base(ENodeName.repeat) { }
    }
}
