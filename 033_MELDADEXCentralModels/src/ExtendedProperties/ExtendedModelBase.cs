/*
 * Stores a model's extra properties as XML strings and keeps them in step with the model's CLR
 * properties. Setting XmlData triggers ParseXmlData, which reads each listed property from the XML
 * and assigns it through reflection; the setters that fire call OnExtendedPropertyChanged, which
 * skips rebuilding while isParsing is set so the XML being read is not replaced midway. Outside
 * parsing, a change rebuilds the backing field directly. Properties with a blank
 * ItemCustomPropertyType go to XmlData, the rest to ItemCustomPropertyXmlData, which only fills
 * PropData values.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace MELDADEX.Central.Models.ExtendedProperties
{
    /// <summary>
    /// Stores the Type passed to it in PropType.
    /// </summary>
    public class ExtPropertyTypeAttribute : Attribute
    {
        public ExtPropertyTypeAttribute(Type t)
        {
            PropType = t;
        }

        public Type PropType { get; private set; }
    }

    public abstract class ExtendedModelBase : SynchronizableModel
    {
        /// <summary>
        /// SQL Server script template for string.Format: {0} is the table, {1} an int column and
        /// {2} an xml column; it creates the table with an identity key when absent, otherwise adds
        /// the xml column if it is missing.
        /// </summary>
        private const string CREATE_TABLE_SCRIPT = @"
if not exists (select * from dbo.sysobjects where id=object_id(N'{0}') and objectproperty(id,N'IsUserTable') = 1 )
CREATE TABLE [dbo].[{0}](
[ID] [int] IDENTITY(1,1) NOT NULL,
[{1}] [int] NOT NULL,
[{2}] [xml] NULL
CONSTRAINT [PK_{0}] PRIMARY KEY CLUSTERED
([ID] ASC) WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON)
ON [PRIMARY]) ON [PRIMARY]
ELSE
IF NOT EXISTS (SELECT * FROM INFORMATION_SCHEMA.COLUMNS  WHERE TABLE_NAME='{0}' AND COLUMN_NAME='{2}')
ALTER TABLE [dbo].{0} ADD [{2}] [xml] Null";

        private string xmlData;
        private string itemCustomPropertyXmlData;
        private bool isParsing;

        #region Overridable Properties

        [Key] public int ID { get; set; }

        public string XmlData
        {
            get { return xmlData; }
            set
            {
                if (xmlData != value)
                {
                    xmlData = value;
                    this.NotifyPropertyChanged("XmlData");
                }
            }
        }

        public string ItemCustomPropertyXmlData
        {
            get { return itemCustomPropertyXmlData; }
            set
            {
                if (itemCustomPropertyXmlData != value)
                {
                    itemCustomPropertyXmlData = value;
                    this.NotifyPropertyChanged("ItemCustomPropertyXmlData");
                }
            }
        }

        #endregion

        #region Protected Methods
        protected override void NotifyPropertyChanged(string propertyName)
        {
            base.NotifyPropertyChanged(propertyName);

            // Parsing runs after the base notification, so listeners to XmlData see the new string
            // before the model properties change.
            if (propertyName == "XmlData")
            {
                isParsing = true;

                // The finally clears the flag even when parsing throws; XDocument.Parse on
                // malformed XML throws out of the XmlData setter.
                try
                {
                    this.ParseXmlData();
                }
                finally
                {
                    isParsing = false;
                }
            }
            else if (propertyName == "ItemCustomPropertyXmlData")
            {
                isParsing = true;

                try
                {
                    this.ParseItemCustomPropertyXmlData();
                }
                finally
                {
                    isParsing = false;
                }
            }
        }
        #endregion

        #region Abstract Properties
        public abstract List<PropData> ExtendedProperties { get; }

        #endregion

        #region Methods

        protected virtual void OnExtendedPropertyChanged(string propertyName)
        {
            // Writes the field, not the property, so no notification or re-parse follows;
            // ItemCustomPropertyXmlData is not rebuilt here.
            if (!isParsing)
                this.xmlData = this.GetXmlData();
        }

        #endregion
    }

    public static class ExtendedModelHelper
    {
        public static T CreateExtendedPropertiesObject<T>() where T : ExtendedModelBase, new()
        {
            return new T();
        }

        /// <summary>
        /// Adds the item custom properties that the model does not list yet.
        /// </summary>
        public static void DefineExtendedProperties(this ExtendedModelBase extModel, PropData[] properties)
        {
            // Names are matched exactly; because ExtendedProperties is checked again for each
            // candidate as it grows, a name repeated in the array is added once.
            foreach (var p in properties.Where(p => !extModel.ExtendedProperties.Any(x => x.PropertyName == p.PropertyName)))
            {
                extModel.ExtendedProperties.Add(p);
            }
        }

        public static void SaveExtendedProperties(this ExtendedModelBase extModel)
        {
            // Both go through their setters, so each change immediately re-parses the XML just
            // built and writes the values back into the model.
            extModel.XmlData = extModel.GetXmlData();
            extModel.ItemCustomPropertyXmlData = extModel.GetItemCustomPropertyXmlData();
        }

        public static string GetXmlData(this ExtendedModelBase extModel)
        {
            return GetXmlDataString(extModel.ExtendedProperties.Where(x => string.IsNullOrWhiteSpace(x.ItemCustomPropertyType)));
        }

        public static string GetItemCustomPropertyXmlData(this ExtendedModelBase extModel)
        {
            return GetXmlDataString(extModel.ExtendedProperties.Where(x => !string.IsNullOrWhiteSpace(x.ItemCustomPropertyType)));
        }

        public static IEnumerable<PropData> ParseXmlData(this ExtendedModelBase extModel)
        {
            // The check inside the loop always holds because of this filter; each PropertyName
            // must match a settable property on the concrete type.
            foreach (PropData p in extModel.ExtendedProperties.Where(x => string.IsNullOrWhiteSpace(x.ItemCustomPropertyType)))
            {
                p.Value = GetPropertyValue(extModel.XmlData, p);
                if (string.IsNullOrWhiteSpace(p.ItemCustomPropertyType))
                    extModel.GetType().InvokeMember(p.PropertyName, System.Reflection.BindingFlags.SetProperty, null, extModel, new object[] { p.Value });
            }
            return extModel.ExtendedProperties;
        }

        public static IEnumerable<PropData> ParseItemCustomPropertyXmlData(this ExtendedModelBase extModel)
        {
            foreach (PropData p in extModel.ExtendedProperties.Where(x => !string.IsNullOrWhiteSpace(x.ItemCustomPropertyType)))
            {
                p.Value = GetPropertyValue(extModel.ItemCustomPropertyXmlData, p);
            }
            return extModel.ExtendedProperties;
        }

        #region Private Methods
        private static object GetPropertyValue(string xmlData, PropData p)
        {
            if (string.IsNullOrEmpty(xmlData)) return null;

            object result;
            XDocument doc = XDocument.Parse(xmlData);

            if (doc == null) return null;

            try
            {
                // Expects an ExtendedProperties root holding Property elements with Name and Type
                // attributes; names compare case-insensitively, the first match wins, and a
                // missing root or attribute throws into the catch, giving null.
                var prop = doc.Element("ExtendedProperties").Elements("Property").Where(e => string.Compare(e.Attribute("Name").Value, p.PropertyName, true) == 0).FirstOrDefault();
                if (prop == null) return null;

                // A type name without a System prefix gets one, so "Boolean" becomes
                // "System.Boolean"; lookup ignores case and throws for an unknown name.
                var t = System.Type.GetType(prop.Attribute("Type").Value.StartsWith("System", StringComparison.InvariantCultureIgnoreCase) ? prop.Attribute("Type").Value : string.Format("System.{0}", prop.Attribute("Type").Value), true, true);

                object o = null;
                // String and ArrayList properties take the element text as is; others call Parse
                // on the type named in the XML, so text "true" with type System.Boolean gives a
                // boxed true.
                if (p.PropertyType == typeof(string) || p.PropertyType == typeof(System.Collections.ArrayList))
                {
                    o = string.Empty;
                    result = prop.Value;
                }
                else
                {
                    o = Activator.CreateInstance(t);
                    result = o.GetType().InvokeMember("Parse", System.Reflection.BindingFlags.InvokeMethod, null, o, new object[] { prop.Value });
                }
            }
            catch (Exception)
            {
                return null;
            }

            return result;
        }

        private static string GetPropertyDisplayText(System.Reflection.PropertyInfo p)
        {
            var att = p.GetCustomAttribute<ResourceTextAttribute>();
            if (att == null) return p.Name;

            return string.IsNullOrEmpty(att.TranslatedText) ? p.Name : att.TranslatedText;
        }

        private static string GetXmlDataString(IEnumerable<PropData> propDatas)
        {
            XElement xRoot = new XElement("ExtendedProperties");
            string s;

            foreach (PropData p in propDatas)
            {
                // Activator.CreateInstance runs for every non-string PropertyType, so a type
                // without a public parameterless constructor makes this method throw.
                object o = p.PropertyType == typeof(string) ? string.Empty : Activator.CreateInstance(p.PropertyType);

                if (p.Value != null)
                {
                    XElement x = new XElement("Property",
                                    new XAttribute("Name", p.PropertyName),
                                    new XAttribute("Type", p.PropertyType),
                                    p.Value);
                    xRoot.Add(x);
                }
            }

            XDocument xDoc = new XDocument(xRoot);
            s = xDoc.ToString();
            // check root element
            if (xDoc.Root.Elements().Count() == 0)
                s = string.Empty;

            return s;
        }
        #endregion
    }
}
