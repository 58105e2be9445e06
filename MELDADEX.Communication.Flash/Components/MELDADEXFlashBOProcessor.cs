using System;
using System.Collections.Concurrent;
using System.Data.SqlClient;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using MELDADEX.Communication.Core.Base;
using MELDADEX.Communication.Core.Base.Generators;
using MELDADEX.Communication.Core.Helpers;
using MELDADEX.Communication.Core.Models;
using MELDADEX.Communication.Flash.Models.DTOPackages;
using MELDADEX.Communication.Flash.Models.VaultEntries;
using Newtonsoft.Json;

namespace MELDADEX.Communication.Flash.Components
{
    /// <summary>
    /// Applies the business objects a hub receives to its database, through the SQL generator of
    /// the program that runs the hub: each second it takes up to RuntimeConfig.BoProcessorBatchSize
    /// jobs of the vault of its own destination, oldest first, runs each one's commands in one
    /// transaction and removes it, then reports its group to the hub, service and module of the
    /// group's FeedbackPath (once all its packages are applied when the group waits for them). A
    /// job that fails stays in the vault, with the error logged, and is tried again.
    /// </summary>
    public abstract class MELDADEXFlashBOProcessor : MELDADEXFlashServiceComponent
    {
        private readonly ConcurrentDictionary<Guid, int> appliedPackages = new ConcurrentDictionary<Guid, int>();
        private CancellationTokenSource cancellation;
        private MELDADEXFlashCustomService customService;
        private MELDADEXFlashOutputGateway outputGateway;

        public abstract ISqlGenerator SqlGenerator { get; }

        /// <summary>
        /// Reports go to the background extensions of this hub, or over the output wire to the hub
        /// the feedback path names.
        /// </summary>
        public void Start(MELDADEXFlashCustomService customService, MELDADEXFlashOutputGateway outputGateway)
        {
            this.customService = customService;
            this.outputGateway = outputGateway;
            cancellation = new CancellationTokenSource();
            var token = cancellation.Token;
            Task.Run(async () =>
            {
                while (!token.IsCancellationRequested)
                {
                    try
                    {
                        Process();
                    }
                    catch (Exception ex)
                    {
                        Logger.Error(ex);
                    }
                    await Task.Delay(1000, token).ContinueWith(_ => { });
                }
            });
        }

        public void Stop()
        {
            cancellation?.Cancel();
        }

        private void Process()
        {
            var vault = FlashContext.GetRelatedVaults(CurrentDestination).FirstOrDefault();
            if (vault == null)
            {
                return;
            }
            foreach (var entry in vault.GetTopAvailableBO(Config.RuntimeConfig.BoProcessorBatchSize).Where(o => o.DataRootType == DataRootType.BusinessObject))
            {
                Apply(entry, () => vault.Delete<BusinessObjectHolder>(entry.SyncGuid));
            }
        }

        /// <summary>
        /// Applies one job, then runs applied (its removal from the vault) and reports its group;
        /// false, with the error logged, when it could not be applied.
        /// </summary>
        public bool Apply(BusinessObjectHolder entry, Action applied = null)
        {
            BusinessObject businessObject;
            try
            {
                businessObject = JsonConvert.DeserializeObject<BusinessObject>(DataStringHelper.Decompress(entry.Data));
                Apply(businessObject);
            }
            catch (Exception ex)
            {
                Logger.Error($"Job {entry.SyncGuid} ({entry.PackageName}) could not be applied: {ex}");
                return false;
            }
            applied?.Invoke();
            Report(businessObject.Group);
            return true;
        }

        private void Apply(BusinessObject businessObject)
        {
            var commands = SqlGenerator.GenerateCommand(businessObject);
            using (var connection = new SqlConnection(Config.MainDatabaseConnectionString))
            {
                connection.Open();
                using (var transaction = connection.BeginTransaction())
                {
                    foreach (var command in commands)
                    {
                        command.Connection = connection;
                        command.Transaction = transaction;
                        command.ExecuteNonQuery();
                    }
                    transaction.Commit();
                }
            }
        }

        private void Report(BusinessObjectGroup group)
        {
            if (string.IsNullOrEmpty(group?.FeedbackPath))
            {
                return;
            }
            if (group.WaitForAllPackages && appliedPackages.AddOrUpdate(group.Id, 1, (_, count) => count + 1) < group.TotalGroupPackages)
            {
                return;
            }
            appliedPackages.TryRemove(group.Id, out _);
            var package = new RMHDTOFeedbackBoGroupStatusPackage { PackageId = group.Id, Data = group.Data, FeedbackPath = group.FeedbackPath };
            int.TryParse(group.FeedbackPath.Split('/')[0], out var storeId);
            var destination = new Destination(storeId);
            if (destination == CurrentDestination)
            {
                customService.FeedbackBoGroupStatus(package);
            }
            else if (!outputGateway.FeedbackBoGroupStatus(destination, package))
            {
                Logger.Error($"The report on group {group.Id} ({group.Name}) could not reach hub {destination}.");
            }
        }
    }
}
