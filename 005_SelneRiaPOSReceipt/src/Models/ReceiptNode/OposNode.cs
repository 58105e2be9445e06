/*
 * Holds the OPOS printer settings: paper cut percent, which stations print (receipt, slip,
 * journal), slip size and character set. Each property carries the XmlElement name of the child
 * tag it is read from. A failure while binding a child is caught in NodeBase, so the property
 * keeps its default of zero or false. RootNode uses SlipWidth and SlipHeight as the paper size, or
 * 2.75 and 11 when they are not above zero.
 */
using SelneRia.POS.Receipt.Builders;
using System.Xml;

namespace SelneRia.POS.Receipt.Models.ReceiptNode
{
    public class OposNode : ParentNodeBase
    {
        public const string NODETYPE = "OPOS";

        public OposNode(XmlNode source) : base(source)
        { }

        public OposNode(XmlNode source, XMLReceiptBuilder builder) : base(source, builder)
        { }

        public override string NodeType
        {
            get { return NODETYPE; }
        }

        [System.Xml.Serialization.XmlElement(ElementName = "PAPERCUTPERCENT")]
        public double PaperCutPercent { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "PRINTRECEIPT")]
        public bool PrintReceipt { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "PRINTSLIP")]
        public bool PrintSlip { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "PRINTJOURNAL")]
        public bool PrintJournal { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "SLIPWIDTH")]
        public double SlipWidth { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "SLIPHEIGHT")]
        public double SlipHeight { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "CHARACTERSET")]
        public int CharacterSet { get; set; }

    }
}
