/*
 * Conditional template element that evaluates a CONDITION child and keeps only the matching
 * branch. Parsing walks the child elements in document order. CONDITION is serialized and its
 * expression is converted to a bool through Builder.ProcessValue; THEN is serialized only when
 * that value is true, and ELSE only when it is false. Rendering returns the output of ThenNode or
 * ElseNode according to the same value, or empty text when that branch property is null.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using SelneRia.POS.Receipt.Builders;
using SelneRia.POS.Receipt.Framework.Models.ReceiptNode;
using SelneRia.POS.Receipt.Models.ReceiptNode;

namespace SelneRia.POS.Device.NewReceiptPrinter.Models.ReceiptNode
{
    public class IfNode : NodeBase
    {
        public const string NODETYPE = "IF";
        public IfNode(XmlNode source) : base(source)
        {
        }

        public IfNode(XmlNode source, XMLReceiptBuilder builder) : base(source, builder)
        {
        }

        public override string NodeType
        {
            get { return NODETYPE; }
        }

        [XmlElement(ElementName = "THEN")]
        public ThenNode ThenNode { get; set; }

        [XmlElement(ElementName = "ELSE")]
        public ElseNode ElseNode { get; set; }

        public bool ConditionValue { get; set; }

        protected override void OnParse(XmlNode source)
        {
            //Get Attribute
            foreach (XmlAttribute item in source.Attributes)
            {
                OnProcessAttribute(item);
            }
            //Get Innter text
            OnProcessText(source);
            //Get Child
            foreach (XmlNode item in source.ChildNodes)
            {
                if (item.NodeType == XmlNodeType.Element)
                {
                    INode childNode;
                    // ConditionValue starts false, so order matters: a THEN placed before
                    // CONDITION is always skipped and an ELSE placed before it is always
                    // serialized. With several CONDITION elements, each later branch uses the most
                    // recent value.
                    switch (item.Name)
                    {
                            case "CONDITION":
                            childNode = Builder.Serialize(item);
                            OnProcessChildNode(childNode);
                            // Expects the serialized element to be a ConditionNode and the
                            // processed value to be a bool.
                            ConditionValue = (bool)Builder.ProcessValue((childNode as ConditionNode).Condition, typeof(bool));
                            break;
                            case "THEN":
                                if (ConditionValue)
                                {
                                    //Serialize children and add to receipt document
                                    childNode = Builder.Serialize(item);
                                    OnProcessChildNode(childNode);
                                }
                            break;
                        case "ELSE":
                            if (!ConditionValue)
                            {
                                //Serialize children and add to receipt document
                                childNode = Builder.Serialize(item);
                                OnProcessChildNode(childNode);
                            }
                            break;
                    }
                }
            }
        }

        protected override string OnGetXml()
        {
            if (ConditionValue)
            {
                if (ThenNode != null)
                {
                    return ThenNode.GetXml();
                }
            }
            else if (ElseNode != null)
            {
                return ElseNode.GetXml();
            }
            return string.Empty;
        }

        /// <summary>
        /// Overrides text handling with nothing, so text placed directly inside IF is not
        /// processed.
        /// </summary>
        protected override void OnProcessText(XmlNode source)
        {
        }
    }
}
