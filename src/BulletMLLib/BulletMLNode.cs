/*
 * Turns BulletML XML text into a tree of nodes. ReadElement walks the XML elements recursively,
 * lets NodeFactory make the node for each element name, links it to its parent, and turns any text
 * the element holds into a formula. Validation runs only after the whole tree is built. Because of
 * that, a ValidateNode override that searches from GetRootNode with FindLabelNode can see every
 * labelled node in the document, including ones that come later in it. The running code reads the
 * tree through GetChild, ChildNodes and GetValue.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace BulletMLLib
{
    /// <summary>
    /// One element of a BulletML document: its name, label, type, value formula and children.
    /// </summary>
    public class BulletMLNode
    {
        public BulletMLNode(ENodeName nodeName)
        {
            Name = nodeName;
            ChildNodes = new List<BulletMLNode>();
        }

        public ENodeName Name { get; private set; }
        public string Label { get; private set; }
        public virtual ENodeType NodeType { get; protected set; }
        public BulletMLNode Parent { get; private set; }
        public List<BulletMLNode> ChildNodes { get; private set; }

        /// <summary>
        /// The root bulletml element's type; none on every other node.
        /// </summary>
        public EPatternType PatternType { get; private set; }

        /// <summary>
        /// Stays null when the element held no text other than white space; GetValue on such a node
        /// then throws a NullReferenceException, so it may only be called on nodes that carry a
        /// formula.
        /// </summary>
        private BulletMLEquation nodeEquation;

        /// <summary>
        /// Reads a whole BulletML document and validates it, so a missing reference throws here.
        /// </summary>
        public static BulletMLNode ReadXml(string xmlText)
        {
            XmlDocument document = new XmlDocument();
            document.LoadXml(xmlText);
            // The root is read with a null parent, which is how GetRootNode knows where to stop.
            BulletMLNode root = ReadElement(document.DocumentElement, null);
            root.ValidateNode();
            return root;
        }

        private static BulletMLNode ReadElement(XmlElement element, BulletMLNode parent)
        {
            // Enum.Parse matches the element's local name against the enum case-sensitively and
            // throws on a name it does not know, so an unexpected element stops the whole read.
            BulletMLNode node = NodeFactory.CreateNode((ENodeName)Enum.Parse(typeof(ENodeName), element.LocalName));
            node.Parent = parent;
            // Each node starts as none; only the root bulletml element can change this, further
            // down.
            node.PatternType = EPatternType.none;
            if (element.HasAttribute("label"))
            {
                node.Label = element.GetAttribute("label");
            }
            if (element.HasAttribute("type"))
            {
                // The same type attribute means two things: on bulletml it is the pattern type,
                // and on any other element it is how the node's value is applied (absolute,
                // relative and so on).
                if (node.Name == ENodeName.bulletml)
                {
                    node.PatternType = (EPatternType)Enum.Parse(typeof(EPatternType), element.GetAttribute("type"));
                }
                else
                {
                    node.NodeType = (ENodeType)Enum.Parse(typeof(ENodeType), element.GetAttribute("type"));
                }
            }

            // Text and CDATA pieces are joined in order, even when child elements stand between
            // them; for example "2" followed by the CDATA " * $1" becomes "2 * $1". XML comments
            // and pure white-space nodes are not XmlText, so they are skipped.
            string text = "";
            foreach (XmlNode child in element.ChildNodes)
            {
                if (child is XmlElement)
                {
                    node.ChildNodes.Add(ReadElement((XmlElement)child, node));
                }
                else if (child is XmlText || child is XmlCDataSection)
                {
                    text += child.Value;
                }
            }
            // Trimming means that text holding only white space or line breaks creates no formula.
            if (text.Trim().Length > 0)
            {
                node.nodeEquation = new BulletMLEquation();
                node.nodeEquation.Parse(text.Trim());
            }
            return node;
        }

        /// <summary>
        /// Solves this node's formula; paramList[0] is $1.
        /// </summary>
        public float GetValue(params float[] paramList)
        {
            // The caller's arguments are handed on unchanged, so an empty array leaves every $n
            // without a value.
            return nodeEquation.Solve(paramList);
        }

        /// <summary>
        /// Looks only at direct children and returns the first match in document order, or null
        /// when there is none.
        /// </summary>
        public BulletMLNode GetChild(ENodeName childName)
        {
            foreach (BulletMLNode child in ChildNodes)
            {
                if (child.Name == childName)
                {
                    return child;
                }
            }
            return null;
        }

        /// <summary>
        /// Searches this node and everything below it for a node of that name and label.
        /// </summary>
        public BulletMLNode FindLabelNode(string label, ENodeName name)
        {
            // Searches depth-first in document order, so when two nodes share a label and name,
            // the one that comes first wins.
            if (Name == name && Label == label)
            {
                return this;
            }
            foreach (BulletMLNode child in ChildNodes)
            {
                BulletMLNode found = child.FindLabelNode(label, name);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        public BulletMLNode GetRootNode()
        {
            // Follows Parent links upward until it reaches the node read with a null parent.
            return Parent == null ? this : Parent.GetRootNode();
        }

        /// <summary>
        /// The base version only passes the check down to its children, so an override has to call
        /// it to keep validating the subtree below it.
        /// </summary>
        public virtual void ValidateNode()
        {
            foreach (BulletMLNode child in ChildNodes)
            {
                child.ValidateNode();
            }
        }
    }
}
