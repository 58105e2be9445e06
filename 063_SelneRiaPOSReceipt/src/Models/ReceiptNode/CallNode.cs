/*
 * A receipt node of type CALL whose text content names a sub-routine, with a SubNode property to
 * hold the matching node.
 */
using System.Xml;
using System.Xml.Serialization;
using SelneRia.POS.Receipt.Builders;

namespace SelneRia.POS.Receipt.Models.ReceiptNode
{
    internal class CallNode : NodeBase
    {
        public const string NODETYPE = "CALL";

        public CallNode(XmlNode source)
            : base(source)
        {
        }
        
        public CallNode(XmlNode source, XMLReceiptBuilder builder)
            : base(source, builder)
        {            
        }

        public override string NodeType
        {
            get { return NODETYPE; }
        }

        public SubNode SubNode { get; set; }
        
        /// <summary>
        /// XmlText maps the element's inner text, not a child element, to SubName.
        /// </summary>
        [XmlText]
        public string SubName { get; set; }
    }
}
