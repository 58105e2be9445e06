/*
 * Reads licensing data for the licensing manager: users, stores and registers flagged as selected
 * when linked to a license holder or app, app key and subscription rows, running client instances
 * from sysprocesses, and subscription expiry dates. Most methods open their own SqlConnection from
 * the injected factory, run one Dapper query and dispose it. The two Has... checks run on the
 * caller's transaction context instead. Several methods choose among SQL texts by comparing AppID
 * against fixed lists. The store reset list comes from an HTTP reply whose JSON envelope is
 * decrypted and deserialized, with errors shown in a message box and turned into null.
 */
using MELDADEX.Central.Models;
using Dapper;
using Newtonsoft.Json;
using CYVANO.MultiLicensingManager.Interfaces;
using CYVANO.MultiLicensingManager.Interfaces.License;
using CYVANO.MultiLicensingManager.Models;
using CYVANO.MultiLicensingManager.Models.License;
using CYVANO.MultiLicensingManager.Models.Security;
using CYVANO.MultiLicensingManager.ViewModels;
using MELDADEX.ProdLicense.Rules;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
namespace CYVANO.MultiLicensingManager.Services
{
    public sealed class LicensingQueries : ILicensingQueries
    {
        /// <summary>
        /// The sysobjects check lets a database without the RR_AppKey user table still return an
        /// empty result set with the same columns, because WHERE 1=2 yields zero rows. Rows with ID
        /// 0 are left out.
        /// </summary>
        private const string SqlSelectRR_AppKey = @"IF EXISTS(select * from dbo.sysobjects where id = object_id(N'[dbo].[rr_APPkEY]') and OBJECTPROPERTY(id, N'IsUserTable') = 1 )
                                            SELECT ID,CODE,[NAME],VERSION,DATA1,DATA2,DATA3,KEYDATE,EXPDATE FROM RR_AppKey where ID<>0 elSE
                                            SELECT 0 AS ID,'' AS CODE,'' AS [NAME],0 AS VERSION, NULL AS DATA1,NULL AS DATA2,NULL AS DATA3,NULL AS KEYDATE,NULL AS EXPDATE WHERE 1=2 ";

        /// <summary>
        /// Supplies the connection string for each method that opens its own connection.
        /// </summary>
        private readonly IConnectionStringFactory _csf;
        /// <summary>
        /// Selected is 1 only when a MELDADEX_LicenseHolder row of LicenseType 0 has the user's ID as
        /// RecID. Every user is listed either way.
        /// </summary>
        private const string SqlSelectUser = @"SELECT case When Isnull(LH.RecID,0)=0 Then 0 Else 1 End AS 'Selected',HQ.ID as RecID,HQ.UserName as Name,HQ.Account as Code,0 as LicenseType FROM 
                HQUser HQ LEFT OUTER JOIN MELDADEX_LicenseHolder LH ON HQ.ID = LH.RecID AND LH.LicenseType = 0";
        /// <summary>
        /// Lists every Store row. Selected is 1 when a MELDADEX_LicenseHolder row of LicenseType 1
        /// has the store's ID as RecID.
        /// </summary>
        private const string SqlSelectStores = @"SELECT case When Isnull(LH.RecID,0)=0 Then 0 Else 1 End AS 'Selected', S.ID as RecID , S.Name as Name,
        S.StoreCode as Code,1 As LicenseType FROM
                Store S LEFT OUTER JOIN MELDADEX_LicenseHolder LH ON S.ID = LH.RecID AND LH.LicenseType = 1";
        /// <summary>
        /// Reads the Store table with the same license-holder join as SqlSelectStores.
        /// </summary>
        private const string SqlSelectTerminal = @"SELECT case When Isnull(LH.RecID,0)=0 Then 0 Else 1 End AS 'Selected', S.ID as RecID , S.Name as Name,
        S.StoreCode as Code,1 As LicenseType FROM
                Store S LEFT OUTER JOIN MELDADEX_LicenseHolder LH ON S.ID = LH.RecID AND LH.LicenseType = 1";
        private const string SqlSelectEnabledTerminal = @" IF EXISTS(select * from dbo.sysobjects where id = object_id(N'[dbo].[PIC_Terminal]') and OBJECTPROPERTY(id, N'IsUserTable') = 1 )
SELECT     CASE WHEN Ter.AppId != 0 THEN 1 ELSE 0 END AS 'Selected', Reg.ID as RecID, Reg.Description as Name, Reg.Serial as Code, 1 AS LicenseType, ISnull(Ter.AppId,0) As AppId, ISnull(Ter.RegisterId,0) As RegisterId
FROM            PIC_Terminal AS Reg LEFT OUTER JOIN
                         MLM_SubscriptionTerminal AS Ter ON Reg.ID = Ter.RegisterId AND Ter.AppId =@AppId";
        private const string SqlSelectEnabledStoreTerminal = @"  SELECT     CASE WHEN Ter.AppId != 0 THEN 1 ELSE 0 END AS 'Selected', Reg.ID as RecID, Reg.Description as Name, Reg.Number as Code, 1 AS LicenseType, ISnull(Ter.AppId,0) As AppId, ISnull(Ter.RegisterId,0) As RegisterId,
Isnull((Select CASE WHEN RR_AppLinkTerminal.Type = 2 THEN 'Subscription' WHEN RR_AppLinkTerminal.Type = 1 THEN 'Perpetual' ELSE 'None' END AS LicenseType from RR_AppLinkTerminal where AppID = Ter.AppId And RegisterId =Ter.RegisterId),'None') AS LicenseType,
(Select Expiry RR_AppLinkTerminal from RR_AppLinkTerminal where AppID = Ter.AppId And RegisterId =Ter.RegisterId) AS Expiry , 0 As Relicense

