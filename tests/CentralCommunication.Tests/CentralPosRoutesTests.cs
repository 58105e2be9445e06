/*
 * Calls the customer lookup and store group routes of the central service as the till-side client
 * does. GET replies and POST bodies travel as text packed by DataStringHelper, and POST bodies are
 * wrapped in quotes so they arrive as a JSON string. Each test seeds rows in the shared database
 * with unique values, then checks the unpacked reply or reads the tables directly.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using MELDADEX.Communication.Core.Helpers;
using MELDADEX.Communication.Core.Models;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xunit;

namespace CentralCommunication.Tests
{
    /// <summary>
    /// The central routes the central POS extension (064) calls, called as its ApiConsumerHelper
    /// calls them: a POST body is the packed text in quotes.
    /// </summary>
    [Collection("central service")]
    public class CentralPosRoutesTests
    {
        private readonly CentralServiceFixture service;

        public CentralPosRoutesTests(CentralServiceFixture service)
        {
            this.service = service;
        }

        [Fact]
        public async Task A_customer_found_by_criteria_comes_whole_as_the_job_the_till_writes()
        {
            var customer = Guid.NewGuid();
            // Only the first customer's last name contains the search text used below, so exactly
            // one row must come back.
            service.Execute($"INSERT INTO Customer (SyncGuid, AccountNumber, FirstName, LastName) VALUES ('{customer}', 'FC1', 'Ada', 'Zyxwbrook'), (NEWID(), 'FC2', 'Bob', 'Other')");

            var reply = await service.Client.GetStringAsync("api/LookupCustomer/FindByCriteria/zyxwbro");

            var row = (JObject)Assert.Single(JArray.Parse(DataStringHelper.Decompress(reply)));
            Assert.Equal(customer, (Guid)row["SyncGuid"]);
            Assert.Equal("FC1", (string)row["AccountNumber"]);

            // The full customer comes back as a serialized business object whose single Customer
            // job carries the sync key field.
            var whole = JsonConvert.DeserializeObject<BusinessObject>(DataStringHelper.Decompress(await service.Client.GetStringAsync($"api/LookupCustomer/GetFullCustomerBySyncGuid/{customer}")));
            var job = Assert.Single(whole.Jobs);
            Assert.Equal("Customer", job.Table);
            // GUID text is compared without case, since the two sides may format it differently.
            Assert.Equal(customer.ToString(), job.Fields.Single(f => f.IsSyncKey).Value, ignoreCase: true);
            Assert.Equal("Zyxwbrook", job.Fields.Single(f => f.Name == "LastName").Value);
        }

        [Fact]
        public async Task GetNextAccountNumber_gives_the_highest_sequence_of_the_stores_numbers_and_AccountNumberExist_the_owner()
        {
            var owner = Guid.NewGuid();
            // These account numbers are five digits of store number followed by a seven-digit
            // sequence. For store 77 the highest is 00077 + 0000129, so the next-number route
            // answers 129. The 00078 row belongs to another store and does not count.
            service.Execute($"INSERT INTO Customer (SyncGuid, AccountNumber) VALUES (NEWID(), '000770000041'), ('{owner}', '000770000129'), (NEWID(), '000780000500')");

            Assert.Equal("129", await Post("LookupCustomer/GetNextAccountNumber", "77"));
            Assert.Equal(owner.ToString(), await Post("LookupCustomer/AccountNumberExist/", "000770000129"), ignoreCase: true);
            // A number nobody owns answers an empty body rather than an error status.
            Assert.Equal(string.Empty, await Post("LookupCustomer/AccountNumberExist/", "000770000130"));
        }

        [Fact]
        public async Task UpdateStoreGroup_puts_the_rows_in_the_stores_global_catalog_once()
        {
            var customer = Guid.NewGuid();
            // The group is packed the same way replies are and names store 12, the table, and the
            // GUIDs to place in that store's catalog.
            var group = DataStringHelper.Compress(JsonConvert.SerializeObject(new { store = "12", table = "Customer", syncGuids = new[] { customer.ToString() } }));

            // The same group is posted twice, yet exactly one active catalog row must result.
            await Post("Guids/UpdateStoreGroup/", group);
            await Post("Guids/UpdateStoreGroup/", group);

            Assert.Equal(1, Convert.ToInt32(service.Scalar($"SELECT COUNT(*) FROM GlobalCatalog WHERE SyncGuid = '{customer}' AND StoreId = 12 AND TableName = 'Customer' AND IsActive = 1")));
        }

        private async Task<string> Post(string api, string data)
        {
            // Wrapping the data in quotes turns the body into a JSON string literal, matching how
            // the client sends it; the data itself is not escaped.
            var response = await service.Client.PostAsync("api/" + api, new StringContent("\"" + data + "\"", Encoding.UTF8, "application/json"));
            // A failing status throws here, so callers only ever get the body of a success.
            response.EnsureSuccessStatusCode();
            return await response.Content.ReadAsStringAsync();
        }
    }
}
