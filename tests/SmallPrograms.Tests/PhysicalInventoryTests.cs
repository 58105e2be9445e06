/*
 * Exercises Physical Inventory's list, entry loading, commit and item cache against the shared
 * database from the inventory collection, through MainFactory's store. Helpers create items with
 * aliases and save counts the way the count sheet would. Every test builds its codes with Unique,
 * so rows from other tests are filtered out by prefix or id. The commit test does the sheet's
 * calculation by hand and checks quantities, transfer logs and sync GUIDs together.
 */
using MELDADEX.Store.Core.EntityFramework.Enums;
using MELDADEX.Store.Core.EntityFramework.Models;
using MELDADEX.Store.PhysicalInventoryWpfDemo.Base;
using MELDADEX.Store.PhysicalInventoryWpfDemo.Factories;
using MELDADEX.Store.PhysicalInventoryWpfDemo.Models;
using MELDADEX.Store.PhysicalInventoryWpfDemo.ViewModels;
using SelneRia.POS.Core.Shared.BaseClasses;
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace SmallPrograms.Tests
{
    /// <summary>
    /// 092 Physical Inventory's jobs through the classes that load under Mono without WPF: its main view
    /// model and count list, MainFactory and the store data layer, the item cache. The count sheet
    /// (PhysicalInventoryCountViewModel) holds WPF brushes and does not load here; each test does with the
    /// data what the sheet does (README).
    /// </summary>
    [Collection("inventory")]
    public class PhysicalInventoryTests
    {
        /// <summary>
        /// Used for direct SQL on rows the services do not write here, such as aliases and a
        /// quantity changed behind the cache.
        /// </summary>
        private readonly InventoryDatabase _database;

        public PhysicalInventoryTests(InventoryDatabase database)
        {
            _database = database;
        }

        /// <summary>
        /// Every helper and test reads and writes through this one MELDADEXStoreEntityFramework
        /// taken from MainFactory.
        /// </summary>
        private static MELDADEX.Store.Core.EntityFramework.MELDADEXStoreEntityFramework Store => MainFactory.Instance.StoreEntityFramework;

        /// <summary>
        /// Eight upper-case hex characters from a new GUID. The upper case matters to the search
        /// and alias tests, which look codes up in lower case.
        /// </summary>
        private static string Unique() => Guid.NewGuid().ToString("N").Substring(0, 8).ToUpper();

        /// <summary>
        /// Creates the item through ItemService and stores the returned id on the model first,
        /// because each Alias row inserted by SQL needs that ItemID. The department model, or null,
        /// is passed to Create as given.
        /// </summary>
        private ItemModel NewItem(string code, DepartmentModel department, double quantity, params string[] aliases)
        {
            var item = new ItemModel { ItemLookupCode = code, Description = "Item " + code, DateCreated = DateTime.Now, Quantity = quantity, Price = 5, Department = department };
            item.Id = Store.ItemService.Create(item);
            foreach (var alias in aliases)
            {
                _database.Execute("insert into Alias (ItemID, Alias) values (@ItemID, @Alias)", new { ItemID = item.Id, Alias = alias });
            }
            return item;
        }

        /// <summary>
        /// Saves a count of the items as the sheet's OK does: the header (created when no row is updated),
        /// then its entries with the counted quantities.
        /// </summary>
        private static PhysicalInventoryModel SaveCount(string code, IEnumerable<ItemModel> items, double counted, DateTime countTime)
        {
            var count = new PhysicalInventoryExtendedModel();
            count.Code = code;
            // Update returning 0 means no header row exists for this model yet. Create then
            // inserts it, and its id is copied back for the entries.
            if (Store.PhysicalInventoryService.Update(count.PhysicalInventoryModel) == 0)
            {
                count.PhysicalInventoryModel.Id = Store.PhysicalInventoryService.Create(count.PhysicalInventoryModel);
            }
            // Each count row wraps one item and carries the same counted quantity and time. An
            // empty items list saves a header with no entries.
            var rows = items.Select(x => new PhysicalInventoryCountModel(x) { QuantityCounted = counted, CountTime = countTime }).ToList();
            rows.ForEach(x =>
            {
                // The entry models are what get written, so the header id and count time are
                // copied onto them before the single batched Create.
                x.PhysicalInventoryEntry.PhysicalInventoryId = count.PhysicalInventoryModel.Id;
                x.PhysicalInventoryEntry.CountTime = x.CountTime;
            });
            Store.PhysicalInventoryEntryService.Create(rows.Select(x => x.PhysicalInventoryEntry).ToArray());
            return count.PhysicalInventoryModel;
        }

        [Fact]
        public void TheListShowsTheCountsNewestFirstAndTheSearchFiltersThemByCode()
        {
            string prefix = Unique();
            // Two headers whose codes differ only in the last letter. B is saved after A, so a
            // newest-first list puts B first.
            SaveCount(prefix + "A", new ItemModel[0], 0, DateTime.Now);
            SaveCount(prefix + "B", new ItemModel[0], 0, DateTime.Now);

            var main = new MainViewModel();
            // Loads the list from the database before anything reads it.
            main.PhysicalInventoryViewModel.Referesh();
            var list = main.PhysicalInventoryViewModel;

            // The main view model's sheet tabs hold exactly one tab, and it is the list itself.
            Assert.Same(list, main.SheetTabViewModel.TabItemCollection.Single());
            // Other counts in the shared database may also be listed, so only codes with this
            // run's prefix are compared.
            Assert.Equal(new[] { prefix + "B", prefix + "A" }, list.EntityList.Select(x => x.Code).Where(x => x.StartsWith(prefix)));
            // The search text is lower case while the codes are upper case, so the filter must
            // ignore case. Setting the value refilters with no further call, and EntryCount
            // follows the filtered list.
            list.SearchValue = prefix.ToLower() + "b";
            Assert.Equal(new[] { prefix + "B" }, list.EntityList.Select(x => x.Code));
            Assert.Equal(1, list.EntryCount);
        }

        [Fact]
        public void ACountOfADepartmentIsReadBackOneEntryAnItemWithItsAliases()
        {
            // The department has no id yet. Creating the first item stores it and sets
            // department.Id, which the second item reuses through a copy carrying that id.
            var department = new DepartmentModel { Code = Unique(), Name = "Garden" };
            var withAliases = NewItem(Unique(), department, 12, "A" + Unique(), "B" + Unique());
            var plain = NewItem(Unique(), new DepartmentModel { Id = department.Id, Code = department.Code, Name = department.Name }, 3);
            // An item in another department, which the DepartmentID query must leave out.
            NewItem(Unique(), new DepartmentModel { Code = Unique(), Name = "Kitchen" }, 1);

            // Only the two Garden items are read back, and the count saves 4 for each.
            var items = Store.ItemService.FindBy<ItemModel>("DepartmentID = @DepartmentID", new { DepartmentID = department.Id });
            var count = SaveCount(Unique(), items, 4, DateTime.Now);

            // Sorted by lookup code so the comparison does not depend on the order the factory
            // returns.
            var entries = MainFactory.Instance.GetPhysicalInventoryEntries(count.Id).OrderBy(x => x.Item.ItemLookupCode).ToList();
            Assert.Equal(new[] { withAliases.ItemLookupCode, plain.ItemLookupCode }.OrderBy(x => x), entries.Select(x => x.Item.ItemLookupCode));
            var first = entries.Single(x => x.ItemId == withAliases.Id);
            Assert.Equal(2, first.Item.Aliases.Count);
            Assert.Empty(entries.Single(x => x.ItemId == plain.Id).Item.Aliases);
            Assert.All(entries, x => Assert.Equal("Garden", x.Item.Department.Name));
            // QuantityRefreshed carries the item's stored quantity, 12, not the counted 4.
            Assert.Equal(12.0, first.QuantityRefreshed);

            // The list's row of the count holds what the sheet opens for Edit: the entries and their items.
            var listed = MainFactory.Instance.SearchPhysicalInventory(count.Code).Single().PhysicalInventoryEntries;
            // Searching by code rather than by id yields the same two entries, each with the
            // counted 4.
            Assert.Equal(new[] { 4.0, 4.0 }, listed.Select(x => x.QuantityCounted));
            Assert.Equal(2, listed.Single(x => x.ItemId == withAliases.Id).Item.Aliases.Count);

            // Building a sheet row from the entry moves the item across: the row now has the item,
            // and the entry's Item is null.
            var row = new PhysicalInventoryCountModel(first);
            Assert.Equal(4.0, row.QuantityCounted);
            Assert.Equal(withAliases.Id, row.Item.Id);
            Assert.Null(first.Item);
        }
        [Fact]
        public void ACommitAdjustsTheItemQuantitiesAndLogsEachMovementWithTheSyncGuidItGaveBack()
        {
            // Items with no department holding 5 and 10. Counting 8 of each gives deltas of +3 and
            // -2.
            var over = NewItem(Unique(), null, 5);
            var under = NewItem(Unique(), null, 10);
            var countTime = new DateTime(2024, 3, 1, 9, 30, 0);
            var count = SaveCount(Unique(), new[] { over, under }, 8, countTime);

            // The sheet's commit: its calculated deltas (counted 8 against 5 and 10) added to the items'
            // quantities, one movement each, and the count closed.
            var deltas = new Dictionary<int, double> { { over.Id, 3 }, { under.Id, -2 } };
            // Both items are read fresh, so Quantity starts from the stored 5 and 10. The deltas
            // dictionary is keyed by item id.
            var items = Store.ItemService.FindBy<ItemModel>("ItemLookupCode in ('" + over.ItemLookupCode + "','" + under.ItemLookupCode + "')", new { });
            var logs = new List<InventoryTransferLogModel>();
            foreach (var item in items)
            {
                item.LastCounted = countTime;
                // 5 + 3 = 8 and 10 + (-2) = 8. The log's Quantity is the delta, and its
                // ComputedQuantity is the new quantity.
                item.Quantity += deltas[item.Id];
                logs.Add(new InventoryTransferLogModel { ItemId = item.Id, ReferenceId = count.Id, Quantity = deltas[item.Id], ComputedQuantity = item.Quantity, DateTransferred = DateTime.Now, Type = TransferType.PhysicalInventory });
            }
            count.CloseTime = DateTime.Now;
            count.Status = PhysicalInventoryStatus.Committed;
            // The header is closed and set to Committed before the calculated data is saved.
            Store.PhysicalInventoryService.Update(count);
            // Writes only the LastCounted and Quantity columns of each item, keyed by Id, and
            // inserts the logs. The out list reports the SyncGuid given to each inserted log, by
            // item.
            Store.PhysicalInventoryService.SaveCalculatedData(count, items, "Id", new List<string> { "LastCounted", "Quantity" }, logs, out IList<InsertedResult> inserted);

            Assert.Equal(new[] { 8.0, 8.0 }, new[] { over.Id, under.Id }.Select(id => Store.ItemService.Get(id).Quantity));
            Assert.Equal(countTime, Store.ItemService.Get(over.Id).LastCounted);
            var written = Store.InventoryTransferLogService.FindBy<InventoryTransferLogModel>("ReferenceID = @Id", new { count.Id });
            Assert.Equal(new[] { 3.0, -2.0 }, new[] { over.Id, under.Id }.Select(id => written.Single(x => x.ItemId == id).Quantity));
            Assert.All(written, x => Assert.Equal(TransferType.PhysicalInventory, x.Type));
            // Both sides are ordered by item id, so each stored SyncGuid is matched with the one
            // returned for the same item.
            Assert.Equal(written.OrderBy(x => x.ItemId).Select(x => x.SyncGuid), inserted.OrderBy(x => x.ItemID).Select(x => x.SyncGuid));
            Assert.Equal(PhysicalInventoryStatus.Committed, new PhysicalInventoryExtendedModel(MainFactory.Instance.SearchPhysicalInventory(count.Code).Single()).Status);
        }

        [Fact]
        public void TheItemCacheFindsAnItemByItsAliasAndTakesTheRowsChangedSinceItsTimeStamp()
        {
            // A prefixed alias unlike any lookup code, so only the alias lookup can find the item.
            string alias = "SCAN" + Unique();
            var item = NewItem(Unique(), null, 7, alias);
            var items = (ItemFactory)ItemFactory.Instance;
            // The cache is refreshed after the item and alias exist, and cached records its size
            // for comparison later.
            items.RefreshCache();
            int cached = items.GetAll().Count();

            // The quick scan and the file import look a code up by its alias, in any case.
            Assert.Equal(item.Id, items.GetItemsByExactSearch(alias.ToLower(), true).Single().Item.Id);

            // The change is made by SQL outside the cache, so only ForceUpdateCached can bring in
            // the new quantity.
            _database.Execute("update Item set Quantity = 9 where ID = @ID", new { ID = item.Id });
            items.ForceUpdateCached();

            // Exactly this item is reported as updated, and the cache keeps its size, so the row
            // was replaced rather than added.
            Assert.Equal(item.Id, items.UpdatedCachedModels.Single().Item.Id);
            Assert.Equal(cached, items.GetAll().Count());
            Assert.Equal(9.0, items.GetItemsByExactSearch(item.ItemLookupCode).Single().Item.Quantity);
        }
    }
}
