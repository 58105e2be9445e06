/*
 * Exposes two application settings, an exception mode and an integer language, as a configuration
 * section, each read and written through the base indexer by attribute name and cast back to its
 * type. Detached is in-memory state set only by the constructor.
 */
using System.Configuration;
using System.ComponentModel;
using MELDADEX.APP.Common;

namespace MELDADEX.APP.Admin.Core
{
    public sealed class SettingsSection
        : ConfigurationSection
    {
        public const string SECTION_NAME = "rrappSettings";

        private bool m_Detached = false;

        public bool Detached
        {
            get { return this.m_Detached; }
        }

        public SettingsSection()
            : base()
        { }

        public SettingsSection(bool detached)
            : this()
        {
            this.m_Detached = detached;
        }

        /// <summary>
        /// The attribute text is parsed into ExceptionModeEnum, and Simple is the declared default.
        /// </summary>
        [ConfigurationProperty("exceptionMode", IsRequired=true, DefaultValue=ExceptionModeEnum.Simple)]
        public ExceptionModeEnum ExceptionMode
        {
            get { return ((ExceptionModeEnum)(base["exceptionMode"])); }
            set { base["exceptionMode"] = value; }
        }

        [ConfigurationProperty("language", IsRequired = true)]
        public int Language
        {
            get { return ((int)(base["language"])); }
            set { base["language"] = value; }
        }

    }
}
