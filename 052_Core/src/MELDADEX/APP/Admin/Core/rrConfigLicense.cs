/*
 * Holds license settings and converts them to and from one XML element named by SECTION_NAME. The
 * settings are two key strings, three integer interval and heartbeat values, and a double grace
 * period. Decode copies the string attributes unchanged and converts the numeric ones with
 * Convert. Encode writes every property back using ToString. Both sides format and parse numbers
 * with the current culture, so GracePeriod reads back unchanged only where the decimal separator
 * is the same.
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
    // License config section
    [Name(SECTION_NAME)]
    public class rrConfigLicense : IConfigSection
    {
        #region Public Constants

        public const string SECTION_NAME = "LicenseSpring";
        #endregion

        #region Private Data Members

        private string m_ApiKey;
        private string m_SharedKey;
        private int m_WatchDogInterval;
        private int m_PanicHeartbeat;
        private int m_GraceHeartbeat;
        private double m_GracePeriod;

        #endregion

        #region Public Properties

        public string ApiKey
        {
            get { return m_ApiKey; }
            set { m_ApiKey = value; }
        }

        public string SharedKey
        {
            get { return m_SharedKey; }
            set { m_SharedKey = value; }
        }

        public int WatchDogInterval
        {
            get { return m_WatchDogInterval; }
            set { m_WatchDogInterval = value; }
        }

        public int PanicHeartbeat
        {
            get { return m_PanicHeartbeat; }
            set { m_PanicHeartbeat = value; }
        }

        public int GraceHeartbeat
        {
            get { return m_GraceHeartbeat; }
            set { m_GraceHeartbeat = value; }
        }

        public double GracePeriod
        {
            get { return m_GracePeriod; }
            set { m_GracePeriod = value; }
        }
        #endregion

        #region Construction

        public rrConfigLicense()
        {
            Initialize();
        }

        /// <summary>
        /// Empty, so nothing is reset. The parameterless constructor leaves the strings null and
        /// the numbers at 0.
        /// </summary>
        private void Initialize()
        {
        }

        public rrConfigLicense(string text)
        {

            Decode(text);
        }

        #endregion

        #region Public Methods

        public void Decode(string text)
        {
            Initialize();
            // On null or empty text the method returns without touching any property, because
            // Initialize clears nothing.
            if (!string.IsNullOrEmpty(text))
            {
                using (StringReader sr = new StringReader(text))
                {
                    using (XmlTextReader reader = new XmlTextReader(sr))
                    {
                        reader.DtdProcessing = DtdProcessing.Ignore;
                        while (reader.Read())
                        {
                            // Every matching element overwrites all six properties, so the last
                            // element read wins.
                            if ((reader.NodeType == XmlNodeType.Element) && (reader.Name == SECTION_NAME))
                            {
                                ApiKey = reader.GetAttribute("ApiKey");

                                SharedKey = reader.GetAttribute("SharedKey");

                                // Convert.ToInt32 returns 0 when the attribute is missing, because
                                // GetAttribute gives null. It throws FormatException on an empty
                                // or non-numeric value such as abc. It throws OverflowException
                                // outside the Int32 range. The same applies to the next two lines.
                                WatchDogInterval = Convert.ToInt32(reader.GetAttribute("WatchDogInterval"));

                                PanicHeartbeat = Convert.ToInt32(reader.GetAttribute("PanicHeartbeat"));

                                GraceHeartbeat = Convert.ToInt32(reader.GetAttribute("GraceHeartbeat"));

                                // Parsed in the current culture. For example, 1.5 reads as 1.5
                                // where the separator is a dot. A missing attribute gives 0.
                                GracePeriod = Convert.ToDouble(reader.GetAttribute("GracePeriod"));

                            }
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
                    // Null strings are written as attributes with no text and decode back as empty
                    // strings.
                    writer.WriteAttributeString("ApiKey", ApiKey);
                    writer.WriteAttributeString("SharedKey", SharedKey);
                    // Numbers are written with ToString in the current culture, which mirrors how
                    // Decode parses them.
                    writer.WriteAttributeString("WatchDogInterval", WatchDogInterval.ToString());
                    writer.WriteAttributeString("PanicHeartbeat", PanicHeartbeat.ToString());
                    writer.WriteAttributeString("GraceHeartbeat", GraceHeartbeat.ToString());
                    writer.WriteAttributeString("GracePeriod", GracePeriod.ToString());
                    writer.WriteEndElement();
                }
                sw.Flush();
                // The XmlTextWriter was disposed at the end of the inner using, so its output is
                // already in sw.
                return sw.ToString();
            }
        }
        #endregion
    }
}
