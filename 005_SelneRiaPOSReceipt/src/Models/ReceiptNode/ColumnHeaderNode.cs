using SelneRia.POS.Receipt.Builders;
using SelneRia.POS.Receipt.Models.ReceiptNode.Helpers;
using System.Xml;
using System.Xml.Serialization;
using SelneRia.POS.Receipt.Framework.Models.ReceiptNode;

namespace SelneRia.POS.Receipt.Models.ReceiptNode
{
    /// <summary>
    /// Represents header column.
    /// </summary>
    public class ColumnHeaderNode : GraphicalNode
    {
        /// <summary>
        /// Node type definition.
        /// </summary>
        public const string NODETYPE = "COLUMNHEADER";

        /// <summary>
        /// Initializes a new instance of ColumnHeader.
        /// </summary>
        /// <param name="source">Source node in xml format.</param>
        public ColumnHeaderNode(XmlNode source) : base(source)
        { }

        /// <summary>
        /// Initializes a new instance of ColumnHeader.
        /// </summary>
        /// <param name="source">Source node in xml format.</param>
        /// <param name="builder">Xml receipt builder associated.</param>
        public ColumnHeaderNode(XmlNode source, Builders.XMLReceiptBuilder builder) : base(source, builder)
        { }

        /// <summary>
        /// Gets node type.
        /// </summary>
        public override string NodeType
        {
            // Header text is built from TEXT children, and alignment and truncation from an
            // ALIGNMENT child, in OnProcessChildNode.
            get
            {
                return NODETYPE;
            }
        }

        /// <summary>
        /// Gets or sets width of column.
        /// </summary>
        [XmlElement(ElementName = "WIDTH")]
        public double Width { get; set; }

        /// <summary>
        /// Gets or sets alignment of column.
        /// </summary>
        public Alignment Alignment { get; set; }

        /// <summary>
        /// Gets or sets header text.
        /// </summary>
        public string Text { get; set; }

        /// <summary>
        /// Gets or sets whether text should be truncated.
        /// </summary>
        public bool IsTruncate { get; set; }

        /// <summary>
        /// Called when processing child node.
        /// </summary>
        /// <param name="childNode">Child node.</param>
        protected override void OnProcessChildNode(INode childNode)
        {
            // The text is not trimmed, so a value with surrounding whitespace matches no case and
            // leaves both Alignment and IsTruncate unchanged.
            if (childNode.NodeType == "ALIGNMENT")
            {
                switch (childNode.Source.InnerText)
                {
                    // InnerText decodes entities once, so "<" is the normal match. The "&lt;" form
                    // matches only when the source escaped it twice. A trailing "~" turns
                    // truncation on.
                    case "&lt;":
                    case "<":
                        Alignment = Alignment.Left;
                        IsTruncate = false;
                        break;
                    case "&lt;~":
                    case "<~":
                        Alignment = Alignment.Left;
                        IsTruncate = true;
                        break;
                    case "^":
                        Alignment = Alignment.Center;
                        IsTruncate = false;
                        break;
                    case "^~":
                        Alignment = Alignment.Center;
                        IsTruncate = true;
                        break;
                    case "&gt;":
                    case ">":
                        Alignment = Alignment.Right;
                        IsTruncate = false;
                        break;
                    case "&gt;~":
                    case ">~":
                        Alignment = Alignment.Right;
                        IsTruncate = true;
                        break;
                }
            }

            // Every TEXT child is appended, so several children join in order. Text starts null,
            // and appending to null starts from an empty string.
            if (childNode.NodeType == "TEXT")
            {
                var t = childNode as TextNode;

                this.Text += t.Text;

                // Example: "Qty" with a new line followed by "Each" gives "Qty\r\nEach".
                if (t.ShouldAddNewLine)
                {
                    this.Text += "\r\n";
                }
            }

            // Runs after the header handling so the child is still recorded in Children.
            base.OnProcessChildNode(childNode);
        }

    }
}
