/*
 * Reads item matrix layout settings from attributes on the root element of an XML string. Each
 * setting falls back to a fixed default when there is no XML, the attribute is missing, or its
 * text does not parse. The XML is parsed once in the constructor into _configDoc, and every
 * property getter queries it again through GetValue, GetAttributeValue and GetNodeBySection.
 */
namespace SelneRia.POS.Core.Shared
{
    using System.Xml;

    public class MatrixLayoutSettings
    {

        private string _doc = string.Empty;
        XmlDocument _configDoc = new System.Xml.XmlDocument();

        private const string APP_ITEMMATRIXVIEW = "ItemMatrixView";

        /// <summary>
        /// With no XML, every property returns its default, such as 9 columns and a visible header.
        /// </summary>
        public MatrixLayoutSettings() { }

        /// <summary>
        /// A null, empty or whitespace document is stored but not parsed; malformed XML makes the
        /// constructor throw XmlException.
        /// </summary>
        public MatrixLayoutSettings(string doc)
        {
            this._doc = doc;

            if (!string.IsNullOrWhiteSpace(this._doc))
                this._configDoc = this.GetConfiguration();
        }

        /// <summary>
        /// Example: &lt;ItemMatrixView NumberColumnsInTheView="12"/&gt; gives 12, while a missing
        /// or non-numeric value such as "abc" gives 9.
        /// </summary>
        public int ItemMatrixView_NumberColumnsInTheView
        {
            get { return this.GetValueInt(APP_ITEMMATRIXVIEW, "NumberColumnsInTheView", 9); }
        }

        public int ItemMatrixView_Layout2Dimension_Row
        {
            get { return this.GetValueInt(APP_ITEMMATRIXVIEW, "Layout2Dimension_Row", 1); }
        }

        public int ItemMatrixView_Layout2Dimension_Column
        {
            get { return this.GetValueInt(APP_ITEMMATRIXVIEW, "Layout2Dimension_Column", 2); }
        }

        public int ItemMatrixView_Layout3Dimension_Row
        {
            get { return this.GetValueInt(APP_ITEMMATRIXVIEW, "Layout3Dimension_Row", 1); }
        }

        public int ItemMatrixView_Layout3Dimension_Column
        {
            get { return this.GetValueInt(APP_ITEMMATRIXVIEW, "Layout3Dimension_Column", 2); }
        }

        public int ItemMatrixView_Layout3Dimension_Selector
        {
            get { return this.GetValueInt(APP_ITEMMATRIXVIEW, "Layout3Dimension_Selector", 3); }
        }

        /// <summary>
        /// bool.TryParse accepts "true" or "false" in any letter case; other text such as "1" or
        /// "yes" gives false.
        /// </summary>
        public bool ItemMatrixView_HideMatrixHeader
        {
            get { return this.GetValueBool(APP_ITEMMATRIXVIEW, "HideMatrixHeader", false); }
        }

        /// <summary>
        /// Returns an empty string when no document was given or the attribute is absent, which
        /// makes every typed parser fail and use its default. Checking _doc rather than _configDoc
        /// keeps the empty default document from being queried.
        /// </summary>
        private string GetValue(string sectionPath, string attributeName)
        {
            string value = string.Empty;

            if (!string.IsNullOrWhiteSpace(this._doc))
            {
                var attributeValue = GetAttributeValue(this._configDoc, sectionPath, attributeName);

                if (attributeValue != null)
                    value = attributeValue.Value;
            }

            return value ?? string.Empty;
        }

        private bool GetValueBool(string sectionPath, string attributeName)
        {
            return this.GetValueBool(sectionPath, attributeName, false);
        }

        private bool GetValueBool(string sectionPath, string attributeName, bool defaultValue)
        {
            bool result;
            if (!bool.TryParse(this.GetValue(sectionPath, attributeName), out result))
                result = defaultValue;
            return result;
        }

        private int GetValueInt(string sectionPath, string attributeName)
        {
            return this.GetValueInt(sectionPath, attributeName, 0);
        }

        private int GetValueInt(string sectionPath, string attributeName, int defaultValue)
        {
            int result;
            if (!int.TryParse(this.GetValue(sectionPath, attributeName), out result))
                result = defaultValue;
            return result;
        }

        private int? GetValueNullableInt(string sectionPath, string attributeName)
        {
            return this.GetValueNullableInt(sectionPath, attributeName, null);
        }

        private int? GetValueNullableInt(string sectionPath, string attributeName, int? defaultValue)
        {
            int result;
            if (!int.TryParse(this.GetValue(sectionPath, attributeName), out result))
                return defaultValue;
            return result;
        }

        private double GetValueDouble(string sectionPath, string attributeName)
        {
            return this.GetValueDouble(sectionPath, attributeName, 0);
        }

        private double GetValueDouble(string sectionPath, string attributeName, int defaultValue)
        {
            double result;
            if (!double.TryParse(this.GetValue(sectionPath, attributeName), out result))
                result = defaultValue;
            return result;
        }

        private XmlAttribute GetAttributeValue(XmlDocument configDoc, string section, string attributeName)
        {
            XmlAttribute returnValue = null;
            XmlNode node = this.GetNodeBySection(configDoc, section);

            if (node != null)
            {
                // Attribute lookup by name is case-sensitive and returns null when the attribute
                // is absent.
                returnValue = node.Attributes[attributeName];
            }

            return returnValue;
        }

        /// <summary>
        /// Builds an absolute XPath, so the section must be the root element's name; a matching
        /// element nested deeper is not found, and every setting falls back to its default.
        /// </summary>
        private XmlNode GetNodeBySection(XmlDocument configDoc, string section)
        {
            string sectionPath = string.Format("/{0}", section);

            return configDoc.SelectSingleNode(sectionPath);
        }

        private XmlDocument GetConfiguration()
        {
            var returnValue = new XmlDocument();
            // Setting XmlResolver to null stops LoadXml from resolving external DTDs or entities
            // that the document references.
            returnValue.XmlResolver = null;

            returnValue.LoadXml(this._doc);

            return returnValue;
        }
    }
}
