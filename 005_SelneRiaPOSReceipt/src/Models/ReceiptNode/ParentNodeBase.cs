using SelneRia.POS.Receipt.Framework.Models.ReceiptNode;
using SelneRia.POS.Receipt.Helpers;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using SelneRia.POS.Receipt.Builders;

namespace SelneRia.POS.Receipt.Models.ReceiptNode
{
    /// <summary>
    /// Base implementation of a container node.
    /// </summary>
    public abstract class ParentNodeBase : NodeBase, IParentNode
    {
        /// <summary>
        /// Backing field for Children property.
        /// </summary>
        private List<INode> children;

        /// <summary>
        /// Initializes a new instance of ParentNodeBase.
        /// </summary>
        /// <param name="source">Original receipt node.</param>
        public ParentNodeBase(XmlNode source)
            : base(source)
        { }

        /// <summary>
        /// Initializes a new instance of ParentNodeBase.
        /// </summary>
        /// <param name="source">Original receipt node.</param>
        /// <param name="builder">Xml receipt builder.</param>
        public ParentNodeBase(XmlNode source, XMLReceiptBuilder builder) : base(source, builder)
        { }

        /// <summary>
        /// Gets a list contents contained nodes.
        /// </summary>
        public  List<INode> Children
        {
            // Created on first read and never null. Holds every element child in document order.
            get
            {
                if (this.children == null)
                {
                    this.children = new List<INode>();
                }

                return this.children;
            }
        }

        /// <summary>
        /// Called when processing text of node.
        /// </summary>
        /// <param name="source">Source node.</param>
        protected override void OnProcessText(XmlNode source)
        {
        }

        /// <summary>
        /// Called when processing child node.
        /// </summary>
        /// <param name="childNode">Child node.</param>
        protected override void OnProcessChildNode(INode childNode)
        {
            // The base fills the mapped properties first. Because the base swallows its
            // exceptions, the child is always appended even when its conversion fails.
            base.OnProcessChildNode(childNode);
            this.Children.Add(childNode);
        }

        /// <summary>
        /// Gets xml string representation.
        /// </summary>
        /// <returns></returns>
        protected override string OnGetXml()
        {
            string xml = string.Format("<{0}", this.NodeType);
            xml += GetAttributesString();

            // A container always writes its children on separate lines, even when empty:
            // "<DOCUMENT>\r\n</DOCUMENT>\r\n".
            xml += ">\r\n";
            xml += GetChildrenString();

            xml += string.Format("</{0}>\r\n", this.NodeType);

            return xml;
        }

        /// <summary>
        /// Children are written in the order they were parsed, each by its own GetXml.
        /// </summary>
        protected virtual string GetChildrenString()
        {
            string xml = string.Empty;

            foreach (var child in this.Children)
            {
                xml += child.GetXml();
            }

            return xml;
        }
    }
}
