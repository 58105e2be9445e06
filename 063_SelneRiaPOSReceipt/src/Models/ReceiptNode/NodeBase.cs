/*
 * Base for every receipt node. The constructor parses the XML source at once: it stores the
 * attributes, takes the text, and turns each element child into a node through the builder's
 * Serialize before passing it to OnProcessChildNode. Properties are filled by reflection from
 * attribute, text and element names, with values converted through the builder's ProcessValue, and
 * GetXml rebuilds markup from what was stored. Because parsing runs inside this constructor, every
 * override it reaches executes before any subclass constructor body.
 */
namespace SelneRia.POS.Receipt.Models.ReceiptNode
{
    using Builders;
    using Framework.Models.ReceiptNode;
    using SelneRia.POS.Receipt.Helpers;
    using System;
    using System.Collections.Generic;
    using System.Reflection;
    using System.Web;
    using System.Xml;

    internal abstract class NodeBase : INode
    {
        private readonly XmlNode source = null;
        private Dictionary<string, string> attributes = null;

        public abstract string NodeType
        {
            get;
        }

        public NodeBase(XmlNode source)
            : this(source, XMLReceiptBuilder.Instance)
        {
        }

        public NodeBase(XmlNode source, XMLReceiptBuilder builder)
        {
            Builder = builder;

            // A null source builds an empty node: nothing is parsed and Source stays null.
            if (source != null)
            {
                this.source = source;
                Parse(source);
            }
        }

        public XmlNode Source => source;

        public IParentNode Parent
        {
            get;
            set;
        }

        public object Tag
        {
            get;
            set;
        }

        public string Value
        {
            get;
            set;
        }

        public string ContentValue
        {
            get;
            set;
        }

        public XMLReceiptBuilder Builder
        {
            get;
            private set;
        }

        /// <summary>
        /// Created on first access; OnProcessAttribute fills it and GetAttributesString writes it
        /// back.
        /// </summary>
        public Dictionary<string, string> Attributes
        {
            get
            {
                if (attributes == null)
                {
                    attributes = new Dictionary<string, string>();
                }

                return attributes;
            }
        }

        public string GetXml()
        {
            return OnGetXml() ;
        }

        /// <summary>
        /// The order matters: attributes first, then the node's own text, then element children in
        /// document order. Comments, text and other non-element children are never turned into
        /// nodes.
        /// </summary>
        protected virtual void OnParse(XmlNode source)
        {
            foreach (XmlAttribute attribute in source.Attributes)
            {
                OnProcessAttribute(attribute);
            }

            OnProcessText(source);

            foreach (XmlNode childNode in source.ChildNodes)
            {
                if (childNode.NodeType == XmlNodeType.Element)
                {
                    var node = Builder.Serialize(childNode);
                    OnProcessChildNode(node);
                }
            }
        }

        protected virtual void OnProcessText(XmlNode source)
        {
            // InnerText includes all descendant text, not just direct text, so for a node with
            // children their text is joined in here as well.
            var val = ProcessValue(source.InnerText.Trim(), typeof(string));

            IEnumerable<PropertyInfo> propertyInfos = this.GetPropertiesByText<NodeBase>();

            foreach (var propertyInfo in propertyInfos)
            {
                propertyInfo.SetValue(this, val);
            }

          
            ContentValue = DataParser.ToString(val);
        }

        /// <summary>
        /// Each property matched to the child's node type is filled according to its kind. A list
        /// property gets the child appended, an INode property gets the child itself, and any other
        /// property gets the child's trimmed text converted to its own type.
        /// </summary>
        protected virtual void OnProcessChildNode(INode childNode)
        {
            // Any exception, such as a value that cannot be converted, skips the remaining
            // properties for this child. Parent nodes still add the child to Children afterwards.
            try
            {
                IEnumerable<PropertyInfo> properties = this.GetPropertiesByElement<NodeBase>(childNode.NodeType);

                foreach (var propertyInfo in properties)
                {
                    if (typeof(System.Collections.IList).IsAssignableFrom(propertyInfo.PropertyType))
                    {
                        // This relies on the getter returning a list, which is why the subclasses'
                        // list properties create their lists on first read.
                        var li = propertyInfo.GetValue(this) as System.Collections.IList;
                        li.Add(childNode);
                    }
                    else if (typeof(INode).IsAssignableFrom(propertyInfo.PropertyType))
                    {
                        propertyInfo.SetValue(this, childNode);
                    }
                    else
                    {
                        var val = ProcessValue(childNode.Source.InnerText.Trim(), propertyInfo.PropertyType);

                        propertyInfo.SetValue(this, val);

                        // The converted value is written back to a generic child, so that child's
                        // own output shows the converted form and not the raw text.
                        if (val != null && childNode is GenericNode)
                        {
                            (childNode as GenericNode).ContentValue = DataParser.ToString(val);
                        }
                    }
                }
            }
            catch (Exception)
            {
                // Do as unknow node
            }
        }

        protected virtual void OnProcessAttribute(XmlAttribute attribute)
        {
            // Every attribute is stored as written, for output, whether or not a property is
            // mapped to it. Mapped properties also receive the value converted to their type by
            // DataParser.ConvertTo.
            Attributes[attribute.Name] = attribute.Value;

            IEnumerable<PropertyInfo> pi = this.GetPropertiesByXmlAttribute<NodeBase>(attribute.Name);

            foreach (var p in pi)
            {
                p.SetValue(this, DataParser.ConvertTo(p.PropertyType, attribute.Value));
            }
        }

        protected virtual object OnProcessValue(string value, Type returnType)
        {
            return Builder.ProcessValue(value, returnType);
        }

        protected virtual string OnGetXml()
        {
            return string.Format("<{0}", NodeType) +
                GetAttributesString() +
                string.Format(">{0}</{1}>\r\n", GetTextString(), NodeType);
        }

        protected virtual string GetAttributesString()
        {
            var result = string.Empty;

            foreach (var attribute in Attributes)
            {
                // Written with spaces around "=": Name="A&B" comes out as Name = "A&amp;B".
                result += string.Format(" {0} = \"{1}\"", attribute.Key, FormatText(attribute.Value));
            }

            return result;
        }

        protected virtual string GetTextString()
        {
            return FormatText(ContentValue);
        }

        protected object ProcessValue(string value, Type returnType)
        {
            return OnProcessValue(value, returnType);  
        }

        protected string FormatText(string text)
        {
            // Decoding first stops already-escaped text from being escaped twice: both "&" and
            // "&amp;" come out as "&amp;".
            return HttpUtility.HtmlEncode(HttpUtility.HtmlDecode(text));
        }

        private void Parse(XmlNode source)
        {
            OnParse(source);
        }
    }
}
