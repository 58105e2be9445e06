using SelneRia.POS.Receipt.Builders;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;

namespace SelneRia.POS.Receipt.Models.ReceiptNode
{
    /// <summary>
    /// Holds the data cells of a table column. TEXT children collect into Text in document order,
    /// and the list is created on first read so it is never null.
    /// </summary>
    public class ColumnDataNode : GraphicalNode
    {
        /// <summary>
        /// Type of node.
        /// </summary>
        public const string NODETYPE = "COLUMNDATA";

        /// <summary>
        /// Backing field for Text property.
        /// </summary>
        private List<TextNode> text;

        /// <summary>
        /// Initializes a new instance of ColumnDataNode.
        /// </summary>
        /// <param name="source">Source node.</param>
        public ColumnDataNode(XmlNode source) : base(source)
        { }

        /// <summary>
        /// Initializes a new instance of ColumnDataNode.
        /// </summary>
        /// <param name="source">Source node.</param>
        /// <param name="builder">XML receipt builder.</param>
        public ColumnDataNode(XmlNode source, Builders.XMLReceiptBuilder builder) : base(source, builder)
        { }

        /// <summary>
        /// Gets type of node.
        /// </summary>
        public override string NodeType
        {
            get { return NODETYPE; }
        }

        /// <summary>
        /// Gets text collection.
        /// </summary>
        [XmlElement(ElementName = "TEXT")]
        public List<TextNode> Text
        {
            get
            {
                if (text == null)
                {
                    text = new List<TextNode>();
                }

                return text;
            }
        }
    }
}
