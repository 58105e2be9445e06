/*
 * Hands out the connection string from the settings, reading it on the first call and then reusing
 * the cached value.
 */
using CYVANO.MultiLicensingManager.Interfaces;
using MELDADEX.Central.Manager.Services.Legacy;

namespace CYVANO.MultiLicensingManager.Services
{
    public sealed class ConnectionStringFactory : IConnectionStringFactory
    {
        private readonly IRHSettings _rhSettings;
        public ConnectionStringFactory(IRHSettings rhSettings)
        {
            _rhSettings = rhSettings;
        }

        string _connectionString;
        string IConnectionStringFactory.GetConnectionString()
        {
            // A null setting is never cached and is read again on the next call, but a non-null
            // value hides later changes to the settings.
            if (_connectionString == null)
            {
                _connectionString = _rhSettings.ConnectionString;
            }
            return _connectionString;
        }
    }
}
