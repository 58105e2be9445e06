/*
 * Reads inventory-wizard item rows from a SQL Server database through Dapper, choosing both the
 * SQL text and the result model from a task's Code. GetEntriesAsync builds a list query by
 * appending a caller-supplied filter to a base query, plus a supplier-list alternative when the
 * filter mentions Supplier. GetEntryAsync loads one item by ID, and GetQuantityDiscountsAsync
 * lists the discount choices. Every call creates its own connection from the injected factory and
 * disposes it before returning. The SQL texts live in constants and are looked up through the
 * queries dictionary by fixed keys.
 */
using Dapper;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.Interfaces.Data.InventoryWizard;
using MELDADEX.Central.Models;
using MELDADEX.Central.Models.InventoryWizard;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

namespace MELDADEX.Central.Manager.Services.Data.InventoryWizard
{
    public class InventoryWizardQueries : IInventoryWizardQueries
    {
        #region Constructors
        /// <summary>
        /// Stores the factory only, so no connection is made until a method runs.
        /// </summary>
        public InventoryWizardQueries(IConnectionStringFactory csf)
        {
            _csf = csf;
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Returns null when task.Code is none of 1010, 1230, 5020, 200 or 210. A null or empty
        /// filter returns the whole base query without a WHERE clause. filterCriteria is inserted
        /// as SQL text, so it must name columns of the derived table aliased Entity, such as
        /// Department, SupplierName or Supplier.
        /// </summary>
        public async Task<IEnumerable<object>> GetEntriesAsync(string filterCriteria, IdCodeName task)
        {
            using (SqlConnection sql = new SqlConnection(_csf.GetConnectionString()))
            {
                string supplierListCriteria = "";
                // Matches "Supplier " at the start of the filter or after a space, e.g. "Supplier
                // = 'X1'" or "Price > 5 AND Supplier LIKE 'X%'". It does not match "SupplierName =
                // 'X1'" or "Supplier='X1'", because a space must follow the word.
                Regex rgx = new Regex(@"(^| )Supplier (\s*)");

                // The empty check runs first, so IsMatch is never called on null.
                if (string.IsNullOrEmpty(filterCriteria) == false && rgx.IsMatch(filterCriteria))
                {
                    // Reuses the same filter inside the derived table SP, whose Supplier column is
                    // the code of every supplier linked through SupplierList. An item therefore
                    // also qualifies when any listed supplier matches, not only its main
                    // SupplierID. SP exposes only ItemID and Supplier, so the filter has to be
                    // valid against those columns too.
                    supplierListCriteria = string.Format(" OR Entity.ID IN (SELECT ItemID FROM (SELECT SupplierList.ItemID,Supplier.Code As Supplier FROM SupplierList JOIN Supplier ON SupplierList.SupplierID = Supplier.ID) SP WHERE {0})", filterCriteria);
                }

                await sql.OpenAsync();

                // The three item tasks share the Items query and differ only in which model Dapper
                // maps the columns onto. Tasks 200 and 210 share the 200_210 query and differ in
                // @STATE, which is compared with Item.Inactive: 200 lists rows with Inactive 1 and
                // 210 rows with Inactive 0.
                switch (task.Code)
                {
                    // The supplier clause is added only in the non-empty branch, after the filter,
                    // giving e.g. "... ) Entity  WHERE Supplier = 'X1' OR Entity.ID IN (...)".
                    case "1010": return await sql.QueryAsync<ItemOrderableModel>(queries["Items"] + (string.IsNullOrEmpty(filterCriteria) ? string.Empty : $" WHERE {filterCriteria}" + supplierListCriteria));
                    case "1230": return await sql.QueryAsync<ItemWebAvailableModel>(queries["Items"] + (string.IsNullOrEmpty(filterCriteria) ? string.Empty : $" WHERE {filterCriteria}" + supplierListCriteria));
                    case "5020": return await sql.QueryAsync<ItemDiscountableModel>(queries["Items"] + (string.IsNullOrEmpty(filterCriteria) ? string.Empty : $" WHERE {filterCriteria}" + supplierListCriteria));
                    case "200": return await sql.QueryAsync<ItemActiveableModel>(queries["200_210"] + (string.IsNullOrEmpty(filterCriteria) ? string.Empty : $" WHERE {filterCriteria}" + supplierListCriteria), new { STATE = 1 });
                    case "210": return await sql.QueryAsync<ItemActiveableModel>(queries["200_210"] + (string.IsNullOrEmpty(filterCriteria) ? string.Empty : $" WHERE {filterCriteria}" + supplierListCriteria), new { STATE = 0 });
                }

                // Reached only for a task code the switch does not handle.
                return null;
            }
        }

        /// <summary>
        /// Maps each qualifying QuantityDiscount row's ID and Description (aliased Name) onto
        /// IdAndName.
        /// </summary>
        public async Task<IEnumerable<IdAndName>> GetQuantityDiscountsAsync()
        {
            using (SqlConnection sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                return await sql.QueryAsync<IdAndName>(queries["QD"]);
            }
        }

        /// <summary>
        /// Loads one item by primary key and maps it onto the task's model, which the return type
        /// requires to be an ItemInventoryWizardModel. Returns null when no row has that ID or the
        /// code is unknown. The connection is not opened here, because Dapper opens a closed
        /// connection for the call and closes it afterwards.
        /// </summary>
        public async Task<ItemInventoryWizardModel> GetEntryAsync(int ID, IdCodeName task)
        {
            using (SqlConnection sql = new SqlConnection(_csf.GetConnectionString()))
            {
                switch (task.Code)
                {
                    case "1010": return await sql.QueryFirstOrDefaultAsync<ItemOrderableModel>(queries["Item"], new { ID = ID });
                    case "1230": return await sql.QueryFirstOrDefaultAsync<ItemWebAvailableModel>(queries["Item"], new { ID = ID });
                    case "5020": return await sql.QueryFirstOrDefaultAsync<ItemDiscountableModel>(queries["Item"], new { ID = ID });
                    case "200":
                    // 200 and 210 load the same single-item query, since the state filter applies
                    // only to lists.
                    case "210": return await sql.QueryFirstOrDefaultAsync<ItemActiveableModel>(queries["StateItem"], new { ID = ID });
                }

                return null;
            }
        }
        #endregion

        #region Private Fields
        /// <summary>
        /// Source of the connection string, read again on every call so each method gets a fresh
        /// connection.
        /// </summary>
        private IConnectionStringFactory _csf;

        /// <summary>
        /// Base list query. The inner select joins the lookup tables and turns IDs into names, so
        /// the outer select and any appended WHERE see readable columns such as Department,
        /// Category, SupplierName and Supplier. LEFT joins keep items that lack a supplier,
        /// department, category or discount, and those show '&lt;Not Assigned&gt;' or
        /// '&lt;NoDiscount&gt;'. The Alias join can yield one row per alias, and DISTINCT folds
        /// these back to one row per item. DoNotOrder and WebItem become 'No' for 'FALSE', 'Yes'
        /// for any other value, and 'UNDEFINED' for NULL, because both comparisons fail on NULL.
        /// </summary>
        private const string selectItemsQuery = @"SELECT DISTINCT [SyncGuid], Entity.ID, [ItemLookupCode], [Description], [Department], [Category], [SupplierName], [QuantityDiscountID], 
                                                          REPLACE([QuantityDiscount], 'Pricing Table', '') AS [QuantityDiscount], [DoNotOrder], [WebItem]
        FROM (
                Select Entity.SyncGuid,Entity.ID,Entity.ItemLookupCode,Entity.Description,Entity.ItemType,Entity.Quantity as AvailableQty,Entity.BinLocation,Entity.DepartmentID,Entity.CategoryID,
                Entity.Price,Entity.Cost,Entity.LastCost,Entity.ReplacementCost,Entity.QuantityCommitted,Entity.ReorderPoint,Entity.RestockLevel,CAST(Entity.ExtendedDescription AS NVARCHAR(MAX)) as ExtendedDescription,
                Entity.SubDescription1,SubDescription2,Entity.SubDescription3,Entity.SerialNumberCount,Entity.LastReceived,Entity.LastUpdated,Entity.LastSold,
                Alias.Alias as Alias,S.Code As Supplier, ISNULL(S.SupplierName, '<Not Assigned>') As SupplierName,Entity.SupplierID As SupplierID, Entity.QuantityDiscountID, ISNULL(QD.Description, '<NoDiscount>') AS QuantityDiscount,
                Entity.Quantity - Entity.QuantityCommitted AS Quantity, ISNULL(D.Name, '<Not Assigned>') AS Department, ISNULL(C.Name, '<Not Assigned>') AS Category,
                (CASE WHEN Entity.DoNotOrder = 'FALSE' THEN 'No' WHEN Entity.DoNotOrder <> 'FALSE' THEN 'Yes' ELSE 'UNDEFINED' END) AS DoNotOrder, 
                (CASE WHEN Entity.WebItem = 'FALSE' THEN 'No' WHEN Entity.WebItem <> 'FALSE' THEN 'Yes' ELSE 'UNDEFINED' END) AS WebItem
                From Item Entity
                LEFT OUTER JOIN ALIAS ON ENTITY.ID=Alias.ItemID
                LEFT OUTER JOIN SUPPLIER S ON S.ID=ENTITY.SupplierID
                LEFT OUTER JOIN QuantityDiscount QD ON Entity.QuantityDiscountID = QD.ID
                LEFT OUTER JOIN Department D ON Entity.DepartmentID = D.ID
                LEFT OUTER JOIN Category C ON Entity.CategoryID = C.ID
        ) Entity ";

        /// <summary>
        /// Leaves out blank descriptions and the one named 'Pricing Table'; LIKE without wildcards
        /// matches only that exact text, subject to the collation's case rules.
        /// </summary>
        private const string quantityDiscountQuery = "SELECT ID, Description AS Name FROM QuantityDiscount WHERE Description <> '' AND Description NOT LIKE 'Pricing Table'";

        private const string selectItemQuery = @"SELECT DISTINCT Entity.[SyncGuid], Entity.[ID], Entity.[ItemLookupCode], Entity.[Description], Entity.[QuantityDiscountID], 
                                                        ISNULL(D.[Name], '<Not Assigned>') AS [Department], ISNULL(C.[Name], '<Not Assigned>') AS[Category], ISNULL(S.[SupplierName], '<Not Assigned>') As [SupplierName],
                                                        REPLACE(ISNULL(QD.[Description], '<No Discount>'), 'Pricing Table', '') AS [QuantityDiscount],
                                                        (CASE WHEN Entity.DoNotOrder = 'FALSE' THEN 'No' WHEN Entity.DoNotOrder <> 'FALSE' THEN 'Yes' ELSE 'UNDEFINED' END) AS DoNotOrder,
                                                        (CASE WHEN Entity.WebItem = 'FALSE' THEN 'No' WHEN Entity.WebItem <> 'FALSE' THEN 'Yes' ELSE 'UNDEFINED' END) AS WebItem
                                                 FROM Item Entity
                                                      LEFT OUTER JOIN QuantityDiscount QD ON Entity.QuantityDiscountID = QD.ID
                                                      LEFT OUTER JOIN Department D ON Entity.DepartmentID = D.ID
                                                      LEFT OUTER JOIN Category C ON Entity.CategoryID = C.ID
                                                      LEFT OUTER JOIN SUPPLIER S ON ENTITY.SupplierID = S.ID
                                                 WHERE Entity.ID = @ID";

        private const string task200_210ItemQuery = @"SELECT DISTINCT [SyncGuid], Entity.ID, [ItemLookupCode], [Description], [Department], [Category], [SupplierName], [CurrentState]
        FROM (
                Select Entity.SyncGuid,Entity.ID,Entity.ItemLookupCode,Entity.Description,Entity.ItemType,Entity.Quantity as AvailableQty,Entity.BinLocation,Entity.DepartmentID,Entity.CategoryID,
                Entity.Price,Entity.Cost,Entity.LastCost,Entity.ReplacementCost,Entity.QuantityCommitted,Entity.ReorderPoint,Entity.RestockLevel,CAST(Entity.ExtendedDescription AS NVARCHAR(MAX)) as ExtendedDescription,
                Entity.SubDescription1,SubDescription2,Entity.SubDescription3,Entity.SerialNumberCount,Entity.LastReceived,Entity.LastUpdated,Entity.LastSold,
                Alias.Alias as Alias,S.Code As Supplier, ISNULL(S.SupplierName, '<Not Assigned>') As SupplierName, Entity.SupplierID As SupplierID, Entity.QuantityDiscountID, Entity.Quantity - Entity.QuantityCommitted AS Quantity, ISNULL(D.Name, '<Not Assigned>') AS Department, ISNULL(C.Name, '<Not Assigned>') AS Category, Entity.Inactive AS CurrentState
                From Item Entity
                LEFT OUTER JOIN ALIAS ON ENTITY.ID=Alias.ItemID
                LEFT OUTER JOIN SUPPLIER S ON S.ID=ENTITY.SupplierID
                LEFT OUTER JOIN Department D ON Entity.DepartmentID = D.ID
                LEFT OUTER JOIN Category C ON Entity.CategoryID = C.ID
                Where Entity.Inactive = @STATE
        ) Entity ";

        /// <summary>
        /// Single-item query for tasks 200 and 210, returning the Inactive flag as CurrentState
        /// whatever its value.
        /// </summary>
        private const string selectStateItemQuery = @"SELECT DISTINCT Entity.[SyncGuid], Entity.[ID], Entity.[ItemLookupCode], Entity.[Description],
                                                        ISNULL(D.[Name], '<Not Assigned>') AS [Department], ISNULL(C.[Name], '<Not Assigned>') AS[Category], ISNULL(S.[SupplierName], '<Not Assigned>') As [SupplierName], Entity.[Inactive] AS [CurrentState]
                                                 FROM Item Entity
                                                      LEFT OUTER JOIN QuantityDiscount QD ON Entity.QuantityDiscountID = QD.ID
                                                      LEFT OUTER JOIN Department D ON Entity.DepartmentID = D.ID
                                                      LEFT OUTER JOIN Category C ON Entity.CategoryID = C.ID
                                                      LEFT OUTER JOIN SUPPLIER S ON ENTITY.SupplierID = S.ID
                                                 WHERE Entity.ID = @ID";

        /// <summary>
        /// Maps fixed keys to the SQL constants. The methods index it directly, so a renamed key
        /// throws KeyNotFoundException when the call runs.
        /// </summary>
        Dictionary<string, string> queries = new Dictionary<string, string>()
        {
            {"Items", selectItemsQuery },
            {"QD", quantityDiscountQuery },
            {"Item", selectItemQuery },
            {"200_210", task200_210ItemQuery },
            {"StateItem", selectStateItemQuery }
        };
        #endregion
    }
}
