/*
 * A DOCUMENT element with no behaviour of its own: it keeps its children and writes them back
 * inside DOCUMENT tags.
 */
namespace SelneRia.POS.Receipt.Models.ReceiptNode
{
    using Builders;
    using System.Xml;

    internal class DocumentNode : ParentNodeBase
    {
        public const string NODETYPE = "DOCUMENT";

        public DocumentNode(XmlNode source)
            : base(source)
        {
        }

        public DocumentNode(XmlNode source, XMLReceiptBuilder builder)
            : base(source, builder)
        {
        }

        public override string NodeType => NODETYPE;
    }
}