                                                          FROM            Register AS Reg LEFT OUTER JOIN
                                                          MLM_AppTerminal AS Ter ON Reg.ID = Ter.RegisterId AND Ter.AppId =@AppId";
        /// <summary>
        /// Same columns as SqlSelectEnabledStoreTerminal, but every link column is a fixed value,
        /// so each register comes back unselected with no license text or expiry.
        /// </summary>
        private const string SqlSelectEnabledMELDADEXStoreTerminal = @"SELECT 0 AS 'Selected', Reg.ID as RecID, Reg.Description as Name, Reg.Number as Code, 1 AS LicenseType, 0 As AppId, 0 As RegisterId,
'' AS LicenseType,'' AS Expiry , 0 As Relicense 
FROM            Register AS Reg ";

        private const string SqlSelectApplinkTerminal = @"SELECT RegisterID from RR_AppLinkTerminal where RegisterID=@RecID And AppID=@AppID ";

        /// <summary>
        /// Counts holder rows for the RecID under any LicenseType, unlike SqlSelectUser, which
        /// matches only LicenseType 0.
        /// </summary>
        private const string SqlSelectUserByRecID = @"SELECT COUNT(*) FROM MELDADEX_LicenseHolder WHERE RecID = @RecID";
        /// <summary>
        /// Can return several IDs when more than one subscription row shares the Code and
        /// Product_ID.
        /// </summary>
        private const string SqlSelectSubscriptionID = @"SELECT ID FROM MELDADEX_Subscription WHERE Code = @Code And Product_ID=@AppID";

        /// <summary>
        /// The existence check is on MELDADEX_Subscription, while the read is from
        /// MELDADEX_SubscriptionTerminal. With no ELSE branch, a missing table yields no result set.
        /// </summary>
        private const string SqlSelectSubscriptionTerminal = @"IF EXISTS(select * from dbo.sysobjects where id = object_id(N'[dbo].[MELDADEX_Subscription]') and OBJECTPROPERTY(id, N'IsUserTable') = 1 )
                                                        SELECT RegisterID from MELDADEX_SubscriptionTerminal where RegisterID=@RecID And AppID=@AppID ";
        /// <summary>
        /// MLM counterpart of SqlSelectSubscriptionTerminal, guarded by the existence of
        /// MLM_Subscription. With no ELSE branch, a missing table yields no result set.
        /// </summary>
        private const string SqlSelectMLMSubscriptionTerminal = @"IF EXISTS(select * from dbo.sysobjects where id = object_id(N'[dbo].[MLM_Subscription]') and OBJECTPROPERTY(id, N'IsUserTable') = 1 )
                                                        SELECT RegisterID from MLM_SubscriptionTerminal where RegisterID=@RecID And AppID=@AppID ";
        
