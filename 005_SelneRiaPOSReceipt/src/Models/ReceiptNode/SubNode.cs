/*
 * A SUB container node with a "Name" attribute. XmlAttributeExtension lowercases attribute names,
 * so lookups through it match the name in any case.
 */
using System.Xml;
using System.Xml.Serialization;
using SelneRia.POS.Receipt.Builders;

namespace SelneRia.POS.Receipt.Models.ReceiptNode
{
    public class SubNode : ParentNodeBase
    {
        public const string NODETYPE = "SUB";
        public SubNode(XmlNode source) : base(source) { }
        public SubNode(XmlNode source, XMLReceiptBuilder builder) : base(source,  builder) { }
        public override string NodeType
        {
            get { return NODETYPE; }
        }
        [XmlAttribute(AttributeName = "Name")]
        public string Name { get; set; }
    }
}
