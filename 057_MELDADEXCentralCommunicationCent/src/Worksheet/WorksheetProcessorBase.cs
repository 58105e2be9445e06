/*
 * Turns pending worksheet jobs for one store into business objects and hands them to the flash
 * vaults of that store. PrepareForProcess registers a group for a worksheet store, inserts its
 * WorksheetStoreJob rows and marks the worksheet in process. Process then reads up to
 * ModelsPerPackage pending rows of this style for the store. It builds one business object per row
 * and runs the HQ update commands in one transaction. It then posts each object that did not fail
 * and either deletes or ignores each job row. Groups are cached per worksheet store ID in
 * boGroups, shared by both paths; subclasses supply TableName, WorksheetStyle and the record
 * query.
 */
using MELDADEX.Central.Communication.Central.Components;
using MELDADEX.Central.Communication.Central.Extension.Worksheet.Models;
using MELDADEX.Central.Communication.Central.Worksheet.Processors.Arguments;
using MELDADEX.Central.Communication.Components;
using MELDADEX.Central.Communication.Generators;
using MELDADEX.Central.Communication.Helpers;
using MELDADEX.Communication.Core.Models;
using MELDADEX.Communication.Core.Models.Enums;
using MELDADEX.Communication.Core.Models.Jobs;
using MELDADEX.Communication.Flash.Components;
using MELDADEX.Communication.Flash.Models.DTOPackages;
using MELDADEX.Communication.Flash.Models.VaultEntries;
using MELDADEX.Framework.Helpers;
using MELDADEX.Framework.Logger;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;

namespace MELDADEX.Central.Communication.Central.Worksheet
{
    /// <summary>
    /// T is the row model mapped from the batch query, so it must expose the columns that query
    /// adds, such as StoreID, StoreJobID and WorksheetStoreID.
    /// </summary>
    public abstract class WorksheetProcessorBase<T> : MELDADEXFlashComponent<WorksheetProcessorInitArgument>, IWorksheetProcessor where T : IWorksheetModel, new()
    {
        /// <summary>
        /// Cache of groups keyed by WorksheetStore ID, filled by GetGroup; entries are added or
        /// replaced but never removed here, so a cached TotalGroupPackages stays as counted until
        /// the group is built again.
        /// </summary>
        protected Dictionary<int, MELDADEX.Communication.Core.Models.BusinessObjectGroup> boGroups = new Dictionary<int, MELDADEX.Communication.Core.Models.BusinessObjectGroup>();
        protected List<string> gcTables = new List<string>()
        {
            "Item","ItemClass","Department","Category","QuantityDiscount", "Schedule", "Supplier","ReasonCode", "Tax", "ItemTax", "Tender"
        };

        #region APIS

        public string ConnectionString { get; private set; }

        public IRMHFlashHubProxy HubProxy => this.InitArgument.HubProxy;

        public IRMHFlashContext FlashContext => this.InitArgument.FlashContext;

        public WorksheetConfig WorksheetConfig => InitArgument.WorksheetConfig;

        public abstract int WorksheetStyle { get; }

        /// <summary>
        /// Rule file sits beside the executing assembly, one per style; for style 5 the path is the
        /// assembly folder followed by \RuleFiles\Worksheet5Rule.xml. The same file drives both job
        /// generation and HQ update generation.
        /// </summary>
        protected virtual string RuleFile => System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + string.Format("\\RuleFiles\\Worksheet{0}Rule.xml", WorksheetStyle);

        [Obsolete()]
        protected virtual string SelectQuery => null;

        /// <summary>
        /// Caps the TOP clause of the batch query and of GetPendingJobs, so one Process call
        /// handles at most this many job rows.
        /// </summary>
        protected virtual int ModelsPerPackage => 100;

        public abstract string TableName { get; }

        #endregion

        #region IWorksheetProcessor

        /// <summary>
        /// Public entry points only forward to virtual On... hooks, so subclasses change behaviour
        /// by overriding the hooks.
        /// </summary>
        public Task<bool> Process(int storeID)
        {
            return OnProcess(storeID);
        }