        /// <summary>
        /// Returns the RegisterID itself, so callers read 0 both for a missing row and for register
        /// ID 0.
        /// </summary>
        private const string SqlSelectAppTerminal = @"SELECT RegisterID from RR_AppTerminal where RegisterID=@RecID And AppID=@AppID ";
        
        private const string SqlSelectMLMAppTerminal = @"SELECT RegisterID from MLM_AppTerminal where RegisterID=@RecID And AppID=@AppID ";

        /// <summary>
        /// Joins each subscription to its terminal links and returns the ExpDate for the register
        /// and app. The caller keeps only the first row.
        /// </summary>
        private const string SqlSelectSubscriptionExpDate = @"IF EXISTS(select * from dbo.sysobjects where id = object_id(N'[dbo].[MELDADEX_Subscription]') and OBJECTPROPERTY(id, N'IsUserTable') = 1 )
SELECT        MELDADEX_SUBSCRIPTION.ExpDate
FROM            MELDADEX_SUBSCRIPTION INNER JOIN
                         MELDADEX_SubscriptionTerminal ON MELDADEX_SUBSCRIPTION.ID = MELDADEX_SubscriptionTerminal.SubscriptionID
WHERE        (MELDADEX_SubscriptionTerminal.RegisterId = @regID) AND (MELDADEX_SubscriptionTerminal.AppId = @AppID)";

        private const string SqlSelectMLMSubscriptionExpDate = @"IF EXISTS(select * from dbo.sysobjects where id = object_id(N'[dbo].[MLM_Subscription]') and OBJECTPROPERTY(id, N'IsUserTable') = 1 )
SELECT        MLM_SUBSCRIPTION.ExpDate
FROM            MLM_SUBSCRIPTION INNER JOIN
                         MLM_SubscriptionTerminal ON MLM_SUBSCRIPTION.ID = MLM_SubscriptionTerminal.SubscriptionID
WHERE        (MLM_SubscriptionTerminal.RegisterId = @regID) AND (MLM_SubscriptionTerminal.AppId = @AppID)";

        public LicensingQueries(IConnectionStringFactory csf)
        {
            _csf = csf;
        }
        /// <summary>
        /// Returns all HQ users, with Selected set from the LicenseType 0 holder join. Dapper
        /// buffers rows by default, so the list stays readable after the using block disposes the
        /// connection.
        /// </summary>
        async Task<IEnumerable<HQUserModel>> ILicensingQueries.UserList()
        {
            using (SqlConnection sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                return await sql.QueryAsync<HQUserModel>(SqlSelectUser);
            }


        }

        

        async Task<IEnumerable<StoreModel>> ILicensingQueries.StoreList()
        {
            const string CmdString = @"SELECT case When Isnull(LH.RecID,0)=0 Then 0 Else 1 End AS 'Selected', S.ID as RecID , S.Name as Name,
        S.StoreCode as Code,1 As LicenseType FROM
                Store S LEFT OUTER JOIN MELDADEX_LicenseHolder LH ON S.ID = LH.RecID AND LH.LicenseType = 1";

            using (SqlConnection sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                return await sql.QueryAsync<StoreModel>(CmdString);
            }
        }




