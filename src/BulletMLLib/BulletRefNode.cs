using System;

namespace BulletMLLib
{
    /// <summary>
    /// A bullet element reused by label from elsewhere in the tree.
    /// </summary>
    public class BulletRefNode : BulletNode
    {
        public BulletRefNode() : base(ENodeName.bulletRef) { }

        public BulletNode ReferencedBulletNode { get; private set; } // while parsing, cannot know yet

        /// <summary>
        /// Resolves the label to a bullet node anywhere in the tree. It throws if the label is missing.
        /// </summary>
        public void FindMyBulletNode()
        {
            ReferencedBulletNode = GetRootNode().FindLabelNode(Label, ENodeName.bullet) as BulletNode;
            if (ReferencedBulletNode == null)
            { throw new NullReferenceException("Couldn't find the bullet node \"" + Label + "\""); }
        }
    }
}
