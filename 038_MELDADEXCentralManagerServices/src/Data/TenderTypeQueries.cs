/*
 * Reads tender types, their denominations, currencies and linked voucher items, checks tenders for
 * clashing codes, and looks up a row's sync GUID. Each query method opens its own connection from
 * the connection-string factory and disposes it when done. GetSyncGuidAsync instead runs on the
 * caller's connection and transaction. Dapper maps every result to its model by column name.
 */
using Dapper;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.Services.Extensions;
using MELDADEX.Central.Models;
using MELDADEX.Central.Models.Item;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

namespace MELDADEX.Central.Manager.Services.Data
{
    public class TenderTypeQueries : ITenderTypeQueries
    {
        #region Properties

        readonly IConnectionStringFactory _csf;

        /// <summary>
        /// Status is a text label built from Inactive. DoNotPopCashDrawer is returned inverted, so
        /// 0 becomes 1 and anything else becomes 0. Currency is null for tenders with no matching
        /// currency row.
        /// </summary>
        private const string SqlSelectTenderTypes = @"select A.ID,A.description as 'Description',CASE WHEN A.Inactive = 0 THEN 'Active' ELSE 'InActive' END as Status,A.Inactive,A.DisplayOrder,A.AdditionalDetailType,A.Code,C.Description as 'Currency',A.PreventOverTendering,CASE WHEN A.DoNotPopCashDrawer = 0 THEN 1 ELSE 0 END AS DoNotPopCashDrawer,A.SignatureRequired,A.AllowMultipleEntries from Tender A left outer join Currency C on C.ID=A.CurrencyID ORDER BY ID";

        private const string SqlSelectTenderTypeByID = @"SELECT * FROM Tender WHERE ID=@ID";

        private const string SqlSelectTenderDenominationByID = @"SELECT *,1 as status FROM TenderDenominations WHERE TenderID=@TenderID";

        /// <summary>
        /// Prepends a row with ID 0 named Default Currency, and UNION also drops duplicate rows.
        /// </summary>
        private const string SqlSelectCurrency = @"SELECT 0 as ID, 'Default Currency' as Name union select ID,Description as Name from Currency";

        private const string SqlSelectTenderTypeWithScanCode = @"Select ID from Tender where (Description = @Description or Code = @Code or ScanCode = @ScanCode) and ID <> @ID";

        private const string SqlSelectTenderTypeWithOutScanCode = @"Select ID from Tender where (Description =@Description or Code = @Code) and ID <> @ID";

        private const string SqlSelectVoucherItem = @"SELECT Item.ItemLookupCode, Item.Description FROM Tender INNER JOIN Item ON Tender.ID = Item.TenderID 
                             where ItemType = 9 and Item.TenderID = @TenderID";

        #endregion

        #region Ctor

        public TenderTypeQueries(IConnectionStringFactory csf)
        {
            _csf = csf;
        }

        #endregion

        #region Client Side code

        async Task<IEnumerable<TenderModel>> ITenderTypeQueries.GetTenderTypesAsync()
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                return await sql.QueryAsync<TenderModel>(SqlSelectTenderTypes);
            }
        }

        #endregion

        #region Server Side Code

        public Task<Guid> GetSyncGuidAsync(IMeldadexTransactionContext context, string tableName, int id)
        {
            // An ID of 0 returns Guid.Empty at once without touching the database.
            if (id == 0)
            {
                return Task.FromResult(Guid.Empty);
            }
            // Strips every character other than letters, digits and underscore before the name is
            // placed into the statement, so "Item; x" becomes "Itemx".
            tableName = Regex.Replace(tableName, @"[^A-Za-z_0-9]", "");
            // When no row matches, the default Guid.Empty is returned.
            return context.Connection.QueryFirstOrDefaultAsync<Guid>(
                StringExtensions.Args("SELECT SyncGUID from {0} WHERE ID = @ID", tableName),
                new { ID = id }, context.Transaction);
        }

        #endregion

        #region Tender Details
        async Task<TenderModel> ITenderTypeQueries.GetTenderTypeByIDAsync(int ID)
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                // QueryFirstAsync throws when no tender has this ID rather than returning null.
                return await sql.QueryFirstAsync<TenderModel>(SqlSelectTenderTypeByID, new { ID = ID });
            }
        }

        async Task<IEnumerable<IdAndName>> ITenderTypeQueries.GetIdAndNameForCurrency()
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                return await sql.QueryAsync<IdAndName>(SqlSelectCurrency);
            }
        }

        async Task<bool> ITenderTypeQueries.HasOtherTenderTypeWithCodeAsync(int ID, string Code, string Description, int ScanCode)
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();

                // A ScanCode of 0 means no scan code, so only description and code are compared.
                // The result is true when a tender with a different ID matches: for ID 5 whose
                // Code matches tender 2, the query returns 2, which is above 0. No match gives the
                // default 0, hence false.
                if (ScanCode != 0)
                    return await sql.QueryFirstOrDefaultAsync<int>(SqlSelectTenderTypeWithScanCode, new { ID = ID, Code = Code, Description = Description, ScanCode = ScanCode }) > 0;
                else
                    return await sql.QueryFirstOrDefaultAsync<int>(SqlSelectTenderTypeWithOutScanCode, new { ID = ID, Code = Code, Description = Description }) > 0;
            }
        }

        #endregion

        async Task<IEnumerable<TenderDenominationsModel>> ITenderTypeQueries.GetTenderDenominationsByIDAsync(int TenderID)
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                // Each denomination row comes back with a constant status of 1.
                return await sql.QueryAsync<TenderDenominationsModel>(SqlSelectTenderDenominationByID, new { TenderID = TenderID });
            }
        }

        async Task<IEnumerable<ItemModel>> ITenderTypeQueries.GetVoucherItem(int TenderID)
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                // Returns the lookup code and description of items tied to this tender whose
                // ItemType is 9.
                return await sql.QueryAsync<ItemModel>(SqlSelectVoucherItem, new { TenderID = TenderID });
            }
        }
    }
}
