/*
 * Describes a receipt column header. Parsing fills Width from a WIDTH child, turns an ALIGNMENT
 * child's symbol into an alignment plus a truncate flag, and appends the text of each TEXT child
 * to Text. Every child still goes through the base handling afterwards, so it is also kept in
 * Children and matched against element-mapped properties.
 */
namespace SelneRia.POS.Receipt.Models.ReceiptNode
{
    using Builders;
    using Framework.Models.ReceiptNode;
    using Helpers;
    using System.Xml;
    using System.Xml.Serialization;

    internal class ColumnHeaderNode : GraphicalNode
    {
        public const string NODETYPE = "COLUMNHEADER";

        public ColumnHeaderNode(XmlNode source)
            : base(source)
        {
        }

        public ColumnHeaderNode(XmlNode source, XMLReceiptBuilder builder)
            : base(source, builder)
        {
        }

        public override string NodeType => NODETYPE;

        [XmlElement("WIDTH")]
        public double Width
        {
            get;
            set;
        }

        public Alignment Alignment { get; set; }

        public string Text { get; set; }
        public bool IsTruncate { get; set; }

        /// <summary>
        /// ALIGNMENT symbols map as follows: &lt; is left, ^ is center and &gt; is right, and a
        /// trailing ~ sets IsTruncate, so "^~" gives Center with truncation. The entity spellings
        /// such as "&amp;lt;~" are the same symbols, for when the escape is still present in the
        /// inner text. Any other text leaves both properties as they were.
        /// </summary>
        protected override void OnProcessChildNode(INode childNode)
        {
            if (childNode.NodeType == "ALIGNMENT")
            {
                switch (childNode.Source.InnerText)
                {
                    case "&lt;":
                    case "<":
                        this.Alignment = Alignment.Left;
                        this.IsTruncate = false;
                        break;

                    case "&lt;~":
                    case "<~":
                        this.Alignment = Alignment.Left;
                        this.IsTruncate = true;
                        break;

                    case "^":
                        this.Alignment = Alignment.Center;
                        this.IsTruncate = false;
                        break;

                    case "^~":
                        this.Alignment = Alignment.Center;
                        this.IsTruncate = true;
                        break;

                    case "&gt;":
                    case ">":
                        this.Alignment = Alignment.Right;
                        this.IsTruncate = false;
                        break;

                    case "&gt;~":
                    case ">~":
                        this.Alignment = Alignment.Right;
                        this.IsTruncate = true;
                        break;
                }
            }

            if (childNode.NodeType == "TEXT")
            {
                TextNode textNode = childNode as TextNode;

                // Text starts null and string concatenation treats null as empty, so TEXT children
                // build up in document order: "Qty" marked as a new line followed by "Sold" gives
                // "Qty", CRLF, "Sold".
                Text += textNode.Text;

                if (textNode.IsNewLine)
                {
                    Text += "\r\n";
                }

            }

            base.OnProcessChildNode(childNode);
        }
    }
}
