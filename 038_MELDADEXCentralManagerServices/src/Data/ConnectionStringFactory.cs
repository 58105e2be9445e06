/*
 * Builds the SQL Server connection string on first use and caches it until Reset clears it. The
 * connection is tagged with an application name that marks admin entry assemblies and includes the
 * database name.
 */
namespace MELDADEX.Central.Manager.Services.Data
{
    using System;
    using System.Reflection;
    using System.Data.SqlClient;

    using MELDADEX.Central.Manager.Services.Legacy;
    using MELDADEX.Central.Manager.Interfaces.Data;

    public sealed class ConnectionStringFactory : IConnectionStringFactory
    {
        private readonly IRHSettings _rhSettings;
        private string _connectionString;

        public ConnectionStringFactory(IRHSettings rhSettings)
        {
            _rhSettings = rhSettings;
        }

        string IConnectionStringFactory.GetConnectionString()
        {
            if (_connectionString == null)
            {
                var entry = Assembly.GetEntryAssembly();
                var app = 'M';
                // The check is case-insensitive, so any entry assembly name containing "admin"
                // selects 'A'.
                if (entry.GetName().Name.ToLower().Contains("admin"))
                    app = 'A';
                // Packet Size from the settings is appended before the builder parses the string.
                var builder = new SqlConnectionStringBuilder(_rhSettings.ConnectionString + @";Packet Size=" + _rhSettings.PacketSize + @"");
                // The application name ends with the InitialCatalog value parsed from the settings
                // string.
                builder.ApplicationName = String.Format("MELDEZO{0}_", app) + builder.InitialCatalog;
                _connectionString = builder.ToString();
            }

            return _connectionString;
        }

        void IConnectionStringFactory.Reset()
        {
            // The next GetConnectionString call rebuilds the string from the current settings.
            _connectionString = null;
        }
    }
}
