using System;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Data;
using System.Management;

namespace MELDADEX.ProdLicense.Rules
{
    /// <summary>
    /// Creates the key and subscription tables and reads store details from them. Each Init method
    /// opens its own connection from the session connection string.
    /// </summary>
    public static partial class docDataKey
    {
        /// <summary>
        /// Retrieves the license key record stored in the database.
        /// </summary>
        /// <param name="con">An established SQLDB connection</param>
        /// <returns>A KeyRecord object</returns>
        static internal KeyRecord LoadLicenseKey(SqlConnection con)
        {
            KeyRecord keyRecord = KeyDB.ReadKeyRecord(con);

            return keyRecord;
        }
        /// <summary>
        /// This method creates all the necessary table and data for the application
        /// to be able to store and retrive the required key data.
        /// </summary>
        public static void InitAppKeyDatabase()
        {
            object obCreateDate;
            DateTime dtCreate;
            Random rond;
            DateTime dtCreateDateSql;
            double ddt;

            SqlCommand comm = null;
            SqlTransaction trans = null;
            SqlConnection scon = new SqlConnection(Global.ApplicationSession.Database.ConnectionString);
            // Scramble the tables
            try
            {
                using (SqlConnection con = scon)
                {
                    // Open a transaction and create the tables and keys
                    // for the Application.
                    con.Open();

                    // Every step runs in this one transaction, so a failure before Commit leaves
                    // the previous RR_AppKey table and its rows in place. Errors are not rethrown
                    // to the caller.
                    trans = con.BeginTransaction();
                    // KeyStore trans table
                    comm = new SqlCommand("if exists (select * from dbo.sysobjects where id = object_id('[dbo].[RR_AppKey]') and OBJECTPROPERTY(id, 'IsUserTable') = 1) \r\n" +
                        "                                        drop table [dbo].[RR_AppKey]", con, trans);
                    // Any existing table is dropped first, so each successful run discards the
                    // stored key record.
                    comm.ExecuteNonQuery();

                    comm = new SqlCommand("SELECT DB_ID() AS DBID, DB_NAME() AS DBNAME, HOST_ID() AS HOSTID, HOST_NAME() AS HOSTNAME", con, trans);
                    comm.ExecuteNonQuery();

                    // ID has no identity, so writers must supply it. The primary key added last
                    // makes it unique.
                    comm = new SqlCommand("CREATE TABLE [dbo].[RR_AppKey] ([ID] [int] NOT NULL, [Code] [nvarchar] (50) NOT NULL,\r\n" +
                        "                    [Name] [nvarchar] (50) NOT NULL, [Version] [real] NOT NULL, [Data1] [int] NOT NULL, [Data2] [int] NOT NULL,\r\n" +
                        "                    [Data3] [int] NOT NULL, [KeyDate] [datetime] NULL, [ExpDate] [datetime] NULL,\r\n" +
                        "                    [ExtData] [nvarchar] (2000) NULL) ON [PRIMARY]", con, trans);
                    comm.ExecuteNonQuery();
                    // Get the table create date
                    comm = new SqlCommand("SELECT crDate from dbo.sysobjects \r\n" +
                    "                    where ID = OBJECT_ID('[dbo].[RR_AppKey]') and OBJECTPROPERTY(id, 'IsUserTable') = 1", con, trans);
                    // This is the creation time of the table just made. It feeds the Data
                    // constraint names below.
                    obCreateDate = comm.ExecuteScalar();
                    dtCreate = System.Convert.ToDateTime(obCreateDate);
                    dtCreateDateSql = Convert.ToDateTime(obCreateDate);
                    ddt = Convert.ToDouble(dtCreateDateSql.ToOADate());
                    // Pause between the steps with a pseudo-random generator
                    rond = new Random(100);
                    // The fixed seed gives the same pause sequence on every run, and each pause is
                    // under 500 ms.
                    System.Threading.Thread.Sleep(rond.Next(500));

                    comm = new SqlCommand("ALTER TABLE [dbo].[RR_AppKey] ADD CONSTRAINT [DF_RR_AppKey_Name] DEFAULT ('') FOR [Name]", con, trans);
                    comm.ExecuteNonQuery();

                    System.Threading.Thread.Sleep(rond.Next(500));

                    comm = new SqlCommand("ALTER TABLE [dbo].[RR_AppKey] ADD CONSTRAINT [DF_RR_APPKEY_VERSION] DEFAULT (0) FOR [Version]", con, trans);
                    comm.ExecuteNonQuery();

                    System.Threading.Thread.Sleep(rond.Next(500));

                    comm = new SqlCommand("ALTER TABLE [dbo].[RR_AppKey] ADD CONSTRAINT [DF_RR_AppKey_Key] DEFAULT ('') FOR [Code]", con, trans);
                    comm.ExecuteNonQuery();

                    System.Threading.Thread.Sleep(rond.Next(500));

                    // Constraint names embed the creation time, so they differ per install and
                    // cannot be dropped by a fixed name. "H" and "h" are the 24- and 12-hour hour
                    // and "dd" the padded day, so 14:xx on day 7 gives DF_RR_AppKey_Data14207.
                    comm = new SqlCommand("ALTER TABLE [dbo].[RR_AppKey] \r\n" +
                        "                        ADD CONSTRAINT [DF_RR_AppKey_Data" + dtCreate.ToString("Hhdd") + "] DEFAULT (0) FOR [Data1]", con, trans);
                    comm.ExecuteNonQuery();

                    System.Threading.Thread.Sleep(rond.Next(500));

                    // In "mmNn" only "mm" is a specifier and N and n are copied literally, so
                    // minute 5 gives Data05Nn.
                    comm = new SqlCommand("ALTER TABLE [dbo].[RR_AppKey] \r\n" +
                    "                    ADD CONSTRAINT [DF_RR_AppKey_Data" + dtCreate.ToString("mmNn") + "] DEFAULT (0) FOR [Data2]", con, trans);
                    comm.ExecuteNonQuery();

                    System.Threading.Thread.Sleep(rond.Next(500));

                    // In "Ssyy" the S is literal, s is the unpadded second and yy the two-digit
                    // year, so second 9 gives S9 followed by the year's last two digits.
                    comm = new SqlCommand("ALTER TABLE [dbo].[RR_AppKey] \r\n" +
                        "                        ADD CONSTRAINT [DF_RR_AppKey_Data" + dtCreate.ToString("Ssyy") + "] DEFAULT (0) FOR [Data3]", con, trans);
                    comm.ExecuteNonQuery();

                    System.Threading.Thread.Sleep(rond.Next(500));

                    // Primary key
                    comm = new SqlCommand("ALTER TABLE [dbo].[RR_AppKey] WITH NOCHECK \r\n" +
                        "                        ADD CONSTRAINT [PK_RR_APPKEY] PRIMARY KEY CLUSTERED ([ID]) ON [PRIMARY]", con, trans);
                    // NOCHECK skips nothing here, because the table was created empty within this
                    // transaction.
                    comm.ExecuteNonQuery();

                    trans.Commit();
                    con.Close();
                }
            }
            catch (Exception)
            {
                if (trans != null)
                {
                    trans.Rollback();
                }
            }
        }

