using System;
using System.Data.SqlClient;
using System.Linq;
using System.Threading;
using MELDADEX.Communication.Core.Helpers;
using MELDADEX.Communication.Core.Models;
using MELDADEX.Communication.Core.Models.Enums;
using Newtonsoft.Json;
using SelneRia.CustomExtension.Framework.Data;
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
            LoyaltyStore.Run(catalog, "INSERT INTO GlobalCatalog (SyncGuid, StoreId, TableName, IsActive) VALUES (@id, 2, 'RHL_Loyalty', 1)", new SqlParameter("@id", program.ID));
            ModelHelper.SetConnectionString(central);
            try
            {
                new CentralLoyaltyTransactionModel().BuildJob("CentralLoyaltyManager.xml", JobOperation.Update, new IModel[] { program });

                object job = null;
                for (var i = 0; i < 100 && job == null; i++, Thread.Sleep(50))
                {
                    job = LoyaltyStore.Run(catalog, "SELECT [Job] FROM [CentralHolderUpstream] WHERE [StoreID] = 2");
                }
                var sent = JsonConvert.DeserializeObject<BusinessObject>(DataStringHelper.Decompress((string)job)).Jobs.Single();
                Assert.Equal(new object[] { "RHL_Loyalty", JobOperation.Update, program.ID.ToString(), "Renamed program" },
                    new object[] { sent.Table, sent.Operation, sent.Fields.Single(o => o.IsSyncKey).Value, sent.Fields.Single(o => o.Name == "Name").Value });
            }
            finally
            {
                ModelHelper.SetConnectionString(store.ConnectionString);
            }
        }
    }
}
