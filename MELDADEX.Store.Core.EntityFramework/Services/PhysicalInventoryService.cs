using Dapper;
using MELDADEX.Store.Core.EntityFramework.Models;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;

namespace MELDADEX.Store.Core.EntityFramework.Services
{
    /// <summary>
    /// Reads and writes dbo.PhysicalInventory, the headers of the counts, and commits a count.
    /// </summary>
    public class PhysicalInventoryService : BaseService
    {
        private const string Columns = "Code, Description, Status, OpenTime, LastRefresh, CloseTime";

        public PhysicalInventoryService(string connectionString) : base(connectionString)
        {
        }

        /// <summary>
        /// The counts whose code is like the pattern (% and _ as in SQL LIKE), each with its entries, and
        /// each entry with its item and the item's aliases.
        /// </summary>
        public IList<PhysicalInventoryModel> GetMulti(string codePattern)
        {
            const string EntriesOfTheCounts = "PhysicalInventoryID in (select ID from dbo.PhysicalInventory where Code like @codePattern)";
            const string ItemsOfTheCounts = "(select ItemID from dbo.PhysicalInventoryEntry where " + EntriesOfTheCounts + ")";
            using (var connection = new SqlConnection(ConnectionString))
            {
                var counts = connection.Query<PhysicalInventoryModel>("select * from dbo.PhysicalInventory where Code like @codePattern", new { codePattern }).ToList();
                var entries = connection.Query<PhysicalInventoryEntryModel>("select * from dbo.PhysicalInventoryEntry where " + EntriesOfTheCounts, new { codePattern }).ToList();
                var items = connection.Query<ItemModel>("select * from dbo.Item where ID in " + ItemsOfTheCounts, new { codePattern }).ToDictionary(x => x.Id);
                var aliases = connection.Query<ItemModel.AliasModel>("select * from dbo.Alias where ItemID in " + ItemsOfTheCounts, new { codePattern }).ToLookup(x => x.ItemId);
                foreach (var item in items.Values)
                {
                    item.Aliases = aliases[item.Id].ToList();
                }
                entries.ForEach(entry => entry.Item = items.TryGetValue(entry.ItemId, out var item) ? item : null);
                var entriesOfCount = entries.ToLookup(entry => entry.PhysicalInventoryId);
                counts.ForEach(count => count.PhysicalInventoryEntries = entriesOfCount[count.Id].ToList());
                return counts;
            }
        }

        /// <summary>
        /// The count with that id, without its entries; null when there is none.
        /// </summary>
        public PhysicalInventoryModel Get(int id) => FindBy<PhysicalInventoryModel>("ID = @id", new { id }).FirstOrDefault();

        /// <summary>
        /// Inserts the header; returns its new ID.
        /// </summary>
        public int Create(PhysicalInventoryModel model)
        {
            using (var connection = new SqlConnection(ConnectionString))
            {
                return connection.ExecuteScalar<int>(
                    "insert into dbo.PhysicalInventory (" + Columns + ") values (@Code, @Description, @Status, @OpenTime, @LastRefresh, @CloseTime); select cast(SCOPE_IDENTITY() as int)",
                    model);
            }
        }

        /// <summary>
        /// Writes the header back; returns the number of rows changed (0 when it has no row yet).
        /// </summary>
        public int Update(PhysicalInventoryModel model)
        {
            using (var connection = new SqlConnection(ConnectionString))
            {
                return connection.Execute(
                    "update dbo.PhysicalInventory set Code = @Code, Description = @Description, Status = @Status, OpenTime = @OpenTime, LastRefresh = @LastRefresh, CloseTime = @CloseTime where ID = @Id",
                    model);
            }
        }

        /// <summary>
        /// Deletes the count; one that still has entries is only deleted with force, and then its entries
        /// go with it. Returns the number of counts deleted.
        /// </summary>
        public int Delete(int id, bool force)
        {
            using (var connection = new SqlConnection(ConnectionString))
            {
                if (force)
                {
                    connection.Execute("delete from dbo.PhysicalInventoryEntry where PhysicalInventoryID = @id", new { id });
                }
                return connection.Execute(
                    "delete from dbo.PhysicalInventory where ID = @id and not exists (select 1 from dbo.PhysicalInventoryEntry where PhysicalInventoryID = @id)",
                    new { id });
            }
        }

        /// <summary>
        /// Commits a calculated count in one transaction: writes the named fields of each item (found by
        /// keyField) and inserts the stock movements, each with a new SyncGuid, which insertedResults
        /// gives back per item. The count's header is written by Update.
        /// </summary>
        public void SaveCalculatedData(PhysicalInventoryModel physicalInventory, IList<ItemModel> items, string keyField, IList<string> updatedFields,
            IList<InventoryTransferLogModel> inventoryTransferLogs, out IList<InsertedResult> insertedResults)
        {
            string updateItem = "update dbo.Item set " + string.Join(", ", updatedFields.Select(f => f + " = @" + f)) + " where " + keyField + " = @" + keyField;
            var inserted = new List<InsertedResult>();
            using (var connection = new SqlConnection(ConnectionString))
            {
                connection.Open();
                using (var transaction = connection.BeginTransaction())
                {
                    foreach (var item in items)
                    {
                        connection.Execute(updateItem, item, transaction);
                    }
                    foreach (var log in inventoryTransferLogs)
                    {
                        log.SyncGuid = Guid.NewGuid();
                        log.Id = connection.ExecuteScalar<int>(
                            "insert into dbo.InventoryTransferLog (ItemID, StoreID, CashierID, ReasonCodeID, ReferenceID, ReferenceEntryID, Quantity, ComputedQuantity, DateTransferred, Type, Cost, SyncGuid) " +
                            "values (@ItemId, @StoreId, @CashierId, @ReasonCodeId, @ReferenceId, @ReferenceEntryId, @Quantity, @ComputedQuantity, @DateTransferred, @Type, @Cost, @SyncGuid); select cast(SCOPE_IDENTITY() as int)",
                            log, transaction);
                        inserted.Add(new InsertedResult { ItemID = log.ItemId, SyncGuid = log.SyncGuid });
                    }
                    transaction.Commit();
                }
            }
            insertedResults = inserted;
        }
    }
}
