/*
 * Handles a SET element. It converts the element's value to the type named in its type attribute
 * and records the result with the builder under its name. OnProcessValue stores the converted
 * value in RealValue and calls the builder's RegisterSetValue once per conversion.
 */
namespace SelneRia.POS.Receipt.Models.ReceiptNode
{
    using System;
    using System.Xml;
    using System.Xml.Serialization;

    using SelneRia.POS.Receipt.Builders;
    using SelneRia.POS.Receipt.Framework.Models.ReceiptNode;
    using SelneRia.POS.Receipt.Models.ReceiptNode.Helpers;

    internal class SetNode : NodeBase
    {
        #region Constants and Fields

        public const string NODETYPE = "SET";

        #endregion

        #region Constructors and Destructors

        public SetNode(XmlNode source)
            : base(source)
        {
        }

        public SetNode(XmlNode source, XMLReceiptBuilder builder)
            : base(source, builder)
        {
        }

        #endregion

        #region Public Properties

        public override string NodeType
        {
            get
            {
                return NODETYPE;
            }
        }

        /// <summary>
        /// The key under which the converted value is registered with the builder.
        /// </summary>
        [XmlAttribute(AttributeName = "name")]
        public string Name { get; set; }

        [XmlAttribute(AttributeName = "description")]
        public string Description { get; set; }

        [XmlAttribute(AttributeName = "type")]
        public SetValueType Type { get; set; }

        /// <summary>
        /// Holds the last converted value, typed according to Type; the same value is passed to the
        /// builder.
        /// </summary>
        public object RealValue { get; set; }

        #endregion

        #region Methods

        protected override object OnProcessValue(string value, Type returnType)
        {
            // The Vb- and v-prefixed members of each pair convert to the same .NET type. Long maps
            // to int and Currency maps to decimal. Any unlisted type falls back to the caller's
            // returnType.
            switch (Type)
            {
                case SetValueType.VbBoolean:
                case SetValueType.vBoolean:
                    // The boolean case registers the typed value but returns its string form, such
                    // as "True". Every other case returns RealValue itself.
                    RealValue = base.OnProcessValue(value, typeof(bool));
                    Builder.RegisterSetValue(Name, RealValue);
                    return RealValue.ToString();
                case SetValueType.VbCurrency:
                case SetValueType.vCurrency:
                    RealValue = base.OnProcessValue(value, typeof(decimal));
                    break;
                case SetValueType.VbDateTime:
                case SetValueType.vDateTime:
                    RealValue = base.OnProcessValue(value, typeof(DateTime));
                    break;
                case SetValueType.VbDouble:
                case SetValueType.vDouble:
                    RealValue = base.OnProcessValue(value, typeof(double));
                    break;
                case SetValueType.VbLong:
                case SetValueType.vLong:
                    RealValue = base.OnProcessValue(value, typeof(int));
                    break;
                case SetValueType.VbString:
                case SetValueType.vString:
                    RealValue = base.OnProcessValue(value, typeof(string));
                    break;
                default:
                    RealValue = base.OnProcessValue(value, returnType);
                    break;
            }
            Builder.RegisterSetValue(Name, RealValue);
            return RealValue;
        }

        #endregion
    }
}
