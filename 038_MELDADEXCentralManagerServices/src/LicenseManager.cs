/*
 * Static helpers for product licences on SQL Server databases. GetLicense validates a product's
 * licence once and caches the resulting descriptor per product number for the life of the process.
 * RefreshTerminals trims the seat tables to a given count. ClearLicense and
 * PerformDeactivateLicense remove stored licence data, the latter only after a remote deactivation
 * succeeds. ValidateBeforeReLicense refuses re-licensing while other matching client programs are
 * connected. The database methods run commands on the caller's connection, which ADO.NET requires
 * to be open.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.Linq;
using System.Reflection;
using MELDADEX.ProdLicense.Rules;
using MELDADEX.APP.Core;

namespace MELDADEX.Central.Manager.Services
{
    public class LicenseManager
    {
        /// <summary>
        /// Shared by all callers. The first descriptor built for a product, registered or not, is
        /// returned for that product from then on.
        /// </summary>
        private static Dictionary<int, LicenseDescriptor> _licenses = new Dictionary<int, LicenseDescriptor>();

        public static LicenseDescriptor GetLicense(string connectionString, int product)
        {
            // A cached product returns before the connection string is checked, so later calls
            // succeed even with an empty string.
            if (_licenses.ContainsKey(product))
            {
                return _licenses[product];
            }
            if (string.IsNullOrEmpty(connectionString))
            {
                throw new ArgumentNullException("not valid database connection");
            }

            // These defaults stay in the descriptor when the licence is not registered: the
            // far-future expiry and all option bits set (255).
            var licenseDate = new DateTime(9999, 12, 31);
            // ToString(2) gives "major.minor", parsed with the "en" culture so the dot is the
            // separator. Example: version 3.7 gives 3.7m, but 3.10 also parses to 3.1m.
            var version = Assembly.GetEntryAssembly().GetName().Version.ToString(2);
            byte options = 255;

            var manager = new RRLicenseManager();
            var result = new LicenseManagement();

            var data = decimal.Parse(version, CultureInfo.GetCultureInfo("en"));
            var productName = string.Empty;
            string productSerial = string.Empty;
            try
            {
                // Product numbers outside the two cases leave the name and serial empty and still
                // go to Build.
                switch (product)
                {
                    case 30428:
                        productName = "MELDADEX Central Users";
                        productSerial = "<USERS_PRODUCT_SERIAL>";
                        break;
                    case 30429:
                        productName = "MELDADEX Central Stores";
                        productSerial = "<STORES_PRODUCT_SERIAL>";
                        break;
                }

                manager.Build(connectionString, product, productSerial, productName, KeySpecific.Use, data);

                result = manager.LicenseValidate();

                if (result.Registered)
                {
                    // The expiry text is parsed with invariant culture, independent of the
                    // machine's settings.
                    licenseDate = Convert.ToDateTime(result.ExpiryDate, DateTimeFormatInfo.InvariantInfo);
                    options = result.Options;
                }

            }
            catch(SqlException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            // The type is TERMINALS only in TRAIL mode and STORES otherwise. The descriptor stored
            // here is what every later call returns.
            _licenses[product] = new LicenseDescriptor(product, productName, productSerial, result.LicenseMode,
                licenseDate, data, options,
                result.LicenseMode == EnumLicenseMode.TRAIL
                    ? EnumLicenseType.TERMINALS
                    : EnumLicenseType.STORES,
                result.FailReason, result.Code);
            

            return _licenses[product];
        }

        /// <summary>
        /// Keeps the first activeTerminals rows of MELDADEX_LicenseHolder by ID and deletes the
        /// rest. Example: IDs 1,2,5,8 with activeTerminals 3 keep 1,2,5. A value of 0 deletes every
        /// row.
        /// </summary>
        public static void RefreshTerminals(SqlConnection connection, int activeTerminals)
        {
            string query = string.Empty;
            string tableName = "MELDADEX_LicenseHolder";

            // Adds an identity ID column when missing, which numbers the existing rows so the
            // later ORDER BY ID has values to sort.
            query = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME='MELDADEX_LICENSEHOLDER' AND COLUMN_NAME='ID')
                    BEGIN ALTER TABLE MELDADEX_LicenseHolder ADD [ID] int Identity(1,1) END;";

            var cmd = new SqlCommand();
            cmd.Connection = connection;

            if (!string.IsNullOrEmpty(query))
            {
                cmd.CommandText = query;
                cmd.ExecuteNonQuery();
            }

            cmd.CommandText = string.Format(@"DELETE  FROM [{0}]
            WHERE ID NOT IN(SELECT TOP {1} ID FROM[{2}] ORDER BY ID)", tableName, activeTerminals, tableName);
            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// The seats of head office (MELDADEX_LicenseHolder) or of a store database
        /// (MLM_AppTerminal): keeps the first activeTerminals rows by ID and deletes the rest.
        /// </summary>
        public static void RefreshTerminals(SqlConnection connection, int activeTerminals, bool centralDb)
        {
            if (centralDb)
            {
                RefreshTerminals(connection, activeTerminals);
                return;
            }
            // The store branch does the same trim on MLM_AppTerminal without first adding an ID
            // column, so that table must already have one.
            new SqlCommand(string.Format(@"DELETE FROM [MLM_AppTerminal] WHERE ID NOT IN(SELECT TOP {0} ID FROM [MLM_AppTerminal] ORDER BY ID)", activeTerminals), connection).ExecuteNonQuery();
        }

        /// <summary>
        /// Forgets the licences of the database before it is licensed again: the stored keys
        /// (RR_AppKey), the subscriptions and the seats of head office or of the store.
        /// </summary>
        public static void ClearLicense(SqlConnection con, bool centralDb = false)
        {
            // Each statement is guarded by an existence check, so missing tables are skipped. The
            // key and subscription tables are dropped, while the seats table is only truncated and
            // keeps its structure.
            var seats = centralDb ? "MELDADEX_LicenseHolder" : "MLM_AppTerminal";
            new SqlCommand(@"if exists (select * from dbo.sysobjects where id = object_id(N'[dbo].[RR_APPKEY]') and OBJECTPROPERTY(id, N'IsUserTable') = 1)
                DROP TABLE RR_APPKEY;
                if exists (select * from dbo.sysobjects where id = object_id(N'[dbo].[" + seats + @"]') and OBJECTPROPERTY(id, N'IsUserTable') = 1)
                TRUNCATE TABLE [" + seats + @"];
                if exists (select * from dbo.sysobjects where id = object_id(N'[dbo].[MELDADEX_Subscription]') and OBJECTPROPERTY(id, N'IsUserTable') = 1)
                DROP TABLE MELDADEX_Subscription;", con).ExecuteNonQuery();
        }

        /// <summary>
        /// Each returned row is one program name, so bo and pos count distinct matching program
        /// names, not connections. Three connections under one name count as 1.
        /// </summary>
        public static void ValidateBeforeReLicense(SqlConnection con)
        {
            var adapter = new SqlDataAdapter(new SqlCommand(@"SELECT count(PROGRAM_NAME),program_Name FROM 
                                MASTER.DBO.SYSPROCESSES WHERE PROGRAM_NAME LIKE 'RMHBO%' OR PROGRAM_NAME like 'RMHPOS%'
								group by program_name", con));
            var ds = new DataSet();
            adapter.Fill(ds);

            int bo = 0, pos = 0;
            string errors = string.Empty;

            // No matching processes means there is nothing to block, and the method returns
            // without error.
            if (ds.Tables[0].Rows.Count > 0)
            {
                bo = ds.Tables[0].AsEnumerable().Count(dr => dr.Field<string>("Program_name").Contains("RMHBO"));
                pos = ds.Tables[0].AsEnumerable().Count(dr => dr.Field<string>("Program_name").Contains("RMHPOS"));
            }
            else
                return;
            // In a "Manager" entry assembly, one bo-matching program name is allowed but no pos
            // one; elsewhere none of either. Example: bo 1 and pos 0 passes here but throws in the
            // other branch.
            if (Assembly.GetEntryAssembly().FullName.Contains("Manager"))
            {
                if (bo > 1)
                    errors = "Re-License, needs to close all other running MELDADEX Store Manager(s) and POS instance(s).";
                else if (pos > 0)
                    errors = "Re-License, needs to close all running MELDADEX POS instance(s).";
            }
            else
            {
                if (bo > 0 || pos > 0)
                    errors = "Re-License, needs to close all running MELDADEX Store Manager(s) and POS instance(s).";
            }

            if (!string.IsNullOrEmpty(errors))            
                throw new ValidationException(errors);                                
        }

        /// <summary>
        /// Returns null when there is no internet connection, and otherwise the remote result. Any
        /// exception inside becomes a result with Error status and the exception message, not a
        /// thrown exception.
        /// </summary>
        public static DeactivateReturn PerformDeactivateLicense(SqlConnection connection, bool NeedtoDeleteLocal = true, params string[] licenseSerials)
        {
            string storeCode = string.Empty;
            string dbCode = string.Empty;
            DeactivateReturn dReturn = null;
            try
            {
                if (!Global.IsInternetConnected(""))
                    return null;
                dbCode = GenerateKey.DatabaseKey(connection);
                storeCode = GenerateKey.StoreKey(connection);
                // Without a database key, the method creates RR_AppKey if it is missing, stores
                // the key data and reads both keys again.
                if (dbCode == null)
                {
                    if (!Global.ApplicationSession.Database.CheckSingleTable(connection, "RR_AppKey"))
                        Global.ApplicationSession.Command.CreateRR_AppKey(connection);
                    GenerateKey.StoreExtData(connection);
                    dbCode = GenerateKey.DatabaseKey(connection);
                    storeCode = GenerateKey.StoreKey(connection);
                }
                DeactivateLicenseDetails d = new DeactivateLicenseDetails();
                d.storekey = storeCode;
                d.dbkey = dbCode;
                string[] ls = new string[licenseSerials.Length];
                string licenseCodes = "";
                // Builds the IN list "@code0,@code1," for two serials; the trailing comma is
                // removed before use. With no serials the string stays empty, Remove throws
                // ArgumentOutOfRangeException, and the catch returns an Error result.
                for (int x = 0; x < licenseSerials.Length; x++)
                {
                    ls[x] = licenseSerials[x];
                    licenseCodes = licenseCodes + "@code" + x + ",";
                }
                d.licensekeys = ls;
                dReturn = Global.DeactivateLicense(d);

                if (dReturn != null)
                {
                    // Local rows are deleted only when both the flag is set and the remote status
                    // is Success.
                    if (NeedtoDeleteLocal)
                    {
                        if (dReturn.status == StatusCode.Success)
                        {
                            licenseCodes = licenseCodes.Remove(licenseCodes.Length - 1, 1);
                            SqlCommand sqlCmd = new SqlCommand(@"if exists (select * from dbo.sysobjects where id = object_id(N'[dbo].[RR_AppKey]') and OBJECTPROPERTY(id, N'IsUserTable') = 1) 
                                                                        Delete from RR_AppKey where Code In(" + licenseCodes + "); " + @"if exists (select * from dbo.sysobjects where id = object_id(N'[dbo].[MELDADEX_SUBSCRIPTION]') and OBJECTPROPERTY(id, N'IsUserTable') = 1) Delete from MELDADEX_SUBSCRIPTION where Code In(" + licenseCodes + ");", connection);
                            for (int x = 0; x < licenseSerials.Length; x++)
                            {
                                // A null serial is sent as DBNull, which matches no row under IN.
                                sqlCmd.Parameters.AddWithValue("@code" + x, (object)licenseSerials[x] ?? DBNull.Value);
                            }
                            sqlCmd.ExecuteNonQuery();
                            // Drops the key and subscription tables once no positive IDs remain in
                            // them. When both exist, both are dropped only if their combined count
                            // is zero. When only one exists, that one is checked alone.
                            sqlCmd = new SqlCommand(@"
                                    IF ((EXISTS (SELECT * FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME = 'RR_AppKey')) and (EXISTS (SELECT * FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME = 'MELDADEX_SUBSCRIPTION')))
                                    BEGIN
	                                    if ((Select Count(ID) from  (SELECT ID as ID from RR_AppKey where (ID > 0)
			                                    Union
			                                    SELECT Product_ID as ID from MELDADEX_SUBSCRIPTION where (Product_ID > 0)) as A) = 0)
	                                    begin 
		                                    Drop Table RR_AppKey;
		                                    Drop Table MELDADEX_SUBSCRIPTION;
	                                    end
                                    END
                                    ELSE BEGIN
	                                    IF ((EXISTS (SELECT * FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME = 'RR_AppKey')) and (NOT EXISTS  (SELECT * FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME = 'MELDADEX_SUBSCRIPTION')))
	                                    BEGIN
		                                    if ((Select Count(ID) from  (SELECT ID as ID from RR_AppKey where (ID > 0)) as A) = 0)
		                                    begin 
			                                    Drop Table RR_AppKey;
		                                    end
	                                    END
	                                    ELSE BEGIN
		                                    IF ((NOT EXISTS (SELECT * FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME = 'RR_AppKey')) and (EXISTS  (SELECT * FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME = 'MELDADEX_SUBSCRIPTION')))
		                                    BEGIN
			                                    if ((Select Count(ID) from  (SELECT Product_ID as ID from MELDADEX_SUBSCRIPTION where (Product_ID > 0)) as A) = 0)
			                                    begin 
				                                    Drop Table MELDADEX_SUBSCRIPTION;
			                                    end
		                                    END
	                                    END
                                    END", connection);
                            sqlCmd.ExecuteNonQuery();
                        }
                    }
                }
                return dReturn;
            }
            catch (Exception ex)
            {
                dReturn = new DeactivateReturn();
                dReturn.status = StatusCode.Error;
                dReturn.message = ex.Message;
                return dReturn;
            }
        }
    }
}
