/*
 * Reads license data: app keys, subscriptions, and the HQ users and stores marked as license
 * holders. It also reads program names of running sessions and can clear all license tables.
 * Methods taking no connection open their own from the factory. HasUserInLicenseHolderList uses
 * the caller's transaction. The running-instance and clear methods run on a connection the caller
 * supplies. Several queries first check that a table exists. When it does not, they return an
 * empty, correctly shaped result instead of failing.
 */
using Dapper;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Models;
using MELDADEX.Central.Models.Security;
using MELDADEX.ProdLicense.Rules;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Threading.Tasks;

namespace MELDADEX.Central.Manager.Services.Data.License
{
	public sealed class LicensingQueries : ILicensingQueries
	{
		/// <summary>
		/// When RR_AppKey is absent, the ELSE branch returns the same columns with WHERE 1=2, so
		/// callers get zero rows rather than an error. Rows with ID 0 are never returned.
		/// </summary>
		private const string SqlSelectRR_AppKey = @"IF EXISTS(select * from dbo.sysobjects where id = object_id(N'[dbo].[rr_APPkEY]') and OBJECTPROPERTY(id, N'IsUserTable') = 1 )
                                            SELECT ID,CODE,[NAME],VERSION,DATA1,DATA2,DATA3,KEYDATE,EXPDATE FROM RR_AppKey where ID<>0 elSE
                                            SELECT 0 AS ID,'' AS CODE,'' AS [NAME],0 AS VERSION, NULL AS DATA1,NULL AS DATA2,NULL AS DATA3,NULL AS KEYDATE,NULL AS EXPDATE WHERE 1=2 ";
		/// <summary>
		/// The LEFT JOIN keeps every HQUser. Selected is 1 when a LicenseType 0 holder row has the
		/// user's ID as RecID, and 0 otherwise. The store query below does the same with
		/// LicenseType 1.
		/// </summary>
		private const string SqlSelectUser = @"SELECT case When Isnull(LH.RecID,0)=0 Then 0 Else 1 End AS 'Selected',HQ.ID as RecID,HQ.UserName as Name,HQ.Account as Code,0 as LicenseType FROM 
                HQUser HQ LEFT OUTER JOIN MELDADEX_LicenseHolder LH ON HQ.ID = LH.RecID AND LH.LicenseType = 0";

		private const string SqlSelectStores = @"SELECT case When Isnull(LH.RecID,0)=0 Then 0 Else 1 End AS 'Selected', S.ID as RecID , S.Name as Name,
        S.StoreCode as Code,1 As LicenseType FROM
                Store S LEFT OUTER JOIN MELDADEX_LicenseHolder LH ON S.ID = LH.RecID AND LH.LicenseType = 1";

		/// <summary>
		/// Counts holder rows of any license type with this RecID.
		/// </summary>
		private const string SqlSelectUserByRecID = "SELECT COUNT(*) FROM MELDADEX_LicenseHolder WHERE RecID = @RecID";

		public LicensingQueries(IConnectionStringFactory csf)
		{
			_csf = csf;
		}

		async Task<IEnumerable<HQUserModel>> ILicensingQueries.UserList()
		{
			using (var sql = new SqlConnection(_csf.GetConnectionString()))
			{
				await sql.OpenAsync();

				return await sql.QueryAsync<HQUserModel>(SqlSelectUser, null);
			}
		}

		async Task<IEnumerable<StoreModel>> ILicensingQueries.StoreList()
		{
			using (var sql = new SqlConnection(_csf.GetConnectionString()))
			{
				await sql.OpenAsync();

				return await sql.QueryAsync<StoreModel>(SqlSelectStores, null);
			}
		}

		async Task<IEnumerable<RRAppKeyModel>> ILicensingQueries.GetRRAppKeyAsync()
		{
			using (var sql = new SqlConnection(_csf.GetConnectionString()))
			{
				await sql.OpenAsync();

				return await sql.QueryAsync<RRAppKeyModel>(SqlSelectRR_AppKey, null);
			}
		}

