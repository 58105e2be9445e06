using SelneRia.POS.Receipt.Builders;
using System;
using System.Xml;
using System.Xml.Serialization;

namespace SelneRia.POS.Receipt.Models.ReceiptNode
{
    /// <summary>
    /// Refers to a SUB by name. SubName is the element text. SubNode is only a settable reference,
    /// and nothing in this class looks it up from SubName.
    /// </summary>
    public class CallNode : NodeBase
    {
        /// <summary>
        /// Type of node.
        /// </summary>
        public const string NODETYPE = "CALL";

        /// <summary>
        /// Initializes a new instance of CallNode.
        /// </summary>
        /// <param name="source">Source node.</param>
        public CallNode(XmlNode source)
            : base(source)
        { }

        /// <summary>
        /// Initializes a new instance of CallNode.
        /// </summary>
        /// <param name="source">Source node.</param>
        /// <param name="builder">Xml receipt builder.</param>
        public CallNode(XmlNode source, XMLReceiptBuilder builder)
            : base(source, builder)
        { }

        /// <summary>
        /// Gets type of node.
        /// </summary>
        public override string NodeType
        {
            get { return NODETYPE; }
        }

        /// <summary>
        /// Gets or sets referenced sub node.
        /// </summary>
        public SubNode SubNode { get; set; }

        /// <summary>
        /// Gets or sets name of referenced sub.
        /// </summary>
        [XmlText]
        public string SubName { get; set; }

    }
}