        async Task<IEnumerable<RRAppKeyModel>> ILicensingQueries.GetRRAppKeyAsync()
        {
            using (SqlConnection sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                return await sql.QueryAsync<RRAppKeyModel>(SqlSelectRR_AppKey);
            }
        }
        /// <summary>
        /// Reads MLM_SUBSCRIPTION rows for one product. The subscription's own ID is aliased to
        /// SubsriptionLicenseID and Product_ID to ID, so the rows fit RRAppKeyModel. A missing
        /// table returns the empty fallback set, and ProductID 0 returns no rows because of
        /// Product_ID&lt;&gt;0.
        /// </summary>
        async Task<IEnumerable<RRAppKeyModel>> ILicensingQueries.GetMELDADEX_SubscriptionAsync(int ProductID)
        {
            string SqlSelectMELDADEX_Subscription = "IF EXISTS(select * from dbo.sysobjects where id = object_id(N'[dbo].[MLM_SUBSCRIPTION]') and OBJECTPROPERTY(id, N'IsUserTable') = 1 )\r\n                                                    SELECT ID as SubsriptionLicenseID, Product_ID as ID,CODE,[NAME],VERSION,DATA1,DATA2,DATA3,KEYDATE,EXPDATE FROM MLM_SUBSCRIPTION where Product_ID<>0 and Product_ID = @ProductID ELSE SELECT 0 AS SubsriptionLicenseID, 0 AS ID,'' AS CODE,'' AS [NAME],0 AS VERSION, NULL AS DATA1,NULL AS DATA2,NULL AS DATA3,NULL AS KEYDATE,NULL AS EXPDATE WHERE 1=2 ";
            using (SqlConnection sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                return await sql.QueryAsync<RRAppKeyModel>(SqlSelectMELDADEX_Subscription, new { ProductID });
            }
        }

        async Task<bool> ILicensingQueries.HasUserInLicenseHolderList(IMeldadexTransactionContext context, int RecID)
        {

            // COUNT(*) always yields one row, so the method returns true when the count is at
            // least 1. The query runs on context.Connection within context.Transaction.
            return (await context.Connection.QueryFirstOrDefaultAsync<int>(SqlSelectUserByRecID, new { RecID }, context.Transaction)) > 0;
        }

        [System.Diagnostics.Contracts.Pure]
        async Task<IEnumerable<short>> ILicensingQueries.GetRunningUserInstancesOfCentral(SqlConnection connection, LicenseProductType licenseType)
        {
            var cs = new SqlConnectionStringBuilder(connection.ConnectionString);
            // Builds the LIKE pattern from the database name and a letter: 'S' for store licenses
            // and 'U' for any other type. For catalog Shop and a store license, the pattern is
            // MELDEZOS_Shop:%.
            var appName = string.Format("MELDEZO{1}_{0}:%", cs.InitialCatalog, licenseType == LicenseProductType.store ? 'S' : 'U');
            const string cmdText = @"SELECT distinct  [Program_Name] FROM master.dbo.sysprocesses
                                                WHERE [Program_Name] LIKE @AppName";
            var result = await connection.QueryAsync<string>(cmdText, new { AppName = appName });
            // appName.Length - 1 is the index of the trailing %, which is where a matching program
            // name's text after the colon starts. In MELDEZOS_Shop:7, index 14 holds 7, so 7 is
            // returned. Convert.ToInt16 throws if that suffix is not a number within short range.
            return result.Select(x => Convert.ToInt16(x.Substring(appName.Length - 1)));
        }

        [System.Diagnostics.Contracts.Pure]
        async Task<IEnumerable<LicenseHolderViewModel>> ILicensingQueries.GetLicenseHolderEntries(LicenseProductType licenseType)
        {

            using (SqlConnection sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                string cmdString = @"SELECT case When Isnull(LH.RecID,0)=0 Then 0 Else 1 End AS 'Selected', S.ID as RecID , S.Name as Name,
        S.StoreCode as Code,1 As LicenseType FROM
                Store S LEFT OUTER JOIN MELDADEX_LicenseHolder LH ON S.ID = LH.RecID AND LH.LicenseType = 1";

                // Starts from the store query and swaps in SqlSelectUser for every license type
                // other than store.
                if (licenseType != LicenseProductType.store) cmdString = SqlSelectUser;
                return await sql.QueryAsync<LicenseHolderViewModel>(cmdString);
            }

        }

