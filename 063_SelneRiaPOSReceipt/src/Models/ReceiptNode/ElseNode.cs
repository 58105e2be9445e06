/*
 * Holds the ELSE branch of a conditional. When it is written out it emits only its children's
 * markup, with no ELSE tags, so the branch content is placed inline wherever it is used.
 */
namespace SelneRia.POS.Receipt.Models.ReceiptNode
{
    using Builders;
    using Framework.ReceiptNode;
    using System.Xml;

    internal class ElseNode : ParentNodeBase, IProceduralNode
    {
        public const string NODETYPE = "ELSE";

        public ElseNode(XmlNode source)
            : base(source)
        {
        }

        public ElseNode(XmlNode source, XMLReceiptBuilder builder)
            : base(source, builder)
        {
        }

        public override string NodeType => NODETYPE;

        public string Name { get; set; }

        protected override string OnGetXml()
        {
            return GetChildrenString();
        }
    }
}
