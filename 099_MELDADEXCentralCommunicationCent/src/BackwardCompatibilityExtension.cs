/*
 * Runs as a background extension that moves jobs between the classic Central SQL table
 * CentralHolderUpstream and Flash vaults, switching direction on each successful run.
 * Initialization stops and disables the classic worksheet Windows service, builds the store
 * configuration, and files each store's vault as either upgraded or classic. One run then either
 * moves up to 20 vault business objects per classic store into the SQL table, or moves up to 20
 * table rows per upgraded store into the vault. Each store is handled by its own task, and the run
 * blocks until all of them finish. Payloads are converted between the two encodings on the way.
 */
namespace MELDADEX.Central.Communication.Central.Extension.BackwardCompatibility;

using Newtonsoft.Json;
using MELDADEX.Central.Communication.Central.Extension.BackwardCompatibility.Helpers;
using MELDADEX.Central.Communication.Central.Extension.BackwardCompatibility.Models;
using MELDADEX.Communication.Core.Base;
using MELDADEX.Communication.Core.Helpers;
using MELDADEX.Communication.Core.Models;
using MELDADEX.Communication.Core.Models.Field;
using MELDADEX.Communication.Core.Models.Jobs;
using MELDADEX.Communication.Flash.Arguments;
using MELDADEX.Communication.Flash.Components;
using MELDADEX.Communication.Flash.Components.BaseClasses;
using MELDADEX.Communication.Flash.Components.Services.Extensions;
using MELDADEX.Communication.Flash.Models.VaultEntries;
using MELDADEX.Framework.Enums;
using MELDADEX.Framework.Helpers;
using MELDADEX.Framework.Structural;
using MELDADEX.Framework.Structural.BaseClasses;
using System;
using System.Collections.Generic;
using System.Composition;
using System.Data.Common;
using System.Data.SqlClient;
using System.Linq;
using System.ServiceProcess;
using System.Threading.Tasks;

/// <summary>
/// MEF export, so the host discovers this class as an IRMHFlashBackgroundExtension.
/// </summary>
[Export(typeof(IRMHFlashBackgroundExtension))]
public class BackwardCompatibilityExtension : MELDADEXFlashBackgroundExtensionBase
{
    /// <summary>
    /// Caps how many jobs one store moves per run, in both directions (SELECT TOP and
    /// GetTopAvailableBO).
    /// </summary>
    private const int JobsPerRound = 20;
    private const string ClassicWorksheetService = "MELDADEX Worksheet Processor";
    /// <summary>
    /// Vaults of stores not marked Upgraded, keyed by StoreId; their entries are drained into the
    /// classic table.
    /// </summary>
    private readonly Dictionary<int, IRMHFlashVault> classicVaults = new();
    /// <summary>
    /// Vaults of upgraded stores, keyed by StoreId; they are filled from the classic table.
    /// </summary>
    private readonly Dictionary<int, IRMHFlashVault> flashVaults = new();
    /// <summary>
    /// False means the next run copies vault to classic; it flips only when a run's copy returns
    /// without throwing, so a failed run repeats the same direction.
    /// </summary>
    private bool toClassic = false;
    /// <summary>
    /// Set for the duration of one run so a run that overlaps a still-running one returns at once.
    /// </summary>
    private bool isProcessing = false;
    private BackwardCompatibilityConfig config;

    public override string Name => "BackwardCompatibility";

    public override Guid ExtensionGuid => new Guid("{521B9848-F964-4D0F-9E21-4A2F1FADB067}");

    /// <summary>
    /// Converts the configured seconds to milliseconds, for example 15 becomes 15000; before config
    /// is built the null propagates and 10000 is used.
    /// </summary>
    public override int ProcessInterval => config?.JobProcessInterval * 1000 ?? 10000;

    protected override void OnInitialize(MELDADEXFlashExtensionInitArgument argument)
    {
        base.OnInitialize(argument);

        // Runs before the configuration is built and before any copying; its failures are only
        // logged.
        StopClassicWorksheetService();

        // OnInitialize is synchronous, so the async config build is run to completion here;
        // BuildConfig also saves the reconciled configuration.
        config = AsyncHelper.RunSync(async () => await ExtensionConfigHelper.BuildConfig(this.ConnectionString, this.FlashContext.Config, this.ExtensionConfig));

        foreach (var item in config.StoreConfigs)
        {
            // First() throws if the store has no related vault, which aborts initialization for
            // the stores that follow.
            var vault = this.FlashContext.GetRelatedVaults(new Destination(item.StoreId)).First();

            // Upgraded decides the direction for this store; TryAdd keeps the first vault if a
            // StoreId appears twice.
            if (item.Upgraded)
            {
                flashVaults.TryAdd(item.StoreId, vault);
            }
            else
            {
                classicVaults.TryAdd(item.StoreId, vault);
            }
        }
    }

