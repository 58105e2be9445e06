/*
 * Describes a TABLE element of a receipt: its column headers and rows, plus the pen, border,
 * shading, font and margin settings for drawing it. Headers and rows are filled from COLUMNHEADER
 * and ROW child elements into lists that are created on first access. The remaining settings map
 * one-to-one onto child elements by name through XML serialization attributes. Parsing adds
 * nothing beyond the base GraphicalNode parse.
 */
namespace SelneRia.POS.Receipt.Models.ReceiptNode
{
    using System.Collections.Generic;
    using System.Xml;
    using System.Xml.Serialization;

    using SelneRia.POS.Receipt.Builders;
    using SelneRia.POS.Receipt.Framework.Models.ReceiptNode;
    using SelneRia.POS.Receipt.Framework.ReceiptNode;
    using SelneRia.POS.Receipt.Models.ReceiptNode.Helpers;

    internal class TableNode : GraphicalNode, IFontCustomable, IMarginSupported
    {
        #region Constants and Fields

        public const string NODETYPE = "TABLE";

        private List<ColumnHeaderNode> columnHeaders;
        private List<RowNode> rows;

        #endregion

        #region Constructors and Destructors

        public TableNode(XmlNode source)
            : base(source)
        {
        }

        public TableNode(XmlNode source, XMLReceiptBuilder builder)
            : base(source, builder)
        {
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// The list is created on first access, so callers never get null, even for a table with no
        /// headers or rows.
        /// </summary>
        [XmlElement(ElementName = "COLUMNHEADER")]
        public List<ColumnHeaderNode> ColumHeaders
        {
            get
            {
                if (columnHeaders == null)
                {
                    columnHeaders = new List<ColumnHeaderNode>();
                }

                return columnHeaders;
            }
        }

        [XmlElement(ElementName = "ROW")]
        public List<RowNode> Rows
        {
            get
            {
                if (rows == null)
                {
                    rows = new List<RowNode>();
                }

                return rows;
            }
        }

        /// <summary>
        /// Read from a TOP child element rather than from an attribute; it stays null when that
        /// element is absent.
        /// </summary>
        [XmlElement(ElementName = "TOP")]
        public double? Top { get; set; }

        public override string NodeType
        {
            get
            {
                return NODETYPE;
            }
        }

        [XmlElement(ElementName = "BORDER")]
        public TableBorder Border { get; set; }

        [XmlElement(ElementName = "PENSTYLE")]
        public PenStyles PenStyle { get; set; }

        [XmlElement(ElementName = "PENCOLOR")]
        public Colors PenColor { get; set; }

        [XmlElement(ElementName = "PENWIDTH")]
        public double PenWidth { get; set; }

        /// <summary>
        /// PENTB, PENLR and PEN are read as TextNode elements, so they carry text rather than a
        /// number or enum value.
        /// </summary>
        [XmlElement(ElementName = "PENTB")]
        public TextNode PenTB { get; set; }

        [XmlElement(ElementName = "PENLR")]
        public TextNode PenLR { get; set; }

        [XmlElement(ElementName = "PEN")]
        public TextNode Pen { get; set; }

        [XmlElement(ElementName = "FONT")]
        public string Font { get; set; }

        [XmlElement(ElementName = "HEADERSHADE")]
        public Colors HeaderShade { get; set; }

        [XmlElement(ElementName = "BODYSHADE")]
        public Colors BodyShade { get; set; }

        [XmlElement(ElementName = "EXTENDLASTROW")]
        public bool ExtendLastRow { get; set; }

        [XmlElement(ElementName = "EXTENDLASTROWMARGIN")]
        public double ExtendLastRowMargin { get; set; }
        
        #endregion

        #region Implements IMarginSupported

        /// <summary>
        /// Only Top has an XML mapping. Bottom, Left and Right satisfy IMarginSupported and can be
        /// set only from inside this class.
        /// </summary>
        public double? Bottom { get; private set; }

        public double? Left { get; private set; }

        public double? Right { get; private set; }

        #endregion

        #region Methods

        protected override void OnParse(XmlNode source)
        {
            base.OnParse(source);
        }

        #endregion
    }
}
