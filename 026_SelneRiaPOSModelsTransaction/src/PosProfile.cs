using System.Xml;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Enumerations;

namespace SelneRia.POS.Models.Transaction
{
    /// <summary>
    /// Reads terminal settings from the XML held in Profile. Each setting is a child element of the
    /// borPOSProfile root, looked up by name, not an XML attribute.
    /// </summary>
    public class PosProfile : BaseValidationModel, POSProfile
    {
        #region private
        /// <summary>
        /// Parsed once, on first read. Changing Profile afterwards does not affect values read
        /// through this instance.
        /// </summary>
        private XmlDocument configDoc;
        // Attribute name in config file.
        private const string LOGOFFTIME = "IdleLogoffTimeout";
        private const string MAXRETURNROWS = "MaxReturnRows";
        private const string ISDETAILROWENABLED = "IsDetailRowEnabled";
        private const string ISARINFOSEPARATETAB = "IsARInfoSeparateTab";
        private const string ISPAYMENTENABLED = "IsPaymentEnabled";
        private const string ISSEQUENTIALPAYMENTENABLED = "IsSequentialPaymentEnabled";
        private const string ISWEBBROWSERENABLED = "IsWebBrowserEnabled";
        private const string ISWAMENABLED = "WAMEnable";
        private const string WAMREGION = "RegionID";
        private const string DEFAULTWEBPAGE = "DefaultWebPage ";
        private const string DECIMALPOINT = "NoOfDecimalPoint ";
        private const string MAXSCALECAPACITY = "MaxScaleCapacity";
        private const string SHOWITEMIMAGES = "ShowItemImages";
        private const string CONFIG_ROOT = "borPOSProfile";
        // Weight to POS  configurations added

        private const string WAMSCALEMANUFACTURENAME = "WAM_ScaleManufactureName";
        private const string WAMSCALESERIALNUMBER = "WAM_ScaleSerialNumber";
        private const string WAMSCALEMANUFACTUREYEAR = "WAM_ScaleManufactureYear";
        #endregion

        #region Members

        /// <summary>
        /// ID of the profile.
        /// </summary>
        public int ID
        {
            get;
            set;
        }
        /// <summary>
        /// Profile code.
        /// </summary>
        public string Code
        {
            get;
            set;
        }
        /// <summary>
        /// Profile description
        /// </summary>
        public string Description
        {
            get;
            set;
        }
        /// <summary>
        /// XML configuration.
        /// </summary>
        public string Profile
        {
            get;
            set;
        }
        #endregion

        #region To be used for static configurations

        /// <summary>
        /// Get WAM region.
        /// </summary>
        public WAMRegion WAM_Region
        {
            get
            {
                // The stored integer is cast without checking it against defined WAMRegion
                // members; a missing or non-numeric value gives 0.
                return (WAMRegion)this.GetValueInt(WAMREGION, 0);
            }
        }


        /// <summary>
        /// Get logoff timeout.
        /// </summary>
        public int IdleLogOffTimeout
        {
            get
            {
                return this.GetValueInt(LOGOFFTIME, 0);
            }
        }
        /// <summary>
        /// Get Max. No. of return rows
        /// </summary>
        public int MaxReturnRows
        {
            get
            {
                // Falls back to 1000 when the element is absent, blank or not a valid integer.
                return this.GetValueInt(MAXRETURNROWS, 1000);
            }
        }
        /// <summary>
        /// Get Is Detail row enabled
        /// </summary>
        public bool IsDetailRowEnabled
        {
            get
            {
                return this.GetValueBool(ISDETAILROWENABLED, false);
            }
        }
        /// <summary>
        /// Get Is AR info in separate tab or not.
        /// </summary>
        public bool IsARInfoSeparateTab
        {
            get
            {
                // Unlike most flags here, this defaults to true when unset or unparseable.
                return this.GetValueBool(ISARINFOSEPARATETAB, true);
            }
        }
        /// <summary>
        /// Get Is payment option enabled
        /// </summary>
        public bool IsPaymentEnabled
        {
            get
            {
                return this.GetValueBool(ISPAYMENTENABLED, false);
            }
        }
        /// <summary>
        /// Get Is Sequential Payment option enabled
        /// </summary>
        public bool IsSequentialPaymentEnabled
        {
            get
            {
                return this.GetValueBool(ISSEQUENTIALPAYMENTENABLED, false);
            }
        }
        /// <summary>
        /// Get Is WebBrowser enabled
        /// </summary>
        public bool IsWebBrowserEnabled
        {
            get
            {
                // Defaults to true when unset or unparseable.
                return this.GetValueBool(ISWEBBROWSERENABLED, true);
            }
        }

