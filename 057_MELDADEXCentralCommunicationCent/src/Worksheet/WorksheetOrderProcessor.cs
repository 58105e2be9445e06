/*
 * Copies a worksheet's purchase orders into the central order tables and queues a job for each
 * order and order line, addressed to the order's store. OnPrepareForProcess queues one
 * WorksheetStoreJob row per worksheet order header. OnProcess then takes one pending header in its
 * own transaction, inserts the PurchaseOrder and POD_Order rows, and caches their sync GUIDs and
 * IDs in orderHeaderSyncGuidHolder. It then reads the pending entry rows and inserts them in
 * batches of ten, each batch in a fresh connection and transaction once the order tables hold no
 * locks. Prerequisite jobs gathered on the way are merged into GlobalCatalog at the end, and order
 * totals are written last. Subclasses supply the entry query, types, totals, job names and the
 * item and total preparation steps.
 */
using MELDADEX.Central.Communication.Central.Components;
using MELDADEX.Central.Communication.Central.Worksheet.Processors.Arguments;
using MELDADEX.Central.Communication.Components;
using MELDADEX.Central.Communication.Generators;
using MELDADEX.Central.Communication.Helpers;
using MELDADEX.Communication.Core.Base.Generators;
using MELDADEX.Communication.Core.Models;
using MELDADEX.Communication.Core.Models.Enums;
using MELDADEX.Communication.Core.Models.Field;
using MELDADEX.Communication.Core.Models.Jobs;
using MELDADEX.Communication.Flash.Models.DTOPackages;
using MELDADEX.Framework.Helpers;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;

namespace MELDADEX.Central.Communication.Central.Worksheet
{
	/// <summary>
	/// Base for the order worksheet processors. Derived classes provide the line query, PO and
	/// document types, totals and job names. They also provide the two preparation steps,
	/// PrepareItemDynamicAsync and CalculateOrderTotalAndTaxAmountAsync, that this class calls at
	/// fixed points in the flow.
	/// </summary>
	public abstract class WorksheetOrderProcessor : WorksheetProcessorBase<WorksheetOrderEntryModel>
	{
		/// <summary>
		/// Lowest ID GenerateJob will hand to a new header row. A computed MAX(ID)+1 below this
		/// value is raised to it.
		/// </summary>
		private int _newOrderID = 1073141825;
		/// <summary>
		/// Lowest ID OnProcess uses as the starting point for both PurchaseOrderEntry and
		/// POD_OrderEntry IDs.
		/// </summary>
		private int _newOrderEntryID = 1073141825;
		/// <summary>
		/// Keyed by WorksheetStoreID. Item1 and Item2 are the main and custom header sync GUIDs,
		/// and Item3 and Item4 are the main and custom header IDs. OnProcess fills it after a
		/// header insert, and CreateJobEntryAsync fills it from QryOrderHeaderSyncGuid on a miss.
		/// No shown code removes entries, so they persist across OnProcess calls on the same
		/// instance.
		/// </summary>
		private ConcurrentDictionary<int, Tuple<Guid, Guid, int, int>> orderHeaderSyncGuidHolder = new ConcurrentDictionary<int, Tuple<Guid, Guid, int, int>>();
		protected string RuleFileCustom = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\RuleFiles\\WorksheetOrderCustom330-340Rule.xml";
		/// <summary>
		/// Creates session temp table #Wksh340TaxCalc holding the summed tax percentage per ItemTax
		/// ID across its ten tax slots, and skips this if the table already exists on the
		/// connection. UNION drops duplicate (ID, TaxID) pairs, so a tax repeated in two slots
		/// counts once. For example, slots holding taxes of 8 and 2 percent give TaxRate 10.
		/// </summary>
		private const string qryTaxRate = @"IF OBJECT_ID('tempdb..#Wksh340TaxCalc') IS NULL
		SELECT A.ID, SUM([Tax].[Percentage]) AS [TaxRate] INTO #Wksh340TaxCalc FROM (
		SELECT [ID],[TaxID01] AS [TaxID] FROM [ItemTax] WITH (NOLOCK) UNION
		SELECT [ID],[TaxID02] AS [TaxID] FROM [ItemTax] WITH (NOLOCK) UNION
		SELECT [ID],[TaxID03] AS [TaxID] FROM [ItemTax] WITH (NOLOCK) UNION
		SELECT [ID],[TaxID04] AS [TaxID] FROM [ItemTax] WITH (NOLOCK) UNION
		SELECT [ID],[TaxID05] AS [TaxID] FROM [ItemTax] WITH (NOLOCK) UNION
		SELECT [ID],[TaxID06] AS [TaxID] FROM [ItemTax] WITH (NOLOCK) UNION
		SELECT [ID],[TaxID07] AS [TaxID] FROM [ItemTax] WITH (NOLOCK) UNION
		SELECT [ID],[TaxID08] AS [TaxID] FROM [ItemTax] WITH (NOLOCK) UNION
		SELECT [ID],[TaxID09] AS [TaxID] FROM [ItemTax] WITH (NOLOCK) UNION
		SELECT [ID],[TaxID10] AS [TaxID] FROM [ItemTax] WITH (NOLOCK) )A
		INNER JOIN [TAX] ON A.[TaxID]=[TAX].[ID] GROUP BY A.ID";
		/// <summary>
		/// Setting text read by GetAutoReleaseOrderAsync, which uses only the part before the first
		/// colon.
		/// </summary>
		private const string SqlSelectInvOrderSettingByIDAndAppID = "SELECT Text FROM MELDADEX_OrderSetting WHERE AppID = 1020 AND ID = 1004";
		/// <summary>
		/// Prerequisite jobs gathered during one OnProcess run from header and entry generation.
		/// GetPreRequisiteTableDataTable reads them for the GlobalCatalog merge.
		/// </summary>
		protected List<Job> Prereqisites { get; private set; } = new List<Job>();
		public abstract string orderLineQuery { get; }
		public abstract short POType { get; }
		public abstract short DocType { get; }
		public abstract decimal TotalAmount { get; }
		public abstract decimal TotalTax { get; }
		public abstract string JobName { get; }
		public abstract string JobNameCustom { get; }
		protected abstract Task PrepareItemDynamicAsync(SqlTransaction transaction, WorksheetStore worksheetStore);
		protected abstract Task CalculateOrderTotalAndTaxAmountAsync(SqlTransaction transaction, int worksheetID);
		protected override string RuleFile => Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\RuleFiles\\WorksheetOrder330-340Rule.xml";
		public string RuleFileCharge => Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\RuleFiles\\WorksheetOrderCustomCharge330-340Rule.xml";
		/// <summary>
		/// Returns the base group with TotalGroupPackages raised by one over the base count.
		/// </summary>
		protected override async Task<BusinessObjectGroup> GetGroup(WorksheetStore worksheetStore, SqlConnection connection = null, SqlTransaction transaction = null)
		{
			BusinessObjectGroup res = await base.GetGroup(worksheetStore, connection, transaction);
			res.TotalGroupPackages++;
			return res;
		}
		/// <summary>
		/// {0} is a WorksheetStoreJob ID. The query resolves that job's worksheet record, then
		/// joins to PurchaseOrder by WorksheetID and to POD_Order by RmsID and StoreID. It returns
		/// both sync GUIDs and both IDs that CreateJobEntryAsync caches.
		/// </summary>
		private string QryOrderHeaderSyncGuid => @"SELECT [po].[SyncGuid] AS [RmsOrderSyncGuid],[pod].[SyncGuid] as [SyncGuID] ,[pod].[ID] as [ID],[po].[ID] as [RmsID] FROM " + TableName + @" wpo WITH (NOLOCK)
		INNER JOIN PurchaseOrder po ON wpo.WorksheetID=po.WorksheetID
		INNER JOIN POD_Order pod ON po.ID=pod.RmsID and po.StoreID=pod.StoreID 
		WHERE wpo.ID= (SELECT worksheetRecordID FROM WorksheetStoreJob WHERE ID ={0})";
		protected virtual int? OtherStoreID { get; }
		/// <summary>
		/// Hook for extra jobs per item entry. The default returns null, which CreateJobEntryAsync
		/// treats the same as an empty list.
		/// </summary>
		protected virtual Task<List<Job>> OnOrderEntryJobProcessing(SqlTransaction transaction, WorksheetJobGeneratorWithCachedPrerequisites jobGenerator, WorksheetOrderEntryModel entry)
		{
			return Task.FromResult<List<Job>>(null);
		}