    private void StopClassicWorksheetService()
    {
        this.Logger.Info("Stop the classic Worksheet Service.");

        try
        {
            // Matches the exact service name; null means the service is not installed on this
            // machine.
            var service = ServiceController.GetServices().SingleOrDefault(s => s.ServiceName == ClassicWorksheetService);

            if (service == null)
            {
                this.Logger.Info("Cannot find the classic Worksheet Service.");
                return;
            }

            // A stopped or stopping service is left as is, including its start mode.
            if (service.Status.Equals(ServiceControllerStatus.Stopped) || service.Status.Equals(ServiceControllerStatus.StopPending))
            {
                this.Logger.Info("The classic Worksheet Service already stopped.");
                return;
            }

            ServiceHelper.StopService(ClassicWorksheetService, 30);
            // Waits one second after the stop request before the start mode is changed.
            AsyncHelper.DelaySync(1000);

            // Reads StartType from the controller fetched above and switches it to Disabled so the
            // service does not come back on the next start.
            if (service.StartType != ServiceStartMode.Disabled)
            {
                this.Logger.Info("Disabled The classic Worksheet Service.");
                ServiceHelper.ChangeStartMode(ClassicWorksheetService, MELDADEXServiceStartMode.Disabled);
            }
        }
        catch (Exception ex)
        {
            // Any failure while stopping or disabling is logged and initialization continues.
            this.Logger.Error(ex);
        }
    }

    /// <summary>
    /// All copying is done synchronously inside this call; the returned task is always already
    /// completed.
    /// </summary>
    protected override Task OnExecuteAsync()
    {
        if (isProcessing)
        {
            return Task.CompletedTask;
        }

        isProcessing = true;

        try
        {
            // The first run after initialization copies to classic, because toClassic starts as
            // false.
            if (!toClassic)
            {
                CopyToClassic();
            }
            else
            {
                CopyToFlash();
            }

            toClassic = !toClassic;
        }
        catch (Exception ex)
        {
            this.Logger.Error(ex);
        }
        finally
        {
            isProcessing = false;
        }

        return Task.CompletedTask;
    }

    /// <summary>
    /// Starts one copy per upgraded store and blocks until every one ends; each per-store task logs
    /// its own errors.
    /// </summary>
    private void CopyToFlash()
    {
        List<Task> tasks = new();

        foreach (var storeId in flashVaults.Keys)
        {
            tasks.Add(CopyToFlash(storeId));
        }

        Task.WaitAll(tasks.ToArray());
    }

    private async Task CopyToFlash(int storeID)
    {
        try
        {
            // Get records from Central Jobs
            string sql = $" SELECT TOP({JobsPerRound}) [SyncGuid], [Job], [Date], [StoreID] FROM [dbo].[CentralHolderUpstream] WITH (NOLOCK) " +
                $"WHERE [JOB] IS NOT NULL AND [StoreID] = {storeID} " +
                $"ORDER BY [Date]";

            // Oldest rows first for this store, skipping rows whose Job is null, at most
            // JobsPerRound of them.
            var jobs = await DataHelpers.Map<JobToProcess>(this.ConnectionString, sql);

            // No rows means nothing is logged and nothing is deleted.
            if (jobs.Count == 0)
            {
                return;
            }

            this.Logger.Info($"Start copying {jobs.Count} jobs of store {storeID} from Classic to Flash.");

            var vault = flashVaults[storeID];

            string deleteCommands = string.Empty;

            // All inserts for this store share one vault AutoTransaction; the SQL deletes run only
            // after this scope ends, so a conversion or insert exception skips them and the rows
            // stay in the table for a later run.
            using (vault.AutoTransaction())
            {
                foreach (var job in jobs)
                {
                    bool forward = false;

                    // The SyncGuid is reused as the vault key, and the forwarded flag is read out
                    // of the job while it is converted.
                    var entry = new BusinessObjectHolder()
                    {
                        SyncGuid = job.SyncGuid,
                        Data = ConvertToFlashJob(job.Job, out forward),
                        Destination = new(storeID),
                        DataRootType = DataRootType.BusinessObject,
                        Date = job.Date,
                        PackageName = "Copy from Classic Central",
                        IsFowardedJob = forward
                    };

                    vault.Insert(entry);

                    // Collects one DELETE per copied row so that all of them run later as a single
                    // batch.
                    deleteCommands += $"DELETE FROM [CentralHolderUpstream] WHERE [SyncGuid] = '{job.SyncGuid}'\r\n";
                }
            }

            if(!string.IsNullOrWhiteSpace(deleteCommands))
            {
                await DataHelpers.ExecuteNonQueryAsync(this.ConnectionString, deleteCommands);
            }

            this.Logger.Event(Destination.Central.ToString(), storeID.ToString(), $"Copied {jobs.Count} jobs of store {storeID} from Classic to Flash.");
        }
        catch (Exception ex)
        {
            this.Logger.Error(ex);
        }
    }

