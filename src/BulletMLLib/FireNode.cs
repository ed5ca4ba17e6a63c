/*
 * Fire nodes and fire references resolved after parsing: a fire node finds the bullet it fires,
 * either a direct bullet child or the bullet a bulletRef child points to, and a fire reference
 * finds the fire node its label names.
 */
using System;

namespace BulletMLLib
{
    public class FireNode : BulletMLNode
    {
        public FireNode() :this(ENodeName.fire) { }
        public FireNode(ENodeName eNodeType) : base(eNodeType) { }

        public BulletNode BulletDescriptionNode { get; set; }

        public override void ValidateNode()
        {
            base.ValidateNode();

            BulletDescriptionNode = GetChild(ENodeName.bullet) as BulletNode;

            // With neither a bullet nor a bulletRef child, bulletRefNode is null and the next line
            // throws NullReferenceException.
            if (BulletDescriptionNode == null)
            {
                BulletRefNode bulletRefNode = GetChild(ENodeName.bulletRef) as BulletRefNode;
                bulletRefNode.FindMyBulletNode();
                BulletDescriptionNode = bulletRefNode.ReferencedBulletNode;
            }
        }
    }

    public class FireRefNode : FireNode
    {
        public FireRefNode() : base(ENodeName.fireRef) { }

        public FireNode ReferencedFireNode { get; private set; } // while parsing, cannot know yet

        /// <summary>
        /// Unlike FireNode's version, this override skips base.ValidateNode and never sets
        /// BulletDescriptionNode.
        /// </summary>
        public override void ValidateNode()
        {
            BulletMLNode referenced = GetRootNode().FindLabelNode(Label, ENodeName.fire);
            if (referenced == null)
            { throw new NullReferenceException("Couldn't find the fire node \"" + Label + "\""); }

            ReferencedFireNode = referenced as FireNode;
            if (ReferencedFireNode == null)
            { throw new NullReferenceException("The BulletMLNode \"" + Label + "\" isn't a fire node"); }
        }
    }
}
