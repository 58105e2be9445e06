using SelneRia.POS.Receipt.Builders;
using System.Xml;

namespace SelneRia.POS.Receipt.Models.ReceiptNode
{
    /// <summary>
    /// Represents document node.
    /// </summary>
    public class DocumentNode : ParentNodeBase
    {
        /// <summary>
        /// Define node type.
        /// </summary>
        public const string NODETYPE = "DOCUMENT";

        /// <summary>
        /// Initializes a new instance of DocumentNode.
        /// </summary>
        /// <param name="source">Source element.</param>
        public DocumentNode(XmlNode source) : base(source)
        { }

        /// <summary>
        /// Initializes a new instance of DocumentNode.
        /// </summary>
        /// <param name="source">Source element.</param>
        /// <param name="builder">Xml receipt builder.</param>
        public DocumentNode(XmlNode source, XMLReceiptBuilder builder) : base(source, builder)
        { }

        /// <summary>
        /// Gets node type.
        /// </summary>
        public override string NodeType
        {
            // ParentNodeBase keeps the children in source order. RootNode collects each DOCUMENT
            // element into its Documents list.
            get
            {
                return NODETYPE;
            }
        }
    }
}
