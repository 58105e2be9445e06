using SelneRia.POS.Receipt.Builders;
using System.Xml;

namespace SelneRia.POS.Receipt.Models.ReceiptNode
{
    /// <summary>
    /// Shared base for printable layout elements. It adds nothing to ParentNodeBase, so children
    /// and XML output behave the same.
    /// </summary>
    public abstract class GraphicalNode : ParentNodeBase
    {
        /// <summary>
        /// Initializes a new instance of GraphicalNode.
        /// </summary>
        /// <param name="source"></param>
        public GraphicalNode(XmlNode source) : base(source) { }

        /// <summary>
        /// Initializes a new instance of GraphicalNode.
        /// </summary>
        /// <param name="source"></param>
        /// <param name="builder"></param>
        public GraphicalNode(XmlNode source, XMLReceiptBuilder builder) : base(source, builder) { }
    }
}
