/*
 * Action reference that, once the tree is built, resolves its label to an action node elsewhere in
 * the document.
 */
using System;

namespace BulletMLLib
{
    public class ActionRefNode : ActionNode
    {
        public ActionRefNode() : base(ENodeName.actionRef) { }

        public ActionNode ReferencedActionNode { get; private set; } // while parsing, cannot know yet

        public override void ValidateNode()
        {
            base.ValidateNode();

            // Searches from the root by label; a missing or non-action target throws
            // NullReferenceException, which stops validation.
            BulletMLNode referenced = GetRootNode().FindLabelNode(Label, ENodeName.action);
            if (referenced == null)
            { throw new NullReferenceException("Couldn't find the action node \"" + Label + "\""); }

            ReferencedActionNode = referenced as ActionNode;
            if (ReferencedActionNode == null)
            { throw new NullReferenceException("The BulletMLNode \"" + Label + "\" isn't an action node"); }
        }
    }
}
