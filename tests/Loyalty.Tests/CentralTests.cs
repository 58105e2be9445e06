/*
 * Checks the loyalty model's central mode in both directions. In one direction, a program change
 * is built into a job for the stores that hold it. In the other, a customer's points are fetched
 * from the central API and applied to the store. The first test points ModelHelper at a fresh
 * central database, polls its outgoing job table, and restores the store connection afterwards.
 * The second leaves ModelHelper on the store, builds the central reply itself with SqlBOGenerator
 * and serves it from a local HttpListener. It then lets the store-side helper download, apply and
 * recalculate the points.
 */
using System;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using MELDADEX.Communication.Core.Generators;
using MELDADEX.Communication.Core.Base;
using MELDADEX.Communication.Core.Helpers;
using MELDADEX.Communication.Core.Models;
using MELDADEX.Communication.Core.Models.Enums;
using Newtonsoft.Json;
using SelneRia.CustomExtension.Framework.Data;
using SelneRia.Loyalty.Common.Helpers.Central;
using SelneRia.Loyalty.Common.Models;
using SelneRia.Loyalty.Common.Transactions;
using Xunit;

namespace Loyalty.Tests
{
    /// <summary>
    /// The loyalty model in central mode: changes go out as jobs.
    /// </summary>
    [Collection("store")]
    public class CentralTests
    {
        private readonly LoyaltyStore store;

        public CentralTests(LoyaltyStore store)
        {
            this.store = store;
        }

        [Fact]
        public void AProgramChangeIsSentAsAJobToTheStoresThatHoldTheProgram()
        {
            var central = store.CreateCentralDatabase();
            var program = new LoyaltyModel { ID = Guid.NewGuid(), Name = "Renamed program" };
            var catalog = new SqlConnectionStringBuilder(central).InitialCatalog;
            // GlobalCatalog records that store 2 holds this program's RHL_Loyalty row, and that
            // entry decides where the job goes. The test writes no RHL_Loyalty row, so the job's
            // fields come from the model passed in.
            LoyaltyStore.Run(catalog, "INSERT INTO GlobalCatalog (SyncGuid, StoreId, TableName, IsActive) VALUES (@id, 2, 'RHL_Loyalty', 1)", new SqlParameter("@id", program.ID));
            ModelHelper.SetConnectionString(central);
            try
            {
                // BuildJob takes the rule file name, the operation and the models to send, and
                // runs against the central database set above.
                new CentralLoyaltyTransactionModel().BuildJob("CentralLoyaltyManager.xml", JobOperation.Update, new IModel[] { program });

                object job = null;
                // Up to 100 reads with 50 ms sleeps, about five seconds, in case the job lands
                // after BuildJob returns.
                for (var i = 0; i < 100 && job == null; i++, Thread.Sleep(50))
                {
                    job = LoyaltyStore.Run(catalog, "SELECT [Job] FROM [CentralHolderUpstream] WHERE [StoreID] = 2");
                }
                // Decompressed, the job is DataRootObject JSON whose Data holds BusinessObject
                // JSON with exactly one job.
                var sent = JsonConvert.DeserializeObject<BusinessObject>(JsonConvert.DeserializeObject<DataRootObject>(DataStringHelper.Decompress((string)job)).Data).Jobs.Single();
                Assert.Equal(new object[] { "RHL_Loyalty", JobOperation.Update, program.ID.ToString(), "Renamed program" },
                    new object[] { sent.Table, sent.Operation, sent.Fields.Single(o => o.IsSyncKey).Value, sent.Fields.Single(o => o.Name == "Name").Value });
            }
            finally
            {
                ModelHelper.SetConnectionString(store.ConnectionString);
            }
        }
    
