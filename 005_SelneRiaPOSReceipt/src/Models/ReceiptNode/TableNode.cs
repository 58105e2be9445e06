/*
 * A receipt table node that holds column headers, rows and pen, font and shading settings, each
 * bound to an uppercase XML element name. ColumHeaders and Rows are created on first access, so
 * they never return null, and callers add items into the same list instances.
 */
using SelneRia.POS.Receipt.Framework;
using SelneRia.POS.Receipt.Framework.Models.ReceiptNode;
using SelneRia.POS.Receipt.Framework.ReceiptNode;
using SelneRia.POS.Receipt.Models.ReceiptNode.Helpers;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using SelneRia.POS.Receipt.Builders;

namespace SelneRia.POS.Receipt.Models.ReceiptNode
{
    public class TableNode : GraphicalNode, IFontCustomable, IMarginSupported
    {
        public const string NODETYPE = "TABLE";

        private List<ColumnHeaderNode> columnHeaders;
        private List<RowNode> rows;
        public TableNode(XmlNode source) : base(source) { }
        public TableNode(XmlNode source,  XMLReceiptBuilder builder) : base(source,  builder){ }
        [XmlElement(ElementName = "COLUMNHEADER")]
        public List<ColumnHeaderNode> ColumHeaders
        {
            get
            {
                if(columnHeaders == null)
                {
                    columnHeaders = new List<ColumnHeaderNode>();
                }
                return columnHeaders;
            }
        }

        [XmlElement(ElementName = "ROW")]
        public List<RowNode> Rows
        {
            get {
                if (rows == null)
                {
                    rows = new List<RowNode>();
                }
                return rows;
            }
        }

        /// <summary>
        /// Nullable, so a missing TOP element stays null instead of reading as 0.
        /// </summary>
        [XmlElement(ElementName = "TOP")]
        public double? Top { get; set; }
        public override string NodeType
        {
            get { return NODETYPE; }
        }

        [XmlElement(ElementName = "BORDER")]
        public TableBorder Border { get; set; }
        [XmlElement(ElementName = "PENSTYLE")]
        public PenStyles PenStyle { get; set; }
        [XmlElement(ElementName = "PENCOLOR")]
        public Colors PenColor { get; set; }
        /// <summary>
        /// A missing PENWIDTH element leaves the value at 0.
        /// </summary>
        [XmlElement(ElementName = "PENWIDTH")]
        public double PenWidth { get; set; }
        /// <summary>
        /// PENTB, PENLR and PEN are parsed as TextNode children, not as plain values.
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
        /// <summary>
        /// False and 0 when the EXTENDLASTROW and EXTENDLASTROWMARGIN elements are absent.
        /// </summary>
        [XmlElement(ElementName = "EXTENDLASTROW")]
        public bool ExtendLastRow { get; set; }
        [XmlElement(ElementName = "EXTENDLASTROWMARGIN")]
        public double ExtendLastRowMargin { get; set; }

        public double? Bottom { get; private set; }
        public double? Left { get; private set; }
        public double? Right { get; private set; }
        protected override void OnParse(XmlNode source)
        {
            base.OnParse(source);
        }
    }
}
