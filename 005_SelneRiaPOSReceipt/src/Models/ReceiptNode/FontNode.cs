using SelneRia.POS.Receipt.Builders;
using SelneRia.POS.Receipt.Helpers;
using SelneRia.POS.Receipt.Models.ReceiptNode.Helpers;
using System;
using System.Xml;
using System.Xml.Serialization;

namespace SelneRia.POS.Receipt.Models.ReceiptNode
{
    /// <summary>
    /// Represents printer font.
    /// </summary>
    [XmlRoot(ElementName = "FONT")]
    public class FontNode : ParentNodeBase
    {
        /// <summary>
        /// Name comes from the Name attribute and FontName from a NAME child element. They are
        /// separate values.
        /// </summary>
        public const string NODETYPE = "FONT";

        /// <summary>
        /// Initializes a new instance of FontNode.
        /// </summary>
        /// <param name="source">Attached node.</param>
        public FontNode(XmlNode source) : base(source)
        { }

        /// <summary>
        /// Initializes a new instance of FontNode.
        /// </summary>
        /// <param name="source">Attached node.</param>
        /// <param name="builder">Xml receipt builder.</param>
        public FontNode(XmlNode source, XMLReceiptBuilder builder) : base(source, builder)
        { }

        /// <summary>
        /// Gets node type.
        /// </summary>
        public override string NodeType
        {
            get
            {
                return NODETYPE;
            }
        }

        /// <summary>
        /// Gets or sets font name.
        /// </summary>
        [XmlAttribute(AttributeName = "Name")]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets font family name.
        /// </summary>
        [XmlElement(ElementName = "NAME")]
        public string FontName { get; set; }

        /// <summary>
        /// Gets or sets font size.
        /// </summary>
        [XmlElement(ElementName = "SIZE")]
        public double Size { get; set; }

        /// <summary>
        /// Gets or sets value indicates whether font is bold.
        /// </summary>
        [XmlElement(ElementName = "BOLD")]
        public bool Bold { get; set; }

        /// <summary>
        /// Gets or sets value indicates whether font is underlined.
        /// </summary>
        [XmlElement(ElementName = "UNDERLINE")]
        public bool Underline { get; set; }

        /// <summary>
        /// Gets or sets value indicates whether font is italic.
        /// </summary>
        [XmlElement(ElementName = "ITALIC")]
        public bool Italic { get; set; }

        /// <summary>
        /// Gets or sets printing color.
        /// </summary>
        [XmlElement(ElementName = "COLOR")]
        public Colors Color { get; set; }

        /// <summary>
        /// Gets or sets cpl of the font.
        /// </summary>
        [XmlElement(ElementName = "CPL")]
        public double Cpl { get; set; }

        /// <summary>
        /// Gets or sets revert text color and background color.
        /// </summary>
        [XmlElement(ElementName = "REVERSE")]
        public bool Reverse { get; set; }

        /// <summary>
        /// Gets or sets horizontal scale of text.
        /// </summary>
        [XmlElement(ElementName = "SCALEH")]
        public double ScaleH { get; set; }

        /// <summary>
        /// Gets or sets vertical scale of text.
        /// </summary>
        [XmlElement(ElementName = "SCALEV")]
        public double ScaleV { get; set; }

        /// <summary>
        /// Gets the XML string representation.
        /// </summary>
        /// <returns></returns>
        protected override string OnGetXml()
        {
            // When the font has children they are written on their own lines and the text is
            // dropped. When it has none, the content is written inline, for example <FONT Name =
            // "F1">Arial</FONT>.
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

        /// <summary>
        /// Replaces the ParentNodeBase no-op so a font's own text is kept. InnerText includes the
        /// text of every descendant.
        /// </summary>
        protected override void OnProcessText(XmlNode source)
        {
            // Quotes are removed after trimming, so ' "Arial" ' becomes Arial. No property is set
            // from the text here, only ContentValue.
            this.ContentValue = source.InnerText.Trim().Replace("\"", string.Empty);
        }

    }
}
