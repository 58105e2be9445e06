/*
 * Drives ItemService, AuditLogService and raw SQL through MELDADEXStoreEntityFramework against the
 * database that the SampleDatabase fixture creates once for the class. Each test makes its own
 * items with UniqueCode lookup codes, so the tests share the database without seeing each other's
 * rows. Results are read back through the service rather than taken from the models that were
 * written.
 */
using MELDADEX.Store.Core.EntityFramework;
using MELDADEX.Store.Core.EntityFramework.Common;
using MELDADEX.Store.Core.EntityFramework.Enums;
using MELDADEX.Store.Core.EntityFramework.Models;
using System;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Xunit;

namespace StoreEntityFramework.Tests
{
    /// <summary>
    /// The jobs of the sample programs, called as they call the library, on the SQL Server stand-in.
    /// </summary>
    public class ItemServiceTests : IClassFixture<SampleDatabase>
    {
        /// <summary>
        /// A new store is built for each test instance over the fixture's connection string. xUnit
        /// makes a class instance per test, while the fixture is shared.
        /// </summary>
        private readonly MELDADEXStoreEntityFramework _store;

        public ItemServiceTests(SampleDatabase database)
        {
            _store = new MELDADEXStoreEntityFramework(database.ConnectionString);
        }

        /// <summary>
        /// Ten upper-case hex characters. Callers append suffixes such as KIT or A to group items
        /// under one prefix for LIKE patterns.
        /// </summary>
        private static string UniqueCode() => Guid.NewGuid().ToString("N").Substring(0, 10).ToUpper();

        /// <summary>
        /// Quantity 1000 and Price 500.25 are the baseline the assertions count from, for example
        /// 1000 + 1 = 1001 after the update.
        /// </summary>
        private static ItemModel NewItem(string code = null) => new ItemModel
        {
            ItemLookupCode = code ?? UniqueCode(),
            Description = "these is Description",
            ItemType = ItemType.Negotiable,
            DateCreated = DateTime.Now,
            Quantity = 1000,
            Price = 500.25m
        };

        private static DepartmentModel NewDepartment() => new DepartmentModel { Code = UniqueCode(), Name = "These is the name" };

        [Fact]
        public void CreateStoresTheItemWithANewOrAnExistingDepartment()
        {
            // 083: a new department attached to a new item is created with it.
            var withNewDepartment = NewItem();
            withNewDepartment.Department = NewDepartment();
            // Create returns the new id and leaves the new department's id on the model, which the
            // next item links to.
            int firstId = _store.ItemService.Create(withNewDepartment);

            // 083: an item linked to an existing department by its id.
            var linked = NewItem();
            linked.DepartmentId = withNewDepartment.Department.Id;
            int secondId = _store.ItemService.Create(linked);

            Assert.NotEqual(firstId, secondId);
            var read = _store.ItemService.Get(secondId);
            Assert.Equal(linked.ItemLookupCode, read.ItemLookupCode);
            Assert.Equal(ItemType.Negotiable, read.ItemType);
            Assert.Equal(1000.0, read.Quantity);
            Assert.Equal(500.25m, read.Price);
            Assert.Equal(withNewDepartment.Department.Id, read.DepartmentId);
            Assert.Equal(withNewDepartment.Department.Id, _store.ItemService.Get(firstId).DepartmentId);
        }

        [Fact]
        public void GetFillsTheRelatedRecordsThatAreAskedFor()
        {
            string code = UniqueCode();
            // The category is inserted with raw SQL and read back by code to learn its id.
            _store.ItemService.ExecuteNonQuery("insert into dbo.Category (Code, Name) values (@Code, @Name)", CommandType.Text,
                new[] { new SqlParameter("@Code", code), new SqlParameter("@Name", "Category " + code) });
            var category = _store.ItemService.FindBy<CategoryModel>("Code = @code", new { code }).Single();

            var kit = NewItem(code + "KIT");
            kit.Department = NewDepartment();
            kit.CategoryId = category.Id;
            int kitId = _store.ItemService.Create(kit);
            int componentId = _store.ItemService.Create(NewItem(code + "PART"));
            // Links the kit to its component with quantity 2, so Kits holds exactly one row.
            _store.ItemService.ExecuteNonQuery("insert into dbo.Kit (KitItemID, ItemID, Quantity) values (@KitItemID, @ItemID, 2)", CommandType.Text,
                new[] { new SqlParameter("@KitItemID", kitId), new SqlParameter("@ItemID", componentId) });

            // 091: without includes, nothing related is read.
            var plain = _store.ItemService.Get(kitId, new RelatedItem[] { });
            Assert.Null(plain.Department);
            Assert.Null(plain.Kits);

            // 069: department, category and kits.
            var full = _store.ItemService.Get(kitId, RelatedItem.Department, RelatedItem.Category, RelatedItem.Kits);
            Assert.Equal(kit.Department.Code, full.Department.Code);
            Assert.Equal("Category " + code, full.Category.Name);
            Assert.Equal(componentId, full.Kits.Single().ItemId);

            // 031/040: the pattern matches lookup codes; only the department is asked for.
            var items = _store.ItemService.GetMulti(code + "%", RelatedItem.Department).OrderBy(i => i.ItemLookupCode).ToList();
            Assert.Equal(new[] { code + "KIT", code + "PART" }, items.Select(i => i.ItemLookupCode));
            Assert.Equal(kit.Department.Name, items[0].Department.Name);
            // Category was not asked for, so it stays null even though the kit has one.
            Assert.Null(items[0].Category);

            // An id with no row gives null rather than an exception.
            Assert.Null(_store.ItemService.Get(int.MaxValue, RelatedItem.Department));
        }

