/*
 * Holds the product settings and the database, SQL and command objects that the licensing classes
 * share. Create hands out one lazily built instance. The database, SQL and command objects are
 * static and built once by the static constructor, so every Session uses the same ones. Initialize
 * registers the instance as Global.ApplicationSession and prepares the commands. FlagIsInitialized
 * becomes true only after that preparation succeeds.
 */
using System;

namespace MELDADEX.ProdLicense.Rules
{
    public class Session
    {
        public string[] args = null;
        public bool TabelsCreated = false;
        private bool mIsInitialized = false;
        private static Database mObjDatabase;
        public static string m_strAppPath;
        public bool FlagIsInitialized
        {
            get { return mIsInitialized; }
        }
        private static SQL mObjSQL;
        private static Command mObjCommand;


        private int mProductNumber;
        public int ProductNumber {
            get { return mProductNumber; }
            set { mProductNumber = value; }
        }


        private string mSecretCode;
        public string SecretCode
        {
            get { return mSecretCode; }
            set { mSecretCode = value; }
        }


        private string mProductName;
        public string ProductName
        {
            get { return mProductName; }
            set { mProductName = value; }
        }        


        private KeySpecific mKeySpecific;
        public KeySpecific keySpecific
        {
            get { return mKeySpecific; }
            set { mKeySpecific = value; }
        }

        private string mMachineKey;
        public string MachineKey
        {
            get { return mMachineKey; }
            set { mMachineKey = value; }
        }

        private decimal mAppVersion;
        /// <summary>
        /// The seats of the product the licensing manager works on (its row's terminal count).
        /// </summary>
        public int seats { get; set; }

        public decimal AppVersion
        {
            get { return mAppVersion; }
            set { mAppVersion = value; }
        }

        private DateTime mExpiryDate;
        public DateTime ExpiryDate
        {
            get { return mExpiryDate; }
            set { mExpiryDate = value; }
        }

        private int mSubsriptionLicenseID;
        public int SubsriptionLicenseID {
            get { return mSubsriptionLicenseID; }
            set { mSubsriptionLicenseID = value; }
        }


        // ---- C O N S T R U C T O R S ----
        static Session()
        {
            mObjDatabase = null;
            mObjSQL = null;
            mObjCommand = null;
            mObjSession = null;
            
            // These are built once for the whole process, so the three shared members are never
            // null after the static constructor runs.
            mObjSQL = new SQL();
            mObjCommand = new Command();
            mObjDatabase = new Database();
        }

        #region Creator
        private static bool mIsCreated = false;
        private static Session mObjSession = null;
        /// <summary>
        /// Returns the same instance on every call after the first. A Session made with new is a
        /// separate object but still shares the static database and commands.
        /// </summary>
        public static Session Create()
        {
            if (!mIsCreated)
            {
                mObjSession = new Session();
                mIsCreated = true;
            }

            return mObjSession;
        }
        #endregion


        #region Implementation
        public bool Initialize()
        {
            bool commands;
            bool result;

            // This is set before the commands are prepared, so Global.ApplicationSession points at
            // this instance even if preparation fails.
            Global.ApplicationSession = this;


            commands = mObjCommand.PrepareCommands();
            // On failure mIsInitialized keeps its previous value, so an earlier success stays
            // recorded.
            if (commands == false)
                result = false;
            else
            {
                this.mIsInitialized = true;
                result = true;
            }

            return result;
        }
        public bool Initialize(string connectionString)
        {

            // The connection string goes to the shared Database, so the change applies to every
            // Session.
            mObjDatabase.ConnectionString = connectionString;

            return Initialize();
        }

        public void Dispose()
        {
            // This disposes the static Database that all sessions share; the SQL and Command
            // objects are left untouched.
            mObjDatabase.Dispose();
        }


        /// <summary>
        /// These properties return the static objects, so any Session gives back the same
        /// references.
        /// </summary>
        public SQL SQL
        {
            get { return mObjSQL; }
        }
        public Database Database
        {
            get { return mObjDatabase; }
        }
        public Command Command
        {
            get { return mObjCommand; }
        }

        #endregion
    }
}
