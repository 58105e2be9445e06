/*
 * Holds server settings, which are a host, a session limit, a timeout and several port numbers
 * with enable flags, and converts them to and from one XML element named server. Decode always
 * resets to defaults first and then takes one of two paths. With XML text it reads each attribute
 * that is present. With null or empty text it derives the system, local and TCP ports from the
 * basePort entry in the application's appSettings. Encode writes the host, session limit, local
 * and TCP settings, system port and timeout as attributes. Text produced by Encode is never empty,
 * so decoding it always takes the XML path.
 */
#region Using Directives

using System;
using System.Configuration;
using System.IO;
using System.Xml;

using MELDADEX.APP.Common;
using MELDADEX.APP.Core.Shared.Contracts;

#endregion

namespace MELDADEX.APP.Admin.Core
{
    // Server config section
    [Name(SECTION_NAME)]
    public class rrConfigServer : IConfigSection
    {
        #region Public Constants

        public const string SECTION_NAME = "server";
        #endregion

        #region Private Data Members

        /// <summary>
        /// The field initializers match Initialize, so every constructor path starts from the same
        /// defaults.
        /// </summary>
        private string m_Host = "localhost";
        private int m_MaxSessions =  100;
        private int m_LocalPort =  0;
        private bool m_LocalEnabled =  true;
        private int m_TcpPort =  0;
        private bool m_TcpEnabled =  false;
        private int m_HttpPort =  0;
        private bool m_HttpEnabled = false;
        private int m_SysPort = 0;
        private int m_Timeout = 3;

        #endregion

        #region Public Properties

        public string Host
        {
            get { return m_Host; }
            set { m_Host = value; }
        }

        public int MaxSessions
        {
            get { return m_MaxSessions; }
            set { m_MaxSessions = value; }
        }

        public int LocalPort
        {
            get { return m_LocalPort; }
            set { m_LocalPort = value; }
        }

        public bool LocalEnabled
        {
            get { return m_LocalEnabled; }
            set { m_LocalEnabled = value; }
        }

        public int TcpPort
        {
            get { return m_TcpPort; }
            set { m_TcpPort = value; }
        }

        public bool TcpEnabled
        {
            get { return m_TcpEnabled; }
            set { m_TcpEnabled = value; }
        }

        public int HttpPort
        {
            get { return m_HttpPort; }
            set { m_HttpPort = value; }
        }

        public bool HttpEnabled
        {
            get { return m_HttpEnabled; }
            set { m_HttpEnabled = value; }
        }

        public int SysPort
        {
            get { return m_SysPort; }
            set { m_SysPort = value; }
        }

        public int Timeout
        {
            get { return m_Timeout; }
            set { m_Timeout = value; }
        }
        #endregion

        #region Construction

        public rrConfigServer()
        {
            Initialize();
        }

        /// <summary>
        /// Goes through Decode, so null or empty text takes its ports from basePort instead of from
        /// XML.
        /// </summary>
        public rrConfigServer(string text)
        {

            Decode(text);
        }

        /// <summary>
        /// Sets every property, including the HTTP ones. A Decode on either path starts from these
        /// values.
        /// </summary>
        private void Initialize()
        {
            Host = "localhost";
            MaxSessions =  100;
            LocalPort =  0;
            LocalEnabled =  true;
            TcpPort =  0;
            TcpEnabled =  false;
            HttpPort =  0;
            HttpEnabled =  false;
            SysPort =  0;
            Timeout =  3;
        }

        #endregion

        #region Public Methods

