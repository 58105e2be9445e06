/*
 * Repeats its body once for each item of the collection variable named by the Each attribute.
 * Parsing is overridden. For every item, the item's values are registered on the receipt data as
 * temporary parameters, and every element child is serialized again and kept, so Children holds
 * one copy of the body per item. The parameter names are removed once the loop ends, and output is
 * only the children's markup, with no FOR tags.
 */
namespace SelneRia.POS.Receipt.Models.ReceiptNode
{
    using Builders;
    using Framework.Models.ReceiptNode;
    using Framework.Models.Variables;
    using Framework.ReceiptNode;
    using Models.Variables;
    using System;
    using System.Collections.Generic;
    using System.Xml;

    internal class ForNode : ParentNodeBase, IProceduralNode
    {
        public const string NODETYPE = "FOR";

        /// <summary>
        /// Names of the temporary parameters added for all items, kept so they can be removed after
        /// the loop; the list is created or emptied at the start of each parse.
        /// </summary>
        private List<string> addedParameter;
        private string each;

        public ForNode(XmlNode source)
            : base(source)
        {
        }

        public ForNode(XmlNode source, XMLReceiptBuilder builder)
            : base(source, builder)
        {
        }

        public override string NodeType => NODETYPE;

        [System.Xml.Serialization.XmlAttribute("Each")]
        public string Each
        {
            get { return each; }
            // Stored in lower case, so the variable lookup uses the lower-case form of the
            // attribute value.
            set { each = value.ToLower(); }
        }

        protected override void OnParse(XmlNode source)
        {
            foreach (XmlAttribute attribute in source.Attributes)
            {
                this.OnProcessAttribute(attribute);
            }

            if (addedParameter == null)
            {
                addedParameter = new List<string>();
            }
            else
            {
                addedParameter.Clear();
            }

            var templateBuilder = this.Builder as XMLTemplateBuilderPrinter;

            // If the name is not a variable, or the variable is not a collection, parsing stops
            // here: the node gets no children and writes nothing.
            if (templateBuilder.ReceiptData.Variables.ContainsKey(this.Each) == false)
            {
                return;
            }

            var varialble = templateBuilder.ReceiptData.Variables[this.Each] as CollectionVariable;

            if (varialble == null)
            {
                return;
            }

            foreach (IVariable vars in varialble.Value)
            {
                this.UpdateCurrentParameter(vars,  templateBuilder.ReceiptData);

                foreach (XmlNode childNode in source.ChildNodes)
                {
                    if (childNode.NodeType == XmlNodeType.Element)
                    {
                        INode node = this.Builder.Serialize(childNode);

                        this.OnProcessChildNode(node);
                    }
                }
            }

            this.ClearCurrentParameter(templateBuilder.ReceiptData);
        }

        protected override string OnGetXml()
        {
            return this.GetChildrenString();
        }

        private void UpdateCurrentParameter(IVariable vars, Framework.Models.ReceiptData.IReceiptData receiptData)
        {
            // A composite item adds each of its member variables as a separate parameter; any
            // other item is added as one parameter under its own name.
            if (vars is CompositeVariable)
            {
                var cvars = vars as CompositeVariable;

                foreach (IVariable variable in cvars.Value)
                {
                    addedParameter.Add(variable.Name);
                    receiptData.AddTempParameter(variable);
                }

            }
            else
            {
                addedParameter.Add(vars.Name);
                receiptData.AddTempParameter(vars);
            }
        }

        private void ClearCurrentParameter( Framework.Models.ReceiptData.IReceiptData receiptData)
        {
            foreach (var key in addedParameter)
            {
                receiptData.RemoveTempParameter(key);
            }
        }
    }
}