        [System.Diagnostics.Contracts.Pure]
        async Task<bool> ILicensingQueries.HasLicenseHolderRegister(IMeldadexTransactionContext context, int RecID, string Code, int AppID, int Ltype)
        {
            // Ltype 1 tests the app-terminal link tables, and any other value tests the
            // subscription-terminal tables. Each query returns the RegisterID, and
            // QueryFirstOrDefaultAsync gives 0 when no row matches, so any match with a nonzero
            // register ID yields true.
            if (Ltype == 1)
            {
                // Only these three AppIDs read RR_AppTerminal; every other AppID reads
                // MLM_AppTerminal.
                if (AppID == 30425 || AppID == 30426 || AppID == 30427)
                {
                    return (await context.Connection.QueryFirstOrDefaultAsync<int>(SqlSelectAppTerminal, new { RecID, AppID }, context.Transaction)) > 0;
                }
				else
				{
					return (await context.Connection.QueryFirstOrDefaultAsync<int>(SqlSelectMLMAppTerminal, new { RecID, AppID }, context.Transaction)) > 0;
				}
            }
            else
            {

                // These AppIDs read the MLM subscription tables. Every other AppID reads the MELDADEX
                // ones.
                if (AppID == 30430 || AppID == 30431 || AppID == 30433 || AppID == 30434 || AppID == 30435 || AppID == 30436 || AppID == 30437)
                {
                    return (await context.Connection.QueryFirstOrDefaultAsync<int>(SqlSelectMLMSubscriptionTerminal, new { RecID, AppID }, context.Transaction)) > 0;
                }
                else
                {
                    return (await context.Connection.QueryFirstOrDefaultAsync<int>(SqlSelectSubscriptionTerminal, new { RecID, AppID }, context.Transaction)) > 0;
                }
            }



        }


        [System.Diagnostics.Contracts.Pure]
        async Task<IEnumerable<RRAppTerminalModel>> ILicensingQueries.RegisterList()
        {
            // Reads stores with the store license-holder join and maps each row onto
            // RRAppTerminalModel.
            const string CmdString = @"SELECT case When Isnull(LH.RecID,0)=0 Then 0 Else 1 End AS 'Selected', S.ID as RecID , S.Name as Name,
        S.StoreCode as Code,1 As LicenseType FROM
                Store S LEFT OUTER JOIN MELDADEX_LicenseHolder LH ON S.ID = LH.RecID AND LH.LicenseType = 1";

            using (SqlConnection sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                return await sql.QueryAsync<RRAppTerminalModel>(CmdString);
            }
        }


        [System.Diagnostics.Contracts.Pure]
        async Task<IEnumerable<LicenseHolderViewModel>> ILicensingQueries.GetLicenseTerminalHolderEntries(LicenseProductType licenseType, int AppID)
        {

            using (SqlConnection sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                string cmdString;



                // AppID 30431 lists PIC_Terminal rows with their MLM subscription links. The
                // AppIDs in the next test list all registers unselected. Any other AppID lists
                // registers with their MLM_AppTerminal links and the license text from
                // RR_AppLinkTerminal.
                if (AppID == 30431)
                {
                    cmdString = SqlSelectEnabledTerminal;
                    return await sql.QueryAsync<LicenseHolderViewModel>(cmdString, new { AppId = AppID });
                }
                else
                 if (AppID == 30425 || AppID == 30426 || AppID == 30430 || AppID == 30427 || AppID == 30433 || AppID == 30434 || AppID == 30435 || AppID == 30436 || AppID == 30437)
                {
                    cmdString = SqlSelectEnabledMELDADEXStoreTerminal;
                    return await sql.QueryAsync<LicenseHolderViewModel>(cmdString, new { AppId = AppID });
                }
                else
                {
                    cmdString = SqlSelectEnabledStoreTerminal;
                    return await sql.QueryAsync<LicenseHolderViewModel>(cmdString, new { AppId = AppID });
                }


            }

        }

