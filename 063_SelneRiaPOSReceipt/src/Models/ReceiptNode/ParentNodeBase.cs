/*
 * Adds an ordered child list to the base node. Each parsed element child is first mapped onto
 * properties and then appended to Children. Output wraps the children's joined markup in the
 * node's tags.
 */
namespace SelneRia.POS.Receipt.Models.ReceiptNode
{
    using Builders;
    using Framework.Models.ReceiptNode;
    using System.Collections.Generic;
    using System.Xml;

    internal abstract class ParentNodeBase : NodeBase, IParentNode
    {
        private List<INode> children = null;

        public ParentNodeBase(XmlNode source)
            : base(source)
        {
        }

        public ParentNodeBase(XmlNode source, XMLReceiptBuilder builder)
            : base(source, builder)
        {
        }

        public List<INode> Children
        {
            get
            {
                if (children == null)
                {
                    children = new List<INode>();
                }

                return children;
            }
        }

        /// <summary>
        /// Empty, so parent nodes keep no text of their own; the generic and font nodes override
        /// this to keep it.
        /// </summary>
        protected override void OnProcessText(XmlNode source)
        {
        }

        protected override void OnProcessChildNode(INode childNode)
        {
            base.OnProcessChildNode(childNode);
            Children.Add(childNode);
        }

        protected override string OnGetXml()
        {
            // A node with no children still writes the opening tag, a CRLF and the closing tag.
            return string.Format("<{0}", NodeType) +
               GetAttributesString() +
               ">\r\n" +
               GetChildrenString()
               + string.Format("</{0}>\r\n", NodeType);
        }

        protected virtual string GetChildrenString()
        {
            string childrenNode = string.Empty;

            foreach (var childNode in Children)
            {
                childrenNode += childNode.GetXml();
            }

            return childrenNode;
        }
    }
}