        [Fact]
        public void ACustomersPointsDownloadedFromCentralAreAppliedToTheStoreAndRecalculated()
        {
            var central = new SqlConnectionStringBuilder(store.CreateCentralDatabase()).InitialCatalog;
            // The loyalty tables are made on the central database from the script embedded in the
            // model's assembly.
            using (var script = new StreamReader(typeof(LoyaltyTransactionModel).Assembly.GetManifestResourceStream("SelneRia.Loyalty.Common.CreateTable.sql")))
            {
                LoyaltyStore.Run(central, script.ReadToEnd());
            }
            var item = Guid.NewGuid();
            var customer = Guid.NewGuid();
            var program = Guid.NewGuid();
            var history = Guid.NewGuid();
            // The central item's identity is cast to int to go into the entry. The store's item
            // below shares only its SyncGuid and gets its own identity, which the final ItemID
            // check tells apart.
            var centralItem = LoyaltyStore.Run(central, "INSERT INTO Item (ItemLookupCode, Description, SyncGuid) VALUES ('DL-TEA', 'Tea', @g) SELECT CAST(SCOPE_IDENTITY() AS int)", new SqlParameter("@g", item));
            LoyaltyStore.Run(central, "INSERT INTO RHL_PointsHistory (ID, LoyaltyProgramID, AccountNumber, PointsCollected) VALUES (@h, @p, 'D600', 42.5)", new SqlParameter("@h", history), new SqlParameter("@p", program));
            LoyaltyStore.Run(central, "INSERT INTO RHL_PointsHistoryEntry (ID, PointsHistoryID, ItemID, PointsTotal) VALUES (@e, @h, @i, 42.5)", new SqlParameter("@e", Guid.NewGuid()), new SqlParameter("@h", history), new SqlParameter("@i", centralItem));
            var storeItem = store.Scalar("INSERT INTO [Item] ([ItemLookupCode], [Description], [SyncGuid]) VALUES ('DL-TEA', 'Tea', @g) SELECT SCOPE_IDENTITY()", new SqlParameter("@g", item));
            store.Scalar("INSERT INTO [Customer] ([AccountNumber], [SyncGuid]) VALUES ('D600', @g)", new SqlParameter("@g", customer));

            // The central API's reply (022): the customer's rows of the points rule file, packed.
            string reply;
            // The store's connection string with the catalog swapped reaches the central database
            // on the same server.
            using (var connection = new SqlConnection(new SqlConnectionStringBuilder(store.ConnectionString) { InitialCatalog = central }.ConnectionString))
            using (var generator = new SqlBOGenerator(connection))
            {
                connection.Open();
                var ruleFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "RuleFiles", "CentralLoyaltyTransaction.xml");
                // The five queries select customer D600's rows of each table the rule file covers.
                // Entries are joined through their parent history row by PointsHistoryID.
                reply = DataStringHelper.Compress(generator.GenerateJob(ruleFile, JobOperation.UpsertNoChanges, Destination.Central,
                    "SELECT * FROM [RHL_LoyaltyBatch] WHERE [AccountNumber] = 'D600'", "SELECT * FROM [RHL_PointsHistory] WHERE [AccountNumber] = 'D600'",
                    "SELECT * FROM [RHL_PointsTotal] WHERE [AccountNumber] = 'D600'", "SELECT * FROM [RHL_LoyaltyReports] WHERE [AccountNumber] = 'D600'",
                    "SELECT [RHL_PointsHistoryEntry].* FROM [RHL_PointsHistoryEntry], [RHL_PointsHistory] WHERE [RHL_PointsHistory].[AccountNumber] = 'D600' AND [RHL_PointsHistory].[ID] = [RHL_PointsHistoryEntry].[PointsHistoryID]"));
            }
            var listener = new HttpListener();
            var port = new Random().Next(20000, 30000);
            listener.Prefixes.Add($"http://127.0.0.1:{port}/");
            listener.Start();
            // Answers exactly one request with the packed reply and yields the path and query it
            // was asked for, checked at the end.
            var asked = listener.GetContextAsync().ContinueWith(o =>
            {
                var bytes = Encoding.UTF8.GetBytes(reply);
                o.Result.Response.OutputStream.Write(bytes, 0, bytes.Length);
                o.Result.Response.Close();
                return o.Result.Request.Url.PathAndQuery;
            });
            // The configuration row turns central mode on and names the local listener as the
            // server.
            store.Scalar($"INSERT INTO [ConfigurationExt] ([XmlData]) VALUES ('<Configuration><CentralMode>1</CentralMode><ServerURL>http://127.0.0.1:{port}/</ServerURL></Configuration>')");
            // The till reads these settings once, when the extension loads, which another test may
            // have done already: what it read is set as they now are.
            CentralExtensionHelper.Instance.MeldadexCentralModel.CentralMode = true;
            CentralExtensionHelper.Instance.MeldadexCentralModel.ServerURL = $"http://127.0.0.1:{port}/";

            // As the POS extension (006) does when the till has downloaded a customer.
            CentralExtensionHelper.Instance.GetJobFromServer($"Extension/MeldadexLoyalty/GetCustomerPoint?syncguid={customer}").GetAwaiter().GetResult();
            // Recalculation turns the downloaded history into the customer's running total; the
            // test itself writes no points total.
            store.Model.RecalculatePointData(customer);
            listener.Stop();

            // The request arrives under /api/, so the helper puts that prefix before the relative
            // path it was given.
            Assert.Equal($"/api/Extension/MeldadexLoyalty/GetCustomerPoint?syncguid={customer}", asked.Result);
            // The entry's ItemID must now be the store's identity for the item with the same
            // SyncGuid, not the central one. Convert.ToInt32 is used because SCOPE_IDENTITY comes
            // back as a decimal.
            Assert.Equal(Convert.ToInt32(storeItem), store.Scalar("SELECT [ItemID] FROM [RHL_PointsHistoryEntry] WHERE [PointsHistoryID] = @h", new SqlParameter("@h", history)));
            // The 42.5 points collected centrally become the store's running total after
            // recalculation.
            Assert.Equal(42.5, store.Model.GetPointTotal(program, "D600").PointsRunning);
        }
    }
}
