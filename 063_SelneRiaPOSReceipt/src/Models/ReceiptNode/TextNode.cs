/*
 * Models a TEXT element: a piece of text with flags read from its newline and skipblank
 * attributes. RowNode joins the Text of a column's TEXT nodes into one cell and adds a CRLF after
 * each node whose IsNewLine is set.
 */
namespace SelneRia.POS.Receipt.Models.ReceiptNode
{
    using System.Xml;
    using System.Xml.Serialization;

    using SelneRia.POS.Receipt.Builders;

    internal class TextNode : NodeBase
    {
        #region Constants and Fields

        public const string NODETYPE = "TEXT";

        #endregion

        #region Constructors and Destructors

        public TextNode(XmlNode source)
            : base(source)
        {
        }

        public TextNode(XmlNode source, XMLReceiptBuilder builder)
            : base(source, builder)
        {
        }

        #endregion

        #region Public Properties

        public override string NodeType
        {
            get
            {
                return NODETYPE;
            }
        }

        [XmlAttribute(AttributeName = "newline")]
        public bool IsNewLine { get; set; }

        [XmlAttribute(AttributeName = "skipblank")]
        public bool SkipBlank { get; set; }

        [XmlText]
        public string Text { get; set; }
        
        #endregion
    }
}
