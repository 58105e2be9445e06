/*
 * Runs worksheet uploads as a background extension that hands each worksheet style to its own
 * registered processor and tracks progress with two flags. OnInitialize registers one processor
 * per style into Processors. Each processor is initialised with this extension's connection
 * string, context, hub proxy, logger and Config. Each OnExecuteAsync call skips while IsProcessing
 * is set; otherwise it first drains pending store jobs through ProcessWorksheet and Process if
 * IsModelProcessing is set, then picks one effective WorksheetStore, lets its processor prepare
 * it, and sets IsModelProcessing. OnFeedbackBoGroupStatus routes store feedback to the matching
 * processor and writes completion status and history rows.
 */
using MELDADEX.Communication.Core.Models;
using MELDADEX.Communication.Flash.Arguments;
using MELDADEX.Communication.Flash.Models.DTOPackages;
using MELDADEX.Central.Communication.Central.Worksheet;
using MELDADEX.Central.Communication.Central.Worksheet.Processors;
using MELDADEX.Central.Communication.Central.Worksheet.Processors.Arguments;
using MELDADEX.Central.Communication.Central.Extension.Worksheet.Models;
using MELDADEX.Communication.Flash.Components.BaseClasses;
using MELDADEX.Communication.Flash.Components.Services.Extensions;
using MELDADEX.Framework.Helpers;
using MELDADEX.Framework.SQL;
using MELDADEX.Framework.Structural;
using System.Collections.Concurrent;
using System.Composition;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Threading.Tasks;
using System;
using MELDADEX.Central.Communication.Central.Extension.Worksheet.Helpers;

namespace MELDADEX.Central.Communication.Central.Components
{
    [Export(typeof(IRMHFlashBackgroundExtension))]
    public class MELDEZOCentralWorksheetExtension : MELDADEXFlashBackgroundExtensionBase
    {
        /// <summary>
        /// Reported as Name and stamped on every job built by WorkSheetJobGenerator as its module
        /// name.
        /// </summary>
        public static readonly string WorksheetModuleName = "MELDEZO Worksheet";
        /// <summary>
        /// Store cap used by GetPendingWorksheetStyle: a store is only queried while its pending
        /// job count is strictly below this, so a store with exactly 50 pending is skipped.
        /// </summary>
        public const int MaximumJobsInStore = 50;
        public MELDEZOCentralWorksheetExtension()
        {
            // Keyed by worksheet style; filled in RegisterProcessors and read by Process,
            // OnExecuteAsync and OnFeedbackBoGroupStatus.
            this.Processors = new ConcurrentDictionary<int, IWorksheetProcessor>();
        }

        /// <summary>
        /// Set for the duration of a ProcessWorksheet pass and checked first by OnExecuteAsync, so
        /// a call made meanwhile returns at once instead of starting a second pass.
        /// </summary>
        public bool IsProcessing
        {
            get;
            private set;
        }

        /// <summary>
        /// Cleared only by ProcessComplete: when a pass finds no pending jobs or processes none, or
        /// when preparing a worksheet throws.
        /// </summary>
        public bool IsModelProcessing
        {
            get;
            private set;
        }

        protected ConcurrentDictionary<int, IWorksheetProcessor> Processors { get; }

        public override string Name
        {
            get
            {
                return WorksheetModuleName;
            }
        }

        public override Guid ExtensionGuid
        {
            get
            {
                return new Guid("CDAB8CEE-1F8C-456D-BBA5-BB32F4B85F69");
            }
        }

        public override bool UseCustomConfig
        {
            get
            {
                return true;
            }
        }

        private WorksheetConfig config;
        /// <summary>
        /// Built from ExtensionConfig once InitArgument is present and cached from then on; before
        /// that each read returns a fresh, uncached default WorksheetConfig, so reads after
        /// initialisation still get the real configuration.
        /// </summary>
        public WorksheetConfig Config
        {
            get
            {
                if (this.config == null)
                {
                    if (this.InitArgument != null)
                    {
                        this.config = ExtensionConfigHelper.BuildConfig(this.ExtensionConfig);
                    }
                    else
                    {
                        return new WorksheetConfig();
                    }
                }

                return this.config;
            }
        }

