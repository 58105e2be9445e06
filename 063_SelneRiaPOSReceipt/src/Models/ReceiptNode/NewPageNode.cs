/*
 * Marks a page break, with a paper cut percentage read from a PAPERCUTPERCENT child.
 */
namespace SelneRia.POS.Receipt.Models.ReceiptNode
{
    using Builders;
    using System.Xml;
    using System.Xml.Serialization;

    internal class NewPageNode : GraphicalNode
    {
        public const string NODETYPE = "NEWPAGE";

        public NewPageNode(XmlNode source)
            : base(source)
        {
            // This runs after the base constructor has parsed the node, so 75 is filled in only
            // when no PAPERCUTPERCENT child exists. The builder overload applies no such default.
            if (source?.SelectSingleNode("PAPERCUTPERCENT") == null)
            {
                this.CutPercent = 75;
            }
        }

        public NewPageNode(XmlNode source, XMLReceiptBuilder builder)
            : base(source, builder)
        {
        }

        public override string NodeType => NODETYPE;

        [XmlElement("PAPERCUTPERCENT")]
        public int CutPercent { get; set; }
    }
}
