/*
 * Turns pending loyalty-transaction changes into sync jobs for the global catalog before the base
 * class commits them. Both commit paths flatten the deleted, inserted and updated models, in that
 * order, and pass each set to BuildJob, which makes one business object per operation from a rule
 * file. CommitData queues each job on the bridge holder at once. CommitDataWithoutSync keeps the
 * jobs in a shared list, which CommitSyncData must queue and clear later. The async work runs on
 * the thread pool and is waited on, so every call blocks its caller.
 */
using SelneRia.CustomExtension.Framework.Data;
using MELDADEX.SyncClientHelper.Helpers;
using SelneRia.Loyalty.Common.Helpers.Central;
using SelneRia.Loyalty.Common.Central;
using MELDADEX.Central.FlashBridge.Arguments;
using MELDADEX.Central.FlashBridge.Components;
using MELDADEX.Communication.Core.Base.Generators;
using MELDADEX.Communication.Core.Models;
using MELDADEX.Communication.Core.Models.Enums;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;

namespace SelneRia.Loyalty.Common.Transactions
{
    public class CentralLoyaltyTransactionModel : LoyaltyTransactionModel
    {
        /// <summary>
        /// Holds jobs built by CommitDataWithoutSync until CommitSyncData queues them. It is filled
        /// only when BuildJob runs with addToHolder false.
        /// </summary>
        private List<BusinessObject> preparedBusinessObjects = new List<BusinessObject>();

        public CentralLoyaltyTransactionModel()
        {
            // These ServicePointManager settings apply to the whole process, not just this model.
            // A server certificate is accepted only when the policy check reports no errors.
            ServicePointManager.ServerCertificateValidationCallback = new RemoteCertificateValidationCallback(
                (sender, certificate, chain, sslPolicyErrors) => sslPolicyErrors == SslPolicyErrors.None
            );
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
            ServicePointManager.Expect100Continue = true;
            // The bridge must be initialized before any job is built, because BuildJob and
            // CommitSyncData open connections with its connection string.
            MELDADEXFlashBridge.Instance.Initialize(new MELDADEXFlashBridgeInitArgument()
            {
                ConnectionString = ModelHelper.ConnectionString,
                StoreID = ModelHelper.StoreID
            });
            this.CanUpdateConfig = false;
        }

        public override void CommitData()
        {
            // The count is taken on the outer grouping, so a group may still hold an empty list.
            // BuildJob returns early for that case.
            if (this.DeletedObjects.Count > 0)
            {
                BuildJob("CentralLoyaltyTransaction.xml", JobOperation.Delete, this.DeletedObjects.SelectMany(o => o.Value), true);
            }

            if (this.InsertedObjects.Count > 0)
            {
                BuildJob("CentralLoyaltyTransaction.xml", JobOperation.Insert, this.InsertedObjects.SelectMany(o => o.Value), true);
            }

            if (this.UpdatedObjects.Count > 0)
            {
                BuildJob("CentralLoyaltyTransaction.xml", JobOperation.Update, this.UpdatedObjects.SelectMany(o => o.Value), true);
            }

            // The base commit runs only after every job has been built. If a job build throws, the
            // base commit is skipped.
            base.CommitData();
        }

        public override void CommitDataWithoutSync()
        {
            if (this.DeletedObjects.Count > 0)
            {
                BuildJob("CentralLoyaltyTransaction.xml", JobOperation.Delete, this.DeletedObjects.SelectMany(o => o.Value), false);
            }

            if (this.InsertedObjects.Count > 0)
            {
                BuildJob("CentralLoyaltyTransaction.xml", JobOperation.Insert, this.InsertedObjects.SelectMany(o => o.Value), false);
            }

            if (this.UpdatedObjects.Count > 0)
            {
                BuildJob("CentralLoyaltyTransaction.xml", JobOperation.Update, this.UpdatedObjects.SelectMany(o => o.Value), false);
            }

            base.CommitDataWithoutSync();
        }

        public override void CommitSyncData()
        {
            // Task.Run followed by GetResult blocks the caller until all queued jobs finish. The
            // async code runs off the caller's synchronization context.
            Task.Run(async () =>
            {
                using (var connection = new SqlConnection(MELDADEXFlashBridge.Instance.ConnectionString))
                {
                    await connection.OpenAsync();
                    SyncGuidHelpers.GenerateSyncGuidFromCurrentSettings();

                    foreach (var bo in preparedBusinessObjects)
                    {
                        await MELDADEXFlashBridge.Instance.AddJobToHolder(bo, Destination.GlobalCatalog);
                    }
                }
            }).GetAwaiter().GetResult();

            // The list is cleared only after the whole loop succeeds. An exception leaves every
            // entry in place, including jobs that were already queued.
            preparedBusinessObjects.Clear();
            base.CommitSyncData();
        }

        public virtual void BuildJob(string ruleFile, JobOperation jobOperation, IEnumerable<IModel> models, bool addToHolder = true)
        {
            if (models == null || models.Any() == false)
                return;

            // The rule file is resolved next to the executing assembly. For example, an assembly
            // in folder D gives D\RuleFiles\CentralLoyaltyTransaction.xml.
            ruleFile = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), @"RuleFiles", ruleFile);

            Task.Run(async () =>
            {
                using (var connection = new SqlConnection(MELDADEXFlashBridge.Instance.ConnectionString))
                {
                    await connection.OpenAsync();
                    SyncGuidHelpers.GenerateSyncGuidFromCurrentSettings();

                    using (var meldadexJobGenerator = new MELDEZOLoyaltyJobGenerator(connection))
                    {
                        // All models for this operation go into a single generated business
                        // object.
                        var bo = meldadexJobGenerator.GenerateJob(ruleFile, jobOperation, MELDADEXFlashBridge.Instance.OriginalSource, models.ToArray());
                        if (addToHolder)
                        {
                            await MELDADEXFlashBridge.Instance.AddJobToHolder(bo, Destination.GlobalCatalog);
                        }
                        else
                        {
                            preparedBusinessObjects.Add(bo);
                        }
                    }
                }
            }).GetAwaiter().GetResult();
        }
    }
}
