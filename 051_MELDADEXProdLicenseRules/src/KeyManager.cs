/*
 * Checks the license keys stored in the database for the product in SoftwareID. Validate loads
 * that product's codes through KeyDB.LoadLicenseKeys and runs each one through ValidateSerialKey,
 * which builds a DatProduct for ParseKeyParam. ParseKeyParam calls LicenseKeys.TryValidateLicense
 * with a seed made from the account and store keys, which InitializeStoreDetails computes once per
 * instance. A key with one to seven full days left starts a background auto-renew request. Store
 * details can also be turned into encrypted XML and back.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data;
using MELDADEX.ProdLicense.Rules;
using System.Windows.Forms;
using System.Threading.Tasks;
using KC;

namespace MELDADEX.ProdLicense.Rules
{
    public sealed class KeyManager
    {
        #region class variables
        /// <summary>
        /// Set by Validate. InitializeStoreDetails falls back to the session's connection string
        /// when this is empty.
        /// </summary>
        private string connectionString;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string m_accountKey;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string m_storeKey;

        /// <summary>
        /// Guards InitializeStoreDetails so the seed data is read from the database only once per
        /// instance.
        /// </summary>
        private bool __IsStoreDetailsInitialized;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string m_softwareKey;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private int m_softwareID;
        /// <summary>
        /// Static, so the last deserialization error is shared by every KeyManager, and a later
        /// success does not clear it.
        /// </summary>
        private static string _exception = null;
        #endregion

        public KeyManager()
        {

        }

        /// <summary>
        /// Returns null for a null product or an empty key without calling the validator or
        /// touching FailReason. Otherwise TryValidateLicense decides the result and may set
        /// FailReason.
        /// </summary>
        internal DatKeyParam ParseKeyParam(DatProduct product, string key, ref int FailReason)
        {
            if (product == null || string.IsNullOrEmpty(key))
                return null;
            
            DatKeyParam param = null;
            byte version;
            byte options;
            byte sites;
            Nullable<DateTime> ExpireDate;
            // The seed has to be built before validation, because until then KeySeed concatenates
            // two unset strings into an empty one.
            this.InitializeStoreDetails();

            if (!LicenseKeys.TryValidateLicense(key, product, this.KeySeed, out version, out options, out sites, out ExpireDate, ref FailReason))
                param = null;
            else
                param = new DatKeyParam(ExpireDate, sites, options, version);
            
            return param;
        }

        private string KeySeed
        {
            get
            {
                // Order matters here: the account key comes first, then the store key.
                return this.m_accountKey + this.m_storeKey;
            }
        }

        private void InitializeStoreDetails()
        {
            //get the "account key" and "details" for the key generation
            if (this.__IsStoreDetailsInitialized)
                return;

            bool flag = false;

            // Reuses the session's connection when it is open. Otherwise it opens a private
            // connection, and flag records that this method must close it.
            SqlConnection con = Global.ApplicationSession.Database.m_objConnection;
            if (con == null || con.State != ConnectionState.Open)
            {
                if (string.IsNullOrEmpty(connectionString))
                    connectionString = Global.ApplicationSession.Database.ConnectionString;

                con = new SqlConnection(connectionString);
                con.Open();
                flag = true;
            }

            // The account key is built from the RR_APPKEY creation times and database name that
            // KeyDB.ReadKeyRecord reads.
            KeyRecord objAcc = KeyDB.ReadKeyRecord(con);
            m_accountKey = LicenseKeys.BuildKeyFromRequest(objAcc);

            DatStore param = docDataKey.GetDetailsForStoreKey(con, false);
            m_storeKey = LicenseKeys.BuildStoreKey(param, (byte)0);
            // The flag is set only after both keys are built, so if either step throws, the next
            // call tries again.
            this.__IsStoreDetailsInitialized = true;

            if (!flag)
                return;
            con.Close();
            con.Dispose();
        }

        public string SoftwareKey
        {
            get
            {
                return m_softwareKey;
            }
            set
            {
                m_softwareKey = value;
            }
        }

        public int SoftwareID
        {
            get
            {
                return m_softwareID;
            }
            set
            {
                m_softwareID = value;
            }
        }

        public bool Validate(string ConnectionString, ref DateTime ExpiryDate, ref byte Version, ref byte Options, ref int FailReason)
        {
            connectionString = ConnectionString;
            // InitializeStoreDetails reads its connection from the global session. A session is
            // created from the given connection string only when none exists yet.
            if (Global.ApplicationSession == null)
            {
                Session session = Session.Create();
                session.Database.ConnectionString = ConnectionString;
                session.Initialize();
                Global.ApplicationSession = session;
            }

            byte OptionsByte = 0;

            bool found = false;

            using (SqlConnection con = new SqlConnection(ConnectionString))
            {
                con.Open();
                var keys = KeyDB.LoadLicenseKeys(con, SoftwareID);

                foreach (var k in keys)
                {
                    foreach (var str in k.Value)
                    {
                        if (string.IsNullOrEmpty(str))
                            continue;

                        Nullable<DateTime> expirydate = null;

                        // Options is passed as the Seats argument, so it receives each key's seat
                        // count. Version goes in as the product version and comes back as the
                        // key's version, which the next key's check then uses.
                        if (!ValidateSerialKey(str, ref expirydate, ref Options, ref Version, ref FailReason))
                            continue;

                        // TimeSpan.Days truncates toward zero, so a key that expired 10 hours ago
                        // gives Days 0 and is still accepted. ExpiryDate ends as the latest date
                        // among accepted keys and never drops below the caller's starting value.
                        if (expirydate.HasValue)
                        {
                            var at = expirydate.Value - DateTime.Now;
                            if (at.Days < 0)
                                continue;

                            //Get max expiry date
                            if (expirydate.Value > ExpiryDate)
                                ExpiryDate = expirydate.Value;
                        }

                        // A FailReason of 1 left by the check keeps the key out of the totals.
                        if (FailReason == 1)
                            continue;

                        // Seat counts of accepted keys are summed into a byte, which wraps past
                        // 255. For example, keys with 3 and 4 give 7.
                        OptionsByte = (byte)(OptionsByte + Options);

                        found = true;
                    }
                }
                con.Close();
            }

            // The sum replaces whatever the last checked key wrote into Options.
            Options = OptionsByte;

            return found;
        }

        public bool ValidateSerialKey(string serialKey, ref Nullable<DateTime> ExpiryDate, ref byte Seats, ref byte version, ref int FailReason)
        {
            TraceLogger.Instance.Info("test");

            DatProduct product = new DatProduct()
            {
                Number = SoftwareID,
                Version = version,
            };

            // SoftwareKey is used as the secret code only when product.Code is empty.
            if (string.IsNullOrEmpty(product.Code))
                product.SecretCode = SoftwareKey;

            DatKeyParam keyParam = this.ParseKeyParam(product, serialKey, ref FailReason);
            if (keyParam == null)
            {
                return false;
            }
            else
            {
                // A key without an expiry leaves ExpiryDate as the caller passed it.
                if (keyParam.ExpireDate.HasValue)
                {
                    ExpiryDate = keyParam.ExpireDate;
                }                
                if (ExpiryDate.HasValue)
                {
                    var oDate = ExpiryDate.Value as DateTime?;
                    TimeSpan val = oDate.Value.Subtract(DateTime.Now);
                    // Renewal starts only when 1 to 7 full days remain. For example, 3 days 5
                    // hours gives Days 3 and renews, while 20 hours gives Days 0 and does not. The
                    // task is not awaited, so validation returns at once.
                    if (val.Days > 0)
                    {
                        oDate = ExpiryDate.Value as DateTime?;
                        val = oDate.Value.Subtract(DateTime.Now);
                        if(val.Days <= 7)
                        {
                            Task.Run(() => AutoRenewLicense(serialKey));
                        }
                    }                       
                }

                version = keyParam.Version;
                Seats = keyParam.Seats;

                return true;
            }
        }
        /// <summary>
        /// Runs on a thread-pool task and uses the account and store keys set by
        /// InitializeStoreDetails. Errors are logged rather than thrown, because nothing observes
        /// the task.
        /// </summary>
        private void AutoRenewLicense(string key)
        {
            try
            {
                
                TraceLogger.Instance.Info($"performing Auto Renew license attempt for '{SoftwareID}'");
                var _storeDetails = new StoreDetails();
                _storeDetails.account_key = m_accountKey;
                _storeDetails.store_key = m_storeKey;
                _storeDetails.product_number = SoftwareID.ToString();
                _storeDetails.license_key = key;
                
                Global.PerformAutoRenewLicense(_storeDetails);
            }
            catch (Exception ex)
            {
                TraceLogger.Instance.Info($"Error while auto renew license attempt for '{SoftwareID}'\r\n{ex.Message}");
            }

        }
        /// <summary>
        /// Serializes to XML and then encrypts with StoreCipherKey. DeserializeStore undoes the two
        /// steps in the opposite order.
        /// </summary>
        internal static string SerializeStore(MELDADEX.ProdLicense.Rules.DatStore store)
        {
            return Cryptographer.Encrypt(SerializationHelper.SerializeXml(store), KeyManager.StoreCipherKey);
        }

        /// <summary>
        /// Returns null when decryption or XML reading fails, and keeps the message in the static
        /// _exception that the Exception property exposes.
        /// </summary>
        internal static DatStore DeserializeStore(string data)
        {
            try
            {
                return (DatStore)SerializationHelper.DeserializeXml(Cryptographer.Decrypt(data, KeyManager.StoreCipherKey), typeof(DatStore));
            }
            catch(Exception ex)
            {
                KeyManager._exception = ex.Message;                
            }
            return null;
        }

        public string Exception
        {
            get
            {
                return KeyManager._exception;
            }
        }

        /// <summary>
        /// Derived from the type GUID of DatStore: its 32-digit hex form without hyphens, minus the
        /// first 7 characters, leaves 25 characters. The key stays the same for as long as that
        /// GUID does.
        /// </summary>
        private static string StoreCipherKey
        {
            get
            {
                return typeof(DatStore).GUID.ToString("N").Substring(7);
            }
        }

        /// <summary>
        /// Each value is the dictionary held in KeyDB's cache, not a copy. A product id repeated in
        /// products makes Dictionary.Add throw ArgumentException.
        /// </summary>
        public Dictionary<int, Dictionary<EnumLicenseType, IEnumerable<string>>> GetLicenses(SqlConnection con, params int[] products)
        {
            var keys = new Dictionary<int, Dictionary<EnumLicenseType, IEnumerable<string>>>();            
            var prods = products;

            for (int i = 0; i < prods.Length; i++)
            {
                var prod = prods[i];                
                keys.Add(prod, KeyDB.LoadLicenseKeys(con, prod));
            }

            return keys;
        }
    }
}
