using SelneRia.POS.Receipt.Builders;
using SelneRia.POS.Receipt.Framework.Models.ReceiptNode;
using SelneRia.POS.Receipt.Models.ReceiptNode.Helpers;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;

namespace SelneRia.POS.Receipt.Models.ReceiptNode
{
    /// <summary>
    /// Represents a paragraph node.
    /// </summary>
    public class ParagraphNode : GraphicalNode, IFontCustomable
    {
        /// <summary>
        /// Defines node type.
        /// </summary>
        public const string NODETYPE = "PARAGRAPH";

        /// <summary>
        /// Backing field for Texts property.
        /// </summary>
        private List<TextNode> texts;

        /// <summary>
        /// Initializes a new instance of ParagraphNode.
        /// </summary>
        /// <param name="source">Source node.</param>
        public ParagraphNode(XmlNode source) : base(source)
        { }

        /// <summary>
        /// Initializes a new instance of ParagraphNode.
        /// </summary>
        /// <param name="source">Source node.</param>
        /// <param name="builder">Printer builder.</param>
        public ParagraphNode(XmlNode source, XMLReceiptBuilder builder) : base(source, builder)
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
        /// Font name the printer will use to print the paragraph.
        /// </summary>
        [XmlElement(ElementName = "FONT")]
        public string Font { get; set; }

        /// <summary>
        /// Gets or sets horizontal alignment.
        /// </summary>
        public Alignment Alignment { get; set; }

        /// <summary>
        /// Gets or sets vertical alignment.
        /// </summary>
        public VerticalAlignment VerticalAlignment { get; set; }

        /// <summary>
        /// Gets text collection;
        /// </summary>
        [XmlElement(ElementName = "TEXT")]
        public List<TextNode> Texts
        {
            get
            {
                if (this.texts == null)
                {
                    this.texts = new List<TextNode>();
                }

                return this.texts;
            }
        }

        /// <summary>
        /// Called when processing child node.
        /// </summary>
        /// <param name="childNode">Child node.</param>
        protected override void OnProcessChildNode(INode childNode)
        {
            // ALIGN is matched by substring, case-sensitively, so whitespace and extra words do
            // not matter. The vertical and horizontal parts are set independently, and a part
            // whose word is missing keeps its previous value.
            if (childNode.NodeType == "ALIGN")
            {
                var alignment = childNode.Source.InnerText;

                // When several words appear, the first in this order wins: Top, then Middle, then
                // Bottom. For example, "TopCenter" gives Top and Center.
                if (alignment.Contains("Top"))
                {
                    this.VerticalAlignment = VerticalAlignment.Top;
                }
                else if (alignment.Contains("Middle"))
                {
                    this.VerticalAlignment = VerticalAlignment.Middle;
                }
                else if (alignment.Contains("Bottom"))
                {
                    this.VerticalAlignment = VerticalAlignment.Bottom;
                }

                // The horizontal part follows the same rule, with Left checked before Center and
                // Center before Right.
                if (alignment.Contains("Left"))
                {
                    this.Alignment = SelneRia.POS.Receipt.Models.ReceiptNode.Helpers.Alignment.Left;
                }
                else if (alignment.Contains("Center"))
                {
                    this.Alignment = SelneRia.POS.Receipt.Models.ReceiptNode.Helpers.Alignment.Center;
                }
                else if (alignment.Contains("Right"))
                {
                    this.Alignment = SelneRia.POS.Receipt.Models.ReceiptNode.Helpers.Alignment.Right;
                }
            }

            // Runs after the alignment handling so the child is still recorded in Children and
            // offered to the mapped properties.
            base.OnProcessChildNode(childNode);
        }
    }
}
