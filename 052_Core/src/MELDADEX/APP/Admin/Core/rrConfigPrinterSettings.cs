/*
 * Holds printer settings, which are an OPOS flag and a printer name, and converts them to and from
 * one XML element named PrinterSettings. Decode resets both to false and null, then reads them
 * from each matching element, and the last match wins. Encode writes both back as attributes of a
 * single element. A Decode of text produced by Encode restores the flag exactly and restores the
 * name unless the name was null.
 */
#region Using Directives

using System;

using System.IO;
using System.Xml;

using MELDADEX.APP.Common;
using MELDADEX.APP.Core.Shared.Contracts;

#endregion

namespace MELDADEX.APP.Admin.Core
{
    //Printer Setting config section
    [Name(SECTION_NAME)]
    public class rrConfigPrinterSettings : IConfigSection
    {
        #region Public Constants

        public const string SECTION_NAME = "PrinterSettings";

        #endregion

        #region Private Data Members

        private bool m_IsOPOS = false;

        private string  m_PrinterName = null ;

        #endregion

        #region Public Properties

        public bool IsOPOS
        {
            get { return m_IsOPOS; }
            set { m_IsOPOS = value; }
        }

        public string PrinterName
        {
            get { return m_PrinterName; }
            set { m_PrinterName = value; }
        }
        #endregion

        #region Construction

        public rrConfigPrinterSettings()
        {
            Initialize();

        }

        public rrConfigPrinterSettings(string text)
        {
            Decode(text);
        }

        /// <summary>
        /// Uses the same defaults as the field initializers, so Decode on null or empty text gives
        /// false and null.
        /// </summary>
        private void  Initialize()
        {
            IsOPOS= false;

            PrinterName = (null);

        }

        #endregion
        #region Public Method


        public void Decode(string text)
        {
            Initialize();
            if (string.IsNullOrEmpty(text))
            {
                return;
            }
            string attrText;
            using (StringReader sr = new StringReader(text))
            {
                using (XmlTextReader reader = new XmlTextReader(sr))
                {
                    reader.DtdProcessing = DtdProcessing.Ignore;
                    while (reader.Read())
                    {
                        // The element name is compared with case, at any depth in the text.
                        if ((reader.NodeType == XmlNodeType.Element) && (reader.Name == SECTION_NAME))
                        {
                            attrText = reader.GetAttribute("IsOPOS");
                            // A missing or empty flag keeps false. Convert.ToBoolean accepts True
                            // or False in any letter case and throws FormatException on other text
                            // such as 1 or yes.
                            if (!string.IsNullOrEmpty(attrText))
                            {
                                IsOPOS = System.Convert.ToBoolean(attrText);
                            }

                            // Assigned even when the attribute is absent, in which case the name
                            // becomes null.
                            PrinterName = reader.GetAttribute("PrinterName");

                        }
                    }
                }
            }
        }

        public string Encode()
        {
            using (StringWriter sw = new StringWriter())
            {
                using (XmlTextWriter writer = new XmlTextWriter(sw))
                {
                    writer.WriteStartElement(SECTION_NAME);
                    // Convert.ToString on a bool gives True or False, which Convert.ToBoolean
                    // reads back in Decode.
                    writer.WriteAttributeString("IsOPOS", System.Convert.ToString(IsOPOS));
                    // A null name is written as an attribute with no text, so it decodes back as
                    // an empty string.
                    writer.WriteAttributeString("PrinterName", PrinterName);
                    writer.WriteEndElement();
                }
                // The XmlTextWriter was disposed by the inner using, so its output has already
                // reached sw.
                sw.Flush();
                return sw.ToString();
            }
        }
        #endregion
    }
}