        /// <summary>
        /// Same steps as InitAppKeyDatabase, but for MELDADEX_Subscription. Here ID is an
        /// IDENTITY(1,1) column numbered by the server. Dropping the table discards all
        /// subscription rows.
        /// </summary>
        public static void InitSubScriptionDatabase()
        {
            object obCreateDate;
            DateTime dtCreate;
            Random rond;
            DateTime dtCreateDateSql;
            double ddt;

            SqlCommand comm = null;
            SqlTransaction trans = null;
            SqlConnection scon = new SqlConnection(Global.ApplicationSession.Database.ConnectionString);
            // Scramble the tables
            try
            {

                using (SqlConnection con = scon)
                {
                    // Open a transaction and create the tables and keys
                    // for the Application.
                    con.Open();

                    trans = con.BeginTransaction();
                    // KeyStore trans table
                    comm = new SqlCommand("if exists (select * from dbo.sysobjects where id = object_id('[dbo].[MELDADEX_Subscription]') and OBJECTPROPERTY(id, 'IsUserTable') = 1) \r\n" +
                                    "                        drop table [dbo].[MELDADEX_Subscription]", con, trans);
                    comm.ExecuteNonQuery();

                    comm = new SqlCommand("SELECT DB_ID() AS DBID, DB_NAME() AS DBNAME, HOST_ID() AS HOSTID, HOST_NAME() AS HOSTNAME", con, trans);
                    comm.ExecuteNonQuery();

                    comm = new SqlCommand("CREATE TABLE [dbo].[MELDADEX_Subscription] ([ID] [int] IDENTITY(1,1) NOT NULL, [Product_ID] [int] NOT NULL, [Code] [nvarchar] (50) NOT NULL,\r\n" +
                                "                    [Name] [nvarchar] (50) NOT NULL, [Version] [real] NOT NULL, [Data1] [int] NOT NULL, [Data2] [int] NOT NULL,\r\n" +
                                "                    [Data3] [int] NOT NULL, [KeyDate] [datetime] NULL, [ExpDate] [datetime] NULL,\r\n" +
                                "                    [ExtData] [nvarchar] (2000) NULL) ON [PRIMARY]", con, trans);
                    comm.ExecuteNonQuery();
                    // Get the table create date
                    comm = new SqlCommand("SELECT crDate from dbo.sysobjects \r\n" +
                   "                    where ID = OBJECT_ID('[dbo].[MELDADEX_Subscription]') and OBJECTPROPERTY(id, 'IsUserTable') = 1", con, trans);
                    obCreateDate = comm.ExecuteScalar();
                    dtCreate = System.Convert.ToDateTime(obCreateDate);
                    dtCreateDateSql = Convert.ToDateTime(obCreateDate);
                    ddt = Convert.ToDouble(dtCreateDateSql.ToOADate());
                    // Pause between the steps with a pseudo-random generator
                    rond = new Random(100);
                    System.Threading.Thread.Sleep(rond.Next(500));

                    comm = new SqlCommand("ALTER TABLE [dbo].[MELDADEX_Subscription] ADD CONSTRAINT [DF_MELDADEX_Subscription_Name] DEFAULT ('') FOR [Name]", con, trans);
                    comm.ExecuteNonQuery();

                    System.Threading.Thread.Sleep(rond.Next(500));

                    comm = new SqlCommand("ALTER TABLE [dbo].[MELDADEX_Subscription] ADD CONSTRAINT [DF_MELDADEX_Subscription_VERSION] DEFAULT (0) FOR [Version]", con, trans);
                    comm.ExecuteNonQuery();

                    System.Threading.Thread.Sleep(rond.Next(500));

                    comm = new SqlCommand("ALTER TABLE [dbo].[MELDADEX_Subscription] ADD CONSTRAINT [DF_MELDADEX_Subscription_Key] DEFAULT ('') FOR [Code]", con, trans);
                    comm.ExecuteNonQuery();

                    System.Threading.Thread.Sleep(rond.Next(500));

                    comm = new SqlCommand("ALTER TABLE [dbo].[MELDADEX_Subscription] \r\n" +
                    "                        ADD CONSTRAINT [DF_MELDADEX_Subscription_Data" + dtCreate.ToString("Hhdd") + "] DEFAULT (0) FOR [Data1]", con, trans);
                    comm.ExecuteNonQuery();

                    System.Threading.Thread.Sleep(rond.Next(500));

                    comm = new SqlCommand("ALTER TABLE [dbo].[MELDADEX_Subscription] \r\n" +
                    "                    ADD CONSTRAINT [DF_MELDADEX_Subscription_Data" + dtCreate.ToString("mmNn") + "] DEFAULT (0) FOR [Data2]", con, trans);
                    comm.ExecuteNonQuery();

                    System.Threading.Thread.Sleep(rond.Next(500));

                    comm = new SqlCommand("ALTER TABLE [dbo].[MELDADEX_Subscription] \r\n" +
                    "                        ADD CONSTRAINT [DF_MELDADEX_Subscription_Data" + dtCreate.ToString("Ssyy") + "] DEFAULT (0) FOR [Data3]", con, trans);
                    comm.ExecuteNonQuery();

                    System.Threading.Thread.Sleep(rond.Next(500));

                    // Primary key
                    comm = new SqlCommand("ALTER TABLE [dbo].[MELDADEX_Subscription] WITH NOCHECK \r\n" +
                    "                        ADD CONSTRAINT [PK_MELDADEX_Subscription] PRIMARY KEY CLUSTERED ([ID]) ON [PRIMARY]", con, trans);
                    comm.ExecuteNonQuery();

                    trans.Commit();
                    con.Close();
                }
            }
            catch
            {
                if (trans != null)
                {
                    trans.Rollback();
                }
            }
        }