    /// <summary>
    /// Unwraps the classic payload: the row text is decompressed if needed and parsed as a
    /// DataRootObject; if its Data is itself compressed, that is decompressed and parsed as a
    /// second DataRootObject. The inner Data is then re-compressed with DataStringHelper for the
    /// vault.
    /// </summary>
    private string ConvertToFlashJob(string data, out bool isForwardedJob)
    {
        isForwardedJob = false;

        if (DataStringHelper.IsCompressed(data))
        {
            data = DataStringHelper.Decompress(data);
        }

        var dbj = JsonConvert.DeserializeObject<DataRootObject>(data);

        // Only one more nested layer is unwrapped here.
        if (DataStringHelper.IsCompressed(dbj.Data))
        {
            dbj.Data = DataStringHelper.Decompress(dbj.Data);
            dbj = JsonConvert.DeserializeObject<DataRootObject>(dbj.Data);
        }

        // Parses the payload as a BusinessObject only to read IsForwardedJob; if parsing fails the
        // flag stays false and the payload is still returned.
        try
        {
            var bo = JsonConvert.DeserializeObject<BusinessObject>(dbj.Data);
            isForwardedJob = bo.IsForwardedJob;
        }
        catch
        {
        }

        return DataStringHelper.Compress(dbj.Data);
    }

    /// <summary>
    /// Same fan-out as CopyToFlash, over the classic stores.
    /// </summary>
    private void CopyToClassic()
    {
        List<Task> tasks = new();

        foreach (var storeId in classicVaults.Keys)
        {
            tasks.Add(CopyToClassic(storeId));
        }

        Task.WaitAll(tasks.ToArray());
    }

    private async Task CopyToClassic(int storeID)
    {
        // Read outside the try, so a store with no pending jobs is skipped without touching its
        // vault; an exception here reaches Task.WaitAll and the run's outer catch.
        int pendingJobsOfDestination = this.FlashContext.PendingJobsCount[new Destination(storeID)];

        if (pendingJobsOfDestination <= 0)
        {
            return;
        }

        try
        {
            var vault = classicVaults[storeID];

            var entries = vault.GetTopAvailableBO(JobsPerRound).ToList();

            if (entries.Count == 0)
            {
                return;
            }

            // Only entries whose INSERT succeeded are recorded here, and only these are later
            // deleted from the vault.
            List<Guid> processedEntries = new();

            this.Logger.Info($"Start copying {entries.Count} jobs of store {storeID} from Flash to Classic.");

            // All inserts for this store run in one SQL transaction on one reused command.
            using (var connection = new SqlConnection(this.ConnectionString))
            {
                await connection.OpenAsync();

                using (var transaction = connection.BeginTransaction())
                {
                    using (var command = connection.CreateCommand())
                    {
                        command.Transaction = transaction;
                        // The store ID is the same for every row, so it is written into the
                        // command text; the other three values are bound for each entry.
                        command.CommandText = $"INSERT INTO [dbo].[CentralHolderUpstream] ([SyncGuid], [Date], [StoreId] ,[Job]) VALUES (@SyncGuid, @Date, '{storeID}', @Job)";

                        foreach (var entry in entries)
                        {
                            // The command is reused, so each entry's parameters are cleared before
                            // the next set is added.
                            command.Parameters.Clear();

                            command.Parameters.Add(new SqlParameter("SyncGuid", entry.SyncGuid));
                            command.Parameters.Add(new SqlParameter("Date", entry.Date));
                            command.Parameters.Add(new SqlParameter("Job", ConvertToClassicJob(entry, storeID)));

                            try
                            {
                                await command.ExecuteNonQueryAsync();
                                processedEntries.Add(entry.SyncGuid);
                            }
                            catch (Exception ex)
                            {
                                // A failed insert is logged and skipped; the loop continues with
                                // the next entry.
                                this.Logger.Error(ex);
                            }
                        }
                    }

                    // Commits after the loop; if Commit throws, the outer catch logs it and no
                    // vault entries are deleted.
                    transaction.Commit();
                }
            }

            // Vault entries are deleted only after the commit, so an entry leaves the vault only
            // once its row is stored.
            if (processedEntries.Count > 0)
            {
                using (vault.AutoTransaction())
                {
                    foreach (var guid in processedEntries)
                    {
                        vault.Delete<BusinessObjectHolder>(guid);
                    }
                }
            }

            this.Logger.Event(Destination.Central.ToString(), storeID.ToString(), $"Copied {entries.Count} jobs of store {storeID} from Flash to Classic.");
        }
        catch (Exception ex)
        {
            this.Logger.Error(ex);
        }
    }

