/*
 * Loads every discount for one supplier, joined to the entry it targets and to its unit of
 * measure. It uses its own connection, outside any transaction. EntryType picks the join: 1
 * matches Department, 2 Category and 5 Item. Each join is also filtered on EntryType, so at most
 * one of them matches a given row. EntryCode and EntryName come from whichever join matched and
 * are NULL for any other EntryType.
 */
namespace MELDADEX.Central.Manager.Services.Data.Suppliers
{
    using Dapper;
    using Interfaces.Data;
    using System;
    using System.Collections.Generic;
    using System.Data.SqlClient;
    using System.Threading.Tasks;
    using ViewModels;

    /// <summary>
    /// Provide supplier discount query methods.
    /// </summary>
    public sealed class SupplierDiscountQueries : ISupplierDiscountQueries
    {
        private readonly IConnectionStringFactory _csf;
        /// <summary>
        /// SQL Server sorts NULL first in ascending order, and each row has only one of the three
        /// entry codes set. Rows therefore come out as other EntryType values first, then Item rows
        /// by lookup code, then Category, then Department. Within one entry, rows sort by
        /// StartingDate, then UOM code, then MinQuantity.
        /// </summary>
        private string strSQLGetSupplierDiscountfromSuppID = @"SELECT POC_SupplierDiscount.ID,  POC_SupplierDiscount.SupplierID, POC_SupplierDiscount.EntryType, POC_SupplierDiscount.EntryID, POC_SupplierDiscount.StartingDate, POC_SupplierDiscount.EndingDate, POC_SupplierDiscount.UOMID, POC_SupplierDiscount.MinQuantity, POC_SupplierDiscount.Discount, POC_SupplierDiscount.SyncGuid, 
POA_UOM.Code AS UOMCode,

CASE WHEN(POC_SupplierDiscount.EntryType = 1) THEN
	(Department.code) 
ELSE
	CASE WHEN(POC_SupplierDiscount.EntryType = 2) THEN
		(Category.Code)
	ELSE
		CASE WHEN(POC_SupplierDiscount.EntryType = 5) THEN
			(Item.ItemLookupCode) 
		END
	END
END AS EntryCode,

CASE WHEN(POC_SupplierDiscount.EntryType = 1) THEN
	Department.Name
ELSE
	CASE WHEN(POC_SupplierDiscount.EntryType = 2) THEN
		Category.Name
	ELSE
		CASE WHEN(POC_SupplierDiscount.EntryType = 5) THEN
			Item.Description
		END
	END
END AS EntryName 

FROM POC_SupplierDiscount
LEFT OUTER JOIN Department ON POC_SupplierDiscount.EntryID = Department.ID  AND POC_SupplierDiscount.EntryType = 1
LEFT OUTER JOIN Category ON POC_SupplierDiscount.EntryID = Category.ID AND POC_SupplierDiscount.EntryType = 2
LEFT OUTER JOIN Item ON POC_SupplierDiscount.EntryID = Item.ID AND POC_SupplierDiscount.EntryType = 5
LEFT OUTER JOIN POA_UOM ON POC_SupplierDiscount.UOMID = POA_UOM.ID 

WHERE (POC_SupplierDiscount.SupplierID = @SuppID) 
ORDER BY Department.code,Category.Code, Item.ItemLookupCode, POC_SupplierDiscount.StartingDate, POA_UOM.Code, POC_SupplierDiscount.MinQuantity";

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="csf"></param>
        public SupplierDiscountQueries(IConnectionStringFactory csf)
        {
            _csf = csf;
        }

        /// <summary>
        /// Takes a single supplier ID and returns all of that supplier's discounts.
        /// </summary>
        async Task<IEnumerable<SupplierDiscountViewModel>> ISupplierDiscountQueries.GetSupplierDiscountByIdsAsync(int suppID)
        {
            var supplierDiscounts = new List<SupplierDiscountViewModel>();
            // The connection is disposed when the using block ends. By then the rows have been
            // copied into the list, so the returned sequence does not depend on the connection.
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();               

                var discountByUOM = await sql.QueryAsync<SupplierDiscountViewModel>(strSQLGetSupplierDiscountfromSuppID, new { @SuppID = suppID });

                // With no matching rows the method returns an empty list, never null.
                if (discountByUOM != null)
                {
                    supplierDiscounts.AddRange(discountByUOM);
                }
            }
            return supplierDiscounts;
        }
    }
}
