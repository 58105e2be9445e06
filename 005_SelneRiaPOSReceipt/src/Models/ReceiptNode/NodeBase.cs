using SelneRia.POS.Receipt.Framework.Models.ReceiptNode;
using SelneRia.POS.Receipt.Helpers;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Xml;
using System.Xml.Serialization;
using SelneRia.POS.Receipt.Builders;

namespace SelneRia.POS.Receipt.Models.ReceiptNode
{
    /// <summary>
    /// Base implementation of a converted xml receipt node.
    /// </summary>
    public abstract class NodeBase : INode
    {
        /// <summary>
        /// Backing field for Source.
        /// </summary>
        private readonly XmlNode source;

        /// <summary>
        /// Backing field for Attributes property.
        /// </summary>
        private Dictionary<string, string> attributes;

        /// <summary>
        /// Gets type of node.
        /// </summary>
        public abstract string NodeType { get; }

        /// <summary>
        /// Initializes a new instance of NodeBase.
        /// </summary>
        /// <param name="source">Original receipt node.</param>
        public NodeBase(XmlNode source) : this(source, XMLReceiptBuilder.Instance) { }

        /// <summary>
        /// Initializes a new instance of NodeBase.
        /// </summary>
        /// <param name="source">Original receipt node.</param>
        /// <param name="builder">Xml receipt builder.</param>
        public NodeBase(XmlNode source, XMLReceiptBuilder builder)
        {
            // Set before parsing because each child element is turned into a node through the
            // builder.
            this.Builder = builder;

            // With a null source nothing is parsed, Source stays null, and every property keeps
            // its default.
            if (source != null)
            {
                this.source = source;
                // Parsing runs inside the base constructor and calls virtual methods. Derived
                // field initializers have run at this point, but derived constructor bodies have
                // not.
                this.Parse(source);
            }
        }

        /// <summary>
        /// Gets attched source node.
        /// </summary>
        public XmlNode Source
        {
            get
            {
                return this.source;
            }
        }

        /// <summary>
        /// Gets or sets parent node.
        /// </summary>
        public IParentNode Parent { get; set; }

        /// <summary>
        /// Additional object of node.
        /// </summary>
        public object Tag { get; set; }

        public string Value { get; set; }

        /// <summary>
        /// Gets or sets content value of current node.
        /// </summary>
        public string ContentValue { get; set; }

        /// <summary>
        /// Gets Xml receipt builder.
        /// </summary>
        public XMLReceiptBuilder Builder { get; private set; }

        /// <summary>
        /// Gets a collection which contains original attributes.
        /// </summary>
        public Dictionary<string, string> Attributes
        {
            get
            {
                if (this.attributes == null)
                {
                    this.attributes = new Dictionary<string, string>();
                }

                return this.attributes;
            }
        }

        /// <summary>
        /// Gets xml string representation.
        /// </summary>
        /// <returns></returns>
        public string GetXml()
        {
            return this.OnGetXml();
        }

        /// <summary>
        /// Called when parsing node.
        /// </summary>
        /// <param name="source">Source attribute.</param>
        protected virtual void OnParse(XmlNode source)
        {
            // The order is attributes, then the node's own text, then element children in document
            // order. A later child overrides an earlier one for single-valued properties.
            foreach (XmlAttribute attribute in source.Attributes)
            {
                this.OnProcessAttribute(attribute);
            }

            this.OnProcessText(source);

            foreach (XmlNode xmlNode in source.ChildNodes)
            {
                // Only elements become child nodes. Text, comments and whitespace are skipped here
                // and left to OnProcessText.
                if (xmlNode.NodeType == XmlNodeType.Element)
                {
                    var childNode = Builder.Serialize(xmlNode);
                    this.OnProcessChildNode(childNode);
                }
            }
        }

        /// <summary>
        /// Called when processing text of node.
        /// </summary>
        /// <param name="source">Source node.</param>
        protected virtual void OnProcessText(XmlNode source)
        {
            // InnerText includes the text of all descendants. Every text-mapped property receives
            // the same converted value.
            var result = this.ProcessValue(source.InnerText.Trim(), typeof(string));
            var propertyInfos = this.GetPropertiesByText();

            foreach (var propertyInfo in propertyInfos)
            {
                propertyInfo.SetValue(this, result);
            }

            this.ContentValue = DataParser.ToString(result);
        }