        /// <summary>
        /// Dispatches one store job to the processor registered for its style. A missing processor
        /// is logged and reported through ProcessFailed, which clears IsProcessing, and yields
        /// false so the caller does not count the job as processed.
        /// </summary>
        public async Task<bool> Process(WorksheetStoreJob worksheetStoreJob)
        {
            if (!this.Processors.ContainsKey(worksheetStoreJob.WorksheetStyle))
            {
                this.Logger.Error($"Processor for {worksheetStoreJob.WorksheetStyle} haven't been implemented yet.");
                this.ProcessFailed(new NotImplementedException($"Processor for {worksheetStoreJob.WorksheetStyle} haven't been implemented yet."));
                return false;
            }
            bool result;
            // Styles 330 and 340 receive the whole job; every other style is called with only the
            // job's StoreID.
            if (worksheetStoreJob.WorksheetStyle == 330 || worksheetStoreJob.WorksheetStyle == 340)
            {
                result = await this.Processors[worksheetStoreJob.WorksheetStyle].Process(worksheetStoreJob);
            }
            else
            {
                result = await this.Processors[worksheetStoreJob.WorksheetStyle].Process(worksheetStoreJob.StoreID);
            }
            return result;
        }

        protected override void OnInitialize(MELDADEXFlashExtensionInitArgument argument)
        {
            base.OnInitialize(argument);

            // Runs after base initialisation, so each processor is built with the connection
            // string, logger and configuration in place at that point.
            this.RegisterProcessors();
        }

        protected override async Task OnExecuteAsync()
        {
            try
            {
                // A drain pass is still running; this call does nothing.
                if (this.IsProcessing)
                {
                    return;
                }

                if (this.IsModelProcessing)
                {
                    // Drains pending store jobs for the worksheet prepared on an earlier call
                    // before another worksheet is looked up.
                    await this.ProcessWorksheet();
                }

                WorksheetStore worksheetStore = await this.GetEffectiveWorksheet();
                try
                {
                    if (worksheetStore != null)
                    {
                        this.Logger.Event(Destination.Central, new Destination(worksheetStore.StoreID), $"Preparing Worksheet {worksheetStore.Style} (ID: {worksheetStore.WorksheetID}) - {worksheetStore.Title} for Store {worksheetStore.StoreID}");
                        // The indexer throws if no processor is registered for this style; the
                        // catch below then logs it and resets both flags.
                        await this.Processors[worksheetStore.Style].PrepareForProcess(worksheetStore);
                        this.Logger.Event(Destination.Central, new Destination(worksheetStore.StoreID), $"Start uploading Worksheet {worksheetStore.Style} (ID: {worksheetStore.WorksheetID}) - {worksheetStore.Title} to Store {worksheetStore.StoreID}");

                    }
                    // Reached even when no worksheet matched, so the next call still runs a drain
                    // pass for any pending jobs.
                    this.IsModelProcessing = true;
                    return;
                }
                catch (Exception ex)
                {
                    // Preparation failures reset both flags through ProcessFailed and
                    // ProcessComplete.
                    this.Logger.Error($"worksheet style {worksheetStore.Style} processing failed :{worksheetStore.WorksheetID} with error:{ex.Message}");
                    this.ProcessFailed(ex);
                    this.ProcessComplete();
                    return;
                }
            }
            catch (Exception ex)
            {
                // This outer catch only logs; both flags keep whatever values they had.
                this.Logger.Error(ex);
            }
        }

