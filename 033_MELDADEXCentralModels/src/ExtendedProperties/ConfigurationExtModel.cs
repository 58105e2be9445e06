/*
 * Configuration extension model with four change-notifying properties, of which only
 * CodeRandomWeightEAN13 is listed in ExtendedProperties and so written to and read from XmlData by
 * ExtendedModelHelper. Each setter raises NotifyPropertyChanged and then
 * OnExtendedPropertyChanged, which rebuilds the XML unless a parse is running. RandomWeightXmlData
 * is a plain property outside that mechanism.
 */
using System.Collections.Generic;

namespace MELDADEX.Central.Models.ExtendedProperties
{
    public class ConfigurationExtModel : ExtendedModelBase
    {
        #region Private Fields
        private int centralMode;
        private string serverURL = string.Empty;
        private int doNotAllowNegativeTendering;
        private string codeRandomWeightEAN13 = string.Empty;
        #endregion

        #region Overrides of ExtendedModelBase
        /// <summary>
        /// Built per instance, so properties added with DefineExtendedProperties stay on that
        /// object; the empty-string initial value is non-null and is therefore written out as an
        /// empty Property element.
        /// </summary>
        public override List<PropData> ExtendedProperties { get; } = new List<PropData>()
                                                                     {
                                                                         new PropData()
                                                                         {
                                                                             DisplayName = "CodeRandomWeightEAN13",
                                                                             PropertyName = "CodeRandomWeightEAN13",
                                                                             PropertyType = typeof (string),
                                                                             Value = string.Empty
                                                                         }
                                                                     };
        #endregion

        #region Constructor

        public ConfigurationExtModel()
        {
            centralMode = 0;
            serverURL = string.Empty;
            doNotAllowNegativeTendering = 0;
            codeRandomWeightEAN13 = string.Empty;
        }
        #endregion

        #region Overridable Properties

        public int CentralMode
        {
            get { return centralMode; }
            set
            {
                // Returning early on an equal value avoids a notification and an XML rebuild that
                // would change nothing.
                if (centralMode == value) return;

                centralMode = value;
                this.NotifyPropertyChanged("CentralMode");
                this.OnExtendedPropertyChanged("CentralMode");
            }
        }

        public string ServerURL
        {
            get { return serverURL; }
            set
            {
                if (serverURL == value) return;
                serverURL = value;
                this.NotifyPropertyChanged("ServerURL");
                this.OnExtendedPropertyChanged("ServerURL");
            }
        }

        public int DoNotAllowNegativeTendering
        {
            get { return doNotAllowNegativeTendering; }
            set
            {
                if (doNotAllowNegativeTendering == value) return;
                doNotAllowNegativeTendering = value;
                this.NotifyPropertyChanged("DoNotAllowNegativeTendering");
                this.OnExtendedPropertyChanged("DoNotAllowNegativeTendering");
            }
        }

        public string CodeRandomWeightEAN13
        {
            get { return codeRandomWeightEAN13; }
            set
            {
                if (codeRandomWeightEAN13 == value) return;
                codeRandomWeightEAN13 = value;
                // Copies the new value into its PropData before notifying, because GetXmlData
                // serializes PropData.Value rather than this field; when the set comes from
                // ParseXmlData the PropData already holds the value.
                var propData = ExtendedProperties.Find(p => p.PropertyName == "CodeRandomWeightEAN13");
                if (propData != null) propData.Value = value;
                this.NotifyPropertyChanged("CodeRandomWeightEAN13");
                this.OnExtendedPropertyChanged("CodeRandomWeightEAN13");
            }
        }

        public string RandomWeightXmlData { get; set; }

        #endregion
    }

    /// <summary>
    /// Describes one extended property: its name on the model, label, CLR type and current value. A
    /// non-blank ItemCustomPropertyType sends it to ItemCustomPropertyXmlData instead of XmlData,
    /// and its value is then not pushed into a model property.
    /// </summary>
    public class PropData
    {
        public string PropertyName { get; set; }

        public string DisplayName { get; set; }

        public System.Type PropertyType { get; set; }

        public object Value { get; set; }

        public string ItemCustomPropertyType { get; set; }

        public string ItemCustomPropertyListValue { get; set; }
    }
}
