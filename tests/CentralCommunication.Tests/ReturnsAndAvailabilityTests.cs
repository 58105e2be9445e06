/*
 * Calls the returns-and-availability extension through the central service's HTTP client and
 * checks its JSON against rows the test first writes straight into the central database. The
 * availability test seeds an active store and an inactive store that both stock the same item, and
 * expects only the active one back. A second test sends no ilc at all. The transaction test seeds
 * a transaction with one entry and one tax line, then reads them back nested inside one another.
 */
using System;
using System.Net;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using Xunit;

namespace CentralCommunication.Tests
{
    /// <summary>
    /// The returns-and-availability extension (014), called as the POS calls it.
    /// </summary>
    [Collection("central service")]
    public class ReturnsAndAvailabilityTests
    {
        private readonly CentralServiceFixture service;

        public ReturnsAndAvailabilityTests(CentralServiceFixture service)
        {
            this.service = service;
        }

        [Fact]
        public async Task StoreAvailability_lists_the_item_in_each_active_store_only()
        {
            // A fresh lookup code per run, "RA-" plus eight hex characters, so rows left in the
            // shared database by earlier runs never match the query.
            var ilc = "RA-" + Guid.NewGuid().ToString("N").Substring(0, 8);
            const int active = 1, inactive = 2;
            service.Execute($"INSERT INTO Store (ID, Name, City) VALUES ({active}, 'North', 'Oslo'); INSERT INTO Store (ID, Name, Inactive) VALUES ({inactive}, 'Closed', 1)");
            var item = Convert.ToInt32(service.Scalar($"INSERT INTO Item (ItemLookupCode, Description, Price) VALUES ('{ilc}', 'Lamp', 20); SELECT CAST(SCOPE_IDENTITY() AS int)"));
            // Both stores hold stock (7 and 3), so the single row asserted below shows the
            // inactive store is filtered out, not just left empty.
            service.Execute($"INSERT INTO ItemDynamic (ItemID, StoreID, Quantity, Price) VALUES ({item}, {active}, 7, 19.5), ({item}, {inactive}, 3, 18)");

            var response = await service.Client.GetAsync($"api/extension/returnsandavailabilty/StoreAvailability?ilc={ilc}");

            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            var rows = JArray.Parse(await response.Content.ReadAsStringAsync());
            // Column names as SQL Server gives them, whatever their case.
            var row = (JObject)Assert.Single(rows);
            Assert.Equal(active, (int)row.GetValue("storeid", StringComparison.OrdinalIgnoreCase));
            // Read as double so the comparison holds whichever numeric JSON form the quantity is
            // written in.
            Assert.Equal(7, (double)row.GetValue("quantity", StringComparison.OrdinalIgnoreCase));
            Assert.Equal("North", (string)row.GetValue("name", StringComparison.OrdinalIgnoreCase));
        }

        [Fact]
        public async Task StoreAvailability_without_ilc_falls_back_to_not_found()
        {
            // With no ilc in the query string, the request gets 404 rather than an empty list.
            var response = await service.Client.GetAsync("api/extension/returnsandavailabilty/StoreAvailability");

            Assert.Equal(HttpStatusCode.NotFound, response.StatusCode);
        }

        [Fact]
        public async Task Transaction_returns_the_transaction_with_its_entries_and_taxes()
        {
            var number = new Random().Next(100000, 999999);
            var item = Convert.ToInt32(service.Scalar("INSERT INTO Item (ItemLookupCode, Description) VALUES ('RA-T', 'Cup'); SELECT CAST(SCOPE_IDENTITY() AS int)"));
            service.Execute($"INSERT INTO [Transaction] (TransactionNumber, StoreID, Time, Total, SalesTax) VALUES ({number}, 2, '2026-01-05 10:00', 22, 2)");
            // The entry ID is the transaction number with a 1 appended: number 123456 gives entry
            // 1234561, which the tax line below points back to.
            service.Execute($"INSERT INTO TransactionEntry (ID, StoreID, TransactionNumber, ItemID, Price, Quantity) VALUES ({number}1, 2, {number}, {item}, 10, 2)");
            service.Execute($"INSERT INTO TaxEntry (StoreID, TransactionNumber, TransactionEntryID, TaxID, Tax, TaxableAmount) VALUES (2, {number}, {number}1, 4, 2, 20)");

            var response = await service.Client.GetAsync($"api/extension/returnsandavailabilty/Transaction?storeid=2&transactionnumber={number}");

            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            // The body nests the entry under the transaction and the tax line under the entry,
            // each as a single object rather than an array.
            var transaction = JObject.Parse(await response.Content.ReadAsStringAsync())["transaction"];
            Assert.Equal(number, (int)transaction["transactionnumber"]);
            Assert.Equal("RA-T", (string)transaction["transactionentry"]["ItemLookUpCode"]);
            Assert.Equal(4, (int)transaction["transactionentry"]["taxentry"]["Tax_HQID"]);
        }
    }
}