        [Fact]
        public void UpdateWritesTheItemAndItsDepartment()
        {
            // 067: create with a department, read it back with the department, change both.
            var model = NewItem();
            model.Department = NewDepartment();
            int id = _store.ItemService.Create(model);

            // Read with its department, so the model passed to Update carries both changes. Update
            // reports 1 even though two records change.
            var item = _store.ItemService.Get(id, RelatedItem.Department);
            item.Description = "these is Description - updated";
            item.Quantity += 1;
            item.Department.Name = "These is the name - updated";
            Assert.Equal(1, _store.ItemService.Update(item));

            var read = _store.ItemService.Get(id, RelatedItem.Department);
            Assert.Equal("these is Description - updated", read.Description);
            // The baseline 1000 plus one.
            Assert.Equal(1001.0, read.Quantity);
            Assert.Equal("These is the name - updated", read.Department.Name);
        }

        [Fact]
        public void DeleteKeepsAnItemLinkedToADepartmentUnlessForced()
        {
            var linked = NewItem();
            linked.Department = NewDepartment();
            int linkedId = _store.ItemService.Create(linked);
            // Without force, an item linked to a department is not deleted: the call returns 0 and
            // the item remains.
            Assert.Equal(0, _store.ItemService.Delete(linkedId, false));
            Assert.NotNull(_store.ItemService.Get(linkedId));

            // 093: with force it goes.
            Assert.Equal(1, _store.ItemService.Delete(linkedId, true));
            Assert.Null(_store.ItemService.Get(linkedId));

            // 093: by lookup code; a code that does not exist deletes nothing.
            var plain = NewItem();
            _store.ItemService.Create(plain);
            // The string overload deletes by lookup code. An item with no department is removed
            // without force.
            Assert.Equal(1, _store.ItemService.Delete(plain.ItemLookupCode, false));
            Assert.Equal(0, _store.ItemService.Delete("NO SUCH CODE", false));
        }

        [Fact]
        public void FindByAndQueryByBindTheirAnonymousParametersByName()
        {
            var soldTwice = NewItem();
            soldTwice.Department = NewDepartment();
            int soldTwiceId = _store.ItemService.Create(soldTwice);
            var soldOnce = NewItem();
            // Read after Create has set it, so both items share the new department.
            soldOnce.DepartmentId = soldTwice.DepartmentId;
            int soldOnceId = _store.ItemService.Create(soldOnce);

            // 019: the where clause of dbo.Item.
            var found = _store.ItemService.FindBy<ItemModel>("departmentId = @departmentId", new { departmentId = soldTwice.DepartmentId });
            Assert.Equal(new[] { soldOnceId, soldTwiceId }.OrderBy(i => i), found.Select(i => i.Id).OrderBy(i => i));

            // 076/086: today's sales per item; yesterday's are left out.
            DateTime today = DateTime.Now.Date;
            Sell(soldTwiceId, today.AddHours(9), 10m);
            Sell(soldTwiceId, today.AddHours(10), 5m);
            Sell(soldOnceId, today.AddHours(11), 7m);
            Sell(soldOnceId, today.AddHours(-1), 100m);
            // The half-open range from today's midnight to tomorrow's keeps three sales. Grouping
            // gives soldTwice 2 sales totalling 15 and soldOnce 1 totalling 7, ordered by count.
            var sales = _store.ItemService.QueryBy<DailySales>(@"
                        select top 10 i.ItemLookupCode, i.ItemType, count(t.ItemID) TransactionCount, sum(tt.Total) Total
                        from dbo.Item i
                            inner join dbo.TransactionEntry t on i.ID = t.ItemID
                            inner join dbo.[Transaction] tt on t.TransactionNumber = tt.TransactionNumber
                        where t.TransactionTime >= @__fromDate and t.TransactionTime < @__toDate
                        group by i.ItemLookupCode, i.ItemType
                        order by TransactionCount desc",
                new { __fromDate = today, __toDate = today.AddDays(1) });
            Assert.Equal(2, sales.Count);
            Assert.Equal(soldTwice.ItemLookupCode, sales[0].ItemLookupCode);
            Assert.Equal(2, sales[0].TransactionCount);
            Assert.Equal(15m, sales[0].Total);
            Assert.Equal(ItemType.Negotiable, sales[0].ItemType);
            Assert.Equal(7m, sales[1].Total);
        }

