/*
 * Runs the central loyalty manager's model against a fresh central database and checks its
 * sign-in, its role check and how a saved program reaches the stores. Each test goes through
 * Central. Central points the static ModelHelper at the central database and swaps in the
 * controller's registered model. It then runs the controller's private start-up steps and hands
 * the job the catalog name and the model. Afterwards it always puts the store's setup back. The
 * tests read and write the central catalog directly through LoyaltyStore.Run.
 */
using System;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;
using System.Threading;
using MELDADEX.Communication.Core.Base;
using MELDADEX.Communication.Core.Helpers;
using MELDADEX.Communication.Core.Models;
using MELDADEX.Communication.Core.Models.Enums;
using Newtonsoft.Json;
using SelneRia.CustomExtension.Framework.Data;
using SelneRia.Loyalty.CentralManager.Controller;
using SelneRia.Loyalty.CentralManager.Transactions;
using SelneRia.Loyalty.Common.Models;
using SelneRia.Loyalty.Common.Transactions;
using SelneRia.POS.Core.Shared;
using Xunit;

namespace Loyalty.Tests
{
    /// <summary>
    /// The central loyalty manager (095) on a central database: its controller's start (the
    /// components registered and the tables made, as Initialize does before it opens the WPF shell,
    /// which Mono lacks), then the sign-in and a save as its screens run them.
    /// </summary>
    [Collection("store")]
    public class CentralManagerTests
    {
        private readonly LoyaltyStore store;

        public CentralManagerTests(LoyaltyStore store)
        {
            this.store = store;
        }

