/*
 * Maps one server configuration element onto typed properties: every property reads and writes its
 * attribute through the ConfigurationSection indexer by name, then casts the stored object back to
 * string, int or bool. Each attribute is declared required, so loading a section that lacks one of
 * them fails. The Detached flag is plain object state, set only by the constructor, and is never
 * loaded from or saved to the file.
 */
using System.Configuration;
using System.ComponentModel;
using MELDADEX.APP.Common;

namespace MELDADEX.APP.Admin.Core
{
    public sealed class ServerSection
        : ConfigurationSection
    {
        public const string SECTION_NAME = "rrappServer";

        /// <summary>
        /// Not a configuration property, so loading or saving the section never touches it; it
        /// stays false unless the second constructor is used.
        /// </summary>
        private bool m_Detached = false;

        public bool Detached
        {
            get { return this.m_Detached; }
        }

        public ServerSection()
            : base()
        { }

        /// <summary>
        /// Chains to the parameterless constructor so the base setup runs before the flag is
        /// stored.
        /// </summary>
        public ServerSection(bool detached)
            : this()
        {
            this.m_Detached = detached;
        }

        /// <summary>
        /// For each property, the attribute name here and the indexer key in both accessors must
        /// stay identical; Host is the only property with a default.
        /// </summary>
        [ConfigurationProperty("host", IsRequired = true, DefaultValue = "localhost")]
        public string Host
        {
            get { return ((string)(base["host"])); }
            set { base["host"] = value; }
        }

        [ConfigurationProperty("maxSessions", IsRequired = true)]
        public int MaxSessions
        {
            // The framework has already converted the file text to int when loading, so this
            // direct cast unboxes an int, not a string.
            get { return ((int)(base["maxSessions"])); }
            set { base["maxSessions"] = value; }
        }

        [ConfigurationProperty("localPort", IsRequired = true)]
        public int LocalPort
        {
            get { return ((int)(base["localPort"])); }
            set { base["localPort"] = value; }
        }

        [ConfigurationProperty("localEnabled", IsRequired = true)]
        public bool LocalEnabled
        {
            get { return ((bool)(base["localEnabled"])); }
            set { base["localEnabled"] = value; }
        }

        [ConfigurationProperty("tcpPort", IsRequired = true)]
        public int TcpPort
        {
            get { return ((int)(base["tcpPort"])); }
            set { base["tcpPort"] = value; }
        }

        [ConfigurationProperty("tcpEnabled", IsRequired = true)]
        public bool TcpEnabled
        {
            get { return ((bool)(base["tcpEnabled"])); }
            set { base["tcpEnabled"] = value; }
        }
        [ConfigurationProperty("httpPort", IsRequired = true)]
        public int HttpPort
        {
            get { return ((int)(base["httpPort"])); }
            set { base["httpPort"] = value; }
        }

        [ConfigurationProperty("httpEnabled", IsRequired = true)]
        public bool HttpEnabled
        {
            get { return ((bool)(base["httpEnabled"])); }
            set { base["httpEnabled"] = value; }
        }

        [ConfigurationProperty("sysPort", IsRequired = true)]
        public int SysPort
        {
            get { return ((int)(base["sysPort"])); }
            set { base["sysPort"] = value; }
        }

        [ConfigurationProperty("timeout", IsRequired = true)]
        public int Timeout
        {
            get { return ((int)(base["timeout"])); }
            set { base["timeout"] = value; }
        }
    }
}