        /// <summary>
        /// Each sale is its own Transaction row. SCOPE_IDENTITY returns the number that row
        /// received, and the TransactionEntry then references it with the item and time.
        /// </summary>
        private void Sell(int itemId, DateTime time, decimal total)
        {
            int number = _store.ItemService.QueryBy<int>("insert into dbo.[Transaction] (Total) values (@total); select cast(SCOPE_IDENTITY() as int)", new { total }).Single();
            _store.ItemService.ExecuteNonQuery("insert into dbo.TransactionEntry (TransactionNumber, ItemID, TransactionTime) values (@number, @itemId, @time)", CommandType.Text,
                new[] { new SqlParameter("@number", number), new SqlParameter("@itemId", itemId), new SqlParameter("@time", time) });
        }

        /// <summary>
        /// Result shape for QueryBy. The SQL aliases TransactionCount and Total must match these
        /// property names.
        /// </summary>
        public class DailySales
        {
            public string ItemLookupCode { get; set; }
            public ItemType ItemType { get; set; }
            public int TransactionCount { get; set; }
            public decimal Total { get; set; }
        }

        [Fact]
        public void StoredProcedureReturnsTheItemsLikeItsParameter()
        {
            // 010: the procedure is dropped and created again, then called with a SqlParameter.
            _store.ItemService.ExecuteNonQuery("if object_id(N'RMHSEF_GetItems', N'P') is not null drop proc RMHSEF_GetItems", CommandType.Text, null);
            _store.ItemService.ExecuteNonQuery(@"
                    create proc RMHSEF_GetItems (@ItemLookupCode varchar(255))
                    as
                    set nocount on
                    select * from dbo.Item where ItemLookupCode like @ItemLookupCode", CommandType.Text, null);
            string code = UniqueCode();
            _store.ItemService.Create(NewItem(code + "A"));
            _store.ItemService.Create(NewItem(code + "B"));

            // The parameter is named without @. The procedure's LIKE receives code% and returns
            // the A and B items.
            var items = _store.ItemService.ExecuteReader<ItemModel>("RMHSEF_GetItems", CommandType.StoredProcedure, new[]
            {
                new SqlParameter { ParameterName = "ItemLookupCode", Value = code + "%", DbType = DbType.String, Direction = ParameterDirection.Input }
            });

            Assert.Equal(new[] { code + "A", code + "B" }, items.Select(i => i.ItemLookupCode).OrderBy(c => c));
        }

        [Fact]
        public void SavingHandlerCancelsTheSaveAndSavedHandlerWritesTheAuditLog()
        {
            // 060: create, change the quantity, save only when no Saving handler cancels.
            var item = NewItem();
            item.Id = _store.ItemService.Create(item);
            string changed = null;
            // Changed reports the property name passed to OnItemEvent_Changed.
            item.ItemModelEvent_Changed += (sender, propertyName) => changed = propertyName;
            CancelEventHandler cancel = (sender, e) => e.Cancel = true;
            item.ItemModelEvent_Saving += cancel;
            // The audit row's AdditionalInfo carries the lookup code, which the query below
            // searches for.
            item.ItemModelEvent_Saved += saved => _store.AuditLogService.CreateAndSaveAuditLog(AuditLogOperationExtended.Update_Stock, 0, "Item Changed " + saved.ItemLookupCode, null);

            item.Quantity = 1100;
            item.OnItemEvent_Changed("Quantity");
            Assert.Equal("Quantity", changed);
            // OnItemEvent_Saving returns true when a handler cancels, so nothing is written and
            // the stored quantity stays 1000.
            Assert.True(item.OnItemEvent_Saving());
            Assert.Equal(1000.0, _store.ItemService.Get(item.Id).Quantity);

            // With the cancelling handler removed, Saving returns false, so Update runs and Saved
            // writes the audit log.
            item.ItemModelEvent_Saving -= cancel;
            if (!item.OnItemEvent_Saving())
            {
                _store.ItemService.Update(item);
                item.OnItemEvent_Saved();
            }
            Assert.Equal(1100.0, _store.ItemService.Get(item.Id).Quantity);
            // Exactly one audit row with that text is expected, holding Update_Stock as an int.
            var log = _store.ItemService.QueryBy<int>("select Operation from dbo.AuditLog where AdditionalInfo = @info", new { info = "Item Changed " + item.ItemLookupCode });
            Assert.Equal(new[] { (int)AuditLogOperationExtended.Update_Stock }, log);
        }
    }
}
