/*
 * ELSE branch of an IF element; IfNode serializes it only when the condition is false. It renders
 * as its children's string from GetChildrenString, with no ELSE wrapper of its own.
 */
using System.Xml;
using SelneRia.POS.Receipt.Builders;
using SelneRia.POS.Receipt.Framework.Models.ReceiptNode;
using SelneRia.POS.Receipt.Models.ReceiptNode;

namespace SelneRia.POS.Device.NewReceiptPrinter.Models.ReceiptNode
{
    public class ElseNode : ParentNodeBase
    {
        public const string NODETYPE = "ELSE";

        public ElseNode(XmlNode source)
            : base(source)
        {
        }

        public ElseNode(XmlNode source, XMLReceiptBuilder builder)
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
