/*
 * Node for the param element, adding nothing beyond its name.
 */
namespace BulletMLLib
{
    public class ParamNode : BulletMLNode
    {
        public ParamNode() : base(ENodeName.param) { }
    }
}
