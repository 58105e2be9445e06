using SelneRia.POS.Receipt.Framework.Models.ReceiptNode;
using SelneRia.POS.Receipt.Builders;
using SelneRia.POS.Receipt.Models.ReceiptNode.Helpers;
using System.Xml;
using System.Xml.Serialization;

namespace SelneRia.POS.Receipt.Models.ReceiptNode
{
    /// <summary>
    /// Represents a margin node.
    /// </summary>
    public class MarginNode : ParentNodeBase
    {
        /// <summary>
        /// Defines node type.
        /// </summary>
        public const string NODETYPE = "MARGIN";

        /// <summary>
        /// Initializes a new instance of MarginNode.
        /// </summary>
        /// <param name="source">Source node.</param>
        public MarginNode(XmlNode source) : base(source)
        { }

        /// <summary>
        /// Initializes a new instance of MarginNode.
        /// </summary>
        public MarginNode()
            : base(null)
        { }

        /// <summary>
        /// Initializes a new instance of MarginNode.
        /// </summary>
        /// <param name="source">Source node.</param>
        /// <param name="builder">Xml receipt builder.</param>
        public MarginNode(XmlNode source, XMLReceiptBuilder builder) : base(source, builder)
        { }

        /// <summary>
        /// Gets node type.
        /// </summary>
        public override string NodeType
        {
            // Margins are nullable, so an absent TOP, BOTTOM, LEFT or RIGHT stays null rather than
            // 0. The parameterless constructor passes a null source, which skips parsing and
            // leaves Copies at 0 and every margin null.
            get
            {
                return NODETYPE;
            }
        }

        /// <summary>
        /// Gets or sets number of copies.
        /// </summary>
        [XmlElement(ElementName = "COPIES")]
        public int Copies { get; set; }

        /// <summary>
        /// Gets or sets top margin.
        /// </summary>
        [XmlElement(ElementName = "TOP")]
        public double? Top { get; set; }

        /// <summary>
        /// Gets or sets bottom margin.
        /// </summary>
        [XmlElement(ElementName = "BOTTOM")]
        public double? Bottom { get; set; }

        /// <summary>
        /// Gets or sets left margin.
        /// </summary>
        [XmlElement(ElementName = "LEFT")]
        public double? Left { get; set; }

        /// <summary>
        /// Gets or sets right margin.
        /// </summary>
        [XmlElement(ElementName = "RIGHT")]
        public double? Right { get; set; }

        /// <summary>
        /// Gets or sets orientation of print.
        /// </summary>
        [XmlElement(ElementName = "ORIENTATION")]
        public string Orientation { get; set; }

    }
}
