/*
 * THEN branch of an IF element; IfNode serializes it only when the condition is true. It renders
 * as its children's string from GetChildrenString, with no THEN wrapper of its own.
 */
using System.Xml;
using SelneRia.POS.Receipt.Builders;
using SelneRia.POS.Receipt.Framework.Models.ReceiptNode;
using SelneRia.POS.Receipt.Models.ReceiptNode;

namespace SelneRia.POS.Device.NewReceiptPrinter.Models.ReceiptNode
{
    public class ThenNode : ParentNodeBase
    {
        public const string NODETYPE = "THEN";

        public ThenNode(XmlNode source)
            : base(source)
        {
        }

        public ThenNode(XmlNode source, XMLReceiptBuilder builder)
            : base(source, builder)
        {
        }

        public override string NodeType
        {
            get { return NODETYPE; }
        }

        public string Name { get; set; }

        protected override string OnGetXml()
        {
            return GetChildrenString();
        }
    }
}
