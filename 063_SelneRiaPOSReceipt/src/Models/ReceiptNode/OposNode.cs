/*
 * Holds printer options, each read from a matching child element: paper cut percentage, the
 * receipt, slip and journal print flags, slip size and character set. The root node reads
 * SlipWidth and SlipHeight from it to set the paper size.
 */
namespace SelneRia.POS.Receipt.Models.ReceiptNode
{
    using Builders;
    using System.Xml;
    using System.Xml.Serialization;

    internal class OposNode : ParentNodeBase
    {
        public const string NODETYPE = "OPOS";

        public OposNode(XmlNode source)
            : base(source)
        {
        }

        public OposNode(XmlNode source, XMLReceiptBuilder builder)
            : base(source, builder)
        {
        }

        public override string NodeType => NODETYPE;

        [XmlElement("PAPERCUTPERCENT")]
        public double PaperCutPercent { get; set; }

        [XmlElement("PRINTRECEIPT")]
        public bool PrintReceipt { get; set; }

        [XmlElement("PRINTSLIP")]
        public bool PrintSlip { get; set; }

        [XmlElement("PRINTJOURNAL")]
        public bool PrintJournal { get; set; }
        /// <summary>
        /// A value of zero or less here makes the root node use 2.75 as its paper width.
        /// </summary>
        [XmlElement("SLIPWIDTH")]
        public double SlipWidth { get; set; }

        [XmlElement("SLIPHEIGHT")]
        public double SlipHeight { get; set; }

        [XmlElement("CHARACTERSET")]
        public int CharacterSet { get; set; }
    }
}
