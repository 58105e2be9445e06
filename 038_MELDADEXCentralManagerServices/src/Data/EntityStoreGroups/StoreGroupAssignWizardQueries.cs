/*
 * Lists the records a store-group assignment can choose from, for items, item taxes, taxes or
 * suppliers. The caller names the entity in the tuple's first item. The method picks a fixed
 * SELECT for that name, appends the caller's filter text as a WHERE clause, and maps the rows to
 * the matching model type. An unknown name returns null.
 */
using Dapper;

using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.Interfaces.Data.EntityStoreGroups;
using MELDADEX.Central.Models;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Threading.Tasks;


namespace MELDADEX.Central.Manager.Services.Data.EntityStoreGroups
{
    public class StoreGroupAssignWizardQueries : IStoreGroupAssignWizardQueries
    {
        #region Data Member
        private readonly IConnectionStringFactory _csf;

        /// <summary>
        /// The inner select joins aliases and supplier links, which can repeat an item once per
        /// alias or supplier; the outer DISTINCT over four columns collapses those repeats to one
        /// row per item. A filter applied to the derived table Entity can use any inner column,
        /// such as Entity.Price or Entity.Supplier, although only four columns are returned.
        /// </summary>
        private const string itemQry = @"SELECT DISTINCT [SyncGuid], [ItemLookupCode], [Description], [ItemType] FROM (
        Select Entity.SyncGuid,Entity.ItemLookupCode,Entity.Description,Entity.ItemType,Entity.Quantity as AvailableQty,Entity.BinLocation,Entity.DepartmentID,Entity.CategoryID,
        Entity.Price,Entity.Cost,Entity.LastCost,Entity.ReplacementCost,Entity.QuantityCommitted,Entity.ReorderPoint,Entity.RestockLevel,CAST(Entity.ExtendedDescription AS NVARCHAR(MAX)) as ExtendedDescription,
        Entity.SubDescription1,SubDescription2,Entity.SubDescription3,Entity.SerialNumberCount,Entity.LastReceived,Entity.LastUpdated,Entity.LastSold,Entity.Quantity - Entity.QuantityCommitted AS Quantity,
        Alias.Alias as Alias,S.Code As Supplier,Entity.SupplierID From Item Entity
        LEFT OUTER JOIN ALIAS ON ENTITY.ID=Alias.ItemID
        LEFT OUTER JOIN SUPPLIERLIST SL ON SL.ITEMID=ENTITY.ID
        LEFT OUTER JOIN SUPPLIER S ON SL.SUPPLIERID=S.ID
        ) Entity";

        /// <summary>
        /// Maps an entity name to its query. Only "Item" is looked up here; the other cases hold
        /// their SQL inline.
        /// </summary>
        private Dictionary<string, string> queries = new Dictionary<string, string>
        {
                {"Item",itemQry},
        };
        #endregion

        #region C'Tor
        public StoreGroupAssignWizardQueries(IConnectionStringFactory csf)
        {
            _csf = csf;
        }
        #endregion

        #region Get Entries
        async Task<IEnumerable<dynamic>> IStoreGroupAssignWizardQueries.GetEntriesAsync(string filterCriteria, Tuple<string, Type> sgEntity)
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();

                switch (sgEntity.Item1)
                {
                    case "Item":
                        // The filter text is appended verbatim, so it must already be valid SQL
                        // over the derived table's columns. A null or empty filter adds no WHERE
                        // clause.
                        return await sql.QueryAsync<SGAssignableEntityModel_Item>(queries["Item"] + (string.IsNullOrEmpty(filterCriteria) ? string.Empty : " WHERE " + filterCriteria));

                    case "ItemTax":
                        return await sql.QueryAsync<SGAssignableEntityModel_ItemTax>(@"Select Entity.SyncGuid,
                    Entity.Code,Entity.Description From ItemTax Entity " + (string.IsNullOrEmpty(filterCriteria) ? string.Empty : " WHERE " + filterCriteria));

                    case "Tax":
                        return await sql.QueryAsync<SGAssignableEntityModel_Tax>(@"Select Entity.SyncGuid,
                    Entity.Code,Entity.Description From Tax Entity " + (string.IsNullOrEmpty(filterCriteria) ? string.Empty : " WHERE " + filterCriteria));

                    case "Supplier":
                        return await sql.QueryAsync<SGAssignableEntityModel_Supplier>(@"Select Entity.SyncGuid,
                    Entity.Code,Entity.SupplierName,Entity.AccountNumber,Entity.Address1 From Supplier Entity " + (string.IsNullOrEmpty(filterCriteria) ? string.Empty : " WHERE " + filterCriteria));

                }
            }
            // Reached only for an entity name that no case matches. By this point the connection
            // has already been disposed.
            return null;
        }
        #endregion
    }
}
