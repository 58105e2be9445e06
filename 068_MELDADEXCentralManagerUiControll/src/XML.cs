using System.Xml;

namespace MELDADEX.Central.Manager.UiControllers
{
    /// <summary>
    /// A small XML document for stored screen settings: read an element's text, and build a
    /// document element by element.
    /// </summary>
    public class XML : XmlDocument
    {
        public XML()
        {
        }

        public XML(string xml)
        {
            LoadXml(xml);
        }

        /// <summary>
        /// The text of the named child of the node; empty when the node or the child is missing.
        /// </summary>
        public string XMLString(XmlNode node, string name)
        {
            return node?.SelectSingleNode(name)?.InnerText ?? string.Empty;
        }

        public XmlNode CreateDocumentElement(string name)
        {
            return AppendChild(CreateElement(name));
        }

        public XmlNode AddChildNode(XmlNode parent, string name)
        {
            return parent.AppendChild(CreateElement(name));
        }

        public XmlNode AddChildNode(XmlNode parent, XmlNode child)
        {
            return parent.AppendChild(child);
        }

        public XmlNode Element(string name, string text)
        {
            var element = CreateElement(name);
            element.InnerText = text;
            return element;
        }

        /// <summary>
        /// The whole document as text, as it is stored.
        /// </summary>
        public string XMLConfigOptions => OuterXml;
    }
}
