/*
 * Checks what the loaded extension queues for central after a sale is posted. Each test inserts an
 * AR_Transaction row and hands its ID to the extension through a mocked IAccountTranBase in the
 * service provider. It then raises PostCompleted and polls the CentralHolderUpstream table until a
 * job for store 0 appears, and unpacks that job. The transaction type decides the job: a payment
 * on account becomes AR_Payment, and a sale charged to an account becomes AR_Transaction.
 */
using System;
using System.Data.SqlClient;
using System.Linq;
using System.Threading;
using MELDADEX.Central.FlashBridge.Arguments;
using MELDADEX.Central.FlashBridge.Components;
using MELDADEX.Communication.Core.Base;
using MELDADEX.Communication.Core.Helpers;
using MELDADEX.Communication.Core.Models;
using Moq;
using Newtonsoft.Json;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Enumerations;
using SelneRia.POS.Core.Shared.Helpers;
using SelneRia.POS.Core.Shared.Services;
using Xunit;

namespace POSExtensions.Tests
{
    public class CentralARSyncTests : ExtensionTestBase
    {
        private readonly StoreDatabase database;

        public CentralARSyncTests(StoreDatabase database)
        {
            this.database = database;
            // The central POS extension (064) points the holder at the store database.
            MELDADEXFlashBridge.Instance.Initialize(new MELDADEXFlashBridgeInitArgument { ConnectionString = RHSettingsBase.ConnectionString, StoreID = 1 });
            Load("MELDADEXDemoCentralARSync");
        }

        [Fact]
        public void APaymentOnAccountIsQueuedForCentralWithItsARTransactionRow()
        {
            // SCOPE_IDENTITY returns a decimal, so Convert.ToInt32 is needed to get the new row's
            // ID.
            int id = Convert.ToInt32(database.Run(database.Name,
                "INSERT INTO AR_Transaction (CustomerID, DocumentType, Amount, Balance, TenderID, BatchNumber, Reference) VALUES (12, 1, 40, 40, 3, 42, 'POA 88'); SELECT SCOPE_IDENTITY()"));

            var job = Post(id, TransactionType.AccountPayment);

            Assert.Equal("AR_Payment", job.Name);
            var row = job.Jobs.Single();
            Assert.Equal("AR_Transaction", row.Table);
            // Field values arrive as strings, and the amount has four decimals: 40 becomes
            // "40.0000".
            Assert.Equal(new[] { "12", "40.0000", "3", "POA 88" }, new[] { "CustomerID", "Amount", "TenderID", "Reference" }.Select(name => row.Fields.Single(f => f.Name == name).Value));
            // After the post, no IAccountTranBase is registered any more.
            Assert.False(ServiceProvider.Instance.IsRegistered(typeof(IAccountTranBase)));
        }

        [Fact]
        public void ASaleChargedToAnAccountGoesByTheARTransactionRuleFile()
        {
            int id = Convert.ToInt32(database.Run(database.Name,
                "INSERT INTO AR_Transaction (CustomerID, DocumentType, DocumentID, Amount, Balance) VALUES (12, 2, 77, 25, 25); SELECT SCOPE_IDENTITY()"));

            var job = Post(id, TransactionType.Sales);

            Assert.Equal("AR_Transaction", job.Name);
            Assert.Equal("77", job.Jobs.Single().Fields.Single(f => f.Name == "DocumentID").Value);
        }

        /// <summary>
        /// The AR add-in registers the account transaction, the sale is posted, and the job that the
        /// holder writes for central (store 0) is read back.
        /// </summary>
        private BusinessObject Post(int arTransactionID, TransactionType type)
        {
            database.Run(database.Name, "DELETE FROM CentralHolderUpstream");
            ServiceProvider.Instance.RegisterService(typeof(IAccountTranBase), Mock.Of<IAccountTranBase>(a => a.ARTransactionID == arTransactionID));
            Transaction.SetupGet(t => t.Transaction_TransactionType).Returns(type);

            Transaction.Raise(t => t.TransactionEvent_PostCompleted += null, 900, type);

            // The job may appear only after the event returns, so this polls up to 100 times at
            // 100 ms, about ten seconds, before giving up.
            for (int wait = 0; wait < 100; wait++)
            {
                // ExecuteScalar gives null when there is no row, which fails the string pattern. A
                // job that is found is compressed JSON, and its Data field holds the
                // BusinessObject as a second JSON string.
                if (database.Run(database.Name, "SELECT Job FROM CentralHolderUpstream WHERE StoreID = 0") is string job)
                    return JsonConvert.DeserializeObject<BusinessObject>(JsonConvert.DeserializeObject<DataRootObject>(DataStringHelper.Decompress(job)).Data);
                Thread.Sleep(100);
            }
            throw new TimeoutException("No job for central in the holder.");
        }
    }
}