        public Task<bool> Process(WorksheetStoreJob worksheetStoreJob)
        {
            return OnProcess(worksheetStoreJob);
        }

        public Task PrepareForProcess(WorksheetStore worksheet)
        {
            return OnPrepareForProcess(worksheet);
        }

        public void Complete()
        {
            this.OnComplete();
        }

        public void CompleteWithError()
        {
            this.OnCompleteWithError();
        }

        #endregion

        #region Event methods

        public async Task ProcessFeedbackBoGroupStatus(RMHDTOFeedbackBoGroupStatusPackage package)
        {
            await OnProcessFeedbackBoGroupStatus(package);
        }

        #endregion

        #region Protected

        protected override void OnInitialize(WorksheetProcessorInitArgument argument)
        {
            base.OnInitialize(argument);

            // Every connection this class opens is built from the string kept here.
            this.ConnectionString = argument.ConnectionString;
        }

        /// <summary>
        /// Opens one connection for the whole run so reading, HQ updates and job bookkeeping share
        /// it; it is disposed when the run ends.
        /// </summary>
        protected virtual async Task<bool> OnProcess(int storeID)
        {
            using (var connection = new System.Data.SqlClient.SqlConnection(ConnectionString))
            {
                await connection.OpenAsync();

                return await OnProcess(storeID, connection);
            }
        }

        protected virtual async Task<bool> OnProcess(WorksheetStoreJob worksheetStoreJob)
        {
            using (var connection = new System.Data.SqlClient.SqlConnection(ConnectionString))
            {
                await connection.OpenAsync();

                // Only the job's StoreID is used; the run covers all pending jobs of this style
                // for that store, not just this job.
                return await OnProcess(worksheetStoreJob.StoreID, connection);
            }
        }

        /// <summary>
        /// Runs one batch: read pending rows, build business objects, apply HQ updates, post to
        /// vaults, then settle the job rows. Returns false when nothing was read or built, true
        /// otherwise, even if every model failed.
        /// </summary>
        protected virtual async Task<bool> OnProcess(int storeID, System.Data.SqlClient.SqlConnection connection)
        {
            var selectQuery = OverrideSelectQuery(storeID);

            var models = await DataHelpers.Map<T>(connection, selectQuery);

            if (models == null || models.Count <= 0)
            {
                // An empty batch triggers cleanup of pending jobs left for this store and style,
                // so their worksheets do not stay in process.
                await ClearMissmatchPendingRecords(storeID, connection);

                return false;
            }

            var worksheetModels = await OnBuildJobs(models, connection);

            // The base OnBuildJobs keeps failed entries as well, so this branch only matters for
            // an override that drops models.
            if (worksheetModels == null || worksheetModels.Count == 0)
            {
                return false;
            }

            // Commands are generated only from models whose build did not fail.
            var updateQueries = OnGetUpdateHQDatabaseQuery(worksheetModels, connection);

            // If any command throws, Commit is skipped and the disposed transaction rolls back.
            // Every model is then marked failed, so none is posted and all their jobs become
            // Ignored.
            using (var transaction = connection.BeginTransaction())
            {
                try
                {
                    foreach (var item in updateQueries)
                    {
                        if (item != null)
                        {
                            await DataHelpers.ExecuteNonQueryAsync(transaction, item);
                        }
                    }

                    transaction.Commit();
                }
                catch (Exception e)
                {
                    worksheetModels.ForEach(o => o.Failed = true);

                    MELDEZOLogger.Instance.Error($"WS {WorksheetStyle}: can't process HQ Command.\t Exception: \t {e.ToString()}");
                }
            }

            // Each model is posted separately, so a throw for one marks only that model failed.
            foreach (var worksheetModel in worksheetModels)
            {
                try
                {
                    AddJobToHolder(worksheetModel);
                }
                catch (Exception e)
                {
                    worksheetModel.Failed = true;

                    MELDEZOLogger.Instance.Error($"WS {WorksheetStyle}: can't process {worksheetModel.Model.StoreJobID}\t Exception: \t {e.ToString()}");
                }
            }

            await UpdateWorksheetStoreJob(worksheetModels, connection);

            return true;
        }

