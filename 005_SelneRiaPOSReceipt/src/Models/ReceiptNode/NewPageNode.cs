using SelneRia.POS.Receipt.Builders;
using System.Xml;
using System.Xml.Serialization;

namespace SelneRia.POS.Receipt.Models.ReceiptNode
{
    /// <summary>
    /// Represents a new page node.
    /// </summary>
    public class NewPageNode : GraphicalNode
    {
        /// <summary>
        /// Defines node type.
        /// </summary>
        public const string NODETYPE = "NEWPAGE";

        /// <summary>
        /// Initializes a new instance of NewPageNode.
        /// </summary>
        /// <param name="source">Source node.</param>
        public NewPageNode(XmlNode source) : base(source)
        {
            if (source == null || source["PAPERCUTPERCENT"] == null)
                this.CutPercent = 75;
        }

        /// <summary>
        /// Initializes a new instance of NewPageNode.
        /// </summary>
        /// <param name="source">Source node.</param>
        /// <param name="builder">Xml receipt builder.</param>
        public NewPageNode(XmlNode source, XMLReceiptBuilder builder) : base(source, builder)
        { }

        /// <summary>
        /// Gets node type.
        /// </summary>
        public override string NodeType
        {
            // CutPercent is filled from a PAPERCUTPERCENT child. The value is a percentage of the
            // paper width.
            get { return NODETYPE; }
        }

        /// <summary>
        /// Gets or sets percentage of the cut relative to the paper width.
        /// </summary>
        [XmlElement(ElementName = "PAPERCUTPERCENT")]
        public int CutPercent { get; set; }

    }
}
