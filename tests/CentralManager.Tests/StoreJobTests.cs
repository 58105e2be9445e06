/*
 * Integration tests for saving stores, store groups and sales reps, run on the shared fixture.
 * Each test resolves its command services from the fixture and writes inside one transaction
 * context from IDataProvider, ending the transaction before the context is disposed. It then reads
 * the rows back outside that context, through the query services or raw SQL via fixture.Scalar.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Models;
using MELDADEX.Central.Models.ExtendedProperties;
using Xunit;

namespace CentralManager.Tests
{
    /// <summary>
    /// xunit gives every test in this collection the same CentralManagerFixture and does not run
    /// them in parallel with each other.
    /// </summary>
    [Collection("central manager")]
    public class StoreJobTests
    {
        private readonly CentralManagerFixture fixture;

        public StoreJobTests(CentralManagerFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public async Task AStoreIsSavedAndPutIntoAStoreGroup()
        {
            StoreGroupModel group;
            StoreModel store;
            using (var context = await fixture.Resolve<IDataProvider>().StartTransactionContextAsync())
            {
                // The store is given explicit ID 7, but the AutoID used below comes from the model
                // this insert returns.
                store = await fixture.Resolve<IStoreCommands>().InsertStoreAsync(context,
                    new StoreModel
                    {
                        ID = 7, Name = "Harbour", StoreCode = "S7", Address1 = "1 Quay", Address2 = "", City = "Porto", State = "", Zip = "4000", Country = "PT",
                        PhoneNumber = "", SyncGuid = Guid.NewGuid()
                    });
                var groups = fixture.Resolve<IStoreGroupCommands>();
                group = await groups.InsertStoreGroupAsync(context, new StoreGroupModel { Code = "COAST", Description = "Coast", SyncGuid = Guid.NewGuid() });
                // The store list is attached to the group the insert returned, so it refers to
                // that group; StoreID 7 is the store inserted above.
                group.dsStoreGroup = new List<StoreGroupStoreListModel> { new StoreGroupStoreListModel { StoreID = 7, Status = true } };
                await groups.InsertStoreGroupListAsync(context, group);
                // The assertions run after the block, so they depend on the transaction having
                // been ended here.
                await context.EndTransactionAsync();
            }

            Assert.Equal("Harbour", (await fixture.Resolve<IStoreQueries>().GetStoreByIdAsync(7)).Name);
            Assert.Equal(7, (await fixture.Resolve<IStoreQueries>().GetStoreByAutoIdAsync(store.AutoID)).ID);
            var queries = fixture.Resolve<IStoreGroupQueries>();
            Assert.Equal("Coast", (await queries.GetStoreGroupByIdAsync(group.ID)).Description);
            // Store 7 is the only member of COAST, so the stores sharing its group must include
            // store 7 itself.
            Assert.Contains(7, await queries.GetStoresSameGroupWithStoreIdAsync(7));
        }

        /// <summary>
        /// Sales reps saved one after another (as the card saves them, with no store ticked) are
        /// each stored under the ID their save returns, and their extended rows name that rep.
        /// </summary>
        [Fact]
        public async Task EachSalesRepIsStoredUnderTheIDItsSaveReturns()
        {
            var reps = new List<SalesRepModel>();
            using (var context = await fixture.Resolve<IDataProvider>().StartTransactionContextAsync())
            {
                foreach (var number in new[] { "SR1", "SR2" })
                    reps.Add(await fixture.Resolve<ISalesRepCommands>().InsertSalesRepAsync(context,
                        new SalesRepModel { Number = number, Name = "Rep " + number, EmailAddress = "", Telephone = "", SyncGuid = Guid.NewGuid(), Stores = () => new int[0] },
                        new SalesRepModelExt()));
                await context.EndTransactionAsync();
            }

            // The ID comes from each returned model; the join finds a row only if the SalesRepExt
            // row's SalesRepId matches a SalesRep row that carries this rep's number.
            foreach (var rep in reps)
                Assert.Equal(rep.Number, fixture.Scalar($"SELECT R.Number FROM SalesRepExt E JOIN SalesRep R ON R.ID = E.SalesRepId WHERE E.SalesRepId = {rep.ID}"));
        }
    }
}