    /// <summary>
    /// Decompresses the vault payload and re-encodes it for the classic table according to
    /// DataRootType.
    /// </summary>
    private string ConvertToClassicJob(BusinessObjectHolder entry, int storeID)
    {
        string ret = DataStringHelper.Decompress(entry.Data);

        // Business objects get the forwarded flag and the store as destination, lose parts meant
        // for other stores, and are reserialized without defaults or nulls, with enum names as
        // strings; the result is not compressed.
        if (entry.DataRootType == DataRootType.BusinessObject)
        {
            var bo = JsonConvert.DeserializeObject<BusinessObject>(ret);

            bo.IsForwardedJob = entry.IsFowardedJob;
            bo.Destination = storeID.ToString();

            FilterJobsForCurrentDestination(bo.Jobs, storeID);

            ret = JsonConvert.SerializeObject(bo, new JsonSerializerSettings()
            {
                DefaultValueHandling = DefaultValueHandling.IgnoreAndPopulate,
                NullValueHandling = NullValueHandling.Ignore,
                Converters = new List<JsonConverter>
                {
                    new Newtonsoft.Json.Converters.StringEnumConverter()
                }
            });

            return ret;
        }
        else if (entry.DataRootType == DataRootType.Image)
        {
            var imageInfo = new DataRootObject()
            {
                Data = ret,
                DataRootType = DataRootType.Image,
                OriginalSyncGuid = entry.SyncGuid,
                Version = 2
            };

            ret = JsonConvert.SerializeObject(imageInfo, Formatting.Indented);

            return ClassicCompressHelper.CompressString(ret);
        }
        else
        {
            return ret;
        }
    }

    /// <summary>
    /// Removes, recursively, whatever is addressed to other stores: a job whose Destination is not
    /// None and does not contain storeID is removed along with its linked jobs; for each job that
    /// is kept, its LinkedJobs are filtered the same way and its Fields and ForeignFields are
    /// pruned by the same test. ToList snapshots allow removal while iterating. Example: filtering
    /// for store 4, a job for stores 3 and 5 is dropped, while a job with Destination None is kept.
    /// </summary>
    private void FilterJobsForCurrentDestination(JobCollection jobs, int storeID)
    {
        foreach (var job in jobs.ToList())
        {
            if (job.Destination != (int)Destination.None && !job.Destination.Contains(storeID))
            {
                jobs.Remove(job);
                continue;
            }

            if (job.LinkedJobs != null && job.LinkedJobs.Count > 0)
            {
                this.FilterJobsForCurrentDestination(job.LinkedJobs, storeID);
            }

            foreach (var field in job.Fields.ToList())
            {
                if (field.Destination != (int)Destination.None && !field.Destination.Contains(storeID))
                {
                    job.Fields.Remove(field);
                }
            }

            foreach (var field in job.ForeignFields.ToList())
            {
                if (field.Destination != (int)Destination.None && !field.Destination.Contains(storeID))
                {
                    job.ForeignFields.Remove(field);
                }
            }
        }
    }
}
