/*
 * A SET node that converts its value by its declared type attribute and registers the result with
 * the builder under its name. The "v" and "Vb" forms of each type map to the same .NET type. Any
 * other type uses the return type the caller asked for.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using SelneRia.POS.Receipt.Framework;
using SelneRia.POS.Receipt.Models.ReceiptNode.Helpers;
using SelneRia.POS.Receipt.Builders;

namespace SelneRia.POS.Receipt.Models.ReceiptNode
{
    public class SetNode : NodeBase
    {
        public const string NODETYPE = "SET";
        public SetNode(XmlNode source) : base(source) { }
        public SetNode(XmlNode source, XMLReceiptBuilder builder) : base(source,  builder) { }
        public override string NodeType
        {
            get { return NODETYPE; }
        }
        [XmlAttribute(AttributeName = "name")]
        public string Name { get; set; }

        [XmlAttribute(AttributeName = "description")]
        public string Description { get; set; }

        [XmlAttribute(AttributeName = "type")]
        public SetValueType Type { get; set; }

        public object RealValue { get; set; }
        protected override object OnProcessValue(string value, Type returnType)
        {
            switch(Type)
            {
                case SetValueType.vBoolean:
                case SetValueType.VbBoolean:
                    {
                        // A boolean is registered here as a typed value but returned as text, for
                        // example "True", and this case returns before the shared registration
                        // below.
                        RealValue = base.OnProcessValue(value, typeof(bool));
                        Builder.RegisterSetValue(Name, RealValue);
                        return RealValue.ToString();
                    }
                case SetValueType.vCurrency:
                case SetValueType.VbCurrency:
                    RealValue = base.OnProcessValue(value, typeof(decimal));
                    break;
                case SetValueType.vDateTime:
                case SetValueType.VbDateTime:
                    RealValue = base.OnProcessValue(value, typeof(DateTime));
                    break;
                case SetValueType.vDouble:
                case SetValueType.VbDouble:
                    RealValue = base.OnProcessValue(value, typeof(double));
                    break;
                case SetValueType.vLong:
                case SetValueType.VbLong:
                    // vLong and VbLong convert to a 32-bit int.
                    RealValue = base.OnProcessValue(value, typeof(int));
                    break;
                case SetValueType.vString:
                case SetValueType.VbString:
                    RealValue = base.OnProcessValue(value, typeof(string));
                    break;
                default:
                    RealValue = base.OnProcessValue(value, returnType);
                    break;
            }

            // Every non-boolean case is registered here, and the typed RealValue is returned.
            Builder.RegisterSetValue(Name, RealValue);
            return RealValue;
        }
    }
}
