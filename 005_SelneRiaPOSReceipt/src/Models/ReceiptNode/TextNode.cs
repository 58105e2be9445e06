/*
 * A text fragment node carrying "newline" and "skipblank" flags, which ShouldAddNewLine combines
 * to decide whether a line break follows the text.
 */
using System.Xml.Serialization;
using System.Xml;
using SelneRia.POS.Receipt.Builders;

namespace SelneRia.POS.Receipt.Models.ReceiptNode
{
    public class TextNode : NodeBase
	{
		public const string NODETYPE = "TEXT";
		public TextNode(XmlNode source) : base(source) { }

        public TextNode(XmlNode source, XMLReceiptBuilder builder) : base(source,  builder) { }
        public override string NodeType
		{
			get {return NODETYPE;}
        }

        [XmlAttribute(AttributeName = "newline")]
        public bool IsNewLine { get; set; }

        [XmlAttribute(AttributeName = "skipblank")]
        public bool SkipBlank { get; set; }

        [XmlText]
        public string Text { get; set; }

        /// <summary>
        /// With newline and skipblank both true, Text "  " gives false and Text "a" gives true.
        /// With newline false, the result is always false.
        /// </summary>
        public bool ShouldAddNewLine
        {
            get
            {
                if (!IsNewLine)
                    return false;

                if (string.IsNullOrWhiteSpace(Text) && SkipBlank)
                    return false;

                return true;
            }
        }
    }
}
