/*
 * Resolves and caches per-product license descriptors, and runs the database side of license
 * deactivation and cleanup for the key, subscription and terminal tables. GetLicense maps a
 * product code to a name and id, validates it through RRLicenseManager, and stores the resulting
 * LicenseDescriptor in a static cache that both overloads share. The deactivate methods follow one
 * pattern: read the database and store keys, create the key table and extension data if no
 * database key exists, send the keys and serials to the remote deactivation call, and then, on
 * success, delete the matching local rows and drop the tables left empty. Every SQL statement runs
 * on the caller's connection, with no transaction, so the connection must already be open.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Windows.Forms;
using MELDADEX.ProdLicense.Rules;
using System.Data;
using System.Reflection;
using CYVANO.MultiLicensingManager.Helper;

namespace CYVANO.MultiLicensingManager.Common
{
    /// <summary>
    /// main manager class
    /// </summary>
    public class LicenseManager
    {
        /// <summary>
        /// Product codes accepted by GetLicense. The switch there maps each code to its display
        /// name and id. Codes 30428 and 30429 are handled there as literals, with no constant.
        /// </summary>
        public const int MELDADEXStoreManagerProduct = 30425;
        public const int RMHPOSProduct = 30426;
        public const int RMHiPOSProduct = 30427;

        /// <summary>
        /// Static cache of descriptors keyed by product code, shared by every caller in the
        /// process. Both GetLicense overloads write to it and nothing in this class removes
        /// entries, so a cached descriptor stays until the process ends.
        /// </summary>
        private static Dictionary<int, LicenseDescriptor> _licenses = new Dictionary<int, LicenseDescriptor>();

        /// <summary>
        /// Cache-first lookup; note the parameter order (product, connection string) is the reverse
        /// of the other overload, and the argument types pick which one runs. The connection string
        /// is only used on a cache miss, so a later call with a different database still gets the
        /// first cached descriptor for that product.
        /// </summary>
        public static LicenseDescriptor GetLicense(int product, string strcon)
        {  
            if(_licenses.ContainsKey(product))
            {
                return _licenses[product];
            }
            // The called overload already stores its result in _licenses, so this assignment
            // writes the same descriptor again.
            _licenses[product] = GetLicense(strcon, product);

            return _licenses[product];
        }

        /// <summary>
        /// Always validates against the database and replaces any cached entry for the product, so
        /// calling this overload directly is how a fresh result is forced.
        /// </summary>
        public static LicenseDescriptor GetLicense(String connectionString,
            int product)
        {
            // Null or empty input throws before any session state or cache entry is touched.
            if (string.IsNullOrEmpty(connectionString))
            {
                throw new ArgumentNullException("not valid database connection");
            }

            // Defaults used when the license is not registered or validation throws: the latest
            // representable date and all eight option bits set.
            DateTime expiryDate = new DateTime(9999, 12,31);
            string version = Assembly.GetEntryAssembly().GetName().Version.ToString(2);
            byte options = 255;
            // Created up front so that lmngt still holds an object to read from at the descriptor
            // step, even when Build or LicenseValidate throws a non-SQL exception.
            RRLicenseManager lmanager = new RRLicenseManager();
            LicenseManagement lmngt = new LicenseManagement();
            // The "en" culture fixes '.' as the decimal separator, so parsing does not depend on
            // the machine's regional settings.
            decimal ver = Decimal.Parse(version,System.Globalization.CultureInfo.GetCultureInfo("en"));
            // These stay empty for a code the switch does not list, and such a code is still
            // passed to Build and cached with empty name and id.
            var productNumber = String.Empty;
            var productId = String.Empty;
            try
            {
                switch (product)
                {
                    case MELDADEXStoreManagerProduct:
                        productNumber = "MELDADEX Store Manager";
                        productId = "<STORE_MANAGER_PRODUCT_ID>";
                        break;
                    case RMHPOSProduct:
                        productNumber = "MELDADEX POS";
                        productId = "<POS_PRODUCT_ID>";
                        break;
                    

                    #region MultiLicensing Key

                   case RMHiPOSProduct: productNumber = "MELDADEX IPOS"; productId = "<IPOS_PRODUCT_ID>"; break;

                    case 30428: productNumber = "MELDADEX Central Users"; productId = "<CENTRAL_USERS_PRODUCT_ID>"; break;

                   case 30429: productNumber = "MELDADEX Central Stores"; productId = "<CENTRAL_STORES_PRODUCT_ID>"; break;

                   #endregion MultiLicensing Key
                }

                // The license manager receives the connection, the numeric code, the id and name
                // chosen above, and a version-specific key mode with the parsed version.
                lmanager.Build(connectionString, product, productId, productNumber, MELDADEX.ProdLicense.Rules.KeySpecific.Version, ver);
                // The shared session's connection string is set after Build and before
                // LicenseValidate, and this order is kept, so code reading the session during
                // validation sees this database.
                Global.ApplicationSession.Database.ConnectionString = connectionString;
                lmngt = lmanager.LicenseValidate();

                // Expiry and options replace the defaults only for a registered license. The
                // expiry string is parsed with invariant date formatting, so its format must not
                // depend on the local culture.
                if (lmngt.Registered)
                {
                    expiryDate = Convert.ToDateTime(lmngt.ExpiryDate,
                        System.Globalization.DateTimeFormatInfo.InvariantInfo);
                    options = lmngt.Options;
                }
              
            }
            catch (SqlException)
            {
                // thrown for open issues with sql
                throw;
            }
            catch (Exception)
            {
            }

            // Built even after a swallowed non-SQL exception, in which case mode, fail reason and
            // code come from the untouched LicenseManagement. The type is None only when the mode
            // is InActive; every other mode, including a registered one, yields Licensed.
            _licenses[product] = new LicenseDescriptor(product,
                                                    productNumber,
                                                    productId,
                                                    lmngt.LicenseMode,
                                                    expiryDate,
                                                    ver,
                                                    options,
                                                    lmngt.LicenseMode == EnumLicenseMode.InActive ? EnumLicenseType.None : EnumLicenseType.Licensed,
                                                    lmngt.FailReason,lmngt.Code);
            return _licenses[product];
        }  
        /// <summary>
        /// Keeps only the activeTerminals rows with the lowest IDs and deletes the rest. For
        /// example, IDs 1 to 5 with activeTerminals 3 leaves 1, 2 and 3. With 0, the TOP subquery
        /// is empty and NOT IN removes every row.
        /// </summary>
        public static void RefreshTerminals(SqlConnection connection, int activeTerminals, bool centralDb = false)
        {
            string sTable = "MLM_AppTerminal";
            string sUpdate = string.Empty;
            // For the central database, an identity ID column is added first if missing, because
            // the delete below orders and filters by ID.
            if (centralDb)
            {
                sTable = "MELDADEX_LicenseHolder";
                sUpdate = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME='MELDADEX_LICENSEHOLDER' AND COLUMN_NAME='ID')
                        BEGIN ALTER TABLE MELDADEX_LicenseHolder ADD [ID] int Identity(1,1) END;";
            }

            // The command is not disposed here and runs on the caller's open connection, outside
            // any transaction.
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = connection;
            if (!string.IsNullOrEmpty(sUpdate))
            {
                cmd.CommandText = sUpdate;
                cmd.ExecuteNonQuery();
            }
            // The same table name fills both placeholders, so the subquery ranks rows of the table
            // being trimmed.
            cmd.CommandText = string.Format(@"DELETE  FROM [{0}]
            WHERE ID NOT IN(SELECT TOP {1} ID FROM[{2}] ORDER BY ID)", sTable, activeTerminals,sTable);
            cmd.ExecuteNonQuery();

        }

        /// <summary>
        /// Each statement checks that its table exists first, so calling this again on an already
        /// cleared database does nothing and raises no error.
        /// </summary>
        public static void ClearLicense(SqlConnection con, bool centralDb = false)
        {
            string sTable = "MLM_AppTerminal";
            if (centralDb)
            {
                sTable = "MELDADEX_LicenseHolder";
            }

            // Drops the app-key table entirely but only truncates the terminal table, so the
            // terminal table's structure survives for reuse.
            new SqlCommand(@"if exists (select * from dbo.sysobjects where id = object_id(N'[dbo].[RR_APPKEY]')
                                                and OBJECTPROPERTY(id, N'IsUserTable') = 1)
                                                DROP TABLE RR_APPKEY;
if exists (select * from dbo.sysobjects where id = object_id(N'[dbo].[" + sTable + @"]')
                                                and OBJECTPROPERTY(id, N'IsUserTable') = 1)
                                        TRUNCATE TABLE [" + sTable + "]", con).ExecuteNonQuery();

            // Runs as a separate batch after the first one, removing the subscription table when
            // it exists.
            new SqlCommand(
                @"if exists (select * from dbo.sysobjects where id = object_id(N'[dbo].[MLM_SUBSCRIPTION]') and OBJECTPROPERTY(id, N'IsUserTable') = 1)
                                                DROP TABLE MLM_SUBSCRIPTION;", con).ExecuteNonQuery();
        }

        /// <summary>
        /// Throws ValidationException when other client sessions with the matching program names
        /// are connected to the server; returning normally means relicensing may proceed.
        /// </summary>
        public static void ValidateBeforeReLicense(SqlConnection con)
        {
            // Grouping by program name yields one row per distinct name, so the counts below count
            // distinct names, not sessions.
            SqlDataAdapter ad = new SqlDataAdapter(new SqlCommand(@"SELECT count(PROGRAM_NAME),program_Name FROM 
                                MASTER.DBO.SYSPROCESSES WHERE PROGRAM_NAME LIKE 'RMHBO%' OR PROGRAM_NAME like 'RMHPOS%'
								group by program_name", con));
            DataSet ds = new DataSet();
            ad.Fill(ds);
            int bo = 0;
            int pos = 0;
            string msg = string.Empty;

            // No matching sessions means nothing to block, so the method returns without a
            // message.
            if (ds.Tables[0].Rows.Count > 0)
            {
                // Contains is case-sensitive here, unlike the server-side LIKE, so a name that
                // matched LIKE in different casing is counted by neither prefix.
                bo = ds.Tables[0].AsEnumerable().Count(dr => dr.Field<string>("Program_name").Contains("RMHBO"));
                pos = ds.Tables[0].AsEnumerable().Count(dr => dr.Field<string>("Program_name").Contains("RMHPOS"));
            }
            else
            {
                return;
            }


           // When the entry assembly's full name contains "Manager", any back-office row blocks
           // and POS rows block only when no back-office row exists; the message chosen differs
           // between the two cases.
           if (Assembly.GetEntryAssembly().FullName.Contains("Manager"))
            {
                if (bo > 0)
                {
                    msg = "Store change details, needs to close all other running MELDADEX Store Manager(s) and POS instance(s).";
                }
                else
                {
                    msg = pos > 0 ? "Store change details, needs to close all running MELDADEX POS instance(s)." : string.Empty;
                }
            }
            else
            {
                // For any other entry assembly, either kind of session blocks with the same
                // message.
                if (bo > 0 || pos > 0)
                {
                    msg = "Store change details, needs to close all running MELDADEX Store Manager(s) and POS instance(s).";
                }
            }

            if (!string.IsNullOrEmpty(msg))
            {
                throw new ValidationException(msg);
            }
        }

        private static void AddSerialParameters(SqlCommand command, string[] licenseSerials)
        {
            for (int i = 0; i < licenseSerials.Length; i++)
            {
                command.Parameters.AddWithValue("@key" + i, licenseSerials[i] ?? string.Empty);
            }
        }

        /// <summary>
        /// Returns null when the internet check fails or the service returns null; otherwise it
        /// returns the service result. Local rows are cleaned up only when the service reports
        /// Success and NeedtoDeleteLocal is true. Any exception, including one from local cleanup
        /// after a successful remote call, becomes a Fail result carrying its message.
        /// </summary>
        public static DeactivateReturn PerformDeactivateLicense(SqlConnection connection, bool NeedtoDeleteLocal = true, params string[] licenseSerials)
        {
            string storekey = string.Empty; string databasekey = string.Empty;
            DeactivateReturn objresult = null;
            try
            {
                // Nothing is read or written locally when the internet check fails.
                if (Global.IsInternetConnected("") == false) { return null; }

                databasekey = GenerateKey.DatabaseKey(connection);
                storekey = GenerateKey.StoreKey(connection);

                if (databasekey == null)
                {
                    // IsMELDADEXProduct decides which key table is created. Both extension-data stores
                    // are written either way, and the keys are read again afterwards.
                    if (MELDADEX.ProdLicense.Rules.Global.IsMELDADEXProduct)
                    {
                        if (!Global.ApplicationSession.Database.CheckSingleTable(connection, "RR_AppKey"))
                        {
                            Global.ApplicationSession.Command.CreateRR_AppKey(connection);
                        }
                    }
                    else
                    {
                        if (!Global.ApplicationSession.Database.CheckSingleTable(connection, "MLM_AppKey"))
                        {
                            Global.ApplicationSession.Command.CreateMLM_AppKey(connection);
                        }
                    }
                    GenerateKey.StoreExtData(connection);
                    GenerateKey.StoreMLMExtData(connection);
                    databasekey = GenerateKey.DatabaseKey(connection);
                    storekey = GenerateKey.StoreKey(connection);
                }

                DeactivateLicenseDetails deactivatekey = new DeactivateLicenseDetails();
                deactivatekey.storekey = storekey;
                deactivatekey.dbkey = databasekey;
                string[] arrLicense = new string[licenseSerials.Length];
                string serialKeys = "";
                for (int i = 0; i < licenseSerials.Length; i++)
                {
                    arrLicense[i] = licenseSerials[i];
                    serialKeys = serialKeys + "@key" + i + ",";
                }
                deactivatekey.licensekeys = arrLicense;
                // Local deletion depends on this remote result, so a failed or null response
                // leaves every local row in place.
                objresult = Global.DeactivateLicense(deactivatekey);
                if (objresult != null)
                {
                    if (NeedtoDeleteLocal == true && objresult.status == StatusCode.Success)
                    {
                        // Sets the shared activity flag before any local delete runs, so it is set
                        // even if a later delete throws.
                        Global.IsActivityPerform = true;
                        // Drops the trailing comma. With no serials the string is empty and Remove
                        // throws, which the catch below turns into a Fail result after the remote
                        // call has already run.
                        serialKeys = serialKeys.Remove(serialKeys.Length - 1, 1);
                        // Deletes the terminal rows whose AppId equals the session's product
                        // number, keeping only those that join to a key row.
                        SqlCommand command = new
                            SqlCommand(
                            "if exists (select * from dbo.sysobjects where id = object_id(N'[dbo].[RR_AppTerminal]') and OBJECTPROPERTY(id, N'IsUserTable') = 1) DELETE FROM RR_AppTerminal FROM RR_AppTerminal INNER JOIN RR_AppKey ON RR_AppTerminal.AppId = RR_AppKey.ID where AppID = @AppId", connection);
                        command.Parameters.AddWithValue("@AppId", Global.ApplicationSession.ProductNumber);
                        command.ExecuteNonQuery();

                        // Subscription-terminal rows are deleted before their subscriptions in the
                        // next command, because the join on SubscriptionID needs the subscription
                        // rows to still exist. This runs only when both tables exist.
                        SqlCommand command1 = new
                            SqlCommand(
                            "IF ((EXISTS (SELECT * FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME = 'MELDADEX_SUBSCRIPTIONTerminal')) and ((EXISTS (SELECT * FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME = 'MELDADEX_SUBSCRIPTION')))) DELETE FROM MELDADEX_SubscriptionTerminal FROM MELDADEX_SubscriptionTerminal INNER JOIN MELDADEX_SUBSCRIPTION ON MELDADEX_SubscriptionTerminal.SubscriptionID = MELDADEX_SUBSCRIPTION.ID where MELDADEX_SUBSCRIPTION.Code in (" +
                            serialKeys + ") ", connection);
                        AddSerialParameters(command1, licenseSerials);
                        command1.ExecuteNonQuery();

                        // Same terminal cleanup for the MLM subscription tables, again ahead of
                        // the subscription delete.
                        SqlCommand command2 = new
                           SqlCommand(
                           "IF ((EXISTS (SELECT * FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME = 'MLM_SUBSCRIPTIONTerminal')) and ((EXISTS (SELECT * FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME = 'MLM_SUBSCRIPTION')))) DELETE FROM MLM_SubscriptionTerminal FROM MLM_SubscriptionTerminal INNER JOIN MLM_SUBSCRIPTION ON MLM_SubscriptionTerminal.SubscriptionID = MLM_SUBSCRIPTION.ID where MLM_SUBSCRIPTION.Code in (" +
                           serialKeys + ") ", connection);
                        AddSerialParameters(command2, licenseSerials);
                        command2.ExecuteNonQuery();

                        // One batch deletes the given codes from both key tables and both
                        // subscription tables, then removes MLM_AppTerminal rows for this AppId.
                        // Each statement runs only if its table exists.
                        SqlCommand command3 = new
                            SqlCommand(
                            "if exists (select * from dbo.sysobjects where id = object_id(N'[dbo].[RR_AppKey]') and OBJECTPROPERTY(id, N'IsUserTable') = 1) " +
                            "                                                        Delete from RR_AppKey where Code In(" +
                            serialKeys +
                            ");if exists (select * from dbo.sysobjects where id = object_id(N'[dbo].[MELDADEX_SUBSCRIPTION]') and OBJECTPROPERTY(id, N'IsUserTable') = 1) Delete from MELDADEX_SUBSCRIPTION where Code In(" +
                            serialKeys +
                            "); if exists(select * from dbo.sysobjects where id = object_id(N'[dbo].[MLM_AppKey]') and OBJECTPROPERTY(id, N'IsUserTable') = 1) Delete from MLM_AppKey where Code In(" +
                            serialKeys +
                            "); if exists (select * from dbo.sysobjects where id = object_id(N'[dbo].[MLM_SUBSCRIPTION]') and OBJECTPROPERTY(id, N'IsUserTable') = 1) Delete from MLM_SUBSCRIPTION where Code In(" +
                            serialKeys + "); if exists (select * from dbo.sysobjects where id = object_id(N'[dbo].[MLM_AppTerminal]') and OBJECTPROPERTY(id, N'IsUserTable') = 1) Delete from MLM_AppTerminal where  AppId=@AppId; ", connection);
                        // A single set of @key parameters serves all four IN lists in this batch
                        // because they share the placeholder names.
                        AddSerialParameters(command3, licenseSerials);
                        command3.Parameters.AddWithValue("@AppId", Global.ApplicationSession.ProductNumber);
                        command3.ExecuteNonQuery();

                        // Drops a table family only when it holds no row with a positive ID or
                        // Product_ID, choosing a branch by which of the four tables exist. Only
                        // the five patterns written here drop anything; any other mix of existing
                        // tables falls through, and command5 handles it.
                        SqlCommand commandrow = new
                            SqlCommand(@"
                                    IF ((EXISTS (SELECT * FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME = 'RR_AppKey')) and ((EXISTS (SELECT * FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME = 'MELDADEX_SUBSCRIPTION')) AND (EXISTS  (SELECT * FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME = 'MLM_AppKey')) AND (EXISTS  (SELECT * FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME = 'MLM_SUBSCRIPTION'))))
                                    BEGIN
                                     if ((Select Count(ID) from  (SELECT ID as ID from RR_AppKey where (ID > 0)
                                        Union
                                        SELECT Product_ID as ID from MELDADEX_SUBSCRIPTION where (Product_ID > 0)
                                        Union
                                        SELECT ID as ID from MLM_AppKey where (ID > 0)
				                        Union
				                        SELECT Product_ID as ID from MLM_SUBSCRIPTION where (Product_ID > 0)) as A) = 0)
                                        
                                     begin 
                                      Drop Table RR_AppKey;
                                      Drop Table MELDADEX_SUBSCRIPTION;
                                      Drop Table MLM_AppKey;
		                              Drop Table MLM_SUBSCRIPTION;
                                     end
                                    END
                                    ELSE BEGIN
                                     IF ((EXISTS (SELECT * FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME = 'RR_AppKey')) and ((NOT EXISTS  (SELECT * FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME = 'MELDADEX_SUBSCRIPTION'))AND (NOT EXISTS  (SELECT * FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME = 'MLM_AppKey')) AND (NOT EXISTS  (SELECT * FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME = 'MLM_SUBSCRIPTION'))))
                                     BEGIN
                                      if ((Select Count(ID) from  (SELECT ID as ID from RR_AppKey where (ID > 0)) as A) = 0)
                                      begin 
                                       Drop Table RR_AppKey;
                                      end
                                     END
                                     ELSE BEGIN
                                      IF ((EXISTS  (SELECT * FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME = 'MELDADEX_SUBSCRIPTION')) And  ((NOT EXISTS (SELECT * FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME = 'RR_AppKey')) AND (NOT EXISTS (SELECT * FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME = 'MLM_AppKey')) AND (NOT EXISTS (SELECT * FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME = 'MLM_Subscription'))))
                                      BEGIN
                                       if ((Select Count(ID) from  (SELECT Product_ID as ID from MELDADEX_SUBSCRIPTION where (Product_ID > 0)) as A) = 0)
                                       begin 
                                       IF EXISTS (SELECT * FROM INFORMATION_SCHEMA.Tables WHERE TABLE_NAME='MELDADEX_SubscriptionTerminal') 
                                       DROP TABLE MELDADEX_SubscriptionTerminal
                                        Drop Table MELDADEX_SUBSCRIPTION;
                                       end
                                      END
                                      ELSE BEGIN
                                      IF ((EXISTS (SELECT * FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME = 'MLM_AppKey')) AND ((NOT EXISTS (SELECT * FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME = 'RR_AppKey'))AND (NOT EXISTS (SELECT * FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME = 'MLM_Subscription')) AND (NOT EXISTS  (SELECT * FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME = 'MELDADEX_SUBSCRIPTION'))))
                                      BEGIN
                                       if ((Select Count(ID) from  (SELECT Product_ID as ID from MELDADEX_SUBSCRIPTION where (Product_ID > 0)) as A) = 0)
                                       begin 
                                        Drop Table MLM_AppKey;
                                       end
                                      END
                                    ELSE BEGIN
                                     IF ((EXISTS  (SELECT * FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME = 'MLM_SUBSCRIPTION')) And  ((NOT EXISTS (SELECT * FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME = 'RR_AppKey')) AND (NOT EXISTS (SELECT * FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME = 'MLM_AppKey')) AND (NOT EXISTS (SELECT * FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME = 'MELDADEX_Subscription'))))
                                      BEGIN
                                       if ((Select Count(ID) from  (SELECT Product_ID as ID from MLM_SUBSCRIPTION where (Product_ID > 0)) as A) = 0)
                                       begin 
                                        IF EXISTS (SELECT * FROM INFORMATION_SCHEMA.Tables WHERE TABLE_NAME='MLM_SubscriptionTerminal') 
                                        DROP TABLE MLM_SubscriptionTerminal
                                        Drop Table MLM_SUBSCRIPTION;
                                       end
                                      END                                     
                                    END
                                    END
                                    END
                                    END", connection);

                        // Runs after the row deletes above, so the emptiness checks see the
                        // cleaned tables.
                        commandrow.ExecuteNonQuery();
                        
                        // Counts positive-ID rows in each of the four tables, with a missing table
                        // counting as 0. All six tables, including both subscription-terminal
                        // tables, are dropped only when every count is 0. For example, one
                        // RR_AppKey row with ID 5 makes @Q1 = 1 and nothing is dropped.
                        SqlCommand command5 = new
                            SqlCommand(@"DECLARE @Q1 INT=0, @Q2 INT=0, @Q3 INt=0, @Q4 INT=0
                                                IF EXISTS (SELECT * FROM INFORMATION_SCHEMA.Tables WHERE TABLE_NAME='RR_AppKey')
                                                Begin
                                                SET @Q1 = (SELECT COUNT(*) AS COUNTER FROM RR_AppKey Where ID >0)
                                                End
                                                IF EXISTS (SELECT * FROM INFORMATION_SCHEMA.Tables WHERE TABLE_NAME='MELDADEX_SUBSCRIPTION') 
                                                Begin
                                                SET @Q2 = (SELECT COUNT(*) AS COUNTER FROM MELDADEX_SUBSCRIPTION Where Product_ID >0)
                                                End 
                                                IF EXISTS (SELECT * FROM INFORMATION_SCHEMA.Tables WHERE TABLE_NAME='MLM_AppKey') 
                                                Begin
                                                SET @Q3 = (SELECT COUNT(*) AS COUNTER FROM MLM_AppKey Where ID >0 )
                                                END
                                                IF EXISTS (SELECT * FROM INFORMATION_SCHEMA.Tables WHERE TABLE_NAME='MLM_SUBSCRIPTION') 
                                                Begin
                                                SET @Q4 = (SELECT COUNT(*) AS COUNTER FROM MLM_SUBSCRIPTION Where Product_ID >0)
                                                END
                                                IF(@Q1 = 0 AND @Q2 = 0 AND @Q3 = 0 AND @Q4 = 0)
                                                Begin
                                                IF EXISTS (SELECT * FROM INFORMATION_SCHEMA.Tables WHERE TABLE_NAME='RR_AppKey') 
                                                DROP TABLE RR_AppKey
                                                IF EXISTS (SELECT * FROM INFORMATION_SCHEMA.Tables WHERE TABLE_NAME='MELDADEX_SubscriptionTerminal') 
                                                DROP TABLE MELDADEX_SubscriptionTerminal
                                                IF EXISTS (SELECT * FROM INFORMATION_SCHEMA.Tables WHERE TABLE_NAME='MELDADEX_SUBSCRIPTION') 
                                                DROP TABLE MELDADEX_SUBSCRIPTION
                                                IF EXISTS (SELECT * FROM INFORMATION_SCHEMA.Tables WHERE TABLE_NAME='MLM_AppKey') 
                                                DROP TABLE MLM_AppKey
                                                IF EXISTS (SELECT * FROM INFORMATION_SCHEMA.Tables WHERE TABLE_NAME='MLM_SubscriptionTerminal') 
                                                DROP TABLE MLM_SubscriptionTerminal
                                                IF EXISTS (SELECT * FROM INFORMATION_SCHEMA.Tables WHERE TABLE_NAME='MLM_SUBSCRIPTION') 
                                                DROP TABLE MLM_SUBSCRIPTION
                                                End ",
                            connection);
                        command5.ExecuteNonQuery();
                    }
                }
                // A Fail status from the service reaches the caller here with the local tables
                // unchanged.
                return objresult;
            }
            catch (Exception ex)
            {
                // The message comes straight from the exception, which may be a remote or a SQL
                // error.
                objresult = new DeactivateReturn();
                objresult.status = StatusCode.Fail;
                objresult.message = ex.Message;
                return objresult;
            }
        }

        /// <summary>
        /// Uses the same key preparation and remote request as PerformDeactivateLicense but returns
        /// the service result directly, with no local deletes. It returns null when the internet
        /// check fails.
        /// </summary>
        public static DeactivateReturn PerformDeactivateLicenseForDiagnostics(SqlConnection connection, bool NeedtoDeleteLocal = true, params string[] licenseSerials)
        {
            string storekey = string.Empty; string databasekey = string.Empty;
            try
            {
                if (Global.IsInternetConnected("") == false) { return null; }

                databasekey = GenerateKey.DatabaseKey(connection);
                storekey = GenerateKey.StoreKey(connection);

                // When no database key exists, the same table creation and extension-data steps as
                // the main deactivation run before the keys are read again.
                if (databasekey == null)
                {
                    if (MELDADEX.ProdLicense.Rules.Global.IsMELDADEXProduct)
                    {
                        if (!Global.ApplicationSession.Database.CheckSingleTable(connection, "RR_AppKey"))
                        {
                            Global.ApplicationSession.Command.CreateRR_AppKey(connection);
                        }
                    }
                    else
                    {
                        if (!Global.ApplicationSession.Database.CheckSingleTable(connection, "MLM_AppKey"))
                        {
                            Global.ApplicationSession.Command.CreateMLM_AppKey(connection);
                        }
                    }
                    GenerateKey.StoreExtData(connection);
                    GenerateKey.StoreMLMExtData(connection);
                    databasekey = GenerateKey.DatabaseKey(connection);
                    storekey = GenerateKey.StoreKey(connection);
                }

                DeactivateLicenseDetails deactivatekey = new DeactivateLicenseDetails();
                deactivatekey.storekey = storekey;
                deactivatekey.dbkey = databasekey;
                string[] arrLicense = new string[licenseSerials.Length];
                for (int i = 0; i < licenseSerials.Length; i++)
                {
                    arrLicense[i] = licenseSerials[i];
                }
                deactivatekey.licensekeys = arrLicense;
                // The service result, which may be null, is returned as-is.
                return Global.DeactivateLicense(deactivatekey);
            }
            catch (Exception ex)
            {
                return new DeactivateReturn() { status = StatusCode.Fail, message = ex.Message };
            }
        }

        /// <summary>
        /// Sends only the first serial with the store and database keys. The service call's return
        /// value is not kept, so on the path without an exception the method returns null. An empty
        /// serial array throws at licenseSerials[0] and comes back as a Fail result.
        /// </summary>
        public static DeactivateReturn PerformDeactivateLicenseByseats(SqlConnection connection, bool NeedtoDeleteLocal = true, params string[] licenseSerials)
        {
            string storekey = string.Empty; string databasekey = string.Empty;
            DeactivateReturn objresult = null;
            try
            {
                if (Global.IsInternetConnected("") == false) { return null; }

                databasekey = GenerateKey.DatabaseKey(connection);
                storekey = GenerateKey.StoreKey(connection);

                if (databasekey == null)
                {
                    if (MELDADEX.ProdLicense.Rules.Global.IsMELDADEXProduct)
                    {
                        if (!Global.ApplicationSession.Database.CheckSingleTable(connection, "RR_AppKey"))
                        {
                            Global.ApplicationSession.Command.CreateRR_AppKey(connection);
                        }
                    }
                    else
                    {
                        if (!Global.ApplicationSession.Database.CheckSingleTable(connection, "MLM_AppKey"))
                        {
                            Global.ApplicationSession.Command.CreateMLM_AppKey(connection);
                        }
                    }
                    GenerateKey.StoreExtData(connection);
                    GenerateKey.StoreMLMExtData(connection);
                    databasekey = GenerateKey.DatabaseKey(connection);
                    storekey = GenerateKey.StoreKey(connection);
                }

                DeactivateLicenseDetailsBySeats deactivatekey = new DeactivateLicenseDetailsBySeats()
                {
                    storekey = storekey,
                    dbkey = databasekey
                };
                string serialKeys = "";
                serialKeys = licenseSerials[0];
                deactivatekey.licensekey = serialKeys;
                // Local tables are not touched here, whatever the NeedtoDeleteLocal value.
                Global.DeactivateLicenseBySeats(deactivatekey);
                return objresult;
            }
            catch (Exception ex)
            {
                objresult = new DeactivateReturn() { status = StatusCode.Fail, message = ex.Message };
                return objresult;
            }
        }

        /// <summary>
        /// Removes local license data without any remote call or internet check. When
        /// NeedtoDeleteLocal is true, it first empties both subscription-terminal tables
        /// completely, then deletes the given codes from the key and subscription tables. Every
        /// exception is swallowed, so the caller gets no sign of failure.
        /// </summary>
        public static void PerformClearLicenseData(SqlConnection connection, bool NeedtoDeleteLocal = true, params string[] licenseSerials)
        {
            try
            {
                string databasekey1 = GenerateKey.DatabaseKey(connection);
                GenerateKey.StoreKey(connection);
                if (databasekey1 == null)
                {
                    if (MELDADEX.ProdLicense.Rules.Global.IsMELDADEXProduct)
                    {
                        if (!Global.ApplicationSession.Database.CheckSingleTable(connection, "RR_AppKey"))
                        {
                            Global.ApplicationSession.Command.CreateRR_AppKey(connection);
                        }
                    }
                    else
                    {
                        if (!Global.ApplicationSession.Database.CheckSingleTable(connection, "MLM_AppKey"))
                        {
                            Global.ApplicationSession.Command.CreateMLM_AppKey(connection);
                        }
                    }
                    GenerateKey.StoreExtData(connection);
                    GenerateKey.StoreMLMExtData(connection);
                    GenerateKey.DatabaseKey(connection);
                    GenerateKey.StoreKey(connection);
                }

                string serialKeys = "";
                for (int i = 0; i < licenseSerials.Length; i++)
                {
                    serialKeys = serialKeys + "@key" + i + ",";
                }
                // With no serials the trim below throws and, through the empty catch, ends the
                // method before any delete.
                if (NeedtoDeleteLocal == true)
                {
                    serialKeys = serialKeys.Remove(serialKeys.Length - 1, 1);
                    // This delete and the next have no WHERE clause, so they remove the terminal
                    // rows of every subscription, not just the ones being cleared.
                    SqlCommand command6 = new
                            SqlCommand(
                            "if exists (select * from dbo.sysobjects where id = object_id(N'[dbo].[MELDADEX_SUBSCRIPTIONTerminal]') and OBJECTPROPERTY(id, N'IsUserTable') = 1) " +
                            "                                                        Delete from MELDADEX_SUBSCRIPTIONTerminal", connection);
                    command6.ExecuteNonQuery();

                    SqlCommand command1 = new
                           SqlCommand(
                           "if exists (select * from dbo.sysobjects where id = object_id(N'[dbo].[MLM_SubscriptionTerminal]') and OBJECTPROPERTY(id, N'IsUserTable') = 1) " +
                           "                                                        Delete from MLM_SubscriptionTerminal", connection);
                    command1.ExecuteNonQuery();

                    // Clears the given codes from the RR key table and its matching subscription
                    // table in one batch, each statement guarded by an existence check.
                    SqlCommand command = new
                        SqlCommand(
                        "if exists (select * from dbo.sysobjects where id = object_id(N'[dbo].[RR_AppKey]') and OBJECTPROPERTY(id, N'IsUserTable') = 1) " +
                        "                                                        Delete from RR_AppKey where Code In(" +
                        serialKeys +
                        ");if exists (select * from dbo.sysobjects where id = object_id(N'[dbo].[MELDADEX_SUBSCRIPTION]') and OBJECTPROPERTY(id, N'IsUserTable') = 1) Delete from MELDADEX_SUBSCRIPTION where Code In(" +
                        serialKeys + ");", connection);
                    AddSerialParameters(command, licenseSerials);
                    command.ExecuteNonQuery();

                    // Same code-filtered delete for the MLM key and subscription tables.
                    SqlCommand command2 = new
                        SqlCommand(
                        "if exists (select * from dbo.sysobjects where id = object_id(N'[dbo].[MLM_AppKey]') and OBJECTPROPERTY(id, N'IsUserTable') = 1) " +
                        "                                                        Delete from MLM_AppKey where Code In(" +
                        serialKeys +
                        ");if exists (select * from dbo.sysobjects where id = object_id(N'[dbo].[MLM_SUBSCRIPTION]') and OBJECTPROPERTY(id, N'IsUserTable') = 1) Delete from MLM_SUBSCRIPTION where Code In(" +
                        serialKeys + "); ", connection);
                    AddSerialParameters(command2, licenseSerials);
                    command2.ExecuteNonQuery();
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Same as PerformClearLicenseData except that both subscription-terminal tables are left
        /// untouched; only key and subscription rows for the given codes are deleted. Exceptions
        /// are swallowed here as well.
        /// </summary>
        public static void PerformClearLicenseDataForInvalidLicense(SqlConnection connection, bool NeedtoDeleteLocal = true, params string[] licenseSerials)
        {
            try
            {
                string databasekey1 = GenerateKey.DatabaseKey(connection);
                GenerateKey.StoreKey(connection);
                if (databasekey1 == null)
                {
                    if (MELDADEX.ProdLicense.Rules.Global.IsMELDADEXProduct)
                    {
                        if (!Global.ApplicationSession.Database.CheckSingleTable(connection, "RR_AppKey"))
                        {
                            Global.ApplicationSession.Command.CreateRR_AppKey(connection);
                        }
                    }
                    else
                    {
                        if (!Global.ApplicationSession.Database.CheckSingleTable(connection, "MLM_AppKey"))
                        {
                            Global.ApplicationSession.Command.CreateMLM_AppKey(connection);
                        }
                    }
                    GenerateKey.StoreExtData(connection);
                    GenerateKey.StoreMLMExtData(connection);
                    GenerateKey.DatabaseKey(connection);
                    GenerateKey.StoreKey(connection);
                }

                string serialKeys = "";
                for (int i = 0; i < licenseSerials.Length; i++)
                {
                    serialKeys = serialKeys + "@key" + i + ",";
                }
                // The trim below needs at least one serial; with none, the empty catch ends the
                // method with nothing deleted.
                if (NeedtoDeleteLocal == true)
                {
                    serialKeys = serialKeys.Remove(serialKeys.Length - 1, 1);
                    // Deletes the given codes from RR_AppKey and the matching subscription table,
                    // skipping any table that does not exist.
                    SqlCommand command = new
                        SqlCommand(
                        "if exists (select * from dbo.sysobjects where id = object_id(N'[dbo].[RR_AppKey]') and OBJECTPROPERTY(id, N'IsUserTable') = 1) " +
                        "                                                        Delete from RR_AppKey where Code In(" +
                        serialKeys +
                        ");if exists (select * from dbo.sysobjects where id = object_id(N'[dbo].[MELDADEX_SUBSCRIPTION]') and OBJECTPROPERTY(id, N'IsUserTable') = 1) Delete from MELDADEX_SUBSCRIPTION where Code In(" +
                        serialKeys + ");", connection);
                    AddSerialParameters(command, licenseSerials);
                    command.ExecuteNonQuery();

                    // Same code-filtered delete for the MLM key and subscription tables.
                    SqlCommand command2 = new
                        SqlCommand(
                        "if exists (select * from dbo.sysobjects where id = object_id(N'[dbo].[MLM_AppKey]') and OBJECTPROPERTY(id, N'IsUserTable') = 1) " +
                        "                                                        Delete from MLM_AppKey where Code In(" +
                        serialKeys +
                        ");if exists (select * from dbo.sysobjects where id = object_id(N'[dbo].[MLM_SUBSCRIPTION]') and OBJECTPROPERTY(id, N'IsUserTable') = 1) Delete from MLM_SUBSCRIPTION where Code In(" +
                        serialKeys + "); ", connection);
                    AddSerialParameters(command2, licenseSerials);
                    command2.ExecuteNonQuery();
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Deactivation for the MLM product line. When no database key exists it prepares only the
        /// MLM key table and MLM extension data. After remote Success, and with NeedtoDeleteLocal
        /// true, it deletes the given codes from RR_AppKey and MLM_SUBSCRIPTION and drops whichever
        /// of those two is left empty. Offline or a null service result gives null, and exceptions
        /// give a Fail result.
        /// </summary>
        public static DeactivateReturn PerformMLMDeactivateLicense(SqlConnection connection, bool NeedtoDeleteLocal = true, params string[] licenseSerials)
        {
            string storekey = string.Empty; string databasekey = string.Empty;
            DeactivateReturn objresult = null;
            try
            {
                if (Global.IsInternetConnected("") == false) { return null; }

                databasekey = GenerateKey.DatabaseKey(connection);
                storekey = GenerateKey.StoreKey(connection);

                // Unlike the other deactivate methods, the product flag is not consulted here; the
                // MLM key table is the only one created.
                if (databasekey == null)
                {
                    if (!Global.ApplicationSession.Database.CheckSingleTable(connection, "MLM_AppKey"))
                    {
                        Global.ApplicationSession.Command.CreateMLM_AppKey(connection);
                    }
                    GenerateKey.StoreMLMExtData(connection);
                    databasekey = GenerateKey.DatabaseKey(connection);
                    storekey = GenerateKey.StoreKey(connection);
                }

                DeactivateLicenseDetails deactivatekey = new DeactivateLicenseDetails();
                deactivatekey.storekey = storekey;
                deactivatekey.dbkey = databasekey;
                string[] arrLicense = new string[licenseSerials.Length];
                string serialKeys = "";
                // Builds the request array and the placeholder list together, so the IN list's
                // @key indexes match the order of the serials sent to the service.
                for (int i = 0; i < licenseSerials.Length; i++)
                {
                    arrLicense[i] = licenseSerials[i];
                    serialKeys = serialKeys + "@key" + i + ",";
                }
                deactivatekey.licensekeys = arrLicense;
                objresult = Global.DeactivateLicense(deactivatekey);
                if (objresult != null)
                {
                    // Local rows are deleted only after the service reports Success and the caller
                    // allows local deletion.
                    if (NeedtoDeleteLocal == true && objresult.status == StatusCode.Success)
                    {
                        // Removes the trailing comma; with no serials this throws and the catch
                        // returns a Fail result after the remote call.
                        serialKeys = serialKeys.Remove(serialKeys.Length - 1, 1);
                        // Deletes the given codes from RR_AppKey and MLM_SUBSCRIPTION only.
                        // Terminal tables are not touched in this method.
                        SqlCommand command = new
                            SqlCommand(
                            "if exists (select * from dbo.sysobjects where id = object_id(N'[dbo].[RR_AppKey]') and OBJECTPROPERTY(id, N'IsUserTable') = 1) " +
                            "                                                        Delete from RR_AppKey where Code In(" +
                            serialKeys +
                            ");if exists (select * from dbo.sysobjects where id = object_id(N'[dbo].[MLM_SUBSCRIPTION]') and OBJECTPROPERTY(id, N'IsUserTable') = 1) Delete from MLM_SUBSCRIPTION where Code In(" +
                            serialKeys + ");", connection);
                        AddSerialParameters(command, licenseSerials);
                        command.ExecuteNonQuery();

                        // Both tables present: both are dropped only if their combined positive-ID
                        // rows are zero. If only one table exists, that one is dropped when it has
                        // no positive-ID rows. If neither exists, nothing runs.
                        SqlCommand commandrow = new
                            SqlCommand(@"
                                    IF ((EXISTS (SELECT * FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME = 'RR_AppKey')) and (EXISTS (SELECT * FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME = 'MLM_SUBSCRIPTION')))
                                    BEGIN
	                                    if ((Select Count(ID) from  (SELECT ID as ID from RR_AppKey where (ID > 0)
				                                    Union
				                                    SELECT Product_ID as ID from MLM_SUBSCRIPTION where (Product_ID > 0)) as A) = 0)
	                                    begin 
		                                    Drop Table RR_AppKey;
		                                    Drop Table MLM_SUBSCRIPTION;
	                                    end
                                    END
                                    ELSE BEGIN
	                                    IF ((EXISTS (SELECT * FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME = 'RR_AppKey')) and (NOT EXISTS  (SELECT * FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME = 'MLM_SUBSCRIPTION')))
	                                    BEGIN
		                                    if ((Select Count(ID) from  (SELECT ID as ID from RR_AppKey where (ID > 0)) as A) = 0)
		                                    begin 
			                                    Drop Table RR_AppKey;
		                                    end
	                                    END
	                                    ELSE BEGIN
		                                    IF ((NOT EXISTS (SELECT * FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME = 'RR_AppKey')) and (EXISTS  (SELECT * FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME = 'MLM_SUBSCRIPTION')))
		                                    BEGIN
			                                    if ((Select Count(ID) from  (SELECT Product_ID as ID from MLM_SUBSCRIPTION where (Product_ID > 0)) as A) = 0)
			                                    begin 
				                                    Drop Table MLM_SUBSCRIPTION;
			                                    end
		                                    END
	                                    END
                                    END", connection);

                        // Runs after the code-filtered delete above, so rows just removed no
                        // longer keep a table alive.
                        commandrow.ExecuteNonQuery();
                    }
                }

                // Returns the service result whether or not any local cleanup took place.
                return objresult;
            }
            catch (Exception ex)
            {
                // Any exception, remote or SQL, is reported as Fail with its message instead of
                // being thrown to the caller.
                objresult = new DeactivateReturn();
                objresult.status = StatusCode.Fail;
                objresult.message = ex.Message;
                return objresult;
            }
        }
    }
}
