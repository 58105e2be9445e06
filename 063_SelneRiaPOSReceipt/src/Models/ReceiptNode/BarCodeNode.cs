/*
 * Describes a barcode element of a receipt layout, with its style, caption, bar width, text, font,
 * direction, size and optional position. The properties marked XmlElement map to upper-case child
 * element names. Alignment has no such mapping. It is filled instead while child nodes are
 * processed: an ALIGN child carrying one of three fixed keywords sets it. Each child is then
 * passed on to the base class for its own handling.
 */
using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

using SelneRia.POS.Receipt.Builders;
using SelneRia.POS.Receipt.Framework.Models.ReceiptNode;
using SelneRia.POS.Receipt.Framework.ReceiptNode;
using SelneRia.POS.Receipt.Models.ReceiptNode.Helpers;

namespace SelneRia.POS.Receipt.Models.ReceiptNode
{
    internal class BarCodeNode : GraphicalNode, IFontCustomable, IMarginSupported
    {
        public const string NODETYPE = "BARCODE";

        #region Private Members
        /// <summary>
        /// Center unless an ALIGN child names another recognised value.
        /// </summary>
        private Alignment alignment = Alignment.Center;

        #endregion

        #region Constructors

        public BarCodeNode(XmlNode source)
            : base(source)
        {
        }

        public BarCodeNode(XmlNode source, XMLReceiptBuilder builder)
            : base(source, builder)
        {
        }

        #endregion

        public override string NodeType
        {
            get { return NODETYPE; }
        }

        [XmlElement(ElementName = "STYLE")]
        public BarCodeStyles Style { get; set; }

        [XmlElement(ElementName = "UPCNOTCHES")]
        public string UpcNotches { get; set; }

        [XmlElement(ElementName = "PRINTCAPTION")]
        public bool PrintCaption { get; set; }

        [XmlElement(ElementName = "BARWIDTH")]
        public double BarWidth { get; set; }

        [XmlElement(ElementName = "TEXT")]
        public string Text { get; set; }

        [XmlElement(ElementName = "FONT")]
        public string Font { get; set; }

        [XmlElement(ElementName = "DIRECTION")]
        public BarCodeDirection Direction { get; set; }

        public Alignment Alignment
        {
            get { return alignment; }
            set
            {
                if (alignment != value)
                {
                    alignment = value;                    
                }
            }
        }

        [XmlElement(ElementName = "WIDTH")]
        public double Width { get; set; }

        [XmlElement(ElementName = "HEIGHT")]
        public double Height { get; set; }

        /// <summary>
        /// Nullable, so a missing TOP or LEFT element is told apart from an explicit zero.
        /// </summary>
        [XmlElement(ElementName = "TOP")]
        public double? Top { get; set; }

        [XmlElement(ElementName = "LEFT")]
        public double? Left { get; set; }

        /// <summary>
        /// Settable only inside the class; this file never assigns Bottom or Right.
        /// </summary>
        public double? Bottom { get; private set; }

        public double? Right { get; private set; }

        protected override void OnProcessChildNode(INode childNode)
        {

            // The ALIGN text is trimmed before matching, so surrounding whitespace is fine, but
            // the match is exact and case-sensitive. Any other value leaves the current alignment
            // unchanged.
            if (childNode.NodeType == "ALIGN")
            {

                switch (childNode.Source.InnerText.Trim())
                {
                    case "bcALeft":
                        this.Alignment = Alignment.Left;
                        break;

                    case "bcACenter":
                        this.Alignment = Alignment.Center;
                        break;

                    case "bcARight":
                        this.Alignment = Alignment.Right;
                        break;
                }
            }
            // Runs for every child, ALIGN included, after the alignment handling above.
            base.OnProcessChildNode(childNode);
        }
    }
}
