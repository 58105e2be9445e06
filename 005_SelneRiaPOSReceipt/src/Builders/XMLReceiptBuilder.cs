/*
 * Turns receipt XML text into a tree of INode objects by mapping element names to node classes.
 * SerializeDocument parses the text and wraps the document element in a RootNode, handing this
 * builder to it. Serialize looks the element name up in a registry that the constructor fills
 * through RegisterReceiptNodes, and falls back to GenericNode for unknown names. Subclasses can
 * change node creation, value conversion and set-value handling through the protected virtual
 * hooks.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using SelneRia.POS.Receipt.Framework;
using SelneRia.POS.Receipt.Framework.Models.ReceiptNode;
using SelneRia.POS.Receipt.Helpers;
using SelneRia.POS.Receipt.Models.ReceiptNode;

namespace SelneRia.POS.Receipt.Builders
{
    public class XMLReceiptBuilder
    {
        private static XMLReceiptBuilder instance;
        /// <summary>
        /// Keys use the default case-sensitive comparer, so an element named "text" does not match
        /// "TEXT" and becomes a GenericNode.
        /// </summary>
        private Dictionary<string, Type> nodeTypes = new Dictionary<string, Type>();

        public XMLReceiptBuilder()
        {
            // RegisterReceiptNodes is virtual, so an override runs here before the subclass
            // constructor body has run.
            RegisterReceiptNodes();
        }

        /// <summary>
        /// The shared instance is created on first access and is always a base XMLReceiptBuilder,
        /// so subclass overrides never apply to it.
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
            doc.LoadXml(xmlData);
            // The document element always becomes a RootNode, whatever its name, without a
            // registry lookup.
            return new RootNode(doc.DocumentElement, this);
        }

        public void RegisterType(string name, Type nodeType)
        {
            // Assigning through the indexer replaces an earlier registration, so a later
            // RegisterType("TEXT", ...) overrides the built-in mapping.
            nodeTypes[name] = nodeType;
        }

        public INode Serialize(XmlNode node)
        {
            return OnSerialize(node);
        }

        public object ProcessValue(string value, Type returnType)
        {
            return OnProcessValue(value, returnType);
        }

        public void RegisterSetValue(string key, object value)
        {
            OnRegisterSetValue(key, value);
        }

        protected virtual void OnRegisterSetValue(string key, object value)
        {
           
        }

        protected virtual INode OnSerialize(XmlNode node)
        {
            // The registered type needs a public constructor that accepts the XmlNode and this
            // builder, and it must implement INode; otherwise Activator or the cast throws.
            if (nodeTypes.ContainsKey(node.Name))
                return (INode)Activator.CreateInstance(nodeTypes[node.Name], node, this);
            else
                return new GenericNode(node, this);
        }

        protected virtual void RegisterReceiptNodes()
        {
            RegisterType("XML", typeof(RootNode));
            RegisterType("DOCUMENT", typeof(DocumentNode));
            RegisterType("CALL", typeof(CallNode));
            RegisterType("SUB", typeof(SubNode));
            RegisterType("MARGIN", typeof(MarginNode));
            RegisterType("FONT", typeof(FontNode));
            RegisterType("PICTURE", typeof(PictureNode));
            RegisterType("TABLE", typeof(TableNode));
            RegisterType("COLUMNHEADER", typeof(ColumnHeaderNode));
            RegisterType("ROW", typeof(RowNode));
            RegisterType("COLUMNDATA", typeof(ColumnDataNode));
            RegisterType("TEXT", typeof(TextNode));
            RegisterType("BARCODE", typeof(BarCodeNode));
            RegisterType("NEWPAGE", typeof(NewPageNode));
            RegisterType("PARAGRAPH", typeof(ParagraphNode));
            RegisterType("SET", typeof(SetNode));
            RegisterType("OPOS", typeof(OposNode));
        }

        protected virtual object OnProcessValue(string value, Type returnType)
        {
            return DataParser.ConvertTo(returnType, value);
        }
    }
}
