/*
 * Node for the term element, adding nothing beyond its name.
 */
namespace BulletMLLib
{
    public class TermNode : BulletMLNode
    {
        public TermNode() : base(ENodeName.term) { }
    }
}
