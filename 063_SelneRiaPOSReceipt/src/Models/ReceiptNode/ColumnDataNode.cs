/*
 * A COLUMNDATA receipt node that holds a list of TEXT child nodes. The list exposes the cells of
 * one column row.
 */
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using SelneRia.POS.Receipt.Builders;

namespace SelneRia.POS.Receipt.Models.ReceiptNode
{
    internal class ColumnDataNode : GraphicalNode
    {
        public const string NODETYPE = "COLUMNDATA";

        #region Private Members
        private List<TextNode> text;
        #endregion

        #region Constructors
        public ColumnDataNode(XmlNode source)
            : base(source)
        {
        }

        public ColumnDataNode(XmlNode source, XMLReceiptBuilder builder)
            : base(source, builder)
        {
        }
        #endregion

        #region Public Members
        public override string NodeType
        {
            get { return NODETYPE; }
        }

        /// <summary>
        /// Maps every TEXT child element to one entry in this list.
        /// </summary>
        [XmlElement(ElementName = "TEXT")]
        public List<TextNode> Text
        {
            // There is no setter, so the list is created on first read and never null. Callers,
            // XmlSerializer included, add to this instance rather than replacing it.
            get
            {
                if (text == null)
                    text = new List<TextNode>();
                return text;
            }            
        }
        #endregion
    }
}