        /// <summary>
        /// Called when processing child node.
        /// </summary>
        /// <param name="childNode">Child node.</param>
        protected virtual void OnProcessChildNode(INode childNode)
        {
            // Any exception is swallowed. A child that fails conversion stops the remaining
            // properties for that child, and parsing continues with the next child.
            try
            {
                var propertyInfos = this.GetPropertiesByElement(childNode.NodeType);

                foreach (var propertyInfo in propertyInfos)
                {
                    // Lists are checked first and the child is appended, so repeated elements
                    // accumulate. The list getters shown create their list on first read, so
                    // GetValue does not return null for them.
                    if (typeof(System.Collections.IList).IsAssignableFrom(propertyInfo.PropertyType))
                    {
                        (propertyInfo.GetValue(this) as System.Collections.IList).Add(childNode);
                    }
                    else if (typeof(INode).IsAssignableFrom(propertyInfo.PropertyType))
                    {
                        // A single node-typed property keeps only the last matching child.
                        propertyInfo.SetValue(this, childNode);
                    }
                    else
                    {
                        // Scalar properties are converted from the child's trimmed text by the
                        // builder.
                        var result = this.ProcessValue(childNode.Source.InnerText.Trim(), propertyInfo.PropertyType);

                        propertyInfo.SetValue(this, result);

                        // A GenericNode child keeps the converted form, so GetXml writes back the
                        // value as the property holds it.
                        if (result != null && childNode is GenericNode)
                        {
                            (childNode as GenericNode).ContentValue = DataParser.ToString(result);
                        }
                    }
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Called when processing its attribute.
        /// </summary>
        /// <param name="attribute">Current attribute.</param>
        protected virtual void OnProcessAttribute(XmlAttribute attribute)
        {
            // The raw attribute strings are kept so GetXml can write them back. A repeated name
            // replaces the earlier entry rather than throwing.
            this.Attributes[attribute.Name] = attribute.Value;

            var propertyInfos = this.GetPropertiesByXmlAttribute(attribute.Name);

            foreach (var propertyInfo in propertyInfos)
            {
                // Attributes are converted with DataParser, not through the builder's
                // ProcessValue.
                propertyInfo.SetValue(this, DataParser.ConvertTo(propertyInfo.PropertyType, attribute.Value));
            }
        }

        /// <summary>
        /// Called when processing value of node
        /// </summary>
        /// <param name="value">Source value.</param>
        /// <param name="returnType">Return type.</param>
        /// <returns>Processed value.</returns>
        protected virtual object OnProcessValue(string value, Type returnType)
        {
            // Conversion is delegated to the builder, so subclasses that do not override this
            // share one conversion rule.
            return this.Builder.ProcessValue(value, returnType);
        }

        /// <summary>
        /// Gets xml string representation.
        /// </summary>
        /// <returns></returns>
        protected virtual string OnGetXml()
        {
            string xml = string.Format("<{0}", this.NodeType);
            xml += GetAttributesString();
            // A leaf node is written on one line, for example <TOP>0.5</TOP> followed by CRLF.
            xml += (string.Format(">{0}</{1}>\r\n", GetTextString(), this.NodeType));

            return xml;
        }

        /// <summary>
        /// Gets xml representation of attributes 
        /// </summary>
        /// <returns></returns>
        protected virtual string GetAttributesString()
        {
            string xml = string.Empty;

            foreach (var attribute in this.Attributes)
            {
                // Each attribute is written with spaces around "=", as in ' Name = "F1"'. Its
                // value passes through FormatText.
                xml += string.Format(" {0} = \"{1}\"", attribute.Key, this.FormatText(attribute.Value));
            }

            return xml;
        }

        protected virtual string GetTextString()
        {
            return this.FormatText(this.ContentValue);
        }

        /// <summary>
        /// Process value.
        /// </summary>
        /// <param name="value">Source value.</param>
        /// <param name="returnType">Return type.</param>
        /// <returns>Processed value.</returns>
        protected object ProcessValue(string value, Type returnType)
        {
            return this.OnProcessValue(value, returnType);
        }

        /// <summary>
        /// Formats the text.
        /// </summary>
        /// <param name="text">The text.</param>
        /// <returns></returns>
        protected string FormatText(string text)
        {
            return text.FormatString();
        }

        /// <summary>
        /// Parses source xml node.
        /// </summary>
        /// <param name="source"></param>
        private void Parse(XmlNode source)
        {
            this.OnParse(source);
        }

    }
}
