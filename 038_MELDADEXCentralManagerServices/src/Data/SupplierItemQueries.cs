/*
 * Reads supplier-list rows joined to their items, with item aliases as an option. One method fills
 * the two placeholders of a shared SELECT template and maps the rows to view models through
 * Dapper. It opens its own connection on each call.
 */
using Dapper;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.ViewModels;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Threading.Tasks;

namespace MELDADEX.Central.Manager.Services.Data
{
    public sealed class SupplierItemQueries : ISupplierItemQueries
    {
        #region Properties

        readonly IConnectionStringFactory _csf;

        /// <summary>
        /// Template for string.Format where {0} takes extra select columns and {1} an extra join.
        /// AvailableQuantity is Quantity minus QuantityCommitted, so 10 on hand with 3 committed
        /// gives 7.
        /// </summary>
        string sqlSelectFromSupplist = "Select A.ID, A.ItemID, Item.ItemLookupCode, Item.ItemType, Item.Description, Item.SyncGuid as ItemSyncGuid, A.ReorderNumber, A.MinimumOrder, A.MasterPackQuantity, A.TaxRate, A.Cost, A.SyncGuid, A.SupplierID, Item.SupplierID as PrimarySupplierId,\r\n        [Quantity]- [QuantityCommitted] AS [AvailableQuantity], [BinLocation], [CategoryID], [DepartmentID], [ExtendedDescription],  [LastReceived], [LastUpdated], [LastSold], [LastCost], [Price], [QuantityCommitted], [ReorderPoint], [ReplacementCost], [RestockLevel],\r\n        [SerialNumberCount], [SubDescription1], [SubDescription2], [SubDescription3] {0} \r\n        FROM SupplierList A INNER JOIN Item ON A.ItemID = Item.ID {1} ";

        #endregion

        #region Ctor

        public SupplierItemQueries(IConnectionStringFactory csf)
        { _csf = csf; }

        #endregion

        #region Query Commands


        async Task<IEnumerable<SupplierItemListViewModel>> ISupplierItemQueries.GetSupplierItemListByIdsAsync(bool includeAlias)
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                var query = string.Format(sqlSelectFromSupplist, "","");
                if(includeAlias)
                {
                    // The outer join yields one row per alias, so an item with two aliases appears
                    // twice and an item with none appears once with a null Alias.
                    query= string.Format(sqlSelectFromSupplist, ",Alias", " LEFT OUTER JOIN [Alias] ON [Alias].[ItemID]=[Item].[ID]");

                }
                return await sql.QueryAsync<SupplierItemListViewModel>(query);
            }
        }

    }

    #endregion
}
