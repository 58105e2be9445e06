using SelneRia.POS.Receipt.Builders;
using SelneRia.POS.Receipt.Framework.Models.ReceiptNode;
using SelneRia.POS.Receipt.Framework.ReceiptNode;
using SelneRia.POS.Receipt.Models.ReceiptNode;
using SelneRia.POS.Receipt.Models.ReceiptNode.Helpers;
using System;
using System.Xml;
using System.Xml.Serialization;

namespace SelneRia.POS.Receipt.Models.ReceiptNode
{   
    /// <summary>
    /// Barcode element. Alignment carries no element mapping and starts at Center, so it changes
    /// only through an ALIGN child. Bottom and Right have private setters and are not assigned in
    /// this class.
    /// </summary>
    public class BarCodeNode : GraphicalNode, IFontCustomable, IMarginSupported
    {
        /// <summary>
        /// Defines node type.
        /// </summary>
        public const string NODETYPE = "BARCODE";

        /// <summary>
        /// Backing field for HorizontalAlignment property.
        /// </summary>
        private Alignment alignment = Alignment.Center;

        /// <summary>
        /// Initializes a new instance of BarCodeNode.
        /// </summary>
        /// <param name="source">Source node in xml.</param>
        public BarCodeNode(XmlNode source) : base(source)
        { }

        /// <summary>
        /// Initializes a new instance of BarCodeNode.
        /// </summary>
        /// <param name="source">Source node in xml.</param>
        /// <param name="builder">Xml receipt builder.</param>
        public BarCodeNode(XmlNode source, XMLReceiptBuilder builder)
            : base(source, builder)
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
        /// Gets or sets style of barcode.
        /// </summary>
        [XmlElement(ElementName = "STYLE")]
        public BarCodeStyles Style { get; set; }

        /// <summary>
        /// Used when printing UPC barcode.
        /// </summary>
        [XmlElement(ElementName = "UPCNOTCHES")]
        public string UpcNotches { get; set; }

        /// <summary>
        /// Whether to print a caption below barcode.
        /// </summary>
        [XmlElement(ElementName = "PRINTCAPTION")]
        public bool PrintCaption { get; set; }

        /// <summary>
        /// Width of bar code bars.
        /// </summary>
        [XmlElement(ElementName = "BARWIDTH")]
        public double BarWidth { get; set; }

        /// <summary>
        /// Text to be translated into barcode.
        /// </summary>
        [XmlElement(ElementName = "TEXT")]
        public string Text { get; set; }

        /// <summary>
        /// Font type of text to be translated.
        /// </summary>
        [XmlElement(ElementName = "FONT")]
        public string Font { get; set; }

        /// <summary>
        /// Print the bar in certain direction.
        /// </summary>
        [XmlElement(ElementName = "DIRECTION")]
        public BarCodeDirection Direction { get; set; }

        /// <summary>
        /// Gets or sets horizontal alignment.
        /// </summary>
        public Alignment Alignment
        {
            get
            {
                return this.alignment;
            }
            set
            {
                if (this.alignment != value)
                {
                    this.alignment = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets width of barcode.
        /// </summary>
        [XmlElement(ElementName = "WIDTH")]
        public double Width { get; set; }

        /// <summary>
        /// Gets or sets height of barcode.
        /// </summary>
        [XmlElement(ElementName = "HEIGHT")]
        public double Height { get; set; }

        /// <summary>
        /// Gets or sets top margin.
        /// </summary>
        [XmlElement(ElementName = "TOP")]
        public double? Top { get; set; }

        /// <summary>
        /// Gets or sets left margin.
        /// </summary>
        [XmlElement(ElementName = "LEFT")]
        public double? Left { get; set; }

        /// <summary>
        /// Gets bottom margin.
        /// </summary>
        public double? Bottom { get; private set; }

        /// <summary>
        /// Gets right margin.
        /// </summary>
        public double? Right { get; private set; }


        /// <summary>
        /// Called when processing child node.
        /// </summary>
        /// <param name="childNode">Child node.</param>
        protected override void OnProcessChildNode(INode childNode)
        {
            // ALIGN text is trimmed before matching, so surrounding whitespace is ignored.
            // Matching is case-sensitive and exact. Any value other than bcALeft, bcACenter or
            // bcARight leaves the current alignment, which is Center unless an earlier ALIGN
            // changed it.
            if (childNode.NodeType == "ALIGN")
            {
                switch (childNode.Source.InnerText.Trim())
                {
                    case "bcALeft":
                        Alignment = Alignment.Left;
                        break;
                    case "bcACenter":
                        Alignment = Alignment.Center;
                        break;
                    case "bcARight":
                        Alignment = Alignment.Right;
                        break;
                }
            }
            // Runs for ALIGN as well, so the child is still recorded in Children and offered to
            // the element-mapped properties.
            base.OnProcessChildNode(childNode);
        }

    }
}
