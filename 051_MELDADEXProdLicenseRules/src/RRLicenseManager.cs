/*
 * Entry point for license checks. Its constructor gets the shared Session and publishes it as
 * Global.ApplicationSession. Build stores the product details and connection string on that
 * session, prepares its commands and tests the connection. LicenseValidate then runs a
 * LicenseManagement check against the same session. Session.Create returns one instance per
 * process, so every RRLicenseManager shares the same product settings, and a later Build
 * overwrites an earlier one. The server, database, user and password properties only hold values.
 */
using System;
using System.Net;
using System.Text.RegularExpressions;



namespace MELDADEX.ProdLicense.Rules
{
    public class RRLicenseManager : IRRLicenseManager
    {


      

        private Session mObjSession;
        public Session Session
        {
            get { return mObjSession; }
        }        

        private string mServer;
        public string ServerName { get { return mServer; } set { mServer = value; } }

        private string mDatabase;
        public string Database { get { return mDatabase; } set { mDatabase = value; } }
        
        private string mUserId;
        public string Userid { get { return mUserId; } set { mUserId = value; } }

        
        private string mPassword;
        public string Password { get { return mPassword; } set { mPassword = value; } }

        
        /// <summary>
        /// This is static, so one value is shared by all instances, and nothing in this class sets
        /// it.
        /// </summary>
        private static DateTime mExpiryDate;
        public static DateTime ExpiryDate { get { return mExpiryDate; } set { mExpiryDate = value; } }

        private KeySpecific mKeySpecific;
        public KeySpecific keySpecific { get { return mKeySpecific; } set { mKeySpecific = value; } }

        private string mMachineKey;
        public string MachineKey { get { return mMachineKey; } set { mMachineKey = value; } }


        private const string REGISTRY_KEY = @"RR_AppKey";

        public RRLicenseManager()
        {
            mObjSession = Session.Create();
            Global.ApplicationSession = mObjSession;
        }

        /// <summary>
        /// Sets the connection string and prepares commands without checking whether Initialize
        /// succeeded. Build still has to supply the product details.
        /// </summary>
        public RRLicenseManager(string connectionString)
            : this()
        {
            this.mObjSession.Database.ConnectionString = connectionString;
            this.mObjSession.Initialize();
        }        
        public bool Build(string ConnectionString, int productNumber, string secretCode,
                            string productName, KeySpecific keySpecific,decimal appVersion)
        {

            bool returnValue;

            // These settings must be in place before LicenseValidate, because LicenseManagement
            // reads them through Global.ApplicationSession.
            this.mObjSession.ProductNumber = productNumber;
            this.mObjSession.SecretCode = secretCode;            
            this.mObjSession.ProductName = productName;
            this.mObjSession.keySpecific = keySpecific;
            this.mObjSession.AppVersion = appVersion;
           
            this.mObjSession.Database.ConnectionString = ConnectionString;

            // The result of Initialize is discarded; only the connection test decides the return
            // value.
            this.mObjSession.Initialize();
            returnValue = this.mObjSession.Database.TestConnection(ConnectionString);
            return returnValue;

        }

        /// <summary>
        /// Always returns a new LicenseManagement holding the outcome. The bool from IsValidLicense
        /// is dropped, so callers read Registered, FailReason and the other properties, and
        /// exceptions from the check reach the caller.
        /// </summary>
        public LicenseManagement LicenseValidate()
        {
       
            LicenseManagement licenseMgmt = null;
            LicenseManagement objLicense = new LicenseManagement();
            objLicense.IsValidLicense();
            licenseMgmt = objLicense;
       
            return licenseMgmt;

        }

        public bool AutoLicenceUpdate(string ConnectionString, int productNumber, string secretCode, string productName, KeySpecific keySpecific, string machineKey)
        {
            return true;
        }

        /// <summary>
        /// Gets the Public IP Address
        /// </summary>
        public string GetIP()
        {
            string result;
            try
            {
                string url = "";

                url = new WebClient().DownloadString("http://checkip.dyndns.org/");
                // Takes the first run of four dot-separated groups of one to three digits. If
                // there is no match, indexing [0] throws, and the catch below handles it.
                url = (new Regex(@"\d{1,3}\.\d{1,3}\.\d{1,3}\.\d{1,3}")).Matches(url)[0].ToString();
                result = url;
            }
            catch (Exception)
            {
                // Any failure, whether in the network request or in parsing, returns this fixed
                // value instead of throwing.
                result = "0.0.0.0";
            }
            
            return result;
             
        }
        public bool LoadLicenseManager()
        {
            return false;
        }
    }
}
