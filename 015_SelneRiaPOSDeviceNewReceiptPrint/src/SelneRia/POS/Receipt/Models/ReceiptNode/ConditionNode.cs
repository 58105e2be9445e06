/*
 * Holds a receipt template node of type "CONDITION", whose trimmed inner text is kept as the
 * condition expression.
 */
using System.Xml;
using SelneRia.POS.Receipt.Builders;
using SelneRia.POS.Receipt.Helpers;

namespace SelneRia.POS.Receipt.Models.ReceiptNode
{
    public class ConditionNode : NodeBase
    {
        public const string NODETYPE = "CONDITION";

        public ConditionNode(XmlNode source)
            : base(source)
        {
            // Trimming drops the whitespace and line breaks around the XML text.
            Condition = source.InnerText.Trim();
        }

        public ConditionNode(XmlNode source, XMLReceiptBuilder builder)
            : base(source, builder)
        {
            Condition = source.InnerText.Trim();
        }

        public override string NodeType
        {
            get { return NODETYPE; }
        }

        public string Condition { get; set; }
    }
}