        /// <summary>
        /// Get information about the POS store. If datasource is from the simple configuration,
        /// We can do a cross check with the store form datasource.
        /// </summary>
        /// <param name="con">An established POS database connection</param>
        /// <param name="useConfigTable">Data Should be referenced from the configuration tables</param>
        /// <returns></returns>
        public static DatStore GetDetailsForStoreKey(SqlConnection con, bool useConfigTable)
        {
            DatStore storeData = new DatStore();
            DataSet ds = null;
            bool isKeyStore = false;
            // When useConfigTable is true the key store is skipped and the result is built from
            // the POS row alone.
            bool useKeyStoreData = !useConfigTable;
            // Only try to get the simple table if this applies
            if (useKeyStoreData) ds = KeyDB.GetKeyVersionData(con);
            if (ds != null && ds.Tables.Count > 0)
            {
                if (ds.Tables[0].Rows.Count > 0)
                {
                    // Fill the values
                    string strInfo = System.Convert.ToString(ds.Tables[0].Rows[0]["ExtData"]);
                    // This can return null. isKeyStore then stays false and the POS row replaces
                    // it below, or null is returned when the POS query has no row.
                    storeData = KeyManager.DeserializeStore(strInfo);
                    if (storeData != null)
                    {
                        // Assign the store data as a wanted depiction of store settings
                        // Do a cross check with the local datasource
                        storeData.isExtData = true;
                        isKeyStore = true;
                    }
                }
            }
            //Get the POS data
            ds = Global.ApplicationSession.Command.GetstoreDetails(con);
            // This assumes the POS query returns at least one table. With no row, the result is
            // the key store data unchanged, or an empty DatStore when the key store was not used.
            if (ds.Tables[0].Rows.Count > 0)
            {
                DataRow dr = ds.Tables[0].Rows[0];
                // Do the cross check where necessary
                if (isKeyStore)
                {
                    // Contact fields always come from the POS row, while the address fields keep
                    // the key store values.
                    storeData.Email = System.Convert.ToString(dr["Email"]);
                    storeData.Phone = System.Convert.ToString(dr["Phone"]);
                    storeData.Fax = System.Convert.ToString(dr["Fax"]);
                    // Check for changed values of address in the POS data store
                    UpdateChangedStore(con, storeData, dr);
                }
                else
                {
                    storeData = new DatStore();
                    // Address1 maps to Street and Address2 maps to Address.
                    storeData.Street = System.Convert.ToString(dr["Address1"]);
                    storeData.Address = System.Convert.ToString(dr["Address2"]);
                    storeData.City = System.Convert.ToString(dr["City"]);
                    storeData.Country = System.Convert.ToString(dr["Country"]);
                    storeData.Email = System.Convert.ToString(dr["Email"]);
                    storeData.Phone = System.Convert.ToString(dr["Phone"]);
                    storeData.State = System.Convert.ToString(dr["State"]);
                    storeData.Name = System.Convert.ToString(dr["Name"]);
                    storeData.Zip = System.Convert.ToString(dr["Zip"]);
                    storeData.Fax = System.Convert.ToString(dr["Fax"]);
                }
            }
            return storeData;
        }

