using MELDADEX.APP.Admin.Core;
using CYVANO.MultiLicensingManager.ViewModels;
using MELDADEX.ProdLicense.Rules;
using System;

namespace CYVANO.MultiLicensingManager.Common
{
    /// <summary>
    /// Utility per Client Desktop.
    /// </summary>
    public class GatewayAccess : GatewayAccess.IGateway
    {

        public interface IGateway
        {
            /// <summary>
            /// Stringa di connessione a MLM.
            /// </summary>
            /// <returns></returns>
            string GetConnectionString();
            bool IsRegistered();
        }

        /// <summary>
        /// Read on first use and then cached for the life of this object, so later configuration
        /// changes are not seen.
        /// </summary>
        private rrappConfiguration _config;

        /// <summary>
        /// Stringa di connessione a MLM.
        /// </summary>
        /// <returns></returns>
        public string GetConnectionString()
        {
            // Only the database section of the configuration is read.
            if (this._config == null)
                this._config = ConfigurationManagement.ReadMLM(null, rrappConfigurationType.Database);

            return this._config.Database.ConnectionString;
        }

        /// <summary>
        /// Verifica se l'applicazione è registrata per l'utente corrente.
        /// </summary>
        /// <returns>True se l'applicazione è registrata per l'utente corrente.</returns>
        public bool IsRegistered()
        {
            // Any failure, including reading the configuration, counts as not registered.
            try
            {
                KeyManager km = new KeyManager();
                km.SoftwareID = 30425; // MLM client desktop
                km.SoftwareKey = "<software-key>"; // password

                string conn = GetConnectionString();
                // Without a connection string no database check can run, so the result is false.
                if (string.IsNullOrEmpty(conn))
                {
                    return false;
                }

                // variabili di esito
                DateTime expdate = DateTime.Now;
                // Outputs required by the Validate signature; only its boolean result is used.
                byte nmod = 0;
                byte mask = 0;
                int licnum = 0;

                // verifica sul database
                return km.Validate(conn, ref expdate, ref nmod, ref mask, ref licnum);
            }
            catch
            {
                return false;
            }
        }
    }
}
