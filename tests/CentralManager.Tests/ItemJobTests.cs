/*
 * Exercises the item services resolved from the shared fixture. Reference rows are written through
 * their command services inside a transaction context. An item is then saved and read back through
 * the items manager, its insert job is found in the upstream holder, and a duplicate lookup code
 * is rejected. A second test saves an item message and reads its row by the returned ID.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using MELDADEX.Central.Manager.Interfaces;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.Interfaces.Data.ItemMessages;
using MELDADEX.Central.Manager.Interfaces.Enums;
using MELDADEX.Central.Models;
using MELDADEX.Central.Models.Interface;
using MELDADEX.Central.Models.Item;
using MELDADEX.Communication.Core.Models.Enums;
using Xunit;

namespace CentralManager.Tests
{
    [Collection("central manager")]
    public class ItemJobTests
    {
        private readonly CentralManagerFixture fixture;

        public ItemJobTests(CentralManagerFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public async Task AnItemSavedWithItsDepartmentAndTaxIsListed()
        {
            DepartmentModel department;
            ItemTaxModel tax;
            // Department and tax are written in one context, and EndTransactionAsync is called
            // before it is disposed, so the rows are there when the item refers to them by ID.
            using (var context = await fixture.Resolve<IDataProvider>().StartTransactionContextAsync())
            {
                department = await fixture.Resolve<IDepartmentCommands>().InsertDepartmentAsync(context,
                    new DepartmentModel { Code = "FRT", Name = "Fruit", SyncGuid = Guid.NewGuid() });
                tax = await fixture.Resolve<IItemTaxesCommand>().InsertItemTaxAsync(context,
                    new ItemTaxModel { Code = "VAT", Description = "Standard rate", SyncGuid = Guid.NewGuid() });
                await context.EndTransactionAsync();
            }

            var items = fixture.Resolve<IItemsManager>();
            var item = items.CreateNewItem();
            item.ItemLookupCode = "APPLE-1";
            item.Description = "Apple";
            item.DepartmentID = department.ID;
            item.TaxID = tax.ID;
            item.Price = 1.25m;
            ((IEntityStoreGroupAssociatedStores)item).Stores = () => new[] { 1 };

            Assert.Equal(SaveItemStatus.ProcessSucceed, await items.TrySaveItemAsync(item, null, null, null));
            var saved = await items.GetItemByIdAsync(item.ID);
            // The tuple compares all four values in one assertion and shows them together on
            // failure.
            Assert.Equal(("Apple", department.ID, tax.ID, 1.25m), (saved.Description, saved.DepartmentID, saved.TaxID, saved.Price));
            var listed = (await items.GetItemViewsAsync()).Tables[0].Rows.Cast<DataRow>();
            Assert.Contains(listed, r => (string)r["ItemLookupCode"] == "APPLE-1");

            // The item is sent to store 1, naming its department and tax group by their SyncGuid.
            await items.InsertItemJobAsync(item, new Dictionary<string, ItemDynamicField>());
            // Polls the holder table for store 1 until an Insert job carrying this item's SyncGuid
            // appears.
            var job = await fixture.WaitForJobAsync(item.SyncGuid, JobOperation.Insert);
            Assert.Equal("APPLE-1", CentralManagerFixture.Field(job, "ItemLookupCode"));
            Assert.Equal(department.SyncGuid.ToString(), (string)job["ForeignFields"].Single(f => (string)f["Name"] == "DepartmentID")["Value"]);
            Assert.Equal(tax.SyncGuid.ToString(), (string)job["ForeignFields"].Single(f => (string)f["Name"] == "TaxID")["Value"]);

            var copy = items.CreateNewItem();
            copy.ItemLookupCode = "APPLE-1";
            copy.Description = "Another apple";
            // A second item with the same lookup code is refused with its own status rather than
            // an exception.
            Assert.Equal(SaveItemStatus.ItemHasOtherItemLookupCodeError, await items.TrySaveItemAsync(copy, null, null, null));
        }

        /// <summary>A new item message comes back with the ID of its row, so the card goes on to edit that row.</summary>
        [Fact]
        public async Task AnItemMessageIsSavedWithItsNewID()
        {
            ItemMessageModel message;
            using (var context = await fixture.Resolve<IDataProvider>().StartTransactionContextAsync())
            {
                message = await fixture.Resolve<IItemMessageCommands>().InsertItemMessageAsync(context,
                    new ItemMessageModel { Title = "Age check", Message = "Ask for ID", AgeLimit = 18, SyncGuid = Guid.NewGuid() });
                await context.EndTransactionAsync();
            }

            // Reads the row by the ID on the returned model, so the assertion fails unless that ID
            // is the one the insert created.
            Assert.Equal("Age check", fixture.Scalar("SELECT Title FROM ItemMessage WHERE ID = " + message.ID));
        }
    }
}
