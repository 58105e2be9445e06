using System;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using MELDADEX.Central.Manager.Interfaces;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.Interfaces.Enums;
using MELDADEX.Central.Models.Item;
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

            Assert.Equal(SaveItemStatus.ProcessSucceed, await items.TrySaveItemAsync(item, null, null, null));
            var saved = await items.GetItemByIdAsync(item.ID);
            Assert.Equal(("Apple", department.ID, tax.ID, 1.25m), (saved.Description, saved.DepartmentID, saved.TaxID, saved.Price));
            var listed = (await items.GetItemViewsAsync()).Tables[0].Rows.Cast<DataRow>();
            Assert.Contains(listed, r => (string)r["ItemLookupCode"] == "APPLE-1");

            var copy = items.CreateNewItem();
            copy.ItemLookupCode = "APPLE-1";
            copy.Description = "Another apple";
            Assert.Equal(SaveItemStatus.ItemHasOtherItemLookupCodeError, await items.TrySaveItemAsync(copy, null, null, null));
        }
    }
}