        /// <summary>
        /// This function ensures that change in store details after the import
        /// of the license is recorded.
        /// </summary>
        /// <param name="con">An established SQLDB connection</param>
        /// <param name="ks">the key store data as saved during the import process of the license key</param>
        /// <param name="dr">The local data store for a store</param>
        static private void UpdateChangedStore(SqlConnection con, DatStore ks, DataRow dr)
        {
            // The caller's connection must be open with no pending transaction. Only Street, City,
            // State, Zip and Name are compared, so a change to Address2 or Country alone writes
            // nothing. DBNull converts to an empty string, so a null key store field against an
            // empty column still counts as a change.
            SqlTransaction trans;
            StoreDetails sdata;
            // --------------------------------------------------
            // Did anyone change the store info af license import /
            // Activation
            // ---------------------------------------------------
            if (      ks.Street != Convert.ToString(dr["Address1"]) ||
                ks.City != Convert.ToString(dr["City"]) ||
                ks.State != Convert.ToString(dr["State"]) ||
                ks.Zip != Convert.ToString(dr["Zip"]) ||
                ks.Name != Convert.ToString(dr["Name"]))
            {
                // Promote the values from the key store into
                // the main data store
                trans = con.BeginTransaction();

                // Address fields come from the key store and contact fields from the POS row, so
                // local address edits are overwritten by the values saved at import.
                sdata = new StoreDetails();
                // Setup the data to send to the store/ HQ
                sdata.name = ks.Name;
                sdata.address = ks.Street;
                sdata.address2 = Convert.ToString(dr["Address2"]);
                sdata.city = ks.City;
                sdata.state = ks.State;
                sdata.country = ks.Country;
                sdata.postal_code = ks.Zip;
                sdata.fax = Convert.ToString(dr["Fax"]);
                sdata.email = Convert.ToString(dr["Email"]);
                sdata.phone = Convert.ToString(dr["Phone"]);

                // HQ and store installs write through different commands.
                if (Global.ApplicationMode() == EnumApplicationMode.ApplicationModeHQ)
                {
                    Global.ApplicationSession.Command.InsertHQStoreDetails(trans, sdata);
                }
                else
                {

                    Global.ApplicationSession.Command.InsertStoreDetails(trans, sdata);
                }
                trans.Commit();
            }
        }
        /// <summary>
        /// Creates a text output of the name/address heading
        /// </summary>
        /// <param name="storeData">A DatStore object storing data about the POS store</param>
        /// <returns></returns>
        public static string Text(DatStore storeData)
        {
            // Joins seven lines with "\n" and adds no trailing newline. Null fields become empty
            // lines, so a store with no Address gives an empty third line.
            string result = "";
            result = storeData.Name + "\n" +
                    storeData.Street + "\n" +
                    storeData.Address + "\n" +
                    storeData.City + "\n" +
                    storeData.State + "\n" +
                    storeData.Zip + "\n" +
                    storeData.Country;
            return result;
        }

        public static bool IsTextWide(string Data)
        {
            bool result = false;
            int i = 0;

            string p = null;
            return result;
        }
    }

}