        /// <summary>
        /// Runs the job on the central manager's model, started as CentralManagerController's
        /// OnInitialize starts it; the store's model is put back afterwards.
        /// </summary>
        private void Central(Action<string, CentralManagerLoyaltyTransactionModel> job)
        {
            // Each call makes a new central database, and ModelHelper points at it only while the
            // job runs.
            var central = store.CreateCentralDatabase();
            var storeModel = store.Model;
            // Unregistering first lets the controller's RegisterComponents register its own model;
            // the cast passed to the job holds only if store.Model then yields that one.
            ModelHelper.ServiceProvider.UnRegisterService(typeof(LoyaltyTransactionModel));
            ModelHelper.SetConnectionString(central);
            try
            {
                // The array fixes the order: components are registered before the data tables are
                // initialized. If either private method is renamed, GetMethod returns null and the
                // Invoke throws NullReferenceException.
                foreach (var step in new[] { "RegisterComponents", "InitializeDataTables" })
                {
                    typeof(CentralManagerController).GetMethod(step, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(CentralManagerController.Instance, null);
                }
                job(new SqlConnectionStringBuilder(central).InitialCatalog, (CentralManagerLoyaltyTransactionModel)store.Model);
            }
            finally
            {
                // Restores the store's connection string first, then replaces whatever the
                // controller registered with the saved store model and reruns its
                // RegisterComponents. This happens even when the job throws, so later tests in the
                // collection see the store setup.
                ModelHelper.SetConnectionString(store.ConnectionString);
                ModelHelper.ServiceProvider.UnRegisterService(typeof(LoyaltyTransactionModel));
                ModelHelper.ServiceProvider.RegisterService(typeof(LoyaltyTransactionModel), storeModel);
                storeModel.RegisterComponents();
            }
        }

        [Fact]
        public void AnHQUserSignsInToTheCentralManagerWithTheirPasswordAndNeedsACentralRoleWithTheLoyaltyPrivilege()
        {
            Central((catalog, model) =>
            {
                // SCOPE_IDENTITY returns each new role's id, used below to link a user to it; only
                // the first role is expected to grant loyalty access.
                var loyaltyRole = LoyaltyStore.Run(catalog, "INSERT INTO [MELDADEX_ApplicationRole] ([Code], [Name], [PrivilegesType], [Privileges]) VALUES ('LOY', 'Loyalty', 2, '100;992.10') SELECT SCOPE_IDENTITY()");
                var storeRole = LoyaltyStore.Run(catalog, "INSERT INTO [MELDADEX_ApplicationRole] ([Code], [Name], [PrivilegesType], [Privileges]) VALUES ('POS', 'Store role', 0, '992') SELECT SCOPE_IDENTITY()");
                foreach (var user in new[] { Tuple.Create("HQ1", loyaltyRole), Tuple.Create("HQ2", storeRole) })
                {
                    var id = LoyaltyStore.Run(catalog, "INSERT INTO [HQUser] ([ACCOUNT], [USERNAME], [Password]) VALUES (@account, @account, @password) SELECT SCOPE_IDENTITY()",
                        new SqlParameter("@account", user.Item1), new SqlParameter("@password", Cryptographer.Encrypt("secret")));
                    LoyaltyStore.Run(catalog, "INSERT INTO [MELDADEX_CentralLoginRole] ([UserID], [UserRoleID]) VALUES (@id, @role)", new SqlParameter("@id", id), new SqlParameter("@role", user.Item2));
                }

                // Both validators return null on success and an error message otherwise; a wrong
                // password and an unknown account must each give a message.
                Assert.Null(model.ValidateLoginOrGetErrorMessage("HQ1", "secret"));
                Assert.Null(model.ValidateLoginPassOrGetErrorMessage("HQ1", "secret"));
                Assert.NotNull(model.ValidateLoginPassOrGetErrorMessage("HQ1", "guess"));
                Assert.NotNull(model.ValidateLoginPassOrGetErrorMessage("NOBODY", "secret"));
                // HQ1's role grants access and HQ2's does not, and an account with no user row is
                // refused.
                Assert.True(model.CheckAllowedToAccessTheLoyaltyProgramByUserID("HQ1"));
                Assert.False(model.CheckAllowedToAccessTheLoyaltyProgramByUserID("HQ2"));
                Assert.False(model.CheckAllowedToAccessTheLoyaltyProgramByUserID("NOBODY"));
            });
        }

        [Fact]
        public void ACentralSaveIsSentToEveryStoreAsAJob()
        {
            Central((catalog, model) =>
            {
                LoyaltyStore.Run(catalog, "INSERT INTO [Store] ([ID], [Name]) VALUES (2, 'North'), (5, 'South')");
                // The name is set after GetNewItemAndInsert, so CommitData must carry changes made
                // to a model that is already inserted.
                var program = model.GetNewItemAndInsert<LoyaltyModel>();
                program.Name = "Central program";

                model.CommitData();

                Assert.Equal("Central program", LoyaltyStore.Run(catalog, "SELECT [Name] FROM [RHL_Loyalty] WHERE [ID] = @id", new SqlParameter("@id", program.ID)));
                foreach (var storeId in new[] { 2, 5 })
                {
                    object job = null;
                    // Up to 100 reads with a 50 ms sleep after each empty one, about five seconds,
                    // so a job written after CommitData returns is still found.
                    for (var i = 0; i < 100 && job == null; i++, Thread.Sleep(50))
                    {
                        job = LoyaltyStore.Run(catalog, "SELECT [Job] FROM [CentralHolderUpstream] WHERE [StoreID] = @store", new SqlParameter("@store", storeId));
                    }
                    // Decompressed, the stored job is DataRootObject JSON whose Data is
                    // BusinessObject JSON; Single requires exactly one job per store.
                    var sent = JsonConvert.DeserializeObject<BusinessObject>(JsonConvert.DeserializeObject<DataRootObject>(DataStringHelper.Decompress((string)job)).Data).Jobs.Single();
                    // Each store's job must be an insert into RHL_Loyalty keyed by the program's
                    // ID, as text, carrying the new name.
                    Assert.Equal(new object[] { "RHL_Loyalty", JobOperation.Insert, program.ID.ToString(), "Central program" },
                        new object[] { sent.Table, sent.Operation, sent.Fields.Single(o => o.IsSyncKey).Value, sent.Fields.Single(o => o.Name == "Name").Value });
                }
            });
        }
    }
}