        /// <summary>
        /// Returns the MELDADEX_Subscription IDs matching code and AppID over a connection opened
        /// from the factory. Each branch passes the same query and parameters.
        /// </summary>
        async Task<IEnumerable<int>> ILicensingQueries.GetSubscriptionID(SqlConnection connection, string code, int AppID)
        {
            using (SqlConnection sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                if (AppID == 30431)
                {
                    return await sql.QueryAsync<int>(SqlSelectSubscriptionID, new { Code = code, AppId = AppID });

                }
                else
                    if (AppID == 30425 || AppID == 30426)
                {
                    return await sql.QueryAsync<int>(SqlSelectSubscriptionID, new { Code = code, AppId = AppID });

                }
                else
                {
                    return await sql.QueryAsync<int>(SqlSelectSubscriptionID, new { Code = code, AppId = AppID });

                }
            }
        }
        /// <summary>
        /// Reads over a connection opened from the factory. FirstOrDefault gives null when no
        /// linked subscription row is found and keeps only the first date when several match.
        /// </summary>
        async Task<string> ILicensingQueries.GetSubscriptionExpiryDate(IMeldadexTransactionContext context, int regID, int AppID)
        {
            using (SqlConnection sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();

                // These AppIDs read the MLM subscription tables. Every other AppID reads the MELDADEX
                // tables.
                if (AppID == 30431 || AppID == 30430 || AppID == 30433 || AppID == 30434 || AppID == 30435 || AppID == 30436 || AppID == 30437)
                {
                    return (await sql.QueryAsync<string>(SqlSelectMLMSubscriptionExpDate, new { RegID = regID, AppId = AppID })).FirstOrDefault();
                }
                else
                    if (AppID == 30425 || AppID == 30426 || AppID == 30427)
                {
                    return (await sql.QueryAsync<string>(SqlSelectSubscriptionExpDate, new { RegID = regID, AppId = AppID })).FirstOrDefault();
                }
                else
                {
                    return (await sql.QueryAsync<string>(SqlSelectSubscriptionExpDate, new { RegID = regID, AppId = AppID })).FirstOrDefault();
                }
            }
        }

        /// <summary>
        /// Fetches the store list over HTTP. The reply is a JSON envelope whose Data is decrypted
        /// by AesCrypto.Decrypt together with the parsed Date. The decrypted text is either an
        /// error object or a ResetStore whose Stores list is returned. A null reply returns null.
        /// </summary>
        async Task<IList<ViewModels.Stores>> ILicensingQueries.GetStoreResetHolderEntries()
        {
            try
            {
                string httpOut = Global.HttpGETRequestGetStore();
                if (httpOut != null)
                {


                    Commanresponse CR = JsonConvert.DeserializeObject<Commanresponse>(httpOut);
                    httpOut = AesCrypto.Decrypt(CR.Data, DateTime.Parse(CR.Date));
                    // Any decrypted text containing the word message takes the error branch.
                    if (httpOut.Contains("message"))
                    {
                        StoreResetError respErr = JsonConvert.DeserializeObject<StoreResetError>(httpOut);
                        if (respErr != null)
                        {
                            // The first error sets Global.IsMessageDisplay, so later errors skip
                            // the box while the flag stays set. Either way the method returns
                            // null.
                            if (!Global.IsMessageDisplay)
                            {
                                Global.IsMessageDisplay = true;
                                MessageBox.Show(respErr.message.ToString(), Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                return null;

                            }
                        }
                    }
                    else
                    {
                        return JsonConvert.DeserializeObject<ViewModels.ResetStore>(httpOut).Stores;
                    }
                    return null;

                }
                return null;

            }
            catch (Exception CEX)
            {
                // A failure in deserializing, date parsing or decryption is shown to the user and
                // becomes null, so callers get null rather than an exception.
                MessageBox.Show(CEX.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return null;
            }

        }

    }


}
