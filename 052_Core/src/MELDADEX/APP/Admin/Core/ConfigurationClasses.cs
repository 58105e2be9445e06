/*
 * Defines three configuration sections: client connection, connection-string tuning and database
 * connection. Each is stored as one XML element whose name comes from the class's SECTION_NAME
 * constant through the Name attribute. Decode first resets the defaults, then scans every element
 * with that name and copies its attributes, so a later matching element overrides an earlier one.
 * Encode writes the current values back as a single element that Decode can read again. The
 * database section keeps its connection string encrypted on disk with Cryptographer and plain in
 * memory.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml;
using System.Configuration;
using System.Data.SqlClient;

using MELDADEX.APP.Common;
using MELDADEX.Central.Models.Cryptographer;
using MELDADEX.APP.Core;

namespace MELDADEX.APP.Admin.Core
{
    #region rrConfigConnection
    /// <summary>
    /// Name of section in application configuration file with client connection definition.
    /// </summary>
    [Name(SECTION_NAME)]
    public class rrConfigConnection : IConfigSection
    {

        /// <summary>
        /// Also the element name that Decode looks for and Encode writes, so existing files can be
        /// read only while this value stays the same.
        /// </summary>
        public const string SECTION_NAME = "connection";


        string _host;
        /// <summary>
        /// Gets or sets server host name or IP address.
        /// </summary>
        public string Host
        {
            get { return _host; }
            set { _host = value; }
        }


        int _port;
        /// <summary>
        /// Gets or sets server port.
        /// </summary>
        public int Port
        {
            get { return _port; }
            set { _port = value; }
        }


        EndpointTransportEnum _transport;
        /// <summary>
        /// Gets or sets transport protocol type.
        /// </summary>
        public EndpointTransportEnum Transport
        {
            get { return _transport; }
            set { _transport = value; }
        }


        int _timeout;
        /// <summary>
        /// Gets or sets communication timeout in minutes.
        /// </summary>
        public int Timeout
        {
            get { return _timeout; }
            set { _timeout = value; }
        }


        /// <summary>
        /// Service Principal Name (SPN) used for mutual authentication
        /// while Negotiate Service Contract used. The value is a delimited
        /// string of left side from username and right side from servername.
        /// </summary>
        string _spn;
        public string SPN
        {
            get { return _spn; }
            set { _spn = value; }
        }


        public rrConfigConnection()
        {
            SetDefaultValues();
        }
        /// <summary>
        /// Fills the section from encoded text; empty text takes the basePort fallback handled in
        /// Decode.
        /// </summary>
        public rrConfigConnection(string text)
        {
            Decode(text);
        }


        /// <summary>
        /// Decode calls this first, so any attribute missing from the text falls back to these
        /// values instead of keeping an earlier one.
        /// </summary>
        void SetDefaultValues()
        {
            Host = "localhost";
            Port = 0;
            Transport = EndpointTransportEnum.Local;
            Timeout = 1;
            SPN = null;
        }
        public void Decode(string text)
        {
            string value = null;
            SetDefaultValues();
            if (!string.IsNullOrEmpty(text))
            {
                using (var r1 = new StringReader(text))
                using (var r2 = new XmlTextReader(r1))
                {
                    while (r2.Read())
                    {
                        if (r2.NodeType == XmlNodeType.Element && r2.Name == SECTION_NAME)
                        {
                            // Host and SPN are taken as read, so a missing attribute sets them to
                            // null instead of keeping the localhost default; port, transport and
                            // timeout change only when their attribute has text.
                            this.Host = r2.GetAttribute("host");

                            value = r2.GetAttribute("port");
                            if (!string.IsNullOrEmpty(value))
                            {
                                // Convert.ToInt32 throws FormatException on non-numeric text; when
                                // the section is read through ApplicationConfig.ReadSafe, that
                                // exception is caught and shown as an error.
                                this.Port = Convert.ToInt32(value);
                            }

                            value = r2.GetAttribute("transport");
                            if (!string.IsNullOrEmpty(value))
                            {
                                // The current transport, which is Local after the reset, is passed
                                // as the second argument of TextToEnum.
                                this.Transport = value.TextToEnum<EndpointTransportEnum>(this.Transport);
                            }

                            value = r2.GetAttribute("timeout");
                            if (!string.IsNullOrEmpty(value))
                            {
                                this.Timeout = Convert.ToInt32(value);
                            }

                            this.SPN = r2.GetAttribute("spn");
                        }
                    }
                }
            }
            else
            {
                // Reached only when Decode gets empty text directly; ReadSafe skips Decode for
                // empty data, so a section read that way keeps port 0. Example: basePort 9000 in
                // appSettings gives Port 9001.
                value = ConfigurationManager.AppSettings["basePort"];
                if (!string.IsNullOrEmpty(value))
                {
                    Port = Convert.ToInt32(value) + 1;
                }
            }
        }
        /// <summary>
        /// Always emits one connection element carrying all five attributes, so the result is never
        /// empty and ApplicationConfig.Write stores it instead of removing the section.
        /// </summary>
        public string Encode()
        {
            using (var w1 = new StringWriter())
            {
                using (var w2 = new XmlTextWriter(w1))
                {
                    w2.WriteStartElement(SECTION_NAME);
                    {
                        w2.WriteAttributeString("host", Host);
                        w2.WriteAttributeString("port", Port.ToString());
                        w2.WriteAttributeString("transport", Transport.ToString());
                        w2.WriteAttributeString("timeout", Timeout.ToString());
                        w2.WriteAttributeString("spn", SPN);
                    }
                    w2.WriteEndElement();
                }
                // The XmlTextWriter's using block has already ended here, so all of its output is
                // in the StringWriter before ToString reads it.
                w1.Flush();
                return w1.ToString();
            }
        }
    }
    #endregion

    #region rrConfigConnectionString
    /// <summary>
    /// Name of section in application configuration file with connection string properties.
    /// </summary>
    [Name(SECTION_NAME)]
    public class rrConfigConnectionString : IConfigSection
    {

        /// <summary>
        /// Also the element name used by Decode and Encode, so changing it would stop existing
        /// files from being read.
        /// </summary>
        public const string SECTION_NAME = "connectionstring";


        /// <summary>
        /// Minimum packet size in bytes.
        /// </summary>
        const int PACKET_SIZE_MIN = 512;
        /// <summary>
        /// Maximum packet size in bytes.
        /// </summary>
        const int PACKET_SIZE_MAX = 32768;


        /// <summary>
        /// The size in bytes of the network packets used to communicate with an instance of SQL Server.
        /// </summary>
        int _packetSize;
        /// <summary>
        /// Gets or sets packet size in bytes.
        /// </summary>
        public int PacketSize
        {
            get { return _packetSize; }
            set
            {
                // Out-of-range values are clamped, not rejected: 100 becomes 512, 40000 becomes
                // 32768, and 8000 is kept.
                if (value < PACKET_SIZE_MIN)
                { this._packetSize = PACKET_SIZE_MIN; }
                else if (value > PACKET_SIZE_MAX)
                { this._packetSize = PACKET_SIZE_MAX; }
                else
                { this._packetSize = value; }
            }
        }


        public rrConfigConnectionString()
        {
            SetDefaultValues();
        }
        public rrConfigConnectionString(string text)
        {
            this.Decode(text);
        }


        void SetDefaultValues()
        {
            // 8000 lies inside the clamp range, so the setter keeps it unchanged.
            PacketSize = 8000;
        }
        public void Decode(string text)
        {
            SetDefaultValues();
            // Empty text leaves the 8000-byte default, so a missing section still yields a usable
            // packet size.
            if (string.IsNullOrEmpty(text))
            {
                PacketSize = 8000;
                return;
            }
            using (var r1 = new StringReader(text))
            using (var r2 = new XmlTextReader(r1))
            {
                while (r2.Read())
                {
                    if (r2.NodeType == XmlNodeType.Element && r2.Name == SECTION_NAME)
                    {
                        var value = r2.GetAttribute("packetsize");
                        if (!string.IsNullOrEmpty(value))
                        {
                            // Goes through the clamping setter, so an out-of-range stored value is
                            // corrected on read.
                            PacketSize = Convert.ToInt32(value);
                        }
                    }
                }
            }
        }
        public string Encode()
        {
            using (var w1 = new StringWriter())
            {
                using (var w2 = new XmlTextWriter(w1))
                {
                    w2.WriteStartElement(SECTION_NAME);
                    {
                        w2.WriteAttributeString("packetsize", PacketSize.ToString());
                    }
                    w2.WriteEndElement();
                }
                w1.Flush();
                return w1.ToString();
            }
        }
    }
    #endregion

    #region rrConfigDatabase
    /// <summary>
    /// Name of section in application configuration file with database connection definition.
    /// </summary>
    [Name(SECTION_NAME)]
    public class rrConfigDatabase : IConfigSection
    {

        public const string SECTION_NAME = "database";


        /// <summary>
        /// Server name.
        /// </summary>
        string _server;
        /// <summary>
        /// Gets or sets server name (like '.\sqlexpress').
        /// </summary>
        public string Server
        {
            get { return _server; }
            set { _server = value; }
        }


        /// <summary>
        /// Database name.
        /// </summary>
        string _name;
        /// <summary>
        /// Gets or sets database name.
        /// </summary>
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }


        /// <summary>
        /// Database connection string.
        /// </summary>
        string _connectionString;
        /// <summary>
        /// Gets or sets database connection string.
        /// </summary>
        public string ConnectionString
        {
            get { return _connectionString; }
            set { _connectionString = value; }
        }


        /// <summary>
        /// True only when a connection string is present; server and name alone do not count.
        /// </summary>
        public bool IsDefined
        {
            get { return !string.IsNullOrEmpty(this.ConnectionString); }
        }


        public rrConfigDatabase()
        {
            SetDefaultValues();
        }
        public rrConfigDatabase(string text)
        {
            this.Decode(text);
        }


        void SetDefaultValues()
        {
            this.Server = null;
            this.Name = null;
            this.ConnectionString = null;
        }
        public void Decode(string text)
        {
            string value = null;
            SetDefaultValues();
            if (!string.IsNullOrEmpty(text))
            {
                using (var r1 = new StringReader(text))
                using (var r2 = new XmlTextReader(r1))
                {
                    while (r2.Read())
                    {
                        if (r2.NodeType == XmlNodeType.Element && r2.Name == SECTION_NAME)
                        {
                            Server = r2.GetAttribute("server");
                            Name = r2.GetAttribute("name");
                            value = r2.GetAttribute("value");
                            if (!string.IsNullOrEmpty(value))
                            {
                                // Server and Name are already set when this runs. If Unprotect
                                // throws a CryptographicException through ReadSafe, it is
                                // swallowed without a message, and the caller gets this partly
                                // filled section with a null connection string.
                                ConnectionString = Cryptographer.Unprotect(value);
                            }
                        }
                    }
                }
            }
        }
        public string Encode()
        {
            using (var w1 = new StringWriter())
            {
                using (var w2 = new XmlTextWriter(w1))
                {
                    w2.WriteStartElement(SECTION_NAME);
                    w2.WriteAttributeString("server", Server);
                    w2.WriteAttributeString("name", Name);
                    // The value attribute is left out for an empty connection string, so decoding
                    // the result leaves ConnectionString null and IsDefined false.
                    if (!string.IsNullOrEmpty(ConnectionString))
                    {
                        // Only the encrypted form reaches the file; Decode reverses it with
                        // Unprotect.
                        w2.WriteAttributeString("value", Cryptographer.Protect(ConnectionString));
                    }
                    w2.WriteEndElement();
                }
                w1.Flush();
                return w1.ToString();
            }
        }
    }
    #endregion
}