		/// <summary>
		/// Runs the tax-rate temp table script on the transaction's connection. Temp tables are
		/// scoped to the session, so every new connection used for header or entry work must call
		/// this before anything that reads #Wksh340TaxCalc.
		/// </summary>
		protected virtual async Task PrepareOrderAsync(SqlTransaction transaction)
		{
			var cmd = new SqlCommand(qryTaxRate, transaction.Connection)
			{
				Transaction = transaction
			};
			await cmd.ExecuteNonQueryAsync();
		}
		/// <summary>
		/// Queues one WorksheetStoreJob per WorksheetHeader_PurchaseOrder row of the worksheet. It
		/// then runs PrepareItemDynamicAsync in the same transaction and commits both together.
		/// </summary>
		protected override async Task OnPrepareForProcess(WorksheetStore worksheetStore)
		{
			using (var connection = RHSqlConnectionHelper.CreateSqlConnection(this.ConnectionString))
			{
				await connection.OpenAsync();
				using (SqlTransaction transaction = connection.BeginTransaction())
				{
					// For style 330 the LEFT JOIN ... IS NULL skips header rows that already have
					// a matching job (same store job, style, record and store), so a repeated call
					// adds no duplicates. Other styles insert every header row again.
					if (worksheetStore.Style == 330)
					{
						await DataHelpers.ExecuteNonQueryAsync(transaction, $@"
							INSERT INTO [WorksheetStoreJob] ([WorksheetStoreID],[WorksheetRecordId2], [WorksheetStyle], [StoreID])
							SELECT Sub1.[WorksheetStoreID], Sub1.[WorksheetRecordId2], Sub1.[WorksheetStyle], Sub1.[StoreID] 
							FROM
							(
								SELECT '{worksheetStore.ID}' as [WorksheetStoreID], [wksh_headerPO].[ID] as [WorksheetRecordId2], '{this.WorksheetStyle}' as [WorksheetStyle], '{worksheetStore.StoreID}' as [StoreID]
								FROM [WorksheetHeader_PurchaseOrder] wksh_headerPO                                 
								WHERE wksh_headerPO.[WorksheetID] = '{worksheetStore.WorksheetID}'
							) as Sub1 LEFT JOIN [WorksheetStoreJob] WITH (NOLOCK) ON Sub1.WorksheetStoreID = [WorksheetStoreJob].WorksheetStoreID
															and Sub1.WorksheetStyle = [WorksheetStoreJob].WorksheetStyle
															and Sub1.WorksheetRecordId2 = [WorksheetStoreJob].WorksheetRecordId2
															and Sub1.StoreID = [WorksheetStoreJob].StoreID																	
										Where [WorksheetStoreJob].ID is null");
					}
					else
					{
						await DataHelpers.ExecuteNonQueryAsync(transaction, $@"
								INSERT INTO [WorksheetStoreJob] ([WorksheetStoreID],[WorksheetRecordId2], [WorksheetStyle], [StoreID])
								SELECT '{worksheetStore.ID}', [wksh_headerPO].[ID], '{this.WorksheetStyle}', '{worksheetStore.StoreID}' 
								FROM [WorksheetHeader_PurchaseOrder] wksh_headerPO                                 
								WHERE wksh_headerPO.[WorksheetID] = '{worksheetStore.WorksheetID}'");
					}

					// Runs inside the same transaction, so its work is committed or discarded
					// together with the queued job rows.
					await this.PrepareItemDynamicAsync(transaction, worksheetStore);

					transaction.Commit();
				}
			}
			// The base step runs only after the commit, so it can see the rows just queued.
			await base.OnPrepareForProcess(worksheetStore);
		}

		/// <summary>
		/// Builds the rows bulk-copied into #tempGC. Jobs with no sync key field, or with a
		/// non-GUID sync key type, are skipped. A GUID already present is not added again, so each
		/// sync GUID appears once. UpdatedOn is left unset.
		/// </summary>
		protected DataTable GetPreRequisiteTableDataTable(int storeID)
		{
			var dataTable = new DataTable();
			dataTable.Columns.Add("TableName", typeof(string));
			dataTable.Columns.Add("SyncGuid", typeof(Guid));
			dataTable.Columns.Add("StoreID", typeof(int));
			dataTable.Columns.Add("CreatedOn", typeof(DateTime));
			dataTable.Columns.Add("UpdatedOn", typeof(DateTime));
			foreach (Job preReqJob in this.Prereqisites)
			{
				var syncKey = preReqJob.Fields.FirstOrDefault(f => f.IsSyncKey);
				if (syncKey == null) continue;
				if (syncKey.Type == SqlDbType.UniqueIdentifier)
				{
					// Guid.Parse throws on a value that is not a GUID. The duplicate check scans
					// every row added so far.
					if (!dataTable.AsEnumerable().Any(r => r.Field<Guid>("SyncGuid") == Guid.Parse(syncKey.Value)))
					{
						var row = dataTable.NewRow();
						row["TableName"] = preReqJob.Table;
						row["SyncGuid"] = Guid.Parse(syncKey.Value);
						row["CreatedOn"] = DateTime.Now;
						row["StoreID"] = storeID;
						dataTable.Rows.Add(row);
					}
				}
			}
			return dataTable;
		}
		/// <summary>
		/// Recreates #tempGC, bulk-copies the prerequisite GUIDs into it, then merges into
		/// GlobalCatalog for storeId. Matching GUIDs get UpdatedOn refreshed; new ones are inserted
		/// active. All three steps must share this open connection because #tempGC lives only in
		/// its session.
		/// </summary>
		protected virtual async Task RecordPrerequisiteToGlobalCatalog(SqlConnection connection, int storeId)
		{
			string tempGC = "#tempGC";
			await DataHelpers.ExecuteNonQueryAsync(connection, @"IF OBJECT_ID('tempdb.." + tempGC + @"') IS NOT NULL
						DROP TABLE " + tempGC + @"
						CREATE TABLE " + tempGC + @" ([TableName] NvarChar(50),
											   [SyncGuid] uniqueidentifier,
											   [StoreID] INT ) ");
			// Only TableName and SyncGuid are mapped, so #tempGC.StoreID stays null. The MERGE
			// uses the storeId argument for both matching and inserting.
			var sbc = new SqlBulkCopy(connection);
			sbc.DestinationTableName = tempGC;
			sbc.ColumnMappings.Add("TableName", "TableName");
			sbc.ColumnMappings.Add("SyncGuid", "SyncGuid");
			await sbc.WriteToServerAsync(GetPreRequisiteTableDataTable(storeId));
			sbc.Close();
			await DataHelpers.ExecuteNonQueryAsync(connection, $@"MERGE [GlobalCatalog]
					USING {tempGC} AS src
					ON [GlobalCatalog].[SyncGuid] = src.[SyncGuid] AND [GlobalCatalog].[StoreID] = {storeId}
					WHEN MATCHED THEN
					UPDATE SET [UpdatedOn] = GETDATE()
					WHEN NOT MATCHED THEN
					INSERT ([SyncGuid], [StoreId], [TableName], [CreatedOn], [IsActive])
					VALUES (src.[SyncGuid], {storeId}, src.[TableName], GETDATE(), 1);");
		}
		/// <summary>
		/// Prepares the tax temp table on this connection, then inserts the header through
		/// GenerateJob and returns its business object.
		/// </summary>
		protected virtual async Task<BusinessObject> BuildOrderHeaderJob(SqlTransaction transaction, string ruleFile, IWorksheetModel model, string headerTableName)
		{
			await PrepareOrderAsync(transaction);
			return await this.GenerateJob(transaction, ruleFile, model, headerTableName);
		}
		/// <summary>
		/// Sets the Status field value to "1" on the first PurchaseOrder job and the first
		/// POD_Order job, matched case-insensitively. A missing job or field is skipped.
		/// </summary>
		protected virtual async Task UpdateOrderStatusAsync(SqlTransaction transaction, BusinessObject bo)
		{
			var jobPO = bo.Jobs.FirstOrDefault(j => j.Table.Equals("PurchaseOrder", StringComparison.OrdinalIgnoreCase));
			if (jobPO != null)
			{
				var stausField = jobPO.Fields.FirstOrDefault(f => f.Name.Equals("Status", StringComparison.OrdinalIgnoreCase));
				if (stausField != null)
				{
					stausField.Value = "1";
				}
			}
			var jobPO_POD = bo.Jobs.FirstOrDefault(j => j.Table.Equals("POD_Order", StringComparison.OrdinalIgnoreCase));
			if (jobPO_POD != null)
			{
				var stausField = jobPO_POD.Fields.FirstOrDefault(f => f.Name.Equals("Status", StringComparison.OrdinalIgnoreCase));
				if (stausField != null)
				{
					stausField.Value = "1";
				}
			}
		}
		/// <summary>
		/// Returns the integer before the first colon of the setting, so "1:x" gives 1. A null or
		/// blank setting, a non-numeric prefix or any query error yields 0; errors are written to
		/// the console.
		/// </summary>
		private async Task<int> GetAutoReleaseOrderAsync()
		{
			try
			{
				var appSetting = await DataHelpers.ExecuteScalarAsync(this.ConnectionString, SqlSelectInvOrderSettingByIDAndAppID) as string;
				if (!string.IsNullOrWhiteSpace(appSetting))
				{
					var array = appSetting.Split(":".ToCharArray());
					if (array.Length > 0)
					{
						return Convert.ToInt32(array[0]);
					}
				}
			}
			catch (Exception ex)
			{
				Console.WriteLine(ex);
			}
			return 0;
		}
		/// <summary>
		/// Generates an insert business object from the rule file and model, and sets the ID on the
		/// job for tableName. It then executes SQL locally only for the clones of that table's
		/// jobs. It returns the whole object, including the other jobs, so the caller can queue it.
		/// </summary>
		private async Task<BusinessObject> GenerateJob(SqlTransaction transaction, string ruleFile, IWorksheetModel model, string tableName)
		{
			using (var generator = new MELDEZOServerSqlGenerator())
			{
				using (var jobGenerator = new WorkSheetJobGenerator(transaction))
				{
					var syncGuidHolder = SyncGuidHelpers.GenerateSyncGuid(0);
					var bo = jobGenerator.GenerateJob(ruleFile, JobOperation.Insert, Destination.Central, model);
					var mainJob = bo.Jobs.FirstOrDefault(j => j.Table.Equals(tableName, StringComparison.OrdinalIgnoreCase));
					if (mainJob != null)
					{
						// Next ID is MAX(ID)+1 read with NOLOCK inside the transaction. An empty
						// table gives 1, which the floor below then raises.
						var cmdServer = new SqlCommand($@"SELECT ISNULL(MAX(ID),0)+1 FROM {tableName} WITH(NOLOCK)", transaction.Connection)
						{
							Transaction = transaction
						};
						int autoIncId = Convert.ToInt32(await cmdServer.ExecuteScalarAsync());

						// For example, MAX(ID)+1 = 42 becomes _newOrderID. A table already past
						// the floor keeps its own MAX(ID)+1.
						if (autoIncId < _newOrderID)
						{
							autoIncId = _newOrderID;
						}
						var idField = mainJob.Fields.FirstOrDefault(f => f.Name.Equals("ID", StringComparison.OrdinalIgnoreCase));
						if (idField != null)
						{
							// A header keeps its WorksheetID as its ID when that is at least
							// autoIncId; otherwise it takes autoIncId. The model's ID is updated
							// so callers see the inserted value.
							if (model is WorksheetOrderHeaderModel)
							{
								if (((WorksheetOrderHeaderModel)model).WorksheetID < autoIncId)
								{
									((WorksheetOrderHeaderModel)model).ID = model.ID = autoIncId;
								}
								else
								{
									((WorksheetOrderHeaderModel)model).ID = model.ID = ((WorksheetOrderHeaderModel)model).WorksheetID;
								}
							}
							else if (model is WorksheetOrderHeaderExtended)
							{
								// A custom header keeps its preset ID (copied from the main
								// header) unless that is below autoIncId.
								if (((WorksheetOrderHeaderExtended)model).ID < autoIncId)
								{
									((WorksheetOrderHeaderExtended)model).ID = model.ID = autoIncId;
								}
							}
							else
							{
								model.ID = autoIncId;
							}
							// Writes the chosen ID into the job field so the local insert and the
							// queued job carry the same ID.
							idField.Value = model.ID.ToString();
						}
					}
					// The mainJob lookup above ignores case, but this filter uses case-sensitive
					// Equals. Only exact table-name matches are executed here; the rest stay in bo
					// for the queued job only.
					var jobBO = new BusinessObject()
					{
						Jobs = new JobCollection(bo.Jobs.Where(j => j.Table.Equals(tableName)).Select(o => o.Clone() as Job))
					};
					// Clears IgnoreForInsert on ID fields so the generated INSERT writes the
					// chosen ID explicitly.
					jobBO.Jobs.SelectMany(o => o.Fields).Where(o => o.Name == "ID").ToList().ForEach(o => o.IgnoreForInsert = false);
					var sqlCommands = generator.GenerateCommand(jobBO);
					foreach (var command in sqlCommands)
					{
						await DataHelpers.ExecuteNonQueryAsync(transaction, command);
					}
					bo.Name = JobName;
					return bo;
				}
			}
		}
		/// <summary>
		/// Builds an update business object that keeps only jobs for tableName and only their
		/// PONumber, Status and Number fields, with foreign fields removed. It then forces Status
		/// to "1", runs the update locally and returns the object for queuing.
		/// </summary>
		private async Task<BusinessObject> GenerateOrderUpdateJob(SqlTransaction transaction, string ruleFile, IWorksheetModel model, string tableName)
		{
			using (var generator = new MELDEZOServerSqlGenerator())
			{
				using (var jobGenerator = new WorkSheetJobGenerator(transaction))
				{
					var bo = jobGenerator.GenerateJob(ruleFile, JobOperation.Update, Destination.Central, model);
					var mainJob = bo.Jobs.FirstOrDefault(j => j.Table.Equals(tableName, StringComparison.OrdinalIgnoreCase));

					var PONumberSyncGuid = new List<string>() { "PONumber", "Status", "Number" };
					bo.Jobs.RemoveAll(j => !j.Table.Equals(tableName));
					foreach (var job in bo.Jobs)
					{
						job.Operation = JobOperation.Update;
						job.ForeignFields.Clear();
						job.Fields.RemoveAll(f => !PONumberSyncGuid.Contains((f.Name)));
					}
					// Applied after the field filter and before cloning, so both the local SQL and
					// the returned object carry Status "1".
					await UpdateOrderStatusAsync(transaction, bo);
					var jobBO = new BusinessObject()
					{
						Jobs = new JobCollection(bo.Jobs.Where(j => j.Table.Equals(tableName)).Select(o => o.Clone() as Job))
					};
					var sqlCommands = generator.GenerateCommand(jobBO);
					foreach (var command in sqlCommands)
					{
						await DataHelpers.ExecuteNonQueryAsync(transaction, command);
					}
					bo.Name = JobName;
					return bo;
				}
			}
		}
		/// <summary>
		/// Writes the subclass TotalAmount and TotalTax to every POD_Order row linked to a
		/// PurchaseOrder of the worksheet. It runs without a transaction, and errors are logged
		/// rather than thrown.
		/// </summary>
		private async Task UpdateOrderTotalsAsync(SqlConnection connection, int WorksheetID)
		{
			try
			{
				SqlCommand commandUpdateOrderTotals = new SqlCommand(@"UPDATE POD_Order SET [TotalAmount]=@TotalAmount,TotalTax=@TotalTax 
					FROM [POD_Order] POD INNER JOIN[PurchaseOrder] PO ON [POD].[RmsID]=[PO].[ID] AND [POD].[StoreID]=[PO].[StoreID]
					WHERE [PO].[WorksheetID] = @WorksheetID", connection);
				commandUpdateOrderTotals.Parameters.AddWithValue("@TotalAmount", this.TotalAmount);
				commandUpdateOrderTotals.Parameters.AddWithValue("@TotalTax", this.TotalTax);
				commandUpdateOrderTotals.Parameters.AddWithValue("@WorksheetID", WorksheetID);
				await commandUpdateOrderTotals.ExecuteNonQueryAsync();
			}
			catch (Exception ex)
			{
				MELDEZOLogger.Instance.Error($"WS: error while updating order totals of {WorksheetID}\t Exception: \t {ex.ToString()}");
			}
		}
		/// <summary>
		/// Puts storeId into source's {0} and wraps the result so only rows with a Pending
		/// WorksheetStoreJob for this store and worksheet style are returned. With header set, it
		/// adds TOP(1) and joins on WorksheetRecordID2, the column OnPrepareForProcess fills.
		/// Otherwise it joins on WorksheetRecordID. A nonzero worksheetID adds a WorksheetID
		/// filter.
		/// </summary>
		private string GetOrderQuery(string source, int storeId, bool header = false, int worksheetID = 0)
		{
			source = string.Format(source, storeId);
			return string.Format(@"SELECT {0} [Result].*, [WorksheetStore].[StoreID], [WorksheetStoreJob].[ID] AS [StoreJobID],
				[WorksheetStoreJob].[WorksheetStoreID],[WorksheetStore].[ID] AS [WorksheetStoreID]
				FROM
					({1}) AS [Result]
					INNER JOIN [WorksheetStoreJob] ON [Result].[ID] = [WorksheetStoreJob].{2}
					INNER JOIN [WorksheetStore] ON [WorksheetStore].[ID] = [WorksheetStoreJob].[WorksheetStoreID]
					INNER JOIN [Worksheet] ON [WorksheetStore].[WorksheetID] = [Worksheet].[ID]
				WHERE [WorksheetStoreJob].[Status] = '{3}' AND [WorksheetStore].[StoreID] = '{4}'  AND [Worksheet].[Style] = '{5}' {6}",
			   header ? "TOP(1)" : string.Empty, source, header ? "[WorksheetRecordID2]" : "[WorksheetRecordID]", (int)JobStatus.Pending, storeId, this.WorksheetStyle, worksheetID != 0 ? string.Format(" AND [WorksheetStore].WorksheetID ='{0}'", worksheetID) : "");
		}

		/// <summary>
		/// Processes one store job in three phases: the header transaction, a read of the pending
		/// entries, then batched entry inserts. It returns false when the header fails or no
		/// entries are found, and true after the totals update.
		/// </summary>
		protected override async Task<bool> OnProcess(WorksheetStoreJob worksheetStoreJob)
		{
			
			List<WorksheetOrderEntryModel> pO_Entries = new List<WorksheetOrderEntryModel>();
			// Clears the prerequisite list so the GlobalCatalog merge at the end covers only this
			// run.
			this.Prereqisites.Clear();
			int worksheetID;
			using (var connection = new SqlConnection(this.ConnectionString))
			{
				await connection.OpenAsync();
				#region Order Header
				using (var transaction = connection.BeginTransaction())
				{
					// TOP(1) means one header is handled per call.
					var models = await DataHelpers.Map<WorksheetOrderHeaderModel>(transaction, GetOrderQuery(this.SelectQuery, worksheetStoreJob.StoreID, true));
						Guid? orderHeaderJobSyncGuid = null;
						Guid customOrderHeaderJobSyncGuid = Guid.Empty;
						// Looked up even when no header is pending, because the entry query and
						// the no-entries cleanup both filter on it. A null WorksheetID gives 0.
						worksheetID = Convert.ToInt32(await DataHelpers.ExecuteScalarAsync(transaction, $@"SELECT COALESCE([WorksheetID],0) FROM [WorksheetStore] WHERE [ID] = {worksheetStoreJob.WorksheetStoreID}"));
						var headerModel = models.FirstOrDefault();

						if (headerModel != null)
						{
							try
							{
								headerModel.OtherStoreID = await this.GetOtherStoreID(headerModel.WorksheetID);
								headerModel.POType = this.POType;
								// Inserts the PurchaseOrder row and sets headerModel.ID to the
								// inserted ID, which the custom header mapping then copies.
								BusinessObject bofMain = await this.BuildOrderHeaderJob(transaction, this.RuleFile, headerModel, "PurchaseOrder");
								orderHeaderJobSyncGuid = headerModel.SyncGuid;
								bofMain.Name = this.JobName;
								// Must run before MapToOrderHeaderCustomTable, which copies
								// TotalAmount and TotalTax into the custom header.
								await CalculateOrderTotalAndTaxAmountAsync(transaction, worksheetID);

								//adding to the custom Order table
								var customOrderHeaderModel = MapToOrderHeaderCustomTable(headerModel);
								// The custom header starts with the main header's ID; GenerateJob
								// raises it only if it is below the next free POD_Order ID or the
								// floor.
								var bo = await this.GenerateJob(transaction, this.RuleFileCustom, customOrderHeaderModel, "POD_Order");
								bo.Name = JobNameCustom;
								orderHeaderJobSyncGuid = headerModel.SyncGuid;
								customOrderHeaderJobSyncGuid = customOrderHeaderModel.SyncGuid;
								

								// Purchaser, ship-via and pay-term jobs from the custom object are
								// put at the front of the main object, so they come before the
								// order jobs. They are also recorded for the GlobalCatalog merge.
								if (bo != null && bo.Jobs.Count() > 0)
								{
									var prerequisiteJobs = bo.Jobs.Where(j => j.Table.Equals("POA_Purchaser", StringComparison.OrdinalIgnoreCase) || j.Table.Equals("POA_ShipVia", StringComparison.OrdinalIgnoreCase) || j.Table.Equals("POA_PayTerm", StringComparison.OrdinalIgnoreCase));
									this.Prereqisites.AddRange(prerequisiteJobs);
						
									// Add pre-requisites to start of transaction
									bofMain.Jobs.InsertRange(0, prerequisiteJobs);
								}
								// Append custom to the main one
								bofMain.Jobs.AddRange(bo.Jobs);
								// The main object, with the custom jobs appended, is queued under
								// the header's own sync GUID for the header's store.
								bofMain.Group = await this.GetGroup(headerModel.WorksheetStoreID, transaction: transaction);
								this.AddJobToHolder(bofMain, orderHeaderJobSyncGuid.Value, new Destination(headerModel.StoreID));
								// delete worksheet store job
								await DataHelpers.ExecuteNonQueryAsync(transaction, $@"DELETE [WorksheetStoreJob] WHERE [ID] = {headerModel.StoreJobID}");
								// Caches the header GUIDs and IDs so CreateJobEntryAsync needs no
								// database lookup for entries of this worksheet store. TryAdd
								// leaves an existing entry unchanged.
								orderHeaderSyncGuidHolder.TryAdd(headerModel.WorksheetStoreID, new Tuple<Guid, Guid, int, int>(orderHeaderJobSyncGuid.Value, customOrderHeaderJobSyncGuid, headerModel.ID, customOrderHeaderModel.ID));
							}
							catch (Exception ex)
							{
								// Marks the store job Error and commits that update together with
								// any rows this transaction already inserted. Returning false
								// skips entry processing.
								await DataHelpers.ExecuteNonQueryAsync(transaction, $@"UPDATE [WorksheetStoreJob] SET [Status] = {(int)JobStatus.Error} WHERE [ID] = {headerModel.StoreJobID}");
								MELDEZOLogger.Instance.Error($"WS: can't process {headerModel.StoreJobID}\t Exception: \t {ex.ToString()}");
								transaction.Commit();
								return false;
							}
							transaction.Commit();
							AsyncHelper.DelaySync(500);
						}
				}
				#endregion

				#region Order Entry
				// This transaction is only read from and is never committed. PrepareOrderAsync is
				// needed first so the temp table exists for the entry query on this connection.
				using (SqlTransaction transaction = connection.BeginTransaction())
				{
					await this.PrepareOrderAsync(transaction);
					// orderLineQuery gets worksheetID as its {0} before GetOrderQuery wraps it.
					string query = GetOrderQuery(string.Format(this.orderLineQuery, worksheetID), worksheetStoreJob.StoreID, false, worksheetID);
					pO_Entries = await DataHelpers.Map<WorksheetOrderEntryModel>(transaction, query);
				}
				// No pending entries: every pending store job of this style, worksheet and store
				// is marked Error. If any row changed, the exception is thrown after the commit
				// and ClearMissmatchPendingRecords is not reached.
				if (pO_Entries.Count == 0)
				{
					using (SqlTransaction transaction = connection.BeginTransaction())
					{
						string query = $@"UPDATE wsj SET wsj.[STATUS]={((int)JobStatus.Error)} FROM [WorksheetStoreJob] wsj
                            INNER JOIN WorksheetStore ws ON wsj.WorksheetStoreID= ws.ID
                            WHERE wsj.WorksheetStyle={this.WorksheetStyle} AND wsj.[Status]={((int)JobStatus.Pending)} AND ws.WorksheetID={worksheetID} AND wsj.StoreID={worksheetStoreJob.StoreID}";
						int response = await DataHelpers.ExecuteNonQueryAsync(transaction, query);
						transaction.Commit();
						if (response > 0)
						{
							throw new Exception($"There are {response} records are mismatch between WorksheetStoreJob and PO Entry in Worksheet {worksheetID}\t.");
						}
					}
					await this.ClearMissmatchPendingRecords(worksheetStoreJob.StoreID, connection);
					return false;
				}
				#endregion
			}

			// Entries per transaction. Each batch gets a new connection, so PrepareOrderAsync is
			// repeated inside the loop.
			const int batch = 10;
			int current = 0;
			var newOrderEntryID = 1;
			var newPODOrderEntryID = 1;
			var entryJobSyncGuids = new ConcurrentDictionary<int, Guid>();

			using (var connectionMax = new SqlConnection(ConnectionString))
			{
				await connectionMax.OpenAsync();
				// Starting IDs are MAX(ID)+1 of PurchaseOrderEntry and POD_OrderEntry, each raised
				// to _newOrderEntryID when below it.
				SqlCommand cmd = new SqlCommand("SELECT ISNULL(MAX(POE.ID),0)+1 AS [MaxOrderEntryID] FROM PurchaseOrderEntry POE WITH(NOLOCK)", connectionMax);
				newOrderEntryID = Convert.ToInt32(await cmd.ExecuteScalarAsync());
				cmd.CommandText = "SELECT ISNULL(Max(PODE.ID),0)+1 AS [MaxPODOrderEntryID] FROM POD_OrderEntry PODE WITH(NOLOCK)";
				newPODOrderEntryID = Convert.ToInt32(await cmd.ExecuteScalarAsync());
				if (this._newOrderEntryID > newOrderEntryID)
				{
					newOrderEntryID = this._newOrderEntryID;
				}
				if (this._newOrderEntryID > newPODOrderEntryID)
				{
					newPODOrderEntryID = this._newOrderEntryID;
				}
			}
			// Counts locks held in the current database on the four order tables.
			// DelayTaskUntilTableLockIsReleased runs it with the connection string before each
			// batch.
			SqlCommand cmdTestTxn = new SqlCommand(@"SELECT count(*) FROM sys.dm_tran_locks l, sys.objects o
				WHERE l.resource_associated_entity_id = o.object_id  and resource_database_id = DB_ID()
				AND [NAME] IN('PurchaseOrder','PurchaseOrderEntry','POD_Order','POD_OrderEntry')");
			while (current < pO_Entries.Count())
			{
				await this.DelayTaskUntilTableLockIsReleased(cmdTestTxn);
				using (var connectionTemp = new SqlConnection(ConnectionString))
				{
					await connectionTemp.OpenAsync();

					using (SqlTransaction transaction = connectionTemp.BeginTransaction())
					{
						using (var jobGenerator = new WorksheetJobGeneratorWithCachedPrerequisites(transaction))
						{
							await this.PrepareOrderAsync(transaction);
							// CreateJobEntryAsync increments its own copies of the IDs once per
							// entry. Here the base advances by batch + 1, so with a start of 100
							// the first batch uses 100–109 and the second starts at 111.
							var entries = pO_Entries.Skip(current).Take(batch);
							current += batch;
							await CreateJobEntryAsync(transaction, jobGenerator, entries, entryJobSyncGuids, newOrderEntryID, newPODOrderEntryID);
							newOrderEntryID += batch + 1;
							newPODOrderEntryID += batch + 1;
							// Deletes, in the same transaction, the store job rows of the entries
							// this batch queued successfully; failed entries were marked Error
							// instead.
							await this.UpdateWorksheetStoreJobStatus(transaction, entryJobSyncGuids);
						}
						transaction.Commit();
					}
				}
				// Emptied so the next batch deletes only its own store jobs.
				entryJobSyncGuids.Clear();
			}
			using (var connectionTemp = new SqlConnection(ConnectionString))
			{
				await connectionTemp.OpenAsync();
				// Runs after all batches, so the merge sees every prerequisite from the header and
				// all entries.
				await this.RecordPrerequisiteToGlobalCatalog(connectionTemp, worksheetStoreJob.StoreID);
				await this.UpdateOrderTotalsAsync(connectionTemp, worksheetID);
			}
			return true;
		}
		/// <summary>
		/// On feedback that did not fail, and only while the auto-release setting is nonzero, finds
		/// the PurchaseOrder whose worksheet store has the package's sync GUID, for worksheet
		/// styles 330 or 340. It then updates and queues status changes for PurchaseOrder and
		/// POD_Order. Errors are logged.
		/// </summary>
		protected override async Task OnProcessFeedbackBoGroupStatus(RMHDTOFeedbackBoGroupStatusPackage package)
		{
			try
			{
				int autoCommit = await this.GetAutoReleaseOrderAsync();
				if (!package.HasFailed && autoCommit != 0)
				{
					var queryId = $@"
							SELECT PurchaseOrder.* 
							FROM PurchaseOrder 
							INNER JOIN Worksheet ON Worksheet.ID = PurchaseOrder.WorksheetID
							INNER JOIN WorksheetStore ON WorksheetStore.WorksheetID = Worksheet.ID
							WHERE WorksheetStore.SyncGuid = '{package.PackageId}' AND (Worksheet.Style = 340 OR Worksheet.Style = 330)";
					var models = await DataHelpers.Map<WorksheetOrderHeaderModel>(this.ConnectionString, queryId);
					var headerModel = models.FirstOrDefault();
					if (headerModel != null)
					{
						using (var connection = RHSqlConnectionHelper.CreateSqlConnection(ConnectionString))
						{
							await connection.OpenAsync();

							using (SqlTransaction transaction = connection.BeginTransaction())
							{
								// The main and custom updates run locally in one transaction, then
								// are queued together under a newly generated sync GUID.
								var boMain = await this.GenerateOrderUpdateJob(transaction, this.RuleFile, headerModel, "PurchaseOrder");
								boMain.Name = this.JobName;
								var bo = this.MapToOrderHeaderCustomTable(headerModel);
								var custom = await this.GenerateOrderUpdateJob(transaction, this.RuleFileCustom, bo, "POD_Order");
								custom.Name = this.JobNameCustom;
								boMain.Jobs.AddRange(custom.Jobs);
								this.AddJobToHolder(boMain, SyncGuidHelpers.GenerateSyncGuid(0), new Destination(headerModel.StoreID));
								transaction.Commit();
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				Logger.Error(ex);
			}
		}
		/// <summary>
		/// Default store value set on the header model before its job is generated; derived classes
		/// can look one up per worksheet.
		/// </summary>
		protected virtual Task<int> GetOtherStoreID(int WorksheetID)
		{
			return Task.FromResult(0);
		}
		/// <summary>
		/// Polls the lock count and waits 1.5 seconds while it is positive, returning only when the
		/// count reaches 0.
		/// </summary>
		private async Task DelayTaskUntilTableLockIsReleased(SqlCommand cmd)
		{
			bool isLocked = true;
			do
			{
				var response = await DataHelpers.ExecuteScalarAsync(ConnectionString, cmd);
				isLocked = Convert.ToInt32(response) > 0;
				if (isLocked)
				{
					await Task.Delay(1500);
				}
			} while (isLocked);
		}

		/// <summary>
		/// Deletes the store job rows whose IDs are the dictionary keys. The empty check avoids
		/// sending "IN ()", which SQL Server rejects.
		/// </summary>
		private async Task UpdateWorksheetStoreJobStatus(SqlTransaction transaction, ConcurrentDictionary<int, Guid> wkhsStoreJobEntries)
		{
			if (wkhsStoreJobEntries.IsEmpty)
			{
				return;
			}
			await DataHelpers.ExecuteNonQueryAsync(transaction, $@"DELETE [WorksheetStoreJob] WHERE [ID] IN (" + string.Join(',', wkhsStoreJobEntries.Keys) + ")");
		}
		/// <summary>
		/// Inserts each entry locally and queues its job. A failure on one entry marks only that
		/// entry's store job Error and moves on. Successful entries are recorded in
		/// entryJobSyncGuids, keyed by StoreJobID.
		/// </summary>
		private async Task CreateJobEntryAsync(SqlTransaction transaction, WorksheetJobGeneratorWithCachedPrerequisites jobGenerator, IEnumerable<WorksheetOrderEntryModel> entries, ConcurrentDictionary<int, Guid> entryJobSyncGuids, int newOrderEntryID, int newPODOrderEntryID)
		{
			List<object> models = null;
			Guid jobPOEntrySyncGuid = Guid.Empty;
			// Declared outside the loop, so when the header lookup below finds nothing the
			// previous entry's value is kept.
			int customOrderHeaderID = 0;
			foreach (WorksheetOrderEntryModel entry in entries)
			{
				try
				{
					var localPrerequisite = new List<Job>();
					BusinessObject bo = new BusinessObject() { Jobs = new JobCollection(), AllowReorderJobs = false };
					// Takes the running ID. The finally block increments both counters for every
					// entry, including failed ones.
					entry.ID = newOrderEntryID;
					jobPOEntrySyncGuid = SyncGuidHelpers.GenerateSyncGuid(0);
					Guid orderHeaderJobSyncGuid = Guid.Empty;
					Guid customOrderHeaderJobSyncGuid = Guid.Empty;
					// On a cache miss the header is read from the database and cached. If that
					// query returns no rows, the header GUIDs stay Guid.Empty and PurchaseOrderID
					// keeps the entry's own value.
					if (!this.orderHeaderSyncGuidHolder.ContainsKey(entry.WorksheetStoreID))
					{
						var orderHeaders = await DataHelpers.Map<WorksheetOrderHeaderExtended>(transaction, string.Format(this.QryOrderHeaderSyncGuid, entry.StoreJobID));
						if (orderHeaders != null && orderHeaders.Count() > 0)
						{
							orderHeaderJobSyncGuid = orderHeaders.First().RmsOrderSyncGuid;
							customOrderHeaderJobSyncGuid = orderHeaders.First().SyncGuid;
							entry.PurchaseOrderID = orderHeaders.First().RmsID;
							customOrderHeaderID = orderHeaders.First().ID;
							orderHeaderSyncGuidHolder.TryAdd(entry.WorksheetStoreID, new Tuple<Guid, Guid, int, int>(orderHeaderJobSyncGuid, customOrderHeaderJobSyncGuid, entry.PurchaseOrderID, customOrderHeaderID));
						}
					}
					else
					{
						orderHeaderJobSyncGuid = orderHeaderSyncGuidHolder[entry.WorksheetStoreID].Item1;
						customOrderHeaderJobSyncGuid = orderHeaderSyncGuidHolder[entry.WorksheetStoreID].Item2;
						entry.PurchaseOrderID = orderHeaderSyncGuidHolder[entry.WorksheetStoreID].Item3;
						customOrderHeaderID = orderHeaderSyncGuidHolder[entry.WorksheetStoreID].Item4;
					}
					// Only positive ItemIDs are items with a PurchaseOrderEntry row. Zero and
					// negative ItemIDs skip this block and use the charge rule file for the custom
					// entry below.
					if (entry.ItemID > 0)
					{
						entry.PurchaseOrderSyncGuid = orderHeaderJobSyncGuid;
						models = new List<object> { entry };
						try
						{
							bo = jobGenerator.GenerateJob(this.RuleFile, JobOperation.Insert, Destination.Central, models.ToArray());
							bo.Name = JobName;
						}
						catch (Exception)
						{
							throw;
						}
						bo.AllowReorderJobs = false;
						foreach (var itemJob in bo.Jobs.Where(j => j.Table.Equals("Item", StringComparison.OrdinalIgnoreCase)))
						{
							// Quantity and QuantityCommitted are removed from Item jobs, so the
							// queued job carries the item without those fields.
							itemJob.Fields.RemoveAll(f => f.Name.Equals("Quantity") || f.Name.Equals("QuantityCommitted"));
						}
						BusinessObject itemBO = new BusinessObject()
						{
							Jobs = new JobCollection(bo.Jobs.Where(j => j.Table.Equals("PurchaseOrderEntry", StringComparison.OrdinalIgnoreCase)).Select(o => o.Clone() as Job))
						};
						// Whatever Except keeps, the Where filter below drops every
						// PurchaseOrderEntry job. Only the other jobs become prerequisites.
						var prereqisitesItems = bo.Jobs.Except(itemBO.Jobs);
						if (prereqisitesItems != null && prereqisitesItems.Count() > 0)
						{
							localPrerequisite.AddRange(prereqisitesItems.Where(j => !j.Table.Equals("PurchaseOrderEntry", StringComparison.OrdinalIgnoreCase)));
						}
						itemBO.AllowReorderJobs = false;
						itemBO.Jobs.SelectMany(o => o.Fields).Where(o => o.Name == "ID").ToList().ForEach(o => o.IgnoreForInsert = false);
						using (var sqlGenerator = new MELDEZOServerSqlGenerator())
						{
							var sqlCommands = sqlGenerator.GenerateCommand(itemBO);
							foreach (var command in sqlCommands)
							{
								await DataHelpers.ExecuteNonQueryAsync(transaction, command);
							}
						}
					}

					// Create Custom BO
					string rulefile = entry.ItemID > 0 ? this.RuleFileCustom : this.RuleFileCharge;
					// The custom entry links to the custom header by its sync GUID and ID, and
					// takes the next POD_OrderEntry ID.
					var customEntryModel = MapToOrderEntryCustomTable(customOrderHeaderJobSyncGuid, entry);
					Guid customOderEntrySyncGuid = customEntryModel.SyncGuid;
					customEntryModel.ID = newPODOrderEntryID;
					customEntryModel.OrderID = customOrderHeaderID;
					models = new List<object>() { customEntryModel };
					var customBO = jobGenerator.GenerateJob(rulefile, JobOperation.Insert, Destination.Central, models.ToArray());
					customBO.Name = JobNameCustom;
					// Converts TaxRate from percent to a fraction, so "8" becomes "0.08".
					customBO.Jobs.SelectMany(o => o.Fields).Where(o => o.Name == "TaxRate").ToList().ForEach(o => o.Value = (Convert.ToDecimal(o.Value) / 100M).ToString());
					customBO.AllowReorderJobs = false;
					// Clones of all custom jobs join the queued object; only the POD_OrderEntry
					// clones are executed locally below.
					bo.Jobs.AddRange(customBO.Jobs.Select(o => o.Clone() as Job));

					// Build Custom Entry Job
					var customEntryBO = new BusinessObject()
					{
						ModuleName = MELDEZOCentralWorksheetExtension.WorksheetModuleName,
						Jobs = new JobCollection(customBO.Jobs.Where(j => j.Table.Equals("POD_OrderEntry", StringComparison.OrdinalIgnoreCase)).Select(o => o.Clone() as Job))
					};
					customEntryBO.AllowReorderJobs = false;
					// Clears IgnoreForInsert on ID fields so the explicit POD_OrderEntry ID is
					// inserted.
					customEntryBO.Jobs.SelectMany(o => o.Fields).Where(o => o.Name == "ID").ToList().ForEach(o => o.IgnoreForInsert = false);


					// Check whether there is extra object besides our managed ones
					if (entry.ItemID < 0)
					{
						var preReqJobCustom = customBO.Jobs.Except(customEntryBO.Jobs);
						if (preReqJobCustom != null && preReqJobCustom.Count() > 0)
						{
							localPrerequisite.AddRange(preReqJobCustom.Where(j => !j.Table.Equals("POD_OrderEntry", StringComparison.OrdinalIgnoreCase)));
						}
					}

					using (var sqlGenerator = new MELDEZOServerSqlGenerator())
					{
						var sqlCommands = sqlGenerator.GenerateCommand(customEntryBO);
						foreach (var command in sqlCommands)
						{
							await DataHelpers.ExecuteNonQueryAsync(transaction, command);
						}
					}

					//build main order with main entry and child job
					bo.AllowReorderJobs = false;
					// Every job in the queued object is forced to Insert, including those from the
					// custom rule file.
					bo.Jobs.ForEach(j => j.Operation = JobOperation.Insert);
					if (entry.ItemID > 0)
					{
						var productSubJobs = await OnOrderEntryJobProcessing(transaction, jobGenerator, entry);
						if (productSubJobs?.Count > 0)
						{
							bo.Jobs.InsertRange(bo.Jobs.Count, productSubJobs);
						}
					}
					// Prerequisites go first in the queued object and are also kept for the
					// GlobalCatalog merge.
					bo.Jobs.InsertRange(0, localPrerequisite);
					this.Prereqisites.AddRange(localPrerequisite);
					bo.Group = await this.GetGroup(entry.WorksheetStoreID, transaction: transaction);
					// Queued under a fresh sync GUID for the entry's store. Recording StoreJobID
					// here is what lets the batch delete that store job.
					AddJobToHolder(bo, jobPOEntrySyncGuid, new Destination(entry.StoreID));
					entryJobSyncGuids.TryAdd(entry.StoreJobID, jobPOEntrySyncGuid);
				}
				catch (Exception ex)
				{
					// Anything this entry already executed stays in the batch transaction and is
					// committed with it.
					await DataHelpers.ExecuteNonQueryAsync(transaction, $@"UPDATE [WorksheetStoreJob] SET [Status] = {(int)JobStatus.Error} WHERE [ID] = ({entry.StoreJobID})");
					MELDEZOLogger.Instance.Error($"WS: can't process {entry.StoreJobID}\t Exception: \t {ex.ToString()}");
				}
				finally
				{
					newOrderEntryID++;
					newPODOrderEntryID++;
				}
			}
		}
		/// <summary>
		/// Copies the main header into the custom header shape with a new sync GUID. ID, RmsID and
		/// PODOrderId all start as the header ID, and OrderDate is DateCreated. The totals are read
		/// from the subclass at call time.
		/// </summary>
		private WorksheetOrderHeaderExtended MapToOrderHeaderCustomTable(WorksheetOrderHeaderModel poHeader)
		{
			var orderHeader = new WorksheetOrderHeaderExtended
			{
				ID = poHeader.ID,
				PODOrderId = poHeader.ID,
				SyncGuid = SyncGuidHelpers.GenerateSyncGuid(0),
				RmsOrderSyncGuid = poHeader.SyncGuid,
				RmsID = poHeader.ID,
				AddrTo = poHeader.To,
				ShipTo = poHeader.ShipTo,
				FOBPoint = poHeader.FOBPoint,
				Freight = poHeader.Freight,
				Number = poHeader.PONumber,
				Requisitioner = poHeader.Requisitioner,
				StoreID = poHeader.StoreID,
				SupplierID = poHeader.SupplierID,
				SupplierSyncGuid = poHeader.SupplierSyncGuid,
				DateCreated = poHeader.DateCreated,
				RequiredDate = poHeader.RequiredDate,
				OrderDate = poHeader.DateCreated,
				DocType = this.DocType,
				Comment = poHeader.Remarks,
				TotalAmount = this.TotalAmount,
				TotalTax = this.TotalTax,
				CurrencyID = poHeader.CurrencyID,
				CurrencySyncGuid = poHeader.CurrencySyncGuid,
				ExchangeRate = poHeader.ExchangeRate,
				PurchaserID=poHeader.PurchaserID,
				ShipViaID=poHeader.ShipViaID,
				PayTermID=poHeader.PayTermID
			};
			return orderHeader;
		}

		/// <summary>
		/// A negative ItemID marks a charge: EntryID takes the absolute value (-12 gives 12), and
		/// RmsSyncGuid and RmsID become Guid.Empty and 0. Items keep the entry's own SyncGuid and
		/// ID.
		/// </summary>
		private WorksheetOrderEntryExtended MapToOrderEntryCustomTable(Guid OrderSyncGuid, WorksheetOrderEntryModel poEntry)
		{
			var entry = new WorksheetOrderEntryExtended(poEntry.ItemID < 0)
			{
				ID = poEntry.ID,
				Description = poEntry.ItemDescription,
				EntrySyncGuid = poEntry.ItemSyncGuID,
				EntryID = Math.Abs(poEntry.ItemID),
				OrderSyncGuid = OrderSyncGuid,
				OrderID = poEntry.PurchaseOrderID,
				OrderNumber = poEntry.OrderNumber,
				Quantity = poEntry.QuantityOrdered,
				RmsSyncGuid = poEntry.ItemID < 0 ? Guid.Empty : poEntry.SyncGuid,
				RmsID = poEntry.ItemID < 0 ? 0 : poEntry.ID,
				StoreID = poEntry.StoreID,
				TaxRate = poEntry.TaxRate,
				UnitCost = poEntry.Price,
				ItemTaxID = poEntry.ItemTaxID,
				ItemTaxSyncGuid = poEntry.ItemTaxSyncGuid
			};
			return entry;
		}
	}
}