		async Task<IEnumerable<RRAppKeyModel>> ILicensingQueries.GetMELDADEX_SubscriptionAsync(int ProductID)
		{
			// Product_ID is returned as ID and the table's own ID as SubsriptionLicenseID, so
			// RRAppKeyModel.ID carries the product. A ProductID of 0 returns no rows because of
			// Product_ID<>0.
			string SqlSelectMELDADEX_Subscription = @"IF EXISTS(select * from dbo.sysobjects where id = object_id(N'[dbo].[MELDADEX_Subscription]') and OBJECTPROPERTY(id, N'IsUserTable') = 1 )
                                                    SELECT ID as SubsriptionLicenseID, Product_ID as ID,CODE,[NAME],VERSION,DATA1,DATA2,DATA3,KEYDATE,EXPDATE FROM MELDADEX_Subscription where Product_ID<>0 and Product_ID = @ProductID" +
		@" ELSE SELECT 0 AS SubsriptionLicenseID, 0 AS ID,'' AS CODE,'' AS [NAME],0 AS VERSION, NULL AS DATA1,NULL AS DATA2,NULL AS DATA3,NULL AS KEYDATE,NULL AS EXPDATE WHERE 1=2 ";
			using (var sql = new SqlConnection(_csf.GetConnectionString()))
			{
				await sql.OpenAsync();

				return await sql.QueryAsync<RRAppKeyModel>(SqlSelectMELDADEX_Subscription, new { ProductID = ProductID });
			}
		}

		async Task<bool> ILicensingQueries.HasUserInLicenseHolderList(IMeldadexTransactionContext context, int RecID)
		{
			// Runs on the caller's transaction, so holder rows the caller has not yet committed
			// are counted.
			return await context.Connection.QueryFirstOrDefaultAsync<int>(SqlSelectUserByRecID,
					  new { RecID = RecID }, context.Transaction) > 0;
		}

		async Task<IEnumerable<short>> ILicensingQueries.GetRunningUserInstancesOfCentral(SqlConnection connection, LicenseProductType licenseType)
		{
			var sqlConnBuilder = new SqlConnectionStringBuilder(connection.ConnectionString);

			// Every type other than StoreLicense maps to 'U'. For StoreLicense and catalog Main,
			// the pattern is "MELDEZOS_Main:%".
			string appName = $"MELDEZO{(licenseType == LicenseProductType.StoreLicense ? 'S' : 'U')}_{sqlConnBuilder.InitialCatalog}:%";

			string sqlSelect = @"SELECT distinct  [Program_Name] FROM master.dbo.sysprocesses
                                                WHERE [Program_Name] LIKE @AppName";

			// appName.Length - 1 is the prefix length without the trailing '%', so the text after
			// the colon is parsed. For example, "MELDEZOS_Main:3" yields 3. A non-numeric suffix
			// makes Convert.ToInt16 throw.
			return (await connection.QueryAsync<string>(sqlSelect, new { AppName = appName })).Select(x => Convert.ToInt16(x.Substring(appName.Length - 1)));
		}

		async Task<IEnumerable<LicenseHolderViewModel>> ILicensingQueries.GetLicenseHolderEntries(LicenseProductType licenseType)
		{
			using (var sql = new SqlConnection(_csf.GetConnectionString()))
			{
				await sql.OpenAsync();

				// StoreLicense selects the store holder list, and any other type selects the HQ
				// user list.
				string q = licenseType == LicenseProductType.StoreLicense ? SqlSelectStores : SqlSelectUser;

				return await sql.QueryAsync<LicenseHolderViewModel>(q, null);
			}
		}

		async Task ILicensingQueries.ClearLicenseAsync(SqlConnection connection)
		{
			// Each table is emptied only if it exists, all in one batch with no transaction opened
			// here.
			string sqlClear = @"if exists(select * from dbo.sysobjects where id = object_id(N'[dbo].[RR_APPKEY]')
                                    and OBJECTPROPERTY(id, N'IsUserTable') = 1)
            BEGIN DELETE FROM RR_APPKEY; END
            if exists(select * from dbo.sysobjects where id = object_id(N'[dbo].[MELDADEX_LicenseHolder]')
                                    and OBJECTPROPERTY(id, N'IsUserTable') = 1)
                BEGIN DELETE FROM MELDADEX_LicenseHolder; END
            if exists (select * from dbo.sysobjects where id = object_id(N'[dbo].[MELDADEX_LicenseHolderStores]') and OBJECTPROPERTY(id, N'IsUserTable') = 1)
            BEGIN DELETE FROM [MELDADEX_LicenseHolderStores] END
            if exists (select * from dbo.sysobjects where id = object_id(N'[dbo].[MELDADEX_SUBSCRIPTION]') and OBJECTPROPERTY(id, N'IsUserTable') = 1)
                BEGIN DELETE FROM MELDADEX_SUBSCRIPTION END ";

			await connection.ExecuteAsync(sqlClear);
		}

		private readonly IConnectionStringFactory _csf;
	}
}
