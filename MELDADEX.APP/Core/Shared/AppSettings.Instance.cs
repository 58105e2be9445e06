using MELDADEX.APP.Core.Shared.Models;

namespace MELDADEX.APP.Core.Shared
{
    /// <summary>
    /// A program that opens the legacy modules makes the settings from its connection, and with
    /// them its configuration paths and mail server.
    /// </summary>
    public partial class AppSettings
    {
        public AppSettings(string connectionString, ConfigPath paths, SMTPConfig smtp) : this(connectionString)
        {
            Paths = paths;
            Smtp = smtp;
        }

        public ConfigPath Paths { get; }

        public SMTPConfig Smtp { get; }
    }
}
