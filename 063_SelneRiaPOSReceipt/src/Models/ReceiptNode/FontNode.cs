/*
 * Describes a font definition: child elements fill the font settings and the Name attribute
 * identifies it. Its own text is kept with quotes removed. Output writes FONT tags with the stored
 * attributes around either the children or that text.
 */
namespace SelneRia.POS.Receipt.Models.ReceiptNode
{
    using Builders;
    using Helpers;
    using System.Xml;
    using System.Xml.Serialization;

    [XmlRoot("FONT")]
    internal class FontNode : ParentNodeBase
    {
        public const string NODETYPE = "FONT";

        public FontNode(XmlNode source)
            : base(source)
        {
        }

        public FontNode(XmlNode source, XMLReceiptBuilder builder)
            : base(source, builder)
        {
        }

        public override string NodeType => NODETYPE;

        [XmlAttribute("Name")]
        public string Name { get; set; }

        [XmlElement("NAME")]
        public string FontName { get; set; }

        [XmlElement("SIZE")]
        public double Size { get; set; }

        [XmlElement("BOLD")]
        public bool Bold { get; set; }

        [XmlElement("UNDERLINE")]
        public bool Underline { get; set; }

        [XmlElement("ITALIC")]
        public bool Italic { get; set; }

        [XmlElement("COLOR")]
        public Colors Color { get; set; }

        [XmlElement("CPL")]
        public double Cpl { get; set; }

        [XmlElement("REVERSE")]
        public bool Reverse { get; set; }

        [XmlElement("SCALEH")]
        public double ScaleH { get; set; }

        [XmlElement("SCALEV")]
        public double ScaleV { get; set; }

        protected override string OnGetXml()
        {
            string result = string.Format("<{0}", NodeType);
            result += GetAttributesString();
            result += ">";

            // Only a FONT with no children writes its text; once children exist, the text is left
            // out.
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
            // Unlike the base text handling, the value is not passed through the builder. It is
            // only trimmed and stripped of every double quote, so a quoted Courier New is stored
            // as Courier New.
            ContentValue = source.InnerText.Trim().Replace("\"", string.Empty);
        }
    }
}