        protected override void OnFeedbackBoGroupStatus(RMHDTOFeedbackBoGroupStatusPackage package)
        {
            base.OnFeedbackBoGroupStatus(package);

            // The async database work is run to completion synchronously because this override
            // returns void.
            AsyncHelper.RunSync(async () =>
            {
                try
                {
                    using (var connection = new SqlConnection(this.ConnectionString))
                    {
                        await connection.OpenAsync();
                        // Finds the worksheet style behind the WorksheetStore row whose SyncGuid
                        // matches the package id, so the feedback reaches the right processor.
                        string query = @"
                                    SELECT Worksheet.Style 
                                    FROM WorksheetStore 
                                    INNER JOIN Worksheet ON Worksheet.ID = WorksheetStore.WorksheetID
                                    WHERE WorksheetStore.SyncGuid = @PackageId";
                        int? style;
                        using (var command = new SqlCommand(query, connection))
                        {
                            command.Parameters.AddWithValue("@PackageId", Convert.ToString(package.PackageId));
                            // The as int? cast turns both a missing row (null) and a NULL column
                            // (DBNull) into no value, which skips processor dispatch but still
                            // runs the status batch below.
                            style = await command.ExecuteScalarAsync() as int?;
                        }
                        if (style.HasValue)
                        {
                            // Throws when the style has no registered processor; the catch then
                            // logs it and the status batch below does not run.
                            await this.Processors[style.Value].ProcessFeedbackBoGroupStatus(package);
                        }
                        // One batch: marks matching WorksheetStore rows completed with or without
                        // errors, except style 330 rows with Originator 0; adds a WorksheetHistory
                        // row for every matching store, excluded ones included, with its current
                        // status; then for non-330 worksheets still InProcess whose lowest store
                        // status has reached CompletedSuccessfully, sets the worksheet status to
                        // the highest store status. E.g. three stores all at or above
                        // CompletedSuccessfully give the worksheet the largest of their three
                        // values.
                        query = $@"
								UPDATE [WorksheetStore] SET [WorksheetStore].[Status] = {(package.HasFailed ? WorksheetStatus.CompletedWithErrors : WorksheetStatus.CompletedSuccessfully)}
                            FROM [WorksheetStore] INNER JOIN [Worksheet] ON [Worksheet].[ID] = [WorksheetStore].[WorksheetID]
								WHERE [WorksheetStore].[SyncGuid] = @PackageId AND ([Worksheet].[Style] <> 330 OR [WorksheetStore].[Originator] <> 0)
								
								INSERT INTO [WorksheetHistory]([WorksheetID], [Status], [StoreID], [Comment])
								SELECT [WorksheetStore].[WorksheetID], [WorksheetStore].[Status], [WorksheetStore].[StoreID], '{(package.HasFailed ? WorksheetStatus.CompletedWithErrorsComment : WorksheetStatus.CompletedSuccessfullyComment)}' AS [Comment]                                
									FROM [WorksheetStore] WHERE [WorksheetStore].[SyncGuid] = @PackageId;

								UPDATE [Worksheet] SET [Status] = (SELECT MAX([Status]) FROM [WorksheetStore] WHERE [WorksheetStore].[WorksheetID] = [Worksheet].ID)
								WHERE  [STYLE]<>330 AND  [Status] = {(int)WorksheetStatus.InProcess}
									AND    (SELECT MIN([Status]) FROM [WorksheetStore] WITH (NOLOCK) WHERE [WorksheetStore].[WorksheetID] = [Worksheet].[ID]) >= {(int)WorksheetStatus.CompletedSuccessfully};";
                        using (var command = new SqlCommand(query, connection))
                        {
                            command.Parameters.AddWithValue("@PackageId", Convert.ToString(package.PackageId));
                            await command.ExecuteNonQueryAsync();
                        }

                    }
                }
                catch (Exception ex)
                {
                    this.Logger.Error(ex);
                }
            });
        }
        private async Task ProcessWorksheet()
        {
            // Set first so OnExecuteAsync calls made during this pass return early.
            this.IsProcessing = true;
            List<WorksheetStoreJob> pendingWorksheetStyles = null;
            try
            {
                pendingWorksheetStyles = await this.GetPendingWorksheetStyle();
                // No store is under the job cap, or none has a waiting job: both flags are
                // cleared.
                if (pendingWorksheetStyles == null || pendingWorksheetStyles.Count == 0)
                {
                    this.ProcessComplete();
                    return;
                }
            }
            catch (Exception ex)
            {
                // A query failure clears only IsProcessing, leaving IsModelProcessing set.
                this.Logger.Error(ex);
                this.IsProcessing = false;
                return;
            }
            if (pendingWorksheetStyles == null)
            {
                return;
            }
            // Tracks whether any processor reported success; if none did, ProcessComplete clears
            // both flags after the loop.
            bool hasProcessed = false;
            foreach (WorksheetStoreJob storeJob in pendingWorksheetStyles)
            {
                try
                {
                    if (await this.Process(storeJob))
                    {
                        hasProcessed = true;
                    }
                }
                catch (Exception ex)
                {
                    this.Logger.Error($"Worksheet style {storeJob.WorksheetStyle} (Worksheet Store ID: {storeJob.WorksheetStoreID}) processing failed with error:{ex.Message}");
                    // A throwing processor is logged and skipped so the remaining stores in this
                    // pass still get their job.
                    this.ProcessFailed(ex);
                    continue;
                }
            }
            if (!hasProcessed)
            {
                this.ProcessComplete();
            }
            this.IsProcessing = false;
        }

        /// <summary>
        /// Each processor is stored under its own WorksheetStyle; two with the same style leave
        /// only the later one registered.
        /// </summary>
        private void RegisterProcessors()
        {
            RegisterProcessor(new Worksheet251Processor());
            RegisterProcessor(new Worksheet320Processor());
            RegisterProcessor(new Worksheet252Processor());
            RegisterProcessor(new Worksheet303Processor());
            RegisterProcessor(new Worksheet304Processor());
            RegisterProcessor(new Worksheet200Processor());
            RegisterProcessor(new Worksheet501Processor());
            RegisterProcessor(new Worksheet261Processor());
            RegisterProcessor(new Worksheet340Processor());
            RegisterProcessor(new Worksheet330Processor());
            RegisterProcessor(new Worksheet351Processor());
            RegisterProcessor(new Worksheet321Processor());
            RegisterProcessor(new Worksheet322Processor());
            RegisterProcessor(new Worksheet308Processor());
        }