        /// <summary>
        /// Returns one container per input model in the same order, failed ones included. One
        /// generator with cached prerequisites is shared across the whole batch.
        /// </summary>
        protected virtual async Task<List<WorksheetModelExt<T>>> OnBuildJobs(List<T> models, System.Data.SqlClient.SqlConnection connection)
        {
            var results = new List<WorksheetModelExt<T>>();

            using (var jobGenerator = new WorksheetJobGeneratorWithCachedPrerequisites(connection))
            {
                foreach (var model in models)
                {
                    // The container is created before the try so a failed build still reaches
                    // UpdateWorksheetStoreJob and its job is marked Ignored.
                    var container = new WorksheetModelExt<T>()
                    {
                        Model = model,
                        JobSyncGuid = SyncGuidHelpers.GenerateSyncGuid()
                    };

                    try
                    {
                        container.JobSyncGuid = SyncGuidHelpers.GenerateSyncGuid();
                        container.BusinessObject = await OnBuildJob(model, connection, jobGenerator);
                        // The group comes from the boGroups cache when present, so a batch usually
                        // queries once per worksheet store.
                        container.BusinessObject.Group = await GetGroup(model.WorksheetStoreID, connection);
                    }
                    catch (Exception e)
                    {
                        container.Failed = true;

                        MELDEZOLogger.Instance.Error($"WS {WorksheetStyle}: can't process {model.StoreJobID}\t Exception: \t {e.ToString()}");
                    }

                    results.Add(container);
                }
            }

            return results;
        }

        /// <summary>
        /// On a cache miss, loads the WorksheetStore row joined with its Worksheet title and builds
        /// the group from it. When a transaction is given, the query runs on it instead of the bare
        /// connection.
        /// </summary>
        protected virtual async Task<BusinessObjectGroup> GetGroup(int worksheetStoreId, System.Data.SqlClient.SqlConnection connection = null, System.Data.SqlClient.SqlTransaction transaction = null)
        {
            if (boGroups.ContainsKey(worksheetStoreId))
            {
                return boGroups[worksheetStoreId];
            }

            var query = $"SELECT TOP(1) [{nameof(WorksheetStore)}].[ID], [{nameof(WorksheetStore)}].[SyncGuid], [{nameof(WorksheetStore)}].[WorksheetID], [{nameof(Worksheet)}].[Title] FROM [{nameof(WorksheetStore)}] INNER JOIN [{nameof(Worksheet)}] ON [{nameof(Worksheet)}].[ID] = [{nameof(WorksheetStore)}].[WorksheetID] WHERE [{nameof(WorksheetStore)}].[ID] = {worksheetStoreId}";

            WorksheetStore worksheetModel = null;

            if (transaction == null)
            {
                worksheetModel = (await DataHelpers.Map<WorksheetStore>(connection, query)).FirstOrDefault();
            }
            else
            {
                worksheetModel = (await DataHelpers.Map<WorksheetStore>(transaction, query)).FirstOrDefault();
            }

            return await GetGroup(worksheetModel, connection, transaction);
        }

        /// <summary>
        /// Counts the subclass table's rows for the worksheet and uses that as TotalGroupPackages;
        /// a worksheet with 250 records gives 250. The group Id is the WorksheetStore SyncGuid, and
        /// the feedback path points back to this service's worksheet module.
        /// </summary>
        protected virtual async Task<BusinessObjectGroup> GetGroup(WorksheetStore worksheetStore, System.Data.SqlClient.SqlConnection connection = null, System.Data.SqlClient.SqlTransaction transaction = null)
        {
            var totalCount = 0;

            var query = $"SELECT COUNT(1) FROM[{TableName}] WITH(NOLOCK) WHERE [{TableName}].[WorksheetID] = '{worksheetStore.WorksheetID}'";

            if (transaction == null)
            {
                totalCount = (int)await DataHelpers.ExecuteScalarAsync(connection, query);
            }
            else
            {
                totalCount = (int)await DataHelpers.ExecuteScalarAsync(transaction, query);
            }

            var boGroup = new BusinessObjectGroup()
            {
                Id = worksheetStore.SyncGuid,
                Name = $"Worksheet {WorksheetStyle} (ID: {worksheetStore.WorksheetID}) - {worksheetStore.Title}",
                TotalGroupPackages = totalCount,
                WaitForAllPackages = false,
                FeedbackPath = BusinessObjectGroup.BuildFeedbackPath(this.FlashContext.CurrentDestination, HubProxy.FromServiceID, MELDEZOCentralWorksheetExtension.WorksheetModuleName)
            };

            // An existing entry is replaced, so preparing the same worksheet store again refreshes
            // its count.
            if (!boGroups.ContainsKey(worksheetStore.ID))
            {
                boGroups.Add(worksheetStore.ID, boGroup);
            }
            else
            {
                boGroups[worksheetStore.ID] = boGroup;
            }

            return boGroup;
        }

