/*
 * Represents any receipt element that has no dedicated node class, and takes its type from the
 * source element's name. Parsing runs inside the base constructor: attributes first, then text
 * through the builder's value processing, then each child element, which is also added to
 * Children. GetXml writes the element back with its attributes and then either its children or its
 * text.
 */
using SelneRia.POS.Receipt.Framework.Models.ReceiptNode;
using SelneRia.POS.Receipt.Builders;
using SelneRia.POS.Receipt.Helpers;
using System;
using System.Xml;

namespace SelneRia.POS.Receipt.Models.ReceiptNode
{
    public class GenericNode : ParentNodeBase
    {
        #region Fields

        private readonly string nodeType;

        #endregion

        #region Constructors

        public GenericNode(XmlNode source) : this(source, XMLReceiptBuilder.Instance) 
        {
        }

        public GenericNode(XmlNode source, XMLReceiptBuilder builder) : base(source, builder)
        {
            // This is set only after the base constructor has finished parsing, so NodeType is
            // still null while parsing runs.
            this.nodeType = source.Name;
        }

        #endregion

        #region Properties

        public override string NodeType
        {
            get { return this.nodeType; }
        }

        #endregion

        #region Public and Protected Methods

        protected override string OnGetXml()
        {
            string xml = string.Format("<{0}", this.NodeType);
            xml += GetAttributesString();
            xml += ">";

            if (Children.Count > 0)
            {
                xml += ("\r\n");
                xml += GetChildrenString();
            }
            else
            {
                xml += GetTextString();
            }

            xml += string.Format("</{0}>\r\n", this.NodeType);

            return xml;
        }

        protected override void OnProcessText(XmlNode source)
        {
            // A null return type is passed to the builder. ContentValue is set only when the
            // result is non-null.
            var result = this.ProcessValue(source.InnerText.Trim(), null);

            if (result != null)
            {
                this.ContentValue = DataParser.ToString(result);
            }
        }

        #endregion
    }
}