        /// <summary>
        /// The cast throws InvalidCastException if a processor does not implement
        /// IRMHInitializableComponent of WorksheetProcessorInitArgument, and that exception leaves
        /// OnInitialize.
        /// </summary>
        private void RegisterProcessor(IWorksheetProcessor processor)
        {
            ((IRMHInitializableComponent<WorksheetProcessorInitArgument>)processor).Initialize(new WorksheetProcessorInitArgument
            {
                ConnectionString = this.ConnectionString,
                FlashContext = this.FlashContext,
                HubProxy = this.HubProxy,
                Logger = this.Logger,
                WorksheetConfig = this.Config,
            });
            this.Processors[processor.WorksheetStyle] = processor;
        }

        /// <summary>
        /// Ends the current cycle by clearing both flags.
        /// </summary>
        private void ProcessComplete()
        {
            this.IsProcessing = false;
            this.IsModelProcessing = false;
        }

        /// <summary>
        /// Logs the message and clears IsProcessing only, so IsModelProcessing keeps its value for
        /// the next call.
        /// </summary>
        private void ProcessFailed(Exception exception)
        {
            if (exception != null)
            {
                this.Logger.Info("An exception occured while reading job to process queue:\n" + exception.Message);
            }
            this.IsProcessing = false;
        }
        /// <summary>
        /// Returns one WorksheetStore row that is approved or in process, not yet processed, whose
        /// worksheet's effective date has passed and whose style is in the listed set, with style
        /// 330 only when Originator is non-zero; null when none match. TOP (1) has no ORDER BY, so
        /// which of several matches comes back is not fixed.
        /// </summary>
        private async Task<WorksheetStore> GetEffectiveWorksheet()
        {
            string query = $@"
							SELECT TOP (1) [WorksheetStore].*, [Worksheet].[Style], [Worksheet].[Title], [Worksheet].[EffectiveDate]
							FROM [WorksheetStore] WITH (NOLOCK), [Worksheet] WITH (NOLOCK)
							WHERE       [WorksheetStore].[WorksheetID] = [Worksheet].[ID]
									AND ([WorksheetStore].[Status] = {(int)WorksheetStatus.ApprovedForProcessing} OR [WorksheetStore].[Status] = {(int)WorksheetStatus.InProcess})
									AND [Worksheet].[EffectiveDate] <= GETDATE()
									AND [WorksheetStore].[DateProcessed] IS NULL
									AND (
									[WORKSHEET].[STYLE] IN (251,252,303,304,320,321,322,340,351,261,501,308) OR
									([WORKSHEET].[STYLE]=330 AND [WORKSHEETSTORE].ORIGINATOR<>0)
									)";

            return (await this.ConnectionString.Map<WorksheetStore>(query)).FirstOrDefault();
        }

        /// <summary>
        /// Returns the jobs for one pass, at most one per store, or null when no store is under the
        /// cap.
        /// </summary>
        private async Task<List<WorksheetStoreJob>> GetPendingWorksheetStyle()
        {
            using (var connection = new SqlConnection(this.ConnectionString))
            {
                await connection.OpenAsync();

                // Stores below MaximumJobsInStore, least loaded first; e.g. counts of 10 for store
                // 3 and 60 for store 7 keep only store 3.
                var storeIds = this.FlashContext.PendingJobsCount
                    .Where(o => o.Value < MaximumJobsInStore)
                    .OrderBy(o => o.Value)
                    .Select(o => o.Key.StoreID);

                if (!storeIds.Any())
                {
                    return null;
                }

                // ROW_NUMBER per StoreID ordered by ID keeps each store's lowest-ID row whose
                // JobSyncGuid equals Guid.Empty and Status is 0: if store 3 has such rows with IDs
                // 12 and 15, only row 12 is returned.
                string query = $@"
							WITH added_row_number AS (
								SELECT *, ROW_NUMBER() OVER (PARTITION BY [StoreID] ORDER BY ID) AS row_number
									FROM	[WorksheetStoreJob]
									WHERE	[StoreID] IN ({string.Join(',', storeIds)}) AND [JobSyncGuid] = '{Guid.Empty}' AND [Status] = 0)
							SELECT * FROM added_row_number WHERE row_number = 1;";

                return await connection.Map<WorksheetStoreJob>(query);
            }
        }
    }
}
