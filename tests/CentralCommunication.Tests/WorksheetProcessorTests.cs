/*
 * Drives the worksheet processor through the running central service: it writes worksheets
 * straight into the database, then polls store vault folders until the expected jobs appear.
 * PriceWorksheet seeds an item, a style 251 worksheet and its store rows. JobOf finds this test's
 * job by matching the group name against the per-instance title. The tests cover sending and
 * feedback-driven completion, the effective-date and inactive-store rules, and the 50-job vault
 * limit. Fixed waits are used where the point is that nothing arrives.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using MELDADEX.Communication.Core.Models;
using MELDADEX.Communication.Flash.Components;
using MELDADEX.Communication.Flash.Models.VaultEntries;
using Xunit;

namespace CentralCommunication.Tests
{
    /// <summary>
    /// The worksheet processor (057) as the service runs it: a worksheet whose effective date has
    /// come is prepared for each of its stores, then sent as one job per record to each store whose
    /// vault holds fewer than 50 jobs; a store's feedback on the group completes it there.
    /// </summary>
    [Collection("central service")]
    public class WorksheetProcessorTests
    {
        private readonly CentralServiceFixture service;
        /// <summary>
        /// xUnit builds a new instance for each test, so everything one test creates shares this
        /// title and no other test's jobs match it.
        /// </summary>
        private readonly string title = "WS-" + Guid.NewGuid().ToString("N").Substring(0, 8);

        public WorksheetProcessorTests(CentralServiceFixture service)
        {
            this.service = service;
        }

        [Fact]
        public async Task A_price_worksheet_for_two_stores_is_one_job_per_store_and_the_stores_feedback_completes_it()
        {
            var worksheet = PriceWorksheet("2020-01-01", 24.5m, 11, 12);

            // Polls until both stores 11 and 12 hold a job. The lambda returns null until every
            // lookup succeeds, so one store's job alone does not end the wait.
            var jobs = await CentralServiceFixture.WaitFor(() => new[] { 11, 12 }.Select(JobOf).ToArray() is var found && found.All(o => o != null) ? found : null);

            foreach (var job in jobs)
            {
                var item = Assert.Single(job.Jobs);
                Assert.Equal("Item", item.Table);
                // Parsed with the invariant culture so the value reads the same whatever the
                // machine's culture.
                Assert.Equal(24.5m, decimal.Parse(item.Fields.Single(o => o.Name == "Price").Value, System.Globalization.CultureInfo.InvariantCulture));
            }
            // Both stores' ItemDynamic rows start at 20, so a count of 2 at 24.5 shows central
            // applied the new price for each store.
            Assert.Equal(2, Convert.ToInt32(service.Scalar($"SELECT COUNT(*) FROM ItemDynamic WHERE Price = 24.5 AND ItemID = (SELECT ItemID FROM WorksheetUpdateItemPrices WHERE WorksheetID = {worksheet})")));

            foreach (var job in jobs)
            {
                // Double braces give literal braces in the interpolated JSON. The package ID and
                // feedback path come from the job's group, as the store would report them.
                var feedback = $"{{ \"PackageId\": \"{job.Group.Id}\", \"HasFailed\": false, \"FeedbackPath\": \"{job.Group.FeedbackPath}\" }}";
                var response = await service.Client.PostAsync("api/hub/feedbackbogroupstatus", new StringContent(feedback, Encoding.UTF8, "application/json"));
                Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            }

            // Read with no wait, so the feedback requests themselves are expected to complete the
            // worksheet and write one history row per store.
            Assert.Equal(4, Convert.ToInt32(service.Scalar($"SELECT Status FROM Worksheet WHERE ID = {worksheet}")));
            Assert.Equal(2, Convert.ToInt32(service.Scalar($"SELECT COUNT(*) FROM WorksheetHistory WHERE WorksheetID = {worksheet} AND Status = 4")));
        }

        [Fact]
        public async Task A_worksheet_waits_for_its_effective_date_and_an_inactive_store_gets_no_job()
        {
            var due = PriceWorksheet("2020-01-01", 9m, 11, 13);
            var future = PriceWorksheet(DateTime.Now.AddDays(1).ToString("yyyy-MM-dd"), 9m, 11);

            // The future worksheet shares the title, so this wait shows a job for store 11 but not
            // which worksheet sent it; the DateProcessed check below settles that.
            await CentralServiceFixture.WaitFor(() => JobOf(11));
            await CentralServiceFixture.WaitFor(() => service.Scalar($"SELECT DateProcessed FROM WorksheetStore WHERE WorksheetID = {due} AND StoreID = 13") is DateTime);
            // A fixed pause lets further processor cycles run, so the checks below test what never
            // happens rather than what has not happened yet.
            await Task.Delay(2500);

            Assert.IsType<DBNull>(service.Scalar($"SELECT DateProcessed FROM WorksheetStore WHERE WorksheetID = {future}"));
            Assert.False(Directory.Exists(Path.Combine(service.VaultFolder, "13")));
            Assert.Equal(0, Convert.ToInt32(service.Scalar($"SELECT Status FROM WorksheetStoreJob WHERE StoreID = 13 AND WorksheetStoreID = (SELECT ID FROM WorksheetStore WHERE WorksheetID = {due} AND StoreID = 13)")));
        }

        [Fact]
        public async Task A_store_with_50_jobs_waiting_gets_no_more_until_one_is_gone()
        {
            var vault = new MELDADEXFlashVault(new Destination(15), Path.Combine(service.VaultFolder, "15"));
            // Fills store 15's vault with 50 waiting holders before the worksheet exists, so the
            // processor meets the limit on its first pass.
            for (var i = 0; i < 50; i++)
            {
                vault.Insert(new BusinessObjectHolder { SyncGuid = Guid.NewGuid(), Destination = new Destination(15) }.Assign(new BusinessObject { Name = "waiting" }));
            }
            var worksheet = PriceWorksheet("2020-01-01", 7m, 15);

            await CentralServiceFixture.WaitFor(() => service.Scalar($"SELECT DateProcessed FROM WorksheetStore WHERE WorksheetID = {worksheet}") is DateTime);
            await Task.Delay(2500);
            Assert.Null(JobOf(15));

            // Removing one holder leaves 49, and the job then arrives.
            vault.Delete<BusinessObjectHolder>(vault.GetTopAvailableBO(1).Single().SyncGuid);
            await CentralServiceFixture.WaitFor(() => JobOf(15));
        }

        /// <summary>
        /// A style 251 worksheet that sets a new item's price, approved for the stores.
        /// </summary>
        private int PriceWorksheet(string effectiveDate, decimal price, params int[] stores)
        {
            var item = Convert.ToInt32(service.Scalar($"INSERT INTO Item (ItemLookupCode, Description, Price) VALUES ('{title}', 'Lamp', 20); SELECT CAST(SCOPE_IDENTITY() AS int)"));
            var worksheet = Convert.ToInt32(service.Scalar($"INSERT INTO Worksheet (Style, EffectiveDate, Status, Title) VALUES (251, '{effectiveDate}', 2, '{title}'); SELECT CAST(SCOPE_IDENTITY() AS int)"));
            foreach (var store in stores)
            {
                service.Execute($"INSERT INTO ItemDynamic (ItemID, StoreID, Price) VALUES ({item}, {store}, 20); INSERT INTO WorksheetStore (WorksheetID, StoreID, Status) VALUES ({worksheet}, {store}, 2)");
            }
            // Invariant culture keeps a decimal point in the SQL, so 24.5 is never written as
            // 24,5.
            service.Execute($"INSERT INTO WorksheetUpdateItemPrices (WorksheetID, ItemID, Price, Cost) VALUES ({worksheet}, {item}, {price.ToString(System.Globalization.CultureInfo.InvariantCulture)}, 8)");
            return worksheet;
        }

        /// <summary>
        /// The job of this test's worksheet waiting for the store; null while there is none.
        /// </summary>
        private BusinessObject JobOf(int store)
        {
            // A missing folder means the store has no vault yet, so Jobs is not read. A group with
            // no name gives false, not an exception.
            return Directory.Exists(Path.Combine(service.VaultFolder, store.ToString()))
                ? service.Jobs(store).FirstOrDefault(o => o.Group?.Name?.EndsWith(title) == true)
                : null;
        }
    }
}
