/*
 * Holds the settings for an offline database connection and converts them to and from one XML
 * element named offlinedatabase. Decode resets every field, then reads the server, user, password
 * and database attributes as plain text and parses the timeout. It passes the value attribute
 * through Cryptographer.Unprotect to get the connection string. Encode writes the server, database
 * and timeout as plain text, and writes the connection string only after Cryptographer.Protect.
 * When there is no connection string, Encode leaves out the value attribute. IsDefined reports
 * whether a connection string is present.
 */
#region Using Directives

using System;
using System.Windows.Forms;
using System.IO;
using System.Xml;
using System.Data.SqlClient;

using MELDADEX.APP.Common;
using MELDADEX.Central.Models.Cryptographer;
using MELDADEX.APP.Core;
using MELDADEX.APP.Core.Shared.Contracts;

#endregion

namespace MELDADEX.APP.Admin.Core
{
    // Offline database config section
    [Name(SECTION_NAME)]
    public class rrConfigOffline: IConfigSection
    {
        #region Public Constants

        public const string SECTION_NAME = "offlinedatabase";

        #endregion

        #region Private Data Members

        private string m_ServerName = null;
        private string m_UserName = null;
        private string m_Password = null;
        private string m_Database = null;
        private int m_ConnectionTimeout = 0;
        /// <summary>
        /// Holds the connection string as returned by Unprotect. Only the XML form goes through
        /// Cryptographer.
        /// </summary>
        private string m_ConnectionString = null;

        #endregion

        #region Public Properties

        public string ServerName
        {
            get { return m_ServerName; }
            set { m_ServerName = value; }
        }

        public string UserName
        {
            get { return m_UserName; }
            set { m_UserName = value; }
        }

        public string Password
        {
            get { return m_Password; }
            set { m_Password = value; }
        }

        public string Database
        {
            get { return m_Database; }
            set { m_Database = value; }
        }

        public int ConnectionTimeout
        {
            get { return m_ConnectionTimeout; }
            set { m_ConnectionTimeout = value; }
        }

        public string ConnetionString
        {
            get { return m_ConnectionString; }
            set { m_ConnectionString = value; }
        }

        /// <summary>
        /// True only when a non-empty connection string is set. The server, database and credential
        /// fields play no part in it.
        /// </summary>
        public bool IsDefined
        {
            get
            {
                return !string.IsNullOrEmpty(ConnetionString);
            }
        }

        #endregion

        #region Construction

        public rrConfigOffline()
        {
            Initialize();
        }

        public rrConfigOffline(string text)
        {
            Decode(text);
        }

        /// <summary>
        /// Resets all six fields to the same values as the field initializers. A reused instance
        /// decoded from new text therefore keeps nothing from before.
        /// </summary>
        private void Initialize()
        {
            ServerName = null;
            UserName = null;
            Password = null;
            Database = null;
            ConnectionTimeout = 0;
            ConnetionString = null;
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
                        // Elements are matched at any depth with case. If several match, the last
                        // one read sets the final values.
                        if ((reader.NodeType == XmlNodeType.Element) && (reader.Name == SECTION_NAME))
                        {
                            // These four are assigned unconditionally. An absent attribute sets
                            // its property to null.
                            ServerName = reader.GetAttribute("servername");

                            UserName = reader.GetAttribute("username");

                            Password = reader.GetAttribute("password");

                            Database = reader.GetAttribute("database");

                            attrText = reader.GetAttribute("connectiontimeout");

                            // A missing or empty timeout keeps 0. Non-numeric text makes
                            // Convert.ToInt32 throw.
                            if (!string.IsNullOrEmpty(attrText))
                            {
                                ConnectionTimeout = Convert.ToInt32(attrText);
                            }

                            attrText = reader.GetAttribute("value");
                            // Without a value attribute the connection string stays null, and
                            // IsDefined is false.
                            if (!string.IsNullOrEmpty(attrText))
                            {
                                // The attribute holds whatever Cryptographer.Protect produced in
                                // Encode. Unprotect turns it back into the connection string.
                                ConnetionString = Cryptographer.Unprotect(attrText);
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
                    writer.WriteAttributeString("servername", ServerName);
                    writer.WriteAttributeString("database", Database);
                    // The timeout is always written, even when it is 0, and Decode reads "0" back
                    // as 0.
                    writer.WriteAttributeString("connectiontimeout", ConnectionTimeout.ToString());

                    // When the connection string is null or empty, no value attribute is written
                    // and Protect is not called. Decode then leaves the connection string null.
                    if (!string.IsNullOrEmpty(ConnetionString))
                    {
                        writer.WriteAttributeString("value", Cryptographer.Protect(ConnetionString));
                    }

                    writer.WriteEndElement();
                }
                // The inner using has already disposed the XmlTextWriter, so the complete element
                // is in sw.
                sw.Flush();
                return sw.ToString();
            }
        }

        #endregion

    }

}
