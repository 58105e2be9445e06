/*
 * Reads the lookup data for setting up general-ledger accounts: invoice account rows from
 * POE_Accounting, the departments, tenders and taxes listed for a store in GlobalCatalog, and a
 * store's Accounting rows. Each method opens and disposes its own connection from the injected
 * factory and returns Dapper results, so calls share no state and may run in any order.
 */
namespace MELDADEX.Central.Manager.Services.Data
{
    using MELDADEX.Central.Manager.Interfaces.Data;
    using System.Threading.Tasks;
    using Dapper;
    using MELDADEX.Central.Models;
    using System.Collections.Generic;
    using System.Data.SqlClient;
    using MELDADEX.Central.Models.Item;

    public class GLAccountQueries : IGLAccountQueries
    {
        private readonly IConnectionStringFactory _csf;

        public GLAccountQueries(IConnectionStringFactory csf)
        {
            _csf = csf;
        }

        #region Queries for Table POE_Accounting

        /// <summary>
        /// The CASE turns the AccountType code into a label: for example, 1 gives 'Stock' and 9
        /// gives 'Tax', while codes not listed, such as 4, give NULL.
        /// </summary>
        private const string SqlSelectInv_GLAcc = @"SELECT AutoID, ID,AccountType as Type, CASE AccountType WHEN 0 THEN 'Control' WHEN 1 THEN 'Stock' WHEN 2 THEN 'NonStock' 
                WHEN 3 THEN 'StockAdj' WHEN 5 THEN 'Freight' WHEN 6 THEN 'Discount' WHEN 9 THEN 'Tax' END as Type, 
                AccountType, DepartmentID, AccountNo, Description, SyncGuid FROM POE_Accounting";

        async Task<IEnumerable<Invoice_GLAccountModel>> IGLAccountQueries.GetInvoiceGLAccountDataAsync()
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                return await sql.QueryAsync<Invoice_GLAccountModel>(SqlSelectInv_GLAcc);
            }
        }

        /// <summary>
        /// The join is a RIGHT JOIN, but the WHERE clause tests GlobalCatalog columns, so only
        /// departments that have a GlobalCatalog row for this StoreId with table name 'Department'
        /// are returned.
        /// </summary>
        private const string SqlSelectDepartments =
               @"SELECT D.ID, D.Name FROM  GlobalCatalog GC RIGHT JOIN Department D ON GC.SyncGuid = D.SyncGuid 
                            where GC.StoreId = @StoreId AND GC.TableName = 'Department'";

        async Task<IEnumerable<DepartmentModel>> IGLAccountQueries.SelectDepartment(int StoreId)
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                return await sql.QueryAsync<DepartmentModel>(SqlSelectDepartments, new { StoreId = StoreId });
            }
        }

        /// <summary>
        /// Not filtered by store; returns every tender whose AdditionalDetailType is 0, 1 or 6.
        /// </summary>
        private const string SqlSelectTenderOpen = "SELECT ID, Description, AdditionalDetailType FROM Tender WHERE(AdditionalDetailType IN (0, 1, 6))";

        async Task<IEnumerable<TenderModel>> IGLAccountQueries.SelectTenderOpen()
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                return await sql.QueryAsync<TenderModel>(SqlSelectTenderOpen);
            }
        }

        /// <summary>
        /// Same GlobalCatalog filtering as for departments, with table name 'TENDER' and a longer
        /// AdditionalDetailType list.
        /// </summary>
        private const string SqlSelectTender = @"SELECT T.ID, T.Description FROM  GlobalCatalog GC RIGHT JOIN Tender T ON GC.SyncGuid = T.SyncGuid 
                WHERE GC.StoreId = @StoreId AND GC.TableName = 'TENDER' AND (AdditionalDetailType IN (0, 1, 2, 3, 6, 7, 8, 9))";

        async Task<IEnumerable<TenderModel>> IGLAccountQueries.SelectTender(int StoreId)
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                return await sql.QueryAsync<TenderModel>(SqlSelectTender, new { StoreId = StoreId });
            }
        }

        /// <summary>
        /// Same GlobalCatalog filtering for the store, with table name 'Tax'.
        /// </summary>
        private const string SqlSelectTax =
               @"SELECT T.ID, T.Code, T.Description FROM  GlobalCatalog GC RIGHT JOIN Tax T ON GC.SyncGuid = T.SyncGuid 
            WHERE GC.StoreId = @StoreId AND GC.TableName = 'Tax'";

        async Task<IEnumerable<ItemTaxModel>> IGLAccountQueries.SelectTax(int StoreId)
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                return await sql.QueryAsync<ItemTaxModel>(SqlSelectTax, new { StoreId = StoreId });
            }
        }

        /////////Retrieving Accountin Details
        private const string SqlSelectAccountingData =
               @"SELECT CASE TableName WHEN 'Batch' THEN 1 WHEN 'TenderTotals' THEN 2 WHEN 'TaxTotals' THEN 3 WHEN 'Department' 
            THEN 4 WHEN 'Category' THEN 5 ELSE 100 END AS RowOrder,HQID, ID, TableName, FieldName, DetailID, Description, DebitAccount, CreditAccount, DBTimeStamp, StoreID, 
            DisplayPosition,SyncGuid FROM Accounting WHERE StoreID = @StoreID ORDER BY RowOrder, Description";

        /// <summary>
        /// Rows are sorted by a computed RowOrder (Batch 1, TenderTotals 2, TaxTotals 3, Department
        /// 4, Category 5, anything else 100) and then by Description. So every 'Category' row
        /// follows every 'Department' row, and an unknown table name sorts last.
        /// </summary>
        async Task<IEnumerable<Batch_GLAccountModel>> IGLAccountQueries.SelectAccountingDataAsync(int StoreID)
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                // Returns an empty sequence when the store has no Accounting rows.
                return await sql.QueryAsync<Batch_GLAccountModel>(SqlSelectAccountingData, new { StoreID = StoreID });
            }
        }
        #endregion
    }
}
