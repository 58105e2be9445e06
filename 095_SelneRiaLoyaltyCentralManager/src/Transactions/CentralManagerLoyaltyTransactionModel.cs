/*
 * Wraps the shared loyalty transaction model for the central manager. On construction it sets up
 * process-wide HTTPS settings and the flash bridge. It checks logins against HQ users, and on
 * every commit it queues sync jobs before saving. Each commit turns the pending inserted, updated
 * and deleted models into two job sets, one per rule file and destination. Each job is generated
 * over its own SQL connection while the caller waits.
 */
namespace SelneRia.Loyalty.CentralManager.Transactions
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Net.Security;
    using System.Reflection;
    using System.Threading.Tasks;

    using SelneRia.Loyalty.Common;
    using SelneRia.Loyalty.Common.Central;
    using SelneRia.Loyalty.Common.Factories;
    using SelneRia.Loyalty.Common.Helpers.Central;
    using SelneRia.Loyalty.Common.Models;
    using SelneRia.Loyalty.Common.Transactions;

    using SelneRia.CustomExtension.Framework.Data;
    using SelneRia.Loyalty.Common.PosModels;

    using MELDADEX.Central.FlashBridge.Components;
    using MELDADEX.SyncClientHelper.Helpers;
    using MELDADEX.Communication.Core.Base.Generators;
    using MELDADEX.Communication.Core.Models;

    public class CentralManagerLoyaltyTransactionModel : LoyaltyTransactionModel
    {
        /// <summary>
        /// Cached on first use by HqUserFactory; stays null until then.
        /// </summary>
        private HQUserFactory hqUserFactory;

        public CentralManagerLoyaltyTransactionModel()
        {
            // These ServicePointManager settings apply to the whole process, not just this
            // instance, and are set again each time one is constructed.
            ServicePointManager.ServerCertificateValidationCallback = (o, cer, chain, errors) => errors == SslPolicyErrors.None;
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
            ServicePointManager.Expect100Continue = true;

            // The bridge singleton must be initialised here because BuildJob later reads its
            // connection string and OriginalSource and queues jobs through it.
            var parameter = new MELDADEX.Central.FlashBridge.Arguments.MELDADEXFlashBridgeInitArgument
                                {
                                    ConnectionString = ModelHelper.ConnectionString,
                                    StoreID = 0
                                };

            MELDADEXFlashBridge.Instance.Initialize(parameter);
        }

        public override bool CanUpdateConfig
        {
            get
            {
                return true;
            }
        }

        public override ConfigurationModel Configuration
        {
            get { return null; }
        }

        protected HQUserFactory HqUserFactory
        {
            get
            {
                // If the registered factory is not an HQUserFactory the cast gives null, so the
                // lookup is retried on the next access and callers hit a null reference.
                if (this.hqUserFactory == null)
                {
                    this.hqUserFactory = ModelHelper.GetFactory<HQUserModel>() as HQUserFactory;
                }

                return this.hqUserFactory;
            }
        }

        public override void CommitData()
        {
            // Both sync steps read the same pending change sets and block until their jobs are
            // queued, and they run before the base commit.
            this.SyncConfig();
            this.SyncPoint();
            this.CommitDataWithoutSync();
        }

        /// <summary>
        /// Persists through the base model only, without queuing any sync jobs.
        /// </summary>
        public void CommitDataWithoutSync()
        {
            base.CommitData();
        }

        /// <summary>
        /// Sends every pending change, whatever its model type, to global distribution with the
        /// manager rule file; an operation with no changes builds no job.
        /// </summary>
        public void SyncConfig()
        {
            this.BuildJob(
                "CentralLoyaltyManager.xml",
                MELDADEX.Communication.Core.Models.Enums.JobOperation.Insert,
                this.InsertedObjects.SelectMany(o => o.Value),
                Destination.GlobalDistribution);

            this.BuildJob(
                "CentralLoyaltyManager.xml",
                MELDADEX.Communication.Core.Models.Enums.JobOperation.Update,
                this.UpdatedObjects.SelectMany(o => o.Value),
                Destination.GlobalDistribution);

            this.BuildJob(
                "CentralLoyaltyManager.xml",
                MELDADEX.Communication.Core.Models.Enums.JobOperation.Delete,
                this.DeletedObjects.SelectMany(o => o.Value),
                Destination.GlobalDistribution);
        }

        /// <summary>
        /// Uses the same change sets as SyncConfig, but sends them to the global catalog with the
        /// transaction rule file, so each change is queued twice.
        /// </summary>
        public void SyncPoint()
        {
            this.BuildJob(
                "CentralLoyaltyTransaction.xml",
                MELDADEX.Communication.Core.Models.Enums.JobOperation.Insert,
                this.InsertedObjects.SelectMany(o => o.Value),
                Destination.GlobalCatalog);

            this.BuildJob(
                "CentralLoyaltyTransaction.xml",
                MELDADEX.Communication.Core.Models.Enums.JobOperation.Update,
                this.UpdatedObjects.SelectMany(o => o.Value),
                Destination.GlobalCatalog);

            this.BuildJob(
                "CentralLoyaltyTransaction.xml",
                MELDADEX.Communication.Core.Models.Enums.JobOperation.Delete,
                this.DeletedObjects.SelectMany(o => o.Value),
                Destination.GlobalCatalog);
        }

        public override string ValidateLoginOrGetErrorMessage(string userName, string password)
        {
            return HqUserFactory.ValidateOrGetErrorMessage(new NetworkCredential(userName, password));
        }

        public override string ValidateLoginPassOrGetErrorMessage(string userName, string password)
        {
            return HqUserFactory.ValidateLoginPassOrGetErrorMessage(userName, password);
        }

        public override bool CheckAllowedToAccessTheLoyaltyProgramByUserID(string userName)
        {
            var user = HqUserFactory.GetByAccount(userName);

            // An unknown account is refused before the cashier permission check, which needs the
            // user's ID.
            if (user == null)
            {
                return false;
            }

            if (!HqUserFactory.CheckAllowedToAccessTheLoyaltyProgramByCashierID(user.ID))
            {
                return false;
            }

            return true;
        }

        public override void RemoveCustomerPoints(string accountNumber, Guid loyaltyID)
        {
            // All lookups happen before any deletion because the entries are found through the IDs
            // of the histories that are deleted afterwards.
            var pointTotal = this.GetPointTotal(loyaltyID, accountNumber);
            var pointHistories = this.GetPointHistoryByCustomer(accountNumber, loyaltyID);
            var pointEntries = this.GetPointHistoryEntries(pointHistories.Select(o => o.ID));
            var batches = this.GetBatchByCustomerAndLoyalty(accountNumber, loyaltyID);

            //Clean
            if (pointTotal != null)
            {
                this.DeleteModel(pointTotal);
            }

            // Entries are deleted before their histories; each delete is skipped when its lookup
            // returns null or nothing.
            if (pointEntries != null && pointEntries.Any())
            {
                this.DeleteModels(pointEntries);
            }

            if (pointHistories != null && pointHistories.Any())
            {
                this.DeleteModels(pointHistories);
            }

            if (batches != null && batches.Any())
            {
                this.DeleteModels(batches);
            }

            // CommitData also queues sync jobs for these deletions, then the factories reload so
            // cached customer, batch and history data reflect the removal.
            this.CommitData();
            this.CustomerFactory.ReloadData();
            this.LoyaltyBatchFactory.ReloadData();
            this.PointsHistoryFactory.ReloadData();
            this.PointsHistoryFactory.ReloadData();
        }

        protected override void OnRegisterComponents()
        {
            base.OnRegisterComponents();
            // Registered after the base components, making CentralCustomerFactory the
            // IFactory<CustomerModel> component registered by this model.
            this.RegisterComponent<IFactory<CustomerModel>>(new Loyalty.CentralManager.Factories.CentralCustomerFactory());
        }

        private void BuildJob(
            string ruleFile,
            MELDADEX.Communication.Core.Models.Enums.JobOperation jobOperation,
            IEnumerable<IModel> models,
            Destination destination)
        {
            // The models are a lazy SelectMany, enumerated here and again by ToArray inside the
            // task.
            if (models == null || !models.Any())
            {
                return;
            }

            // For example CentralLoyaltyManager.xml becomes RuleFiles\CentralLoyaltyManager.xml in
            // the folder of the executing assembly.
            ruleFile = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "RuleFiles", ruleFile);

            // The work runs on the thread pool, but GetResult blocks the caller until the job is
            // queued and rethrows any exception from opening the connection, generating or
            // queuing.
            Task.Run(async () =>
                         {
                             using (var connection = new System.Data.SqlClient.SqlConnection(MELDADEXFlashBridge.Instance.ConnectionString))
                             {
                                 await connection.OpenAsync();
                                 // A sync GUID is regenerated from the current settings before
                                 // each job is generated.
                                 SyncGuidHelpers.GenerateSyncGuidFromCurrentSettings();
                                 using (var generator = new MELDEZOLoyaltyJobGenerator(connection))
                                 {
                                     var job = generator.GenerateJob(
                                         ruleFile,
                                         jobOperation,
                                         MELDADEXFlashBridge.Instance.OriginalSource,
                                         models.ToArray());

                                     await MELDADEXFlashBridge.Instance.AddJobToHolder(job, destination);
                                 }
                             }
                         }).GetAwaiter().GetResult();
        }
    }
}