        public void Decode(string text)
        {
            string attrText;
            Initialize();
            if (!string.IsNullOrEmpty(text))
            {
                using (StringReader sr = new StringReader(text))
                {
                    using (XmlTextReader reader = new XmlTextReader(sr))
                    {
                        reader.DtdProcessing = DtdProcessing.Ignore;
                        while (reader.Read())
                        {
                            // Elements are matched by exact name at any depth. Each match
                            // overwrites the values read so far.
                            if ((reader.NodeType == XmlNodeType.Element) && (reader.Name == SECTION_NAME))
                            {
                                // Assigned unconditionally, so a server element without host sets
                                // Host to null instead of keeping localhost.
                                Host = reader.GetAttribute("host");

                                // Each numeric or flag attribute from here on is applied only when
                                // present and non-empty. Otherwise the Initialize default stays;
                                // for example, a missing maxSessions keeps 100. Non-numeric text
                                // makes Convert.ToInt32 throw FormatException.
                                attrText = reader.GetAttribute("maxSessions");
                                if (!string.IsNullOrEmpty(attrText))
                                {
                                    MaxSessions = Convert.ToInt32(attrText);
                                }

                                attrText = reader.GetAttribute("localPort");
                                if (!string.IsNullOrEmpty(attrText))
                                {
                                    LocalPort = Convert.ToInt32(attrText);
                                }

                                attrText = reader.GetAttribute("localEnabled");
                                if (!string.IsNullOrEmpty(attrText))
                                {
                                    // Convert.ToBoolean accepts True or False in any case, which
                                    // matches what bool.ToString produces in Encode. Any other
                                    // text throws.
                                    LocalEnabled =Convert.ToBoolean(attrText);
                                }

                                attrText = reader.GetAttribute("tcpPort");
                                if (!string.IsNullOrEmpty(attrText))
                                {
                                    TcpPort = Convert.ToInt32(attrText);
                                }

                                attrText = reader.GetAttribute("tcpEnabled");
                                if (!string.IsNullOrEmpty(attrText))
                                {
                                    TcpEnabled = Convert.ToBoolean(attrText);
                                }

                                attrText = reader.GetAttribute("sysPort");
                                if (!string.IsNullOrEmpty(attrText))
                                {
                                    SysPort = Convert.ToInt32(attrText);
                                }

                                // A missing timeout keeps the default of 3.
                                attrText = reader.GetAttribute("timeout");
                                if (!string.IsNullOrEmpty(attrText))
                                {
                                    Timeout = Convert.ToInt32(attrText);
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                // This is the path when there is no XML text. With basePort 5000, SysPort becomes
                // 5000, LocalPort 5001 and TcpPort 5002. The host, session limit, flags and
                // timeout keep their defaults.
                attrText = ConfigurationManager.AppSettings["basePort"] as string;
                // Without a basePort entry all three ports stay 0. A non-numeric entry makes
                // Convert.ToInt32 throw.
                if (!string.IsNullOrEmpty(attrText))
                {
                    SysPort = Convert.ToInt32(attrText);
                    // These lines depend on SysPort having been set just above, so they must stay
                    // after it.
                    LocalPort = SysPort + 1;
                    TcpPort = SysPort + 2;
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
                    writer.WriteAttributeString("host", Host);
                    writer.WriteAttributeString("maxSessions", MaxSessions.ToString());
                    writer.WriteAttributeString("localPort", LocalPort.ToString());
                    // Booleans are written as True or False and read back by Convert.ToBoolean.
                    writer.WriteAttributeString("localEnabled", LocalEnabled.ToString());
                    writer.WriteAttributeString("tcpPort", TcpPort.ToString());
                    writer.WriteAttributeString("tcpEnabled", TcpEnabled.ToString());
                    // sysPort is written along with localPort and tcpPort. A Decode of this text
                    // restores them from XML rather than recomputing them from basePort.
                    writer.WriteAttributeString("sysPort", SysPort.ToString());
                    writer.WriteAttributeString("timeout", Timeout.ToString());
                    writer.WriteEndElement();
                }
                sw.Flush();
                // The XmlTextWriter was disposed by the inner using, so sw already holds the
                // complete element.
                return sw.ToString();
            }
        }
        #endregion
    }
}
