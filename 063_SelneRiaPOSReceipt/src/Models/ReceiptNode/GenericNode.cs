/*
 * Stands for any element that has no dedicated class and uses the element's own name as its node
 * type. Its text is resolved through the builder. Output reproduces the element with its
 * attributes and either its children or its text.
 */
namespace SelneRia.POS.Receipt.Models.ReceiptNode
{
    using Builders;
    using SelneRia.POS.Receipt.Helpers;
    using System.Xml;

    internal class GenericNode : ParentNodeBase
    {
        private readonly string nodeType;

        public GenericNode(XmlNode source)
            : this(source, XMLReceiptBuilder.Instance)
        {
        }

        public GenericNode(XmlNode source, XMLReceiptBuilder builder)
            : base(source, builder)
        {
            // This is set only after the base constructor has already parsed the element, so
            // NodeType reads null while parsing runs.
            nodeType = source.Name;
        }

        public override string NodeType => nodeType;

        protected override string OnGetXml()
        {
            string result = string.Format("<{0}", NodeType);
            result += GetAttributesString();
            result += ">";

            if (Children.Count > 0)
            {
                result += "\r\n";
                result += GetChildrenString();
            }
            else
            {
                result += GetTextString();
            }

            result += string.Format("</{0}>\r\n", NodeType);

            return result;
        }

        protected override void OnProcessText(XmlNode source)
        {
            // No return type is requested, and a null result leaves ContentValue unset.
            var val = ProcessValue(source.InnerText.Trim(), null);

            if (val != null)
            {
                ContentValue = DataParser.ToString(val);
            }
        }
    }
}
