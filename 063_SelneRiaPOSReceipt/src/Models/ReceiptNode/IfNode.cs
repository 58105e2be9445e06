/*
 * Chooses between a THEN and an ELSE branch. CONDITION, THEN and ELSE children are mapped to
 * properties during parsing, and output is the markup of whichever branch the condition selects,
 * or nothing.
 */
namespace SelneRia.POS.Receipt.Models.ReceiptNode
{
    using Builders;
    using Framework.ReceiptNode;
    using System.Xml;
    using System.Xml.Serialization;

    internal class IfNode : NodeBase, IProceduralNode
    {
        public const string NODETYPE = "IF";

        public IfNode(XmlNode source)
            : base(source)
        {
        }

        public IfNode(XmlNode source, XMLReceiptBuilder builder)
            : base(source, builder)
        {
        }

        public override string NodeType => NODETYPE;

        [XmlElement("CONDITION")]
        public bool Condition { get; set; }

        [XmlElement("THEN")]
        public ThenNode ThenNode { get; set; }

        [XmlElement("ELSE")]
        public ElseNode ElseNode { get; set; }

        protected override string OnGetXml()
        {
            // Condition was converted when the node was parsed, so the branch is already decided
            // here. A missing branch gives an empty string and does not fall back to the other
            // branch.
            if (Condition)
            {
                if (ThenNode != null)
                {
                    return ThenNode.GetXml();
                }
            }
            else
            {
                if (ElseNode != null)
                {
                    return ElseNode.GetXml();
                }
            }

            return string.Empty;
        }

        protected override void OnProcessText(XmlNode source)
        {
        }
    }
}