        public string DefaultWebPage
        {
            get
            {
                return this.GetValue(DEFAULTWEBPAGE, "http://google.com");
            }
        }

        /// <summary>
        /// Get Is WAM enabled
        /// </summary>
        public bool IsWAMEnabled
        {
            get
            {
                return this.GetValueBool(ISWAMENABLED, false);
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Returns the value for particular attribute, else returns default value, if no default value 
        /// a blank string will be returned.
        /// </summary>
        /// <param name="attributeName">The name of the attribute.</param>
        /// <returns>Value of the attribute</returns>        
        public string GetValue(string attributeName, string defaultValue)
        {
            if (this.configDoc == null)
            {
                this.configDoc = this.GetConfiguration();
            }

            string innerValue = this.GetInnerValue(this.configDoc, attributeName);
            // Whitespace-only text counts as missing and yields defaultValue.
            return string.IsNullOrWhiteSpace(innerValue) ? defaultValue : innerValue;
        }
        /// <summary>
        /// Returns the value for particular attribute, a blank string if the attribute is not there.
        /// </summary>
        /// <param name="attributeName">Attribute name.</param>
        /// <returns>Attribute value. If attribute is not present returns a blank string.</returns>
        public string GetValue(string attributeName)
        {
            if (this.configDoc == null)
            {
                this.configDoc = this.GetConfiguration();
            }

            // Returns the raw inner text, whitespace included; an absent element gives an empty
            // string.
            return this.GetInnerValue(this.configDoc, attributeName) ?? string.Empty;
        }

        /// <summary>
        /// Get the boolean value for a particular attribute in the configuration.
        /// </summary>
        /// <param name="attributeName">The name of the attribute.</param>
        /// <returns>Boolean for the attribute.</returns>
        public bool GetValueBool(string attributeName)
        {
            return this.GetValueBool(attributeName, false);
        }

        /// <summary>
        /// Get the boolean value for a particular attribute in the configuration.
        /// </summary>
        /// <param name="attributeName">The name of the attribute.</param>
        /// <param name="defaultValue">The default value to be returned.</param>
        /// <returns>Boolean for the attribute.</returns>
        public bool GetValueBool(string attributeName, bool defaultValue)
        {
            bool result;
            // bool.TryParse accepts only "true" or "false", case-insensitive with surrounding
            // whitespace; values such as "1" or "yes" fall back to the default.
            if (!bool.TryParse(this.GetValue(attributeName), out result))
            {
                result = defaultValue;
            }
            return result;
        }

        /// <summary>
        /// Get the integer value for a particular attribute in the configuration.
        /// </summary>
        /// <param name="attributeName">The name of the attribute.</param>
        /// <returns>Int for the attribute.</returns>
        public int GetValueInt(string attributeName)
        {
            return this.GetValueInt(attributeName, 0);
        }

        /// <summary>
        /// Get the integer value for a particular attribute in the configuration.
        /// </summary>
        /// <param name="attributeName">The name of the attribute.</param>
        /// <param name="defaultValue">The default value to be returned</param>
        /// <returns>Int for the attribute.</returns>
        public int GetValueInt(string attributeName, int defaultValue)
        {
            int result;
            // int.TryParse uses the current culture; decimals such as "12.5" or values outside the
            // int range fall back to the default.
            if (!int.TryParse(this.GetValue(attributeName), out result))
            {
                result = defaultValue;
            }
            return result;
        }

        /// <summary>
        /// Get the nullable integer value for a particular attribute in the configuration
        /// </summary>
        /// <param name="attributeName">Name of the attribute.</param>
        /// <returns>Nullable int for attribute.</returns>
        public int? GetValueNullableInt(string attributeName)
        {
            return this.GetValueNullableInt(attributeName, null);
        }

        /// <summary>
        /// Get the nullable integer value for a particular attribute in the configuration
        /// </summary>
        /// <param name="attributeName">Name of the attribute.</param>
        /// <param name="defaultValue">Default value to be returned</param>
        /// <returns>Nullable int for attribute.</returns>
        public int? GetValueNullableInt(string attributeName, int? defaultValue)
        {
            int result;
            // Returns null for a missing or unparseable value unless a default is supplied.
            if (int.TryParse(this.GetValue(attributeName), out result))
            {
                return result;
            }

            return defaultValue;
        }

        /// <summary>
        /// Get the double value for a particular attribute in the configuration.
        /// </summary>
        /// <param name="attributeName">The name of the attribute.</param>
        /// <returns>Double for the attribute.</returns>
        public double GetValueDouble(string attributeName)
        {
            return this.GetValueDouble(attributeName, 0);
        }

        /// <summary>
        /// Get the double value for a particular attribute in the configuration.
        /// </summary>
        /// <param name="attributeName">The name of the attribute.</param>
        /// <param name="defaultValue">Default value to be returned</param>
        /// <returns>Double for the attribute.</returns>
        public double GetValueDouble(string attributeName, int defaultValue)
        {
            double result;
            // Decimal and group separators follow the current thread culture, so the same text can
            // parse differently on differently configured terminals.
            if (!double.TryParse(this.GetValue(attributeName), out result))
            {
                result = defaultValue;
            }
            return result;
        }

        /// <summary>
        /// Get the configuration document for the store profile.
        /// If configuration is not there a blank document is returned.
        /// </summary>
        /// <returns>Configuration document.</returns>
        private XmlDocument GetConfiguration()
        {
            // Stores the document in configDoc as well as returning it, so the lazy-load checks in
            // GetValue see it.
            this.configDoc = new XmlDocument();
            // With no resolver, external DTDs or entities referenced in the profile are not
            // fetched while loading.
            this.configDoc.XmlResolver = null;
            if (!string.IsNullOrWhiteSpace(this.Profile))
            {
                // Malformed XML throws XmlException here, and it surfaces from every setting
                // getter on first use.
                this.configDoc.LoadXml(this.Profile);
            }
            else
            {
                // A blank profile becomes an empty root element, so every lookup falls through to
                // its default.
                string newConfig = string.Format("<?xml version=\"1.0\" encoding=\"utf-8\" ?><{0} />", CONFIG_ROOT);
                this.configDoc.LoadXml(newConfig);
            }
            return this.configDoc;
        }

        /// <summary>
        /// Get the value from the configuration document for the specified attribute name.
        /// </summary>
        /// <param name="configDoc">The configuration document.</param>
        /// <param name="attributeName">The name of the attribute.</param>
        /// <returns>Inner text of the attribute node, or a blank string.</returns>
        private string GetInnerValue(XmlDocument configDoc, string attributeName)
        {
            string innerValue = string.Empty;

            var node = this.GetNodeBySection(configDoc, attributeName);

            if (node != null)
            {
                // InnerText joins the text of all descendants; an empty element gives an empty
                // string.
                innerValue = node.InnerText;
            }

            return innerValue;
        }

        /// <summary>
        /// For a given section returns the attribute node in the profile configuration
        /// </summary>
        /// <param name="configDoc">The configuration document.</param>
        /// <param name="attributeName">The name of the section.</param>
        /// <returns>Returns the node in the profile for the attribute name.</returns>
        private XmlNode GetNodeBySection(XmlDocument configDoc, string attributeName)
        {
            // Absolute path from the root, for example "/borPOSProfile/MaxReturnRows". A name
            // containing XPath syntax makes the expression invalid and throws.
            string selectAll = string.Format("/{0}/{1}", CONFIG_ROOT, attributeName);
            // With duplicate elements, only the first match in document order is used.
            return configDoc.SelectSingleNode(selectAll);
        }
        /// <summary>
        /// No. Of Decimal points
        /// </summary>
        public int DecimalPoints
        {
            get
            {
                // Yields 0 when unset or non-numeric.
                return this.GetValueInt(DECIMALPOINT, 0);
            }
        }
        /// <summary>
        /// Get whether item images are shown
        /// </summary>
        public bool ShowItemImages
        {
            get
            {
                return this.GetValueBool(SHOWITEMIMAGES, false);
            }
        }

        /// <summary>
        /// Get Scale name from the profile
        /// </summary>
        public string WAM_ScaleManufactureName
        {
            get
            {
                // Empty string when the profile lacks this element; the scale getters apply no
                // default.
                return this.GetValue(WAMSCALEMANUFACTURENAME);
            }
        }
        /// <summary>
        /// Get Scale Serialnumber from profile
        /// </summary>
        public string WAM_ScaleSerialNumber
        {
            get
            {
                return this.GetValue(WAMSCALESERIALNUMBER);
            }
        }
        /// <summary>
        /// Get Scale Manufacture Year from Profile
        /// </summary>
        public string WAM_ScaleManufactureYear
        {
            get
            {
                return this.GetValue(WAMSCALEMANUFACTUREYEAR);
            }
        }
        #endregion
    }
}
