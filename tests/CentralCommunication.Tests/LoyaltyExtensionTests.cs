/*
 * Calls the loyalty routes of the central service and checks that they answer as business objects
 * whose jobs are the rows the stores apply. Get calls a route under the extension's path, requires
 * OK, and unpacks the reply into a business object. One test seeds a program with a rule and finds
 * both among the jobs. The other seeds a customer's points total, history and history entry, then
 * asks for them by sync GUID, by account number, and for an unknown customer.
 */
using System;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using MELDADEX.Communication.Core.Helpers;
using MELDADEX.Communication.Core.Models;
using Newtonsoft.Json;
using Xunit;

namespace CentralCommunication.Tests
{
    /// <summary>
    /// The loyalty extension (022, "MELDADEXLoyalty"), which shares its extension GUID with the
    /// global voucher extension and is served beside it: the programs and a customer's points as
    /// the jobs the stores apply.
    /// </summary>
    [Collection("central service")]
    public class LoyaltyExtensionTests
    {
        private readonly CentralServiceFixture service;

        public LoyaltyExtensionTests(CentralServiceFixture service)
        {
            this.service = service;
        }

        private async Task<BusinessObject> Get(string action)
        {
            var response = await service.Client.GetAsync("api/extension/MeldadexLoyalty/" + action);
            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            // Replies are packed with DataStringHelper, so they are unpacked before deserializing.
            return JsonConvert.DeserializeObject<BusinessObject>(DataStringHelper.Decompress(await response.Content.ReadAsStringAsync()));
        }

        [Fact]
        public async Task GetLoyaltyPrograms_answers_the_programs_with_their_rules_as_jobs()
        {
            var program = Guid.NewGuid();
            service.Execute($"INSERT INTO RHL_Loyalty (ID, Name) VALUES ('{program}', 'Central points')");
            // The rule row points at the program through LoyaltyID; its Value is just a fresh
            // GUID.
            service.Execute($"INSERT INTO RHL_LoyaltyEntry (ID, LoyaltyID, LoyaltyRule, Value) VALUES ('{Guid.NewGuid()}', '{program}', 2, '{Guid.NewGuid()}')");

            var jobs = (await Get("GetLoyaltyPrograms")).Jobs;

            // Other tests may leave programs in the same table, so the job is picked by this
            // program's ID.
            var job = jobs.Single(o => o.Table == "RHL_Loyalty" && o.Fields.Any(f => f.Name == "ID" && f.Value == program.ToString()));
            Assert.Equal("Central points", job.Fields.Single(o => o.Name == "Name").Value);
            Assert.Contains(jobs, o => o.Table == "RHL_LoyaltyEntry" && o.Fields.Any(f => f.Name == "LoyaltyID" && f.Value == program.ToString()));
        }

        [Fact]
        public async Task GetCustomerPoint_answers_the_points_of_the_customer_named_by_sync_guid_or_account_and_refuses_an_unknown_one()
        {
            var customer = Guid.NewGuid();
            var item = Guid.NewGuid();
            var program = Guid.NewGuid();
            var history = Guid.NewGuid();
            // The points rows below refer to the customer through the account number L900, not
            // through the SyncGuid.
            service.Execute($"INSERT INTO Customer (SyncGuid, AccountNumber) VALUES ('{customer}', 'L900')");
            // The history entry needs the item's numeric ID, while the reply must name the item by
            // its SyncGuid.
            var itemId = Convert.ToInt32(service.Scalar($"INSERT INTO Item (ItemLookupCode, Description, SyncGuid) VALUES ('TEA', 'Tea', '{item}'); SELECT CAST(SCOPE_IDENTITY() AS int)"));
            service.Execute($"INSERT INTO RHL_PointsTotal (ID, AccountNumber, LoyaltyProgramID, PointsRunning) VALUES ('{Guid.NewGuid()}', 'L900', '{program}', 42.5)");
            service.Execute($"INSERT INTO RHL_PointsHistory (ID, LoyaltyProgramID, AccountNumber, PointsCollected) VALUES ('{history}', '{program}', 'L900', 42.5)");
            service.Execute($"INSERT INTO RHL_PointsHistoryEntry (ID, PointsHistoryID, ItemID, PointsTotal) VALUES ('{Guid.NewGuid()}', '{history}', {itemId}, 42.5)");

            var bySyncGuid = await Get($"GetCustomerPoint?syncguid={customer}");
            var byAccount = await Get("GetCustomerPoint?accountNumber=L900");
            // An unknown GUID is expected to be refused, so the raw response is read here instead
            // of through Get, which requires OK.
            var unknown = await service.Client.GetAsync($"api/extension/MeldadexLoyalty/GetCustomerPoint?syncguid={Guid.NewGuid()}");

            foreach (var reply in new[] { bySyncGuid, byAccount })
            {
                // Field values are text, so the points total comes back as the string 42.5.
                Assert.Equal("42.5", reply.Jobs.Single(o => o.Table == "RHL_PointsTotal").Fields.Single(o => o.Name == "PointsRunning").Value);
                // The entry's ItemID leaves as a foreign field holding the item's SyncGuid rather
                // than its numeric ID, compared without case.
                Assert.Equal(item.ToString(), reply.Jobs.Single(o => o.Table == "RHL_PointsHistoryEntry").ForeignFields.Single(o => o.Name == "ItemID").Value, true);
            }
            Assert.Equal(HttpStatusCode.PreconditionFailed, unknown.StatusCode);
        }
    }
}
