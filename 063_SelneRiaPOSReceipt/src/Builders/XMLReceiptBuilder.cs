using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Receipt.Framework.Models.ReceiptNode;
using SelneRia.POS.Receipt.Helpers;
using SelneRia.POS.Receipt.Models.Variables;
using System;
using System.Collections.Generic;
using System.Linq.Dynamic;
using System.Web;
using System.Xml;

namespace SelneRia.POS.Receipt.Builders
{
    /// <summary>
    /// Builds a node tree from XML and picks the node class by element name. Names that aren't
    /// registered become GenericNode.
    /// </summary>
    class XMLReceiptBuilder
    {
        private static XMLReceiptBuilder instance;

        private Dictionary<string, Type> nodeTypes = new Dictionary<string, Type>();

        /// <summary>
        /// RegisterReceiptNodes is virtual, so a subclass override runs here, before the subclass
        /// constructor body sets its own fields.
        /// </summary>
        public XMLReceiptBuilder()
        {
            this.RegisterReceiptNodes();
        }

        /// <summary>
        /// Always holds a base XMLReceiptBuilder. The template printer is constructed directly with
        /// its receipt data.
        /// </summary>
        public static XMLReceiptBuilder Instance
        {
            get
            {

                if (instance == null)
                {
                    instance = new XMLReceiptBuilder();
                }

                return instance;
            }
           
        }
        public INode SerializeDocument(string xmlData)
        {
            XmlDocument doc = new XmlDocument();
            // Malformed XML throws XmlException. The document element is always wrapped in
            // RootNode, whatever its name.
            doc.LoadXml(xmlData);
            return new SelneRia.POS.Receipt.Models.ReceiptNode.RootNode(doc.DocumentElement, this);
        }

        public void RegisterType(string name, Type nodeType)
        {
            // Registering an existing name replaces the earlier type, which lets a subclass swap
            // ROW.
            this.nodeTypes[name] = nodeType;
        }

        public INode Serialize(XmlNode node)
        {
            return this.OnSerialize(node);
        }

        public object ProcessValue(string value, Type returnType)
        {
            return this.OnProcessValue(value, returnType);
        }

        public void RegisterSetValue(string key, object value)
        {
            this.OnRegisterSetValue(key, value);
        }

        /// <summary>
        /// Hook with no default behaviour.
        /// </summary>
        protected virtual void OnRegisterSetValue(string key, object value)
        {
        }

        protected virtual INode OnSerialize(XmlNode node)
        {
            // The name match is case-sensitive, so "row" and "ROW" are different elements.
            if (this.nodeTypes.ContainsKey(node.Name))
            {
                // The registered type needs a public constructor taking the XmlNode and this
                // builder, otherwise CreateInstance throws.
                return Activator.CreateInstance(this.nodeTypes[node.Name], node, this) as INode;
            }
            else
            {
                return new SelneRia.POS.Receipt.Models.ReceiptNode.GenericNode(node, this);
            }
        }

        protected virtual void RegisterReceiptNodes()
        {
            this.RegisterType("XML", typeof(SelneRia.POS.Receipt.Models.ReceiptNode.RootNode));
            this.RegisterType("DOCUMENT", typeof(SelneRia.POS.Receipt.Models.ReceiptNode.DocumentNode));
            this.RegisterType("CALL", typeof(SelneRia.POS.Receipt.Models.ReceiptNode.CallNode));
            this.RegisterType("SUB", typeof(SelneRia.POS.Receipt.Models.ReceiptNode.SubNode));

            this.RegisterType("MARGIN", typeof(SelneRia.POS.Receipt.Models.ReceiptNode.MarginNode));
            this.RegisterType("FONT", typeof(SelneRia.POS.Receipt.Models.ReceiptNode.FontNode));
            this.RegisterType("PICTURE", typeof(SelneRia.POS.Receipt.Models.ReceiptNode.PictureNode));

            this.RegisterType("TABLE", typeof(SelneRia.POS.Receipt.Models.ReceiptNode.TableNode));
            this.RegisterType("COLUMNHEADER", typeof(SelneRia.POS.Receipt.Models.ReceiptNode.ColumnHeaderNode));
            this.RegisterType("ROW", typeof(SelneRia.POS.Receipt.Models.ReceiptNode.RowNode));
            this.RegisterType("COLUMNDATA", typeof(SelneRia.POS.Receipt.Models.ReceiptNode.ColumnDataNode));

            this.RegisterType("TEXT", typeof(SelneRia.POS.Receipt.Models.ReceiptNode.TextNode));
            this.RegisterType("BARCODE", typeof(SelneRia.POS.Receipt.Models.ReceiptNode.BarCodeNode));
            this.RegisterType("NEWPAGE", typeof(SelneRia.POS.Receipt.Models.ReceiptNode.NewPageNode));

            this.RegisterType("PARAGRAPH", typeof(SelneRia.POS.Receipt.Models.ReceiptNode.ParagraphNode));

            this.RegisterType("SET", typeof(SelneRia.POS.Receipt.Models.ReceiptNode.SetNode));

            this.RegisterType("OPOS", typeof(SelneRia.POS.Receipt.Models.ReceiptNode.OposNode));
        }

        protected virtual object OnProcessValue(string value, Type returnType)
        {
            return DataParser.ConvertTo(returnType, value);
        }
    }
}
