using System.Linq;
using System.Xml;

namespace SelneRia.POS.Core.Shared.Helpers
{
    public static class XmlHelper
    {
        /// <summary>
        /// Drops the characters that XML 1.0 cannot hold. Null stays null.
        /// </summary>
        public static string CleanInvalidXmlChars(string text)
        {
            return text == null ? null : new string(text.Where(XmlConvert.IsXmlChar).ToArray());
        }

        /// <summary>
        /// True when the text is a well-formed XML document.
        /// </summary>
        public static bool ValidateXML(string text)
        {
            if (string.IsNullOrWhiteSpace(text))
                return false;
            try
            {
                new XmlDocument().LoadXml(text);
                return true;
            }
            catch (XmlException)
            {
                return false;
            }
        }

        /// <summary>
        /// The text as an XML document, or null when it is not well-formed XML.
        /// </summary>
        public static XmlDocument GetXmlDocument(string text)
        {
            if (!ValidateXML(text))
                return null;
            var document = new XmlDocument();
            document.LoadXml(text);
            return document;
        }

        /// <summary>
        /// The attribute of /root/node, or null when the node or the attribute is missing.
        /// </summary>
        public static string GetAttributeValue(XmlDocument document, string root, string node, string attribute)
        {
            var element = document?.SelectSingleNode(string.Format("/{0}/{1}", root, node));
            return element?.Attributes?[attribute]?.Value;
        }
    }
}