        /// <summary>
        /// Finds worksheet stores of this store that still have pending jobs of this style with
        /// JobSyncGuid equal to Guid.Empty. It sets those jobs to Ignored and closes each such
        /// worksheet store as completed with errors. All of it runs in one transaction.
        /// </summary>
        protected virtual async Task ClearMissmatchPendingRecords(int storeID, System.Data.SqlClient.SqlConnection connection)
        {
            using (var transaction = connection.BeginTransaction())
            {
                var worksheets = await DataHelpers.Map<WorksheetStore>(transaction, $@"
                            SELECT DISTINCT [WorksheetStore].* FROM [WorksheetStore] WITH (NOLOCK)
                                INNER JOIN [WorksheetStoreJob] ON [WorksheetStoreJob].[WorksheetStoreID] = [WorksheetStore].[ID]
                                WHERE [WorksheetStoreJob].[JobSyncGuid] = '{Guid.Empty}' AND [WorksheetStoreJob].[Status] = {(int)JobStatus.Pending} AND [WorksheetStoreJob].[WorksheetStyle] = {WorksheetStyle} AND [WorksheetStore].[StoreID] = {storeID}");

                // Nothing has been written yet, so leaving without Commit discards nothing.
                if (worksheets.Count == 0)
                {
                    return;
                }

                MELDEZOLogger.Instance.Info($"WS {WorksheetStyle}: can't process mismatch models: {string.Join(", ", worksheets.Select(o => o.ID))}");

                await DataHelpers.ExecuteNonQueryAsync(transaction, $@"
                            UPDATE [WorksheetStoreJob] SET [WorksheetStoreJob].[Status] = {(int)JobStatus.Ignored}
                                FROM [WorksheetStoreJob]
                                    INNER JOIN [WorksheetStore] ON [WorksheetStoreJob].[WorksheetStoreID] = [WorksheetStore].[ID] 
                                WHERE [WorksheetStoreJob].[JobSyncGuid] = '{Guid.Empty}' AND [WorksheetStoreJob].[Status] = {(int)JobStatus.Pending} AND [WorksheetStoreJob].[WorksheetStyle] = {WorksheetStyle} AND [WorksheetStore].[StoreID] = {storeID}");

                // One command is reused for every worksheet store, with only the parameter value
                // changing per iteration. The store status update is skipped when the worksheet
                // style is 330 and Originator is 0. The history insert copies the store's current
                // status, so in that case it records the unchanged status.
                using (var command = connection.CreateCommand())
                {
                    command.CommandText = string.Format(@"
							UPDATE [WorksheetStore] SET [WorksheetStore].[Status] = {0}
                                FROM [WorksheetStore] INNER JOIN [Worksheet] ON [Worksheet].[ID] = [WorksheetStore].[WorksheetID]
							WHERE [WorksheetStore].[ID] = @WorkSheetStoreID AND ([Worksheet].[Style] <> 330 OR [WorksheetStore].[Originator] <> 0)
							
							INSERT INTO [WorksheetHistory]([WorksheetID], [Status], [StoreID], [Comment])
							        SELECT [WorksheetStore].[WorksheetID], [WorksheetStore].[Status], [WorksheetStore].[StoreID], '{1}' AS [Comment]                                
								        FROM [WorksheetStore] WHERE [WorksheetStore].[ID] = @WorkSheetStoreID;

                            UPDATE [Worksheet] SET [Worksheet].[Status] = {2}
                                FROM [Worksheet] INNER JOIN [WorksheetStore] ON [Worksheet].[ID] = [WorksheetStore].[WorksheetID]
							WHERE  [WorksheetStore].[ID] = @WorkSheetStoreID",
                            WorksheetStatus.CompletedWithErrors,
                            WorksheetStatus.CompletedWithErrorsComment,
                            WorksheetStatus.CompletedWithErrors);

                    command.Parameters.Add("WorkSheetStoreID", System.Data.SqlDbType.Int);
                    // SqlClient requires a command on a connection with an open local transaction
                    // to be enlisted in it; without this ExecuteNonQuery throws.
                    command.Transaction = transaction;

                    foreach (var worksheet in worksheets)
                    {
                        // The failure event is logged for each store before its status rows are
                        // written.
                        Logger.Event(Destination.Central, new Destination(worksheet.StoreID), $"Worksheet style {WorksheetStyle} processing failed :{worksheet.WorksheetID} with error: Mismatch Pending Records.");

                        command.Parameters["WorkSheetStoreID"].Value = worksheet.ID;

                        command.ExecuteNonQuery();
                    }
                }

                transaction.Commit();
            }
        }

        /// <summary>
        /// Convenience overload that creates and disposes its own plain generator, for callers
        /// outside the batch path.
        /// </summary>
        protected Task<BusinessObject> OnBuildJob(T model, System.Data.SqlClient.SqlConnection connection)
        {
            using (var generator = new WorkSheetJobGenerator(connection))
            {
                return this.OnBuildJob(model, connection, generator);
            }
        }

        /// <summary>
        /// Generates a Change job addressed to Central from the rule file and appends the record ID
        /// to the name, so "Item" becomes "Item (ID: 42)". AddJobToHolder later overwrites the
        /// destination with the store.
        /// </summary>
        protected virtual Task<BusinessObject> OnBuildJob(T model, System.Data.SqlClient.SqlConnection connection, WorkSheetJobGenerator generator)
        {
            var businessObject = generator.GenerateJob(this.RuleFile, JobOperation.Change, MELDADEX.Communication.Core.Models.Destination.Central, model);

            businessObject.Name += $" (ID: {model.ID})";

            return Task.FromResult(businessObject);
        }

        /// <summary>
        /// Must run before Process for a worksheet store: it builds or refreshes its group and
        /// creates the WorksheetStoreJob rows that Process later reads. It then records the
        /// in-process status.
        /// </summary>
        protected virtual async Task OnPrepareForProcess(WorksheetStore worksheetStore)
        {
            using (var connection = RHSqlConnectionHelper.CreateSqlConnection(ConnectionString))
            {
                await connection.OpenAsync();

                await GetGroup(worksheetStore, connection);

                // The branch uses the worksheet's own Style, not this processor's WorksheetStyle.
                if (worksheetStore.Style != 330)
                {
                    // Inserts one job row per record of the worksheet without checking existing
                    // rows, so repeating it creates duplicates.
                    await DataHelpers.ExecuteNonQueryAsync(connection, $@"
                            INSERT INTO [WorksheetStoreJob] ([WorksheetStoreID], [WorksheetRecordID], [WorksheetStyle], [StoreID])
                                SELECT '{worksheetStore.ID}', [{TableName}].[ID], '{WorksheetStyle}', '{worksheetStore.StoreID}' 
                                    FROM [{TableName}] WITH (NOLOCK) WHERE [{TableName}].[WorksheetID] = '{worksheetStore.WorksheetID}'");
                }
                else
                {
                    // For style 330 the LEFT JOIN with the IS NULL filter inserts only records
                    // that have no job row yet for the same store, style and worksheet store, so
                    // repeating it adds only missing rows.
                    await DataHelpers.ExecuteNonQueryAsync(connection, $@"
                            INSERT INTO [WorksheetStoreJob] ([WorksheetStoreID], [WorksheetRecordID], [WorksheetStyle], [StoreID])
                            SELECT Sub1.[WorksheetStoreID], Sub1.[WorksheetRecordID], Sub1.[WorksheetStyle], Sub1.[StoreID] 
                            FROM
                            (
                                SELECT '{worksheetStore.ID}' as [WorksheetStoreID], [{TableName}].[ID] as [WorksheetRecordID], '{WorksheetStyle}' as [WorksheetStyle], '{worksheetStore.StoreID}' as [StoreID]
                                FROM [{TableName}] WITH (NOLOCK) 
                                WHERE [{TableName}].[WorksheetID] = '{worksheetStore.WorksheetID}'
                            ) as Sub1 LEFT JOIN [WorksheetStoreJob] WITH (NOLOCK) ON Sub1.WorksheetStoreID = [WorksheetStoreJob].WorksheetStoreID
													and Sub1.WorksheetStyle = [WorksheetStoreJob].WorksheetStyle
													and Sub1.WorksheetRecordID = [WorksheetStoreJob].WorksheetRecordID
													and Sub1.StoreID = [WorksheetStoreJob].StoreID												
										Where [WorksheetStoreJob].ID is null");
                }

                await this.SetWorksheetStatus(connection, worksheetStore);
            }
        }

        /// <summary>
        /// Builds a single business object for all models not yet failed and turns it into SQL
        /// commands. The destination comes from the first model, which is valid because the batch
        /// query filters on one StoreID.
        /// </summary>
        protected virtual List<System.Data.SqlClient.SqlCommand> OnGetUpdateHQDatabaseQuery(List<WorksheetModelExt<T>> models, System.Data.SqlClient.SqlConnection connection)
        {
            if (models.Count == 0)
            {
                return new List<System.Data.SqlClient.SqlCommand>();
            }

            using (var serverGenerator = new MELDEZOServerSqlGenerator())
            {
                using (var worksheetJobGenerator = new WorkSheetJobGenerator(connection))
                {
                    var businessObject = worksheetJobGenerator.GenerateJob(RuleFile, JobOperation.Change, new MELDADEX.Communication.Core.Models.Destination(models[0].Model.StoreID), models.Where(o => !o.Failed).Select(o => o.Model).Cast<object>().ToArray());

                    return serverGenerator.GenerateCommand(businessObject);
                }
            }
        }

        /// <summary>
        /// Three statements in one batch on the bare connection: a history row, the worksheet
        /// status and the worksheet store status with DateProcessed set to the server's current
        /// time.
        /// </summary>
        protected async Task SetWorksheetStatus(System.Data.SqlClient.SqlConnection connection, WorksheetStore worksheet)
        {
            await DataHelpers.ExecuteNonQueryAsync(connection, $@"
                            INSERT INTO [WorksheetHistory]([WorksheetID], [Status], [StoreID], [Comment])
                                VALUES ({worksheet.WorksheetID}, {WorksheetStatus.InProcess}, {worksheet.StoreID}, N'{WorksheetStatus.InProcessComment}');
                            UPDATE [Worksheet] SET [Status] = {WorksheetStatus.InProcess} WHERE [ID] = {worksheet.WorksheetID};
                            UPDATE [WorksheetStore] SET [DateProcessed] = GETDATE(), [Status] = {WorksheetStatus.InProcess} WHERE [ID] = {worksheet.ID};");
        }

        /// <summary>
        /// In the base flow each model ends either Failed or Posted. With jobs 10, 11 and 12 where
        /// 11 failed, job 11 is set to Ignored and rows 10 and 12 are deleted, in one transaction.
        /// </summary>
        protected virtual async Task UpdateWorksheetStoreJob(List<WorksheetModelExt<T>> worksheetModels, System.Data.SqlClient.SqlConnection connection)
        {
            if (worksheetModels == null || worksheetModels.Count == 0)
            {
                return;
            }

            using (var transaction = connection.BeginTransaction())
            {
                if (worksheetModels.Any(o => o.Failed))
                {
                    await DataHelpers.ExecuteNonQueryAsync(transaction, $"UPDATE [WorksheetStoreJob] SET [Status] = {(int)JobStatus.Ignored} WHERE [ID] IN ({string.Join(',', worksheetModels.Where(o => o.Failed).Select(o => o.Model.StoreJobID))})");
                }

                if (worksheetModels.Any(o => o.Posted))
                {
                    await DataHelpers.ExecuteNonQueryAsync(transaction, $"DELETE [WorksheetStoreJob] WHERE [ID] IN (" + string.Join(',', worksheetModels.Where(o => o.Posted).Select(o => o.Model.StoreJobID)) + ")");
                }

                transaction.Commit();
            }
        }

        /// <summary>
        /// Returns record IDs of up to ModelsPerPackage pending jobs with no store or style filter,
        /// on its own connection.
        /// </summary>
        protected async Task<List<int>> GetPendingJobs()
        {
            var sql = $@"SELECT TOP ({ModelsPerPackage}) [WorksheetRecordID] FROM [WorksheetStoreJob] WHERE [Status] = {(int)JobStatus.Pending}";

            return await DataHelpers.QueryAsync<int>(this.ConnectionString, sql);
        }

        /// <summary>
        /// Wraps the subclass query as a derived table and joins it to pending job rows of this
        /// store and style. It adds StoreID, StoreJobID and WorksheetStoreID for the model.
        /// Processed rows are deleted or set to Ignored, so the next call picks up the next batch.
        /// </summary>
        protected virtual string OverrideSelectQuery(int storeID)
        {
            return $@"
                SELECT TOP ({ModelsPerPackage}) [Result].*, [WorksheetStore].[StoreID], [WorksheetStoreJob].[ID] AS [StoreJobID], [WorksheetStore].[ID] AS [WorksheetStoreID]
                FROM
                    ({SelectQuery}) AS [Result]
                    INNER JOIN [WorksheetStoreJob] ON [Result].[ID] = [WorksheetStoreJob].[WorksheetRecordID]
                    INNER JOIN [WorksheetStore] ON [WorksheetStore].[ID] = [WorksheetStoreJob].[WorksheetStoreID]
                WHERE [WorksheetStoreJob].[Status] = '{(int)JobStatus.Pending}' AND [WorksheetStore].[StoreID] = '{storeID}' AND [WorksheetStoreJob].[WorksheetStyle] = '{WorksheetStyle}'";
        }

        /// <summary>
        /// Empty hook for subclasses; the base has no completion work.
        /// </summary>
        protected virtual void OnComplete()
        {
        }

        protected virtual void OnCompleteWithError()
        {
        }

        /// <summary>
        /// Failed models are skipped and stay unposted. Posted is set after the inner call even
        /// when that call returned early for a business object without jobs, so such a job row is
        /// still deleted.
        /// </summary>
        protected virtual void AddJobToHolder(WorksheetModelExt<T> worksheetModelExt)
        {
            if (worksheetModelExt.Failed)
            {
                return;
            }

            this.AddJobToHolder(worksheetModelExt.BusinessObject, worksheetModelExt.JobSyncGuid, new Destination(worksheetModelExt.Model.StoreID));

            worksheetModelExt.Posted = true;
        }

        /// <summary>
        /// Does nothing for a business object without jobs. Otherwise it stamps the destination,
        /// wraps the object with its sync guid and source service, and inserts the same holder into
        /// every vault related to that destination.
        /// </summary>
        protected virtual void AddJobToHolder(BusinessObject businessObject, Guid syncGuid, Destination destination)
        {
            if (businessObject.Jobs == null || businessObject.Jobs.Count == 0)
            {
                return;
            }

            businessObject.Destination = destination.ToString();
            var vaults = this.FlashContext.GetRelatedVaults(destination);
            var bo = new BusinessObjectHolder() { SyncGuid = syncGuid, Destination = destination, SourceService = HubProxy.FromServiceID }.Assign(businessObject);
            foreach (var vault in vaults)
            {
                vault.Insert(bo);
            }
        }

        /// <summary>
        /// Feedback on group status is ignored unless a subclass overrides this.
        /// </summary>
        protected virtual Task OnProcessFeedbackBoGroupStatus(RMHDTOFeedbackBoGroupStatusPackage package)
        {
            return Task.CompletedTask;
        }

        #endregion
    }
}
