/*
 * Expands a FOR template element once per item of a named collection variable. While parsing, it
 * looks up the Each attribute as a CollectionVariable in the template builder's receipt data. For
 * each item it registers that item as temporary parameters, then re-serializes every child element
 * so the children see the current item, keeping all the resulting child nodes. After the loop the
 * temporary parameters are removed, and rendering concatenates the children's output.
 */
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using SelneRia.POS.Device.NewReceiptPrinter.Builders;
using SelneRia.POS.Device.NewReceiptPrinter.Models.Variables;
using SelneRia.POS.Receipt.Builders;
using SelneRia.POS.Receipt.Framework.Models.ReceiptNode;
using SelneRia.POS.Receipt.Models.ReceiptNode;

namespace SelneRia.POS.Device.NewReceiptPrinter.Models.ReceiptNode
{
    public class ForNode : ParentNodeBase
    {
        public const string NODETYPE = "FOR";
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

        public override string NodeType
        {
            get { return NODETYPE; }
        }

        [XmlAttribute(AttributeName = "Each")]
        public string Each
        {
            get { return each; }
            // Lowercased to match the lowercased keys that VariableCollection.AddOrUpdate stores.
            set { each = value.ToLower(); }
        }

        protected override void OnParse(XmlNode source)
        {
            //Get Attribute
            foreach (XmlAttribute item in source.Attributes)
            {
                OnProcessAttribute(item);
            }

            // Reset on each parse so cleanup removes only the names this parse added.
            if (addedParameter == null)
            {
                addedParameter = new List<string>();
            }
            else
            {
                addedParameter.Clear();
            }

            var templateBuilder = Builder as XMLTemplateBuilder;
            //Collection Value
            if (!templateBuilder.ReceiptData.Variables.ContainsKey(Each))
            {
                // An unknown name yields no children, so the loop renders as empty text; a
                // variable that is not a CollectionVariable has the same result below.
                return;
            }
            var collectionVariable = templateBuilder.ReceiptData.Variables[Each] as CollectionVariable;
            if (collectionVariable == null)
            {
                return;
            }
            // Children accumulate across iterations in item order; for example, three items and
            // two child elements give six child nodes.
            foreach (var item in collectionVariable.Value)
            {
                UpdateCurrentParameter(item, templateBuilder.ReceiptData);
                //Get Child Node
                foreach (XmlNode node in source.ChildNodes)
                {
                    if (node.NodeType == XmlNodeType.Element)
                    {
                        INode childNode = Builder.Serialize(node);
                        OnProcessChildNode(childNode);
                    }
                }
            }
            ClearCurrentParameter(templateBuilder.ReceiptData);
        }

        protected override string OnGetXml()
        {
            return GetChildrenString();
        }

        private void UpdateCurrentParameter(Framework.Models.Variables.IVariable vars, Framework.Models.ReceiptData.IReceiptData receiptData)
        {
            // A composite item contributes each member under the member's own name rather than the
            // composite's; for example, members Qty and Price become two parameters.
            if (vars is CompositeVariable)
            {
                foreach (var item in (vars as CompositeVariable).Value)
                {
                    addedParameter.Add(item.Name);
                    receiptData.AddTempParameter(item);
                }
            }
            else
            {
                addedParameter.Add(vars.Name);
                receiptData.AddTempParameter(vars);
            }
            
        }

        private void ClearCurrentParameter(Framework.Models.ReceiptData.IReceiptData receiptData)
        {
            foreach (var item in addedParameter)
            {
                receiptData.RemoveTempParameter(item);
            }
        }
    }
}
