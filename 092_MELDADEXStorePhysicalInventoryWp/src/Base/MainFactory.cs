/*
 * A shared instance, created on first read, that reads physical inventory, entry, item and
 * configuration data through one store entity framework object. That object is built on first use
 * from a connection string. The connection string is itself resolved on its first read from the
 * settings, and the configuration is loaded once if that setting is blank. Entry queries join
 * items, departments, categories and aliases in one pass, then fold the one-row-per-alias results
 * back into one entry each.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using SelneRia.POS.Core.Shared.Helpers;
using MELDADEX.PhysicalInventory.Core.Shared;
using MELDADEX.Store.Core.EntityFramework;
using MELDADEX.Store.Core.EntityFramework.Enums;
using MELDADEX.Store.Core.EntityFramework.Models;
using MELDADEX.Store.Core.EntityFramework.Services;

namespace MELDADEX.Store.PhysicalInventoryWpfDemo.Base
{
    public class MainFactory
    {
        private const string PhysicalInventoryMaxCodeCommandText = "SELECT MAX(ID) AS ID FROM PhysicalInventory";

        private static MainFactory instance;
        
        public static MainFactory Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new MainFactory();
                }

                return instance;
            }
        }

        private string connectionString;

        public MELDADEXStoreEntityFramework StoreEntityFramework
        {
            get
            {
                if (storeEntityFramework == null)
                {
                    // Assigned before the framework object is constructed, and only on the first
                    // read, since later reads return the stored object.
                    GALTATIAStoreSettings.Timeout = 120;
                    // A blank connection string falls back to the parameterless constructor rather
                    // than passing an empty value.
                    storeEntityFramework = !string.IsNullOrWhiteSpace(this.ConnectionString)
                        ? new MELDADEXStoreEntityFramework(this.ConnectionString)
                        : new MELDADEXStoreEntityFramework();

                    var timeout = GALTATIAStoreSettings.Timeout;
                }

                return storeEntityFramework;
            }

            private set { storeEntityFramework = value; }
        }

        public int CashierID { get; set; }
        public bool ViewOnly { get; set; }
        
        public string ConnectionString
        {
            get
            {
                // The resolved value is kept in the field; while it stays blank, each read repeats
                // the settings lookup.
                if (string.IsNullOrWhiteSpace(connectionString))
                {
                    // The configuration is loaded only when the shared setting is empty; the
                    // setting is then read whether or not the load filled it.
                    if (string.IsNullOrWhiteSpace(RHSettingsBase.ConnectionString))
                    {
                        PISettings.LoadConfig("");
                    }

                    connectionString = RHSettingsBase.ConnectionString;
                }

                return connectionString;
            }

            private set { connectionString = value; }
        }

        private MELDADEXStoreEntityFramework storeEntityFramework;

        #region Physical Inventory

        public IList<PhysicalInventoryModel> SearchPhysicalInventory(string searchCriteria)
        {
            if (String.IsNullOrEmpty(searchCriteria))
            {
                searchCriteria = "";
            }

            // Appending '%' turns the criteria into a prefix pattern, so null or empty criteria
            // becomes '%' alone; results are then ordered by Code in memory.
            var data = StoreEntityFramework.PhysicalInventoryService.GetMulti(searchCriteria + '%');

            return data.OrderBy(x => x.Code).ToList();
        }

        public PhysicalInventoryModel GetMaxIdPhysicalInventory()
        {
            // The query selects only the maximum ID, so the returned model carries just that
            // value; FirstOrDefault yields null only if no row comes back.
            var result = StoreEntityFramework.PhysicalInventoryService.QueryBy<PhysicalInventoryModel>(PhysicalInventoryMaxCodeCommandText, CommandType.Text, (SqlParameter[])null);
            
            return result.FirstOrDefault();
        }

        /// <summary>
        /// Loads every entry of one physical inventory with its item, department name, category
        /// name and aliases. The zero-valued split columns mark where each mapped type's columns
        /// begin, matching the "split" argument. Because the alias join yields one row per alias,
        /// an entry whose item has three aliases arrives as three rows. Grouping by entry Id keeps
        /// the first row's entry and rebuilds its alias list from all three rows. An entry with no
        /// alias gives one row and an empty list.
        /// </summary>
        public IList<PhysicalInventoryEntryModel> GetPhysicalInventoryEntries(int physicalInventoryID)
        {
            return Instance.StoreEntityFramework.PhysicalInventoryEntryService
                .Query<PhysicalInventoryEntryModel, ItemModel, DepartmentModel, CategoryModel, ItemModel.AliasModel, PhysicalInventoryEntryModel>(@"
            SELECT PhysicalInventoryEntry.*, 0 AS split, Item.*, 0 AS split, Department.Name, 0 AS split, Category.Name, 0 AS split, Alias.*
            FROM PhysicalInventoryEntry WITH (NOLOCK)
            INNER JOIN Item ON PhysicalInventoryEntry.ItemID = Item.ID
            LEFT JOIN Department ON Item.DepartmentID = Department.ID
            LEFT JOIN Category ON Item.CategoryID = Category.ID
            LEFT JOIN Alias ON Item.ID = Alias.ItemID
            WHERE PhysicalInventoryEntry.PhysicalInventoryID = @PhysicalInventoryID", (entry, item, department, category, alias) =>
                {
                    item.Department = department;
                    item.Category = category;
                    entry.Item = item;

                    // An alias Id of 0 is taken as no matching alias row, so nothing is added and
                    // the row is left out when aliases are regrouped.
                    if (alias.Id != 0)
                    {
                        item.Aliases.Add(alias);
                    }

                    return entry;
                }, new { PhysicalInventoryID = physicalInventoryID }, "split")
                .GroupBy(e => e.Id)
                .Select(g =>
                {
                    var groupingEntry = g.First();
                    // Single takes the one alias added to that row's item during mapping.
                    groupingEntry.Item.Aliases = g.Where(e => e.Item.Aliases.Count > 0)
                        .Select(e => e.Item.Aliases.Single()).ToList();

                    return groupingEntry;
                }).ToList();
        }

        /// <summary>
        /// Uses the same mapping and regrouping as the single-ID overload, but the IDs are
        /// comma-joined into an IN list inside the SQL text, so no parameters are passed; for IDs 4
        /// and 7 the clause reads IN (4,7).
        /// </summary>
        public IList<PhysicalInventoryEntryModel> GetPhysicalInventoryEntries(IEnumerable<int> physicalInventoryIDs)
        {
            return Instance.StoreEntityFramework.PhysicalInventoryEntryService
                .Query<PhysicalInventoryEntryModel, ItemModel, DepartmentModel, CategoryModel, ItemModel.AliasModel, PhysicalInventoryEntryModel>(
                    string.Format(@"
            SELECT PhysicalInventoryEntry.*, 0 AS split, Item.*, 0 AS split, Department.Name, 0 AS split, Category.Name, 0 AS split, Alias.*
            FROM PhysicalInventoryEntry WITH (NOLOCK)
            INNER JOIN Item ON PhysicalInventoryEntry.ItemID = Item.ID
            LEFT JOIN Department ON Item.DepartmentID = Department.ID
            LEFT JOIN Category ON Item.CategoryID = Category.ID
            LEFT JOIN Alias ON Item.ID = Alias.ItemID
            WHERE PhysicalInventoryEntry.PhysicalInventoryID IN ({0})", string.Join(",", physicalInventoryIDs)), (entry, item, department, category, alias) =>
                    {
                        item.Department = department;
                        item.Category = category;
                        entry.Item = item;

                        if (alias.Id != 0)
                        {
                            item.Aliases.Add(alias);
                        }

                        return entry;
                    }, null, "split")
                .GroupBy(e => e.Id)
                .Select(g =>
                {
                    var groupingEntry = g.First();
                    groupingEntry.Item.Aliases = g.Where(e => e.Item.Aliases.Count > 0)
                        .Select(e => e.Item.Aliases.Single()).ToList();

                    return groupingEntry;
                }).ToList();
        }

        #endregion

        #region Item

        /// <summary>
        /// Matches items whose lookup code or any alias equals the criteria exactly, passed as
        /// parameters; null becomes an empty string, and results are ordered by ItemLookupCode.
        /// </summary>
        public IList<ItemModel> SearchItem(string searchCriteria)
        {
            if (String.IsNullOrEmpty(searchCriteria))
            {
                searchCriteria = "";
            }

            var data = Instance.StoreEntityFramework.ItemService.QueryBy<ItemModel>(@"
                            SELECT Item.* FROM Item 
                            LEFT OUTER JOIN Alias
                            ON Item.ID = Alias.ItemID
                            WHERE Item.ItemLookupCode = @ItemLookupCode
                            OR Alias.Alias = @Alias", new
                            {
                                ItemLookupCode = searchCriteria,
                                Alias = searchCriteria
                            });

            return data.OrderBy(x => x.ItemLookupCode).ToList();
        }

        #endregion

        public ConfigurationModel GetMELDADEXStoreConfiguration()
        {
            // Only the first configuration row is used; when there is none, a new default
            // ConfigurationModel is returned, so callers never receive null.
            var models = StoreEntityFramework.ConfigurationService.GetAll();
            var result = models.FirstOrDefault();
            if (result == null)
            {
                return new ConfigurationModel();
            }

            return result;
        }
    }
}
