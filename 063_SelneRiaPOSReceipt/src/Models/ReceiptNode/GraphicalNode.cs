/*
 * Abstract base shared by the column header, new page, paragraph and picture nodes; it adds
 * nothing beyond the parent-node behaviour.
 */
namespace SelneRia.POS.Receipt.Models.ReceiptNode
{
    using Builders;
    using System.Xml;

    internal abstract class GraphicalNode : ParentNodeBase
    {
        public GraphicalNode(XmlNode source)
            : base(source)
        {
        }

        public GraphicalNode(XmlNode source, XMLReceiptBuilder builder)
            : base(source, builder)
        {
        }
    }
}
