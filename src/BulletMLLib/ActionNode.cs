namespace BulletMLLib
{
    public class ActionNode : BulletMLNode
    {
        /// <summary>
        /// Node for the action element; the second constructor lets subclasses set their own name.
        /// </summary>
        public ActionNode() : this(ENodeName.action) { }
        public ActionNode(ENodeName eNodeType) : base(eNodeType) { }
    }
}
