/*
 * Describes a paragraph. FONT is kept as a name string, TEXT children collect in Texts, and an
 * ALIGN child sets both the vertical and the horizontal alignment.
 */
namespace SelneRia.POS.Receipt.Models.ReceiptNode
{
    using Builders;
    using Framework.Models.ReceiptNode;
    using Helpers;
    using System.Collections.Generic;
    using System.Xml;
    using System.Xml.Serialization;

    internal class ParagraphNode : GraphicalNode, IFontCustomable
    {
        public const string NODETYPE = "PARAGRAPH";

        /// <summary>
        /// Null until first read. The Texts getter creates it, so the base list mapping always has
        /// a list to add TEXT nodes to.
        /// </summary>
        private List<TextNode> texts = null;

        public ParagraphNode(XmlNode source)
            : base(source)
        {
        }

        public ParagraphNode(XmlNode source, XMLReceiptBuilder builder)
            : base(source, builder)
        {
        }

        public override string NodeType => NODETYPE;

        [XmlElement("FONT")]
        public string Font { get; set; }

        public Alignment Alignment { get; set; }

        public VerticalAlignment VerticalAlignment { get; set; }

        [XmlElement("TEXT")]
        public List<TextNode> Texts
        {
            get
            {
                if (texts == null)
                {
                    texts = new List<TextNode>();
                }

                return texts;
            }
        }

        protected override void OnProcessChildNode(INode childNode)
        {
            // The vertical and horizontal parts are searched separately with case-sensitive
            // substring tests. So "TopCenter" gives Top and Center, while "center" matches nothing
            // and leaves the alignment unchanged.
            if (childNode.NodeType == "ALIGN")
            {
                var val = childNode.Source.InnerText;

                // Checked in the order Top, Middle, Bottom and the first match wins, so a value
                // containing both Top and Bottom becomes Top.
                if (val.Contains("Top"))
                {
                    VerticalAlignment = VerticalAlignment.Top;
                }
                else if (val.Contains("Middle"))
                {
                    VerticalAlignment = VerticalAlignment.Middle;
                }
                else if (val.Contains("Bottom"))
                {
                    VerticalAlignment = VerticalAlignment.Bottom;
                }

                if (val.Contains("Left"))
                {
                    Alignment = Alignment.Left;
                }
                else if (val.Contains("Center"))
                {
                    Alignment = Alignment.Center;
                }
                else if (val.Contains("Right"))
                {
                    Alignment = Alignment.Right;
                }
            }

            // The base handling still runs: it adds the child to Texts or Font when it matches,
            // and always to Children.
            base.OnProcessChildNode(childNode);
        }
    }
}
