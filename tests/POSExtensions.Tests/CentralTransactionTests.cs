/*
 * These tests hand a posted sale to the transaction rule file and the flash bridge, then read the
 * queued job back from the CentralHolderUpstream table of the shared Store database. They also
 * point the central API helper at an address with no server and expect the connect error. The
 * queued job is compressed JSON whose payload is itself JSON, so the test decompresses it and
 * deserializes it twice.
 */
using System;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using MELDADEX.Central.Communication.Generators;
using MELDADEX.Central.FlashBridge.Arguments;
using MELDADEX.Central.FlashBridge.Components;
using MELDADEX.Central.POS.Extension.Transaction.Helpers;
using MELDADEX.Communication.Core.Base;
using MELDADEX.Communication.Core.Helpers;
using MELDADEX.Communication.Core.Models;
using MELDADEX.Communication.Core.Models.Enums;
using Newtonsoft.Json;
using SelneRia.POS.Core.Shared.Helpers;
using SelneRia.POS.Models.Transaction;
using Xunit;

namespace POSExtensions.Tests
{
    /// <summary>
    /// The central POS extension (064). Its controller and modules hold its WPF views and do not load
    /// under Mono; here are the parts of its jobs that do: the rule file that its transaction module
    /// hands a posted sale to, as the build puts it in Extensions\MELDADEX Central, and the calls to the
    /// central server.
    /// </summary>
    [Collection("Store")]
    public class CentralTransactionTests
    {
        private readonly StoreDatabase database;

        public CentralTransactionTests(StoreDatabase database)
        {
            this.database = database;
        }

        [Fact]
        public void APostedSaleBecomesAJobForCentralByTheTransactionRuleFile()
        {
            // Empties the upstream holder first, because the scalar query below returns only the
            // first row and a job left from an earlier run could be read instead.
            database.Run(database.Name, "DELETE FROM CentralHolderUpstream");
            MELDADEXFlashBridge.Instance.Initialize(new MELDADEXFlashBridgeInitArgument { ConnectionString = RHSettingsBase.ConnectionString, StoreID = 1 });
            // A header and one entry that share transaction number 900, so the entry check below
            // can find it in the queued job.
            var sale = new object[]
            {
                new PurchaseHistoryModel { TransactionNumber = 900, StoreID = 1, BatchNumber = 42, Total = 12.5m },
                new PurchaseHistoryEntryModel { ID = 5, StoreID = 1, TransactionNumber = 900, Price = 12.5m, Quantity = 1 },
            };

            // As the transaction module's InsertOrUpdateAutoFill does.
            using (var connection = new SqlConnection(RHSettingsBase.ConnectionString))
            {
                connection.Open();
                // Builds an InsertOrUpdate job from the V2 transaction rule file over both
                // objects, tagged with the bridge's original source.
                var job = new MELDEZOClientJobGenerator(connection).GenerateJob(Path.Combine("Extensions", "MELDADEX Central", "RuleFiles", "V2", "Transaction.xml"), JobOperation.InsertOrUpdate, MELDADEXFlashBridge.Instance.OriginalSource, sale);
                MELDADEXFlashBridge.Instance.AddJobToHolderSync(job, Destination.Central);
            }

            // Decompresses the Job column, reads it as a DataRootObject, then parses its Data
            // string as the BusinessObject that holds the per-table jobs.
            var queued = JsonConvert.DeserializeObject<BusinessObject>(JsonConvert.DeserializeObject<DataRootObject>(DataStringHelper.Decompress((string)database.Run(database.Name, "SELECT Job FROM CentralHolderUpstream WHERE StoreID = 0"))).Data);
            // TrimEnd('0') lets a written "12.50" or "12.500" compare equal to "12.5".
            Assert.Equal("12.5", queued.Jobs.Single(j => j.Table == "Transaction").Fields.Single(f => f.Name == "Total").Value.TrimEnd('0'));
            Assert.Equal("900", queued.Jobs.Single(j => j.Table == "TransactionEntry").Fields.Single(f => f.Name == "TransactionNumber").Value);
        }

        [Fact]
        public async Task AnUnreachableCentralServerGivesTheConnectErrorInsteadOfAReply()
        {
            // This setting is static, so it stays for any later test in the process; port 9 on
            // loopback is where the test expects no server to answer.
            ApiConsumerHelper.RestServerUrl = "http://127.0.0.1:9";

            // The POST and GET helpers both return the SERVER_CONNECT_ERROR constant rather than
            // throwing.
            Assert.Equal(ApiConsumerHelper.SERVER_CONNECT_ERROR, await ApiConsumerHelper.PostApiAndReturnResult("/LookupCustomer/GetNextAccountNumber", "1"));
            Assert.Equal(ApiConsumerHelper.SERVER_CONNECT_ERROR, await ApiConsumerHelper.QueryApi("LookupCustomer/FindByCriteria/Ada"));
        }
    }
}
