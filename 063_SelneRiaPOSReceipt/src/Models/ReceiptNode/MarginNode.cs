/*
 * Holds the page margins, copy count and orientation, each filled from a matching child element.
 */
namespace SelneRia.POS.Receipt.Models.ReceiptNode
{
    using Builders;
    using System.Xml;
    using System.Xml.Serialization;

    internal class MarginNode : ParentNodeBase
    {
        public const string NODETYPE = "MARGIN";

        public MarginNode(XmlNode source)
            : base(source)
        {
        }

        /// <summary>
        /// Passing null skips parsing entirely and gives an empty margin that still uses the shared
        /// builder instance.
        /// </summary>
        public MarginNode()
            : base(null)
        {
        }

        public MarginNode(XmlNode source, XMLReceiptBuilder builder)
            : base(source, builder)
        {
        }

        public override string NodeType => NODETYPE;

        [XmlElement("COPIES")]
        public int Copies { get; set; }

        /// <summary>
        /// Nullable, so an absent TOP stays null and can be told apart from an explicit zero; the
        /// other sides work the same way.
        /// </summary>
        [XmlElement("TOP")]
        public double? Top { get; set; }

        [XmlElement("BOTTOM")]
        public double? Bottom { get; set; }

        [XmlElement("LEFT")]
        public double? Left { get; set; }

        [XmlElement("RIGHT")]
        public double? Right { get; set; }

        [XmlElement("ORIENTATION")]
        public string Orientation { get; set; }
    }
}
