/*
 * Provides customer lookups for the loyalty code. Account-number lookups run either over the
 * loaded models, ignoring case, or directly against the Customer table through ConnectionString,
 * blocking on the async query helper. Loading all customers and listing account numbers both leave
 * out customers flagged Inactive in the CustomerExt extended-property XML.
 * RemoveCustomerFromLoyalty deletes one account's points, history and batch rows for a single
 * loyalty program.
 */
using SelneRia.CustomExtension.Framework.Data;
using MELDADEX.Framework.Helpers;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.SqlClient;
using System.Linq;
using SelneRia.POS.Core.Shared.Helpers;
using SelneRia.Loyalty.Common.PosModels;

namespace SelneRia.Loyalty.Common.Factories
{
    public class CustomerFactory : LoyaltyFactoryBase<CustomerModel>
    {
        public CustomerModel GetCustomerByAccountNumber(string accountNumber)
        {
            // string.Compare with ignoreCase set to true, so account a1 matches A1. Returns null
            // if no loaded customer matches.
            return Models.FirstOrDefault(o => string.Compare(o.AccountNumber, accountNumber, true) == 0);
        }

        public Guid? GetSyncGuidByAccountNumber(string accountNumber)
        {
            // The account number goes through QualifyStringValueForQuery before it is placed in
            // the literal. TOP(1) keeps a single SyncGuid when several rows share an account
            // number.
            var query = $"SELECT TOP(1) [SyncGuid] FROM [Customer] WHERE [AccountNumber]='{SqlValueHelper.QualifyStringValueForQuery(accountNumber)}'";
            var retVal = DataHelpers.QueryAsync<Guid>(ConnectionString, query).GetAwaiter().GetResult();
            // No matching row gives null, which BuildCustomerModel in the job generator turns into
            // Guid.Empty.
            if (retVal == null || !retVal.Any())
                return null;

            return retVal.FirstOrDefault();
        }

        public string GetAccountNumberBySyncGuid(Guid customerSyncGuid)
        {
            var query = string.Format("SELECT TOP(1) [AccountNumber] FROM [Customer] WHERE [SyncGuid]='{0}'", customerSyncGuid);
            var retVal = DataHelpers.QueryAsync<string>(ConnectionString, query).GetAwaiter().GetResult();
            // An empty result also yields null, through FirstOrDefault on a list of strings.
            if (retVal == null)
                return null;

            return retVal.FirstOrDefault();
        }

        public List<string> GetAllAccountNumbers()
        {
            // A customer is excluded when the first Property named Inactive in CustomerExt.XmlData
            // reads as bit 1. Customers without that flag are listed.
            const string query = "SELECT [AccountNumber] FROM [Customer] WHERE [Customer].ID not in (SELECT CustomerExt.CustomerId FROM  CustomerExt WHERE CustomerExt.XmlData.value('(/ExtendedProperties/Property[@Name = \"Inactive\"])[1]', 'bit') = '1')";
            return DataHelpers.QueryAsync<string>(ConnectionString, query).GetAwaiter().GetResult();
        }

        public void RemoveCustomerFromLoyalty(string accountNumber, Guid loyaltyID)
        {
            accountNumber = SqlValueHelper.QualifyStringValueForQuery(accountNumber);
            using (var connection = new SqlConnection(ConnectionString))
            {
                // Entry rows are deleted before the history rows because the entry delete finds
                // its rows by joining to RHL_PointsHistory through PointsHistoryID, and that join
                // needs the history rows to still exist.
                var query = $@"
                        DELETE FROM [RHL_PointsTotal] WHERE [AccountNumber] = '{accountNumber}' AND [LoyaltyProgramID] = '{loyaltyID}';
                            GO
                        DELETE [RHL_PointsHistoryEntry] FROM [RHL_PointsHistoryEntry], [RHL_PointsHistory] WHERE [RHL_PointsHistoryEntry].[PointsHistoryID] = [RHL_PointsHistory].[ID] AND [RHL_PointsHistory].[AccountNumber] = '{accountNumber}' AND [RHL_PointsHistory].[LoyaltyProgramID] = '{loyaltyID}'
                            GO
                        DELETE FROM [RHL_PointsHistory] WHERE [AccountNumber] = '{accountNumber}' AND [LoyaltyProgramID] = '{loyaltyID}';
                            GO
                        DELETE FROM [RHL_LoyaltyBatch] WHERE [AccountNumber] = '{accountNumber}' AND [LoyaltyProgramID] = '{loyaltyID}';";

                DbHelper.ExecuteBatchNonQuery(connection, query);
            }
        }

        #region FactoryBase

        protected override string GetTableName()
        {
            return "Customer";
        }

        protected override CustomerModel OnGetItemByKey(object key)
        {
            return Models.FirstOrDefault(o => o.ID.Equals(key));
        }

        protected override ObservableCollection<CustomerModel> OnGetAll()
        {
            // Applies the same Inactive filter as GetAllAccountNumbers, but reads WITH(NOLOCK), so
            // rows from uncommitted transactions can appear.
            var query = @"SELECT * FROM [Customer] WITH(NOLOCK) WHERE [Customer].ID not in (SELECT CustomerExt.CustomerId FROM  CustomerExt WITH(NOLOCK) WHERE CustomerExt.XmlData.value('(/ExtendedProperties/Property[@Name = ""Inactive""])[1]', 'bit') = '1')";

            return GetItems(query);
        }
        #endregion
    }
}
