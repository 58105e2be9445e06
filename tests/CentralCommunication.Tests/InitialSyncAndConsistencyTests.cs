/*
 * Posts JSON to the initial sync and consistency checker routes as the store tools do, and unpacks
 * each reply with DataStringHelper into a JToken. The sync test seeds a department, asks for the
 * table summary, sends a page of store rows and then feedback. It checks the page count, which row
 * matched, and that the catalog recorded the store. The checker test seeds transaction numbers
 * with a gap and reads back the numbers around it.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using MELDADEX.Communication.Core.Helpers;
using Newtonsoft.Json.Linq;
using Xunit;

namespace CentralCommunication.Tests
{
    /// <summary>
    /// The API extensions of the store tools, called as the tools call them: the initial sync
    /// (045) and the consistency checker (090); their answers come packed with DataStringHelper.
    /// </summary>
    [Collection("central service")]
    public class InitialSyncAndConsistencyTests
    {
        private readonly CentralServiceFixture service;

        public InitialSyncAndConsistencyTests(CentralServiceFixture service)
        {
            this.service = service;
        }

        [Fact]
        public async Task The_initial_sync_counts_pages_matches_a_stores_rows_and_records_those_it_holds()
        {
            var code = "D-" + Guid.NewGuid().ToString("N").Substring(0, 8);
            var central = Guid.NewGuid();
            var store = Guid.NewGuid();
            // The code is unique per run, so only this row can match the store's page.
            service.Execute($"INSERT INTO Department (Code, Name, SyncGuid) VALUES ('{code}', 'Garden', '{central}')");

            var summary = await Post("InitialSync/TablesSummary", "{ \"StoreID\": 11, \"Version\": 1 }");
            // The store sends its own SyncGuid for the same code, plus a row central lacks. The
            // reply must hold one row, carrying central's SyncGuid.
            var page = await Post("InitialSync/SyncTable", $"{{ \"TableName\": \"Department\", \"StoreID\": 11, \"Page\": 1, \"DataTable\": [ {{ \"Code\": \"{code}\", \"SyncGuid\": \"{store}\" }}, {{ \"Code\": \"none\", \"SyncGuid\": \"{Guid.NewGuid()}\" }} ] }}");
            // The feedback names central's SyncGuid, and that is what records the catalog row for
            // store 11.
            await Post("InitialSync/SendFeedBack", $"{{ \"TableName\": \"Department\", \"StoreID\": 11, \"DataTable\": [ {{ \"SyncGuid\": \"{central}\" }} ] }}");

            Assert.Equal(1, (int)summary["TablesInfo"].Single(o => (string)o["TableName"] == "Department")["PageCount"]);
            Assert.Equal(central, (Guid)Assert.Single(page["DataTable"])["SyncGuid"]);
            Assert.Equal(1, Convert.ToInt32(service.Scalar($"SELECT COUNT(*) FROM GlobalCatalog WHERE SyncGuid = '{central}' AND StoreId = 11 AND TableName = 'Department' AND IsActive = 1")));
        }

        [Fact]
        public async Task The_consistency_checker_gives_the_bounds_of_the_numbers_central_holds_around_a_missing_one()
        {
            foreach (var number in new[] { 1, 2, 3, 5, 6 })
            {
                // Each hour is built from the number, giving every row a distinct time within the
                // day the check covers.
                service.Execute($"INSERT INTO [Transaction] (TransactionNumber, StoreID, Time) VALUES ({number}, 11, '2024-03-01 1{number}:00')");
            }

            var answer = await Post("ConsistencyChecker/CompareMissingNumber", "{ \"TableName\": \"Transaction\", \"StoreId\": 11, \"FromDate\": \"2024-03-01\", \"ToDate\": \"2024-03-02\" }");

            // With 4 missing from 1, 2, 3, 5, 6, the answer holds the outer bounds 1 and 6 and the
            // neighbours of the gap, 3 and 5, leaving 2 out. Order is ignored.
            Assert.Equal(new[] { 1, 3, 5, 6 }, answer["IdCollection"].Select(o => (int)o).OrderBy(o => o));
        }

        private async Task<JToken> Post(string path, string body)
        {
            var response = await service.Client.PostAsync("api/extension/" + path, new StringContent(body, Encoding.UTF8, "application/json"));
            // Status is asserted before unpacking, so a failing route shows up as a status
            // mismatch rather than a parse error.
            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            return JToken.Parse(DataStringHelper.Decompress(await response.Content.ReadAsStringAsync()));
        }
    }
}
