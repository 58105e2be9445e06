/*
 * Runs a background job that registers entities in the GlobalCatalog table for a set of stores,
 * optionally with the records they depend on, and reports progress to the caller. For the "Item"
 * type it builds one SQL script: a filter step fills #Entity and #ItemFilter, then one block per
 * store inserts or reactivates catalog rows, dependency rows and ItemDynamic rows, and the script
 * runs in a single transaction. For any other type, each requested SyncGuid is expanded in
 * parallel into a shared map of table name to GUIDs. That map is then written store by store in
 * batched T-SQL inside one transaction context. Progress runs to about 50 in the first phase and
 * on to 100 in the second.
 */
using MELDADEX.Central.Communication.Helpers;
using MELDADEX.Central.Manager.Interfaces;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.IoC;
using MELDADEX.Central.Manager.Services.Helpers;
using static MELDADEX.Central.Manager.Services.Helpers.StoreGroupReferenceHelper;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Linq;
using System.Threading.Tasks;

namespace MELDADEX.Central.Manager.UiControllers.Helper
{
    /// <summary>
    /// A BackgroundWorker whose work runs synchronously on the worker thread. Each path blocks on
    /// Task.Run(...).Wait(), so RunWorkerCompleted fires only after every SQL batch has finished or
    /// thrown. An exception reaches the caller through RunWorkerCompletedEventArgs.Error as an
    /// AggregateException.
    /// </summary>
    public class BatchSyncWorker : BackgroundWorker
    {
        #region Public Constructors

        /// <summary>
        /// Copies syncGuids into a list and stores into an array, so later indexing and enumeration
        /// see a fixed snapshot. A null sequence makes the LINQ call throw ArgumentNullException.
        /// WorkerReportsProgress must be true here, because BackgroundWorker.ReportProgress throws
        /// InvalidOperationException otherwise.
        /// </summary>
        public BatchSyncWorker(string typeName, IEnumerable<Guid> syncGuids, bool includeDependency,
            IEnumerable<int> stores, string filter)
        {
            this.TypeName = typeName;
            this.SyncGuids = syncGuids.ToList();
            this.IncludeDependency = includeDependency;
            this.WorkerReportsProgress = true;
            Stores = stores.ToArray();
            this.FilterCriteria = filter;
        }

        #endregion Public Constructors

        #region Public Properties

        /// <summary>
        /// Resolved by the property initializer, which runs before the constructor body, so each
        /// worker gets its own resolved instance.
        /// </summary>
        public IDistributedDataOperationManager DataOperationManager { get; } = ServiceFactory.Default.Resolve<IDistributedDataOperationManager>();

        /// <summary>
        /// Source of the single transaction context that each branch of OnDoWork opens and shares
        /// across all of its commands.
        /// </summary>
        public IDataProvider DataProvider { get; } = ServiceFactory.Default.Resolve<IDataProvider>();

        /// <summary>
        /// Compared exactly and case-sensitively with "Item" to choose the set-based path. Any
        /// other value becomes the root table name for the dependency lookup and a GlobalCatalog
        /// TableName.
        /// </summary>
        public string TypeName { get; }
        /// <summary>
        /// Read only by the non-Item path, where each entry is one unit of the parallel loop. The
        /// Item path selects its rows through FilterCriteria instead.
        /// </summary>
        public List<Guid> SyncGuids { get; }
        /// <summary>
        /// On the Item path this splices ItemDependencyQuery into each store block. On the other
        /// path it decides whether GetInconsistencyEntities is called for each GUID.
        /// </summary>
        public bool IncludeDependency { get; }

        /// <summary>
        /// Each store id gets its own SQL block and its own #gcTemp table. An empty array means no
        /// catalog rows are written on either path.
        /// </summary>
        public int[] Stores { get; }

        /// <summary>
        /// Spliced verbatim after WHERE over the derived Entity table, so it may refer to its
        /// columns such as Alias, Supplier or AvailableQty. Null or empty applies no filter.
        /// </summary>
        public String FilterCriteria { get; set; }

        #endregion Public Properties

        #region Public Methods

        /// <summary>
        /// Factory that only forwards to the constructor.
        /// </summary>
        public static BatchSyncWorker GetWorker(string typeName, IEnumerable<Guid> syncGuids, bool includeDependency,
            IEnumerable<int> stores, string filter)
        {
            return new BatchSyncWorker(typeName, syncGuids, includeDependency, stores, filter);
        }

        /// <summary>
        /// base.OnDoWork raises the DoWork event first, so any attached handler runs before the
        /// sync work starts. e.Result is never set.
        /// </summary>
        protected override void OnDoWork(DoWorkEventArgs e)
        {
            base.OnDoWork(e);
            if (this.TypeName == "Item")
            {
                // Fills the {0} placeholder of ItemFilterQuery. For example, FilterCriteria "Price
                // > 10" becomes " WHERE Price > 10", and an empty value leaves the query
                // unfiltered.
                var query = string.Format(ItemFilterQuery, string.IsNullOrEmpty(FilterCriteria) ? string.Empty : $" WHERE {FilterCriteria}");
                // Store blocks are appended after the filter script because they reuse @StoreID,
                // @TableName and #ItemFilter, which are declared there only once.
                foreach (var store in Stores)
                {
                    query += BuildQueryWithDependency(store);
                }

                // Drops the temporary tables at the end of the same script, so the connection does
                // not keep them after the transaction.
                query += @"

IF OBJECT_ID('tempdb..#Entity') IS NOT NULL DROP TABLE #Entity
IF OBJECT_ID('tempdb..#ItemFilter') IS NOT NULL DROP TABLE #ItemFilter";

                // The whole multi-store script is one command inside one transaction, so the
                // worker reports no progress on this path.
                Task.Run(async () =>
                {
                    using (var context = this.DataProvider.StartTransactionContext())
                    {
                        using (var cmd = context.Connection.CreateCommand())
                        {
                            cmd.Transaction = context.Transaction;
                            cmd.CommandText = query;
                            // A timeout of zero lets the command run without a time limit, since
                            // the script can span many stores.
                            cmd.CommandTimeout = 0;
                            await cmd.ExecuteNonQueryAsync();
                        }

                        // Reached only after the command completes without throwing. If it throws,
                        // the context is disposed without this call.
                        context.EndTransaction();
                    }
                }).Wait();
            }
            else
            {
                // Divides the GUIDs so the first phase spans about 50 progress steps. For example,
                // 500 GUIDs gives 10, so every tenth GUID reports values 1 through 50. With 30
                // GUIDs, Max yields 1 and progress reaches at most 30.
                var entityPerPercent = Math.Max(1, SyncGuids.Count / 50);
                var processedPage = 0;
                // Shared by all parallel iterations and keyed by table name. The root type is
                // added up front so its key is always present in the IN list built for the #gcTemp
                // tables.
                var entitiesSyncGuid = new ConcurrentDictionary<string, List<Guid>>();
                entitiesSyncGuid.TryAdd(TypeName, new List<Guid>());

                Task.Run(async () =>
                {
                    using (var context = this.DataProvider.StartTransactionContext())
                    {
                        // Up to ten GUIDs are expanded at once, and all of them use the same
                        // transaction context. Each iteration blocks until its dependency lookup
                        // finishes.
                        Parallel.For(0, SyncGuids.Count, new ParallelOptions { MaxDegreeOfParallelism = 10 }, page =>
                        {
                            Task.Run(async () =>
                            {
                                await this.BuildJobWithDependency(this.TypeName, Stores, SyncGuids[page],
                                    entitiesSyncGuid, context);
                            }).Wait();

                            // Reports processedPage divided by entityPerPercent, capped at 100.
                            // For example, with 10 per step, the 250th GUID reports 25.
                            if (++processedPage % entityPerPercent == 0)
                                this.ReportProgress(Math.Min(100, processedPage / entityPerPercent));
                        });

                        #region Create Cache Table

                        // Flattens the map into (store, table, guid) triples, repeating every
                        // entity once per store. For example, 2 stores and 3 GUIDs give 6 triples.
                        var gcEntities =
                            new List<Tuple<int, string, Guid>>();
                        foreach (var store in Stores)
                        {
                            foreach (var entityKvp in entitiesSyncGuid)
                            {
                                foreach (var entityGuid in entityKvp.Value)
                                {
                                    gcEntities.Add(new Tuple<int, string, Guid>(store,
                                        entityKvp.Key, entityGuid));
                                }
                            }
                        }

                        var query = string.Empty;
                        foreach (var store in Stores)
                        {
                            // Snapshots the existing SyncGuids of the involved tables for each
                            // store into a session temp table. The later batches on the same
                            // connection test existence against it.
                            query += $@"
                                    SELECT [SyncGuid] INTO #gcTemp{store} FROM [dbo].[GlobalCatalog] WHERE [StoreId] = {store} AND [TableName] IN ({string.Join(",", entitiesSyncGuid.Keys.Select(o => "'" + o + "'"))});";
                        }

                        // Opens the first batch. @currentDate is declared again for every batch,
                        // because a T-SQL variable does not outlive the batch that declares it.
                        query += @"
                                    BEGIN
                                        DECLARE @currentDate DATE = GETDATE();";

                        // Rescales for the second phase. For example, 300 triples gives 6, so
                        // processedPage starts at 300 and the first report is 50. After the last
                        // triple the counter is 600, and 600 / 6 = 100.
                        entityPerPercent = Math.Max(1, gcEntities.Count / 50);
                        processedPage = entityPerPercent * 50; // 50 percent is already processed at the first part
                        foreach (var entity in gcEntities)
                        {
                            // A batch is sent each time the offset counter reaches a multiple of
                            // 100. Because the counter starts at entityPerPercent * 50, the first
                            // batch can be shorter: with 3 per step it starts at 150 and the first
                            // batch is sent after 50 triples. The statements for the current
                            // triple are appended after the send, so they go into the next batch.
                            if (++processedPage % EntityPerPage == 0)
                            {
                                query += @"
                                    END";

                                using (var cmd = context.Connection.CreateCommand())
                                {
                                    cmd.Transaction = context.Transaction;
                                    cmd.CommandText = query;
                                    await cmd.ExecuteNonQueryAsync();
                                }

                                query = @"
                                    BEGIN
                                        DECLARE @currentDate DATE = GETDATE();";
                            }

                            if (processedPage % entityPerPercent == 0)
                                this.ReportProgress(Math.Min(100, processedPage / entityPerPercent));

                            // Only table names that GlobalCatalogHelpers.Contains accepts get a
                            // GlobalCatalog row. Other dependency tables are still counted for
                            // progress.
                            if (GlobalCatalogHelpers.Contains(entity.Item2))
                            {
                                // Checks existence against the #gcTemp snapshot. A match is
                                // reactivated with today's date as UpdatedOn, and a miss is
                                // inserted with today's date as CreatedOn.
                                query += $@"
                                        IF EXISTS(SELECT 1 FROM #gcTemp{entity.Item1} WHERE [SyncGuid] = N'{entity.Item3}')
                                            UPDATE [dbo].[GlobalCatalog] SET [UpdatedOn] = @currentDate, [IsActive] = 1
                                                WHERE [SyncGuid] = N'{entity.Item3}' AND [StoreId] = {entity.Item1} AND [TableName] = '{entity.Item2}'
                                        ELSE
                                            INSERT INTO[dbo].[GlobalCatalog] ([SyncGuid], [StoreId], [TableName], [CreatedOn], [IsActive])
                                                VALUES(N'{entity.Item3}', {entity.Item1}, '{entity.Item2}', @currentDate, 1);";
                            }

                            // Each Item also gets one ItemDynamic row per store, unless one
                            // exists. The row is seeded from the Item prices, with zero quantities
                            // and SnapShotCost copied from Cost.
                            if (entity.Item2 == "Item")
                            {
                                query += $@"
                                        IF NOT EXISTS(SELECT 1 FROM [ItemDynamic] WHERE [StoreId] = {entity.Item1} AND [ItemID] = (SELECT TOP(1) [ID] FROM [Item] WHERE [SyncGuid] = N'{entity.Item3}'))
                                            INSERT INTO[dbo].[ItemDynamic] (
                                                    [ItemID],
                                                    [StoreId],
                                                    [Quantity],
                                                    [QuantityCommitted],                                                                
                                                    [Price],
                                                    [Cost],
                                                    [SnapShotCost],
                                                    [PriceLevelA],
                                                    [PriceLevelB],
                                                    [PriceLevelC],
                                                    [MSRP],
                                                    [SalePrice],
                                                    [SaleStartDate],
                                                    [SaleEndDate],
                                                    [LowerBound],
                                                    [UpperBound],
                                                    [BuydownPrice],
                                                    [BuydownQuantity])
                                                SELECT [ID], {entity.Item1}, 0, 0,
                                                    [Price],
                                                    [Cost],
                                                    [Cost],
                                                    [PriceA],
                                                    [PriceB],
                                                    [PriceC],
                                                    [MSRP],
                                                    [SalePrice],
                                                    [SaleStartDate],
                                                    [SaleEndDate],
                                                    [PriceLowerBound],
                                                    [PriceUpperBound],
                                                    [BuydownPrice],
                                                    [BuydownQuantity]
                                                FROM [Item] WHERE [SyncGuid] = N'{entity.Item3}';";
                            }
                        }

                        // Closes the last batch, which is always executed, even when it holds no
                        // statements, so that the temp-table drops below run.
                        query += @"
                                    END";

                        foreach (var store in Stores)
                        {
                            query += $@"
                                    DROP TABLE #gcTemp{store}";
                        }

                        using (var cmd = context.Connection.CreateCommand())
                        {
                            cmd.Transaction = context.Transaction;
                            cmd.CommandText = query;
                            await cmd.ExecuteNonQueryAsync();
                        }

                        #endregion

                        // Commits only after the snapshot batch and every upsert batch have
                        // succeeded. Each earlier command sits under the same transaction.
                        context.EndTransaction();
                    }
                }).Wait();
            }
        }

        /// <summary>
        /// Records one requested GUID, plus its dependencies when IncludeDependency is set, into
        /// the shared map. The lookup receives the stores and the shared transaction, so it runs
        /// inside the same unit of work. Each per-table list is locked before it is read or
        /// written, because List is not thread-safe and up to ten iterations call this at once. The
        /// Contains check keeps a GUID reached from several roots only once.
        /// </summary>
        private async Task BuildJobWithDependency(string typeName, int[] stores, Guid entity,
            ConcurrentDictionary<string, List<Guid>> globalSyncGuid, IMeldadexTransactionContext context)
        {
            var entitiesSyncGuid = new Dictionary<string, List<Guid>>();
            entitiesSyncGuid.Add(typeName, new List<Guid>());

            if (this.IncludeDependency)
            {
                var gcentities = new Dictionary<Guid, GCEntity>();
                // The requested entity is the root of the lookup, at level 0, and
                // GetInconsistencyEntities fills gcentities keyed by SyncGuid.
                var rootEntity = new GCEntity
                {
                    Table = typeName,
                    SyncGuid = entity,
                    Level = 0
                };
                await StoreGroupReferenceHelper.Instance.GetInconsistencyEntities(rootEntity, stores, gcentities,
                    context.Transaction);
                foreach (var d in gcentities.Values)
                {
                    if (!entitiesSyncGuid.ContainsKey(d.Table))
                        entitiesSyncGuid[d.Table] = new List<Guid>();
                    entitiesSyncGuid[d.Table].Add(d.SyncGuid);

                    var globalTableList = globalSyncGuid.GetOrAdd(d.Table, _ => new List<Guid>());
                    lock (globalTableList)
                    {
                        if (!globalTableList.Contains(d.SyncGuid))
                            globalTableList.Add(d.SyncGuid);
                    }
                }
            }

            // The root GUID is always recorded, whether or not dependencies were looked up.
            entitiesSyncGuid[typeName].Add(entity);
            var globalTypeList = globalSyncGuid.GetOrAdd(typeName, _ => new List<Guid>());
            lock (globalTypeList)
            {
                if (!globalTypeList.Contains(entity))
                    globalTypeList.Add(entity);
            }
        }

        #endregion Public Methods

        #region Private Methods

        private string BuildQueryWithDependency(int store)
        {
            // Fills ItemQuery with the store id and, when requested, the dependency block. For
            // example, store 7 yields "SET @StoreID=7". ItemDependencyQuery is passed as an
            // argument, so its contents are not parsed for format braces, but any literal brace
            // added to ItemQuery itself must be doubled.
            return string.Format(ItemQuery,
                store, IncludeDependency ? ItemDependencyQuery : string.Empty);
        }

        /// <summary>
        /// Offset-counter interval at which the non-Item path sends a SQL batch.
        /// </summary>
        private const int EntityPerPage = 100;

        private const int EntityWithDependencyPerPage = 30;

        private const string ItemQuery =
            @"

SET @StoreID={0}

-- Add Item to GC
SET @TableName='Item'

INSERT INTO GlobalCatalog
SELECT
    #ItemFilter.SyncGuid, @StoreID, @TableName, GETDATE(), GETDATE(), 1
FROM #ItemFilter
    -- LEFT JOIN ItemTax it ON #ItemFilter.TaxID=it.ID
    -- LEFT JOIN Supplier s ON #ItemFilter.SupplierID=s.ID
    -- LEFT JOIN Department d ON #ItemFilter.DepartmentID=d.ID
    -- LEFT JOIN Category c ON #ItemFilter.CategoryID=c.ID
WHERE #ItemFilter.syncguid NOT IN (SELECT gc.SyncGuid
	FROM GlobalCatalog gc
	WHERE (gc.TableName=@TableName AND gc.StoreId=@StoreID)) -- Can add any filter that includes any columns from all the linked tables

UPDATE GlobalCatalog
SET [UpdatedOn] = GETDATE(), [IsActive] = 1
FROM #ItemFilter i 
	INNER JOIN GlobalCatalog gc ON i.SyncGuid=gc.SyncGuid AND (TableName='item' AND gc.StoreId=@StoreID)

-- Add dependencies to GC
{1}

-- Add Item to ItemDynamic
INSERT INTO[dbo].[ItemDynamic] (
                [ItemID],
                [StoreId],
                [Quantity],
                [QuantityCommitted],
                [Price],
                [Cost],
                [SnapShotCost],
                [PriceLevelA],
                [PriceLevelB],
                [PriceLevelC],
                [MSRP],
                [SalePrice],
                [SaleStartDate],
                [SaleEndDate],
                [LowerBound],
                [UpperBound],
                [BuydownPrice],
                [BuydownQuantity])
SELECT [ID], @StoreID, 0, 0,
                [Price],
                [Cost],
                [Cost],
                [PriceA],
                [PriceB],
                [PriceC],
                [MSRP],
                [SalePrice],
                [SaleStartDate],
                [SaleEndDate],
                [PriceLowerBound],
                [PriceUpperBound],
                [BuydownPrice],
                [BuydownQuantity]
FROM #ItemFilter
WHERE #ItemFilter.ID NOT IN (SELECT id.ItemID
	FROM ItemDynamic id
	WHERE id.StoreId=@StoreID)";

        /// <summary>
        /// Adds the records referenced by filtered items that are already cataloged for the store:
        /// ItemTax, Supplier, Category, Department, ItemMessage, Tax, Tender, Alias and
        /// SupplierList. For each table it inserts the missing GlobalCatalog rows and then sets
        /// UpdatedOn and IsActive on the matching ones. Tax records are reached through the ten
        /// TaxID columns of the item's ItemTax row.
        /// </summary>
        private const string ItemDependencyQuery =
            @"
SET @TableName='ItemTax'

INSERT INTO GlobalCatalog
SELECT DISTINCT
    s.SyncGuid, @StoreID, @TableName, GETDATE(), GETDATE(), 1
FROM #ItemFilter i
    INNER JOIN GlobalCatalog gc ON i.SyncGuid=gc.SyncGuid AND (TableName='item' AND gc.StoreId=@StoreID)
    LEFT JOIN ItemTax s ON i.TaxID=s.ID
WHERE s.SyncGuid IS NOT NULL AND (s.SyncGuid NOT IN (SELECT gc.SyncGuid
    FROM GlobalCatalog gc
    WHERE (gc.TableName=@TableName AND gc.StoreId=@StoreID)))

UPDATE GlobalCatalog
SET [UpdatedOn] = GETDATE(), [IsActive] = 1
FROM GlobalCatalog gc   
WHERE gc.TableName=@TableName AND gc.StoreId=@StoreID AND gc.SyncGuid IN (SELECT s.SyncGuid
    FROM #ItemFilter i
	LEFT JOIN ItemTax s ON i.TaxID=s.ID
	WHERE s.SyncGuid IS NOT NULL)

SET @TableName='Supplier'

insert into GlobalCatalog
SELECT DISTINCT
    s.SyncGuid, @StoreID, @TableName, GETDATE(), GETDATE(), 1
FROM #ItemFilter i
    INNER JOIN GlobalCatalog gc ON i.SyncGuid=gc.SyncGuid AND (TableName='item' AND gc.StoreId=@StoreID)
    LEFT JOIN Supplier s ON i.SupplierID=s.ID
WHERE s.SyncGuid IS NOT NULL AND (s.SyncGuid NOT IN (SELECT gc.SyncGuid
    FROM GlobalCatalog gc
    WHERE (gc.TableName=@TableName AND gc.StoreId=@StoreID)))

UPDATE GlobalCatalog
SET [UpdatedOn] = GETDATE(), [IsActive] = 1
FROM GlobalCatalog gc   
WHERE gc.TableName=@TableName AND gc.StoreId=@StoreID AND gc.SyncGuid IN (SELECT s.SyncGuid
    FROM #ItemFilter i
	LEFT JOIN Supplier s ON i.SupplierID=s.ID
	WHERE s.SyncGuid IS NOT NULL)

SET @TableName='Category'

INSERT INTO GlobalCatalog
SELECT DISTINCT
    s.SyncGuid, @StoreID, @TableName, GETDATE(), GETDATE(), 1
FROM #ItemFilter i
    INNER JOIN GlobalCatalog gc ON i.SyncGuid=gc.SyncGuid AND (TableName='item' AND gc.StoreId=@StoreID)
    LEFT JOIN Category s ON i.CategoryID=s.ID
WHERE s.SyncGuid IS NOT NULL AND (s.SyncGuid NOT IN (SELECT gc.SyncGuid
    FROM GlobalCatalog gc
    WHERE (gc.TableName=@TableName AND gc.StoreId=@StoreID)))

UPDATE GlobalCatalog
SET [UpdatedOn] = GETDATE(), [IsActive] = 1
FROM GlobalCatalog gc   
WHERE gc.TableName=@TableName AND gc.StoreId=@StoreID AND gc.SyncGuid IN (SELECT s.SyncGuid
    FROM #ItemFilter i
	LEFT JOIN Category s ON i.CategoryID=s.ID
	WHERE s.SyncGuid IS NOT NULL)

SET @TableName='Department'

INSERT INTO GlobalCatalog
SELECT DISTINCT
    s.SyncGuid, @StoreID, @TableName, GETDATE(), GETDATE(), 1
FROM #ItemFilter i
    INNER JOIN GlobalCatalog gc ON i.SyncGuid=gc.SyncGuid AND (TableName='item' AND gc.StoreId=@StoreID)
    LEFT JOIN Department s ON i.DepartmentID=s.ID
WHERE s.SyncGuid IS NOT NULL AND (s.SyncGuid NOT IN (SELECT gc.SyncGuid
    FROM GlobalCatalog gc
    WHERE (gc.TableName=@TableName AND gc.StoreId=@StoreID)))

UPDATE GlobalCatalog
SET [UpdatedOn] = GETDATE(), [IsActive] = 1
FROM GlobalCatalog gc   
WHERE gc.TableName=@TableName AND gc.StoreId=@StoreID AND gc.SyncGuid IN (SELECT s.SyncGuid
    FROM #ItemFilter i
	LEFT JOIN Department s ON i.DepartmentID=s.ID
	WHERE s.SyncGuid IS NOT NULL)

SET @TableName='ItemMessage'

INSERT INTO GlobalCatalog
SELECT DISTINCT
    s.SyncGuid, @StoreID, @TableName, GETDATE(), GETDATE(), 1
FROM #ItemFilter i
    INNER JOIN GlobalCatalog gc ON i.SyncGuid=gc.SyncGuid AND (TableName='item' AND gc.StoreId=@StoreID)
    LEFT JOIN ItemMessage s ON i.MessageID=s.ID
WHERE s.SyncGuid IS NOT NULL AND (s.SyncGuid NOT IN (SELECT gc.SyncGuid
    FROM GlobalCatalog gc
    WHERE (gc.TableName=@TableName AND gc.StoreId=@StoreID)))

UPDATE GlobalCatalog
SET [UpdatedOn] = GETDATE(), [IsActive] = 1
FROM GlobalCatalog gc   
WHERE gc.TableName=@TableName AND gc.StoreId=@StoreID AND gc.SyncGuid IN (SELECT s.SyncGuid
    FROM #ItemFilter i
	LEFT JOIN ItemMessage s ON i.MessageID=s.ID
	WHERE s.SyncGuid IS NOT NULL)

SET @TableName='Tax'

INSERT INTO GlobalCatalog
SELECT DISTINCT
    s.SyncGuid, @StoreID, @TableName, GETDATE(), GETDATE(), 1
FROM #ItemFilter i
    INNER JOIN GlobalCatalog gc ON i.SyncGuid=gc.SyncGuid AND (TableName='item' AND gc.StoreId=@StoreID)
    LEFT JOIN (SELECT it.ID, t.SyncGuid FROM ItemTax it, Tax t WHERE t.ID IN (it.TaxID01, it.TaxID02, it.TaxID03, it.TaxID04, it.TaxID05, it.TaxID06, it.TaxID07, it.TaxID08, it.TaxID09, it.TaxID10)) s ON i.TaxID=s.ID
WHERE s.SyncGuid IS NOT NULL AND (s.SyncGuid NOT IN (SELECT gc.SyncGuid
    FROM GlobalCatalog gc
    WHERE (gc.TableName=@TableName AND gc.StoreId=@StoreID)))

UPDATE GlobalCatalog
SET [UpdatedOn] = GETDATE(), [IsActive] = 1
FROM GlobalCatalog gc   
WHERE gc.TableName=@TableName AND gc.StoreId=@StoreID AND gc.SyncGuid IN (SELECT s.SyncGuid
    FROM #ItemFilter i
	LEFT JOIN (SELECT it.ID, t.SyncGuid FROM ItemTax it, Tax t WHERE t.ID IN (it.TaxID01, it.TaxID02, it.TaxID03, it.TaxID04, it.TaxID05, it.TaxID06, it.TaxID07, it.TaxID08, it.TaxID09, it.TaxID10)) s ON i.TaxID=s.ID
	WHERE s.SyncGuid IS NOT NULL)

SET @TableName='Tender'

INSERT INTO GlobalCatalog
SELECT DISTINCT
    s.SyncGuid, @StoreID, @TableName, GETDATE(), GETDATE(), 1
FROM #ItemFilter i
    INNER JOIN GlobalCatalog gc ON i.SyncGuid=gc.SyncGuid AND (TableName='item' AND gc.StoreId=@StoreID)
    LEFT JOIN Tender s ON i.TenderID=s.ID
WHERE s.SyncGuid IS NOT NULL AND (s.SyncGuid NOT IN (SELECT gc.SyncGuid
    FROM GlobalCatalog gc
    WHERE (gc.TableName=@TableName AND gc.StoreId=@StoreID)))


UPDATE GlobalCatalog
SET [UpdatedOn] = GETDATE(), [IsActive] = 1
FROM GlobalCatalog gc   
WHERE gc.TableName=@TableName AND gc.StoreId=@StoreID AND gc.SyncGuid IN (SELECT s.SyncGuid
    FROM #ItemFilter i
	LEFT JOIN Tender s ON i.TenderID=s.ID
	WHERE s.SyncGuid IS NOT NULL)

-- Add Alias dependency 
SET @TableName='Alias'

INSERT INTO GlobalCatalog
SELECT DISTINCT
    a.SyncGuid, @StoreID, @TableName, GETDATE(), GETDATE(), 1
FROM #ItemFilter i
    INNER JOIN GlobalCatalog gc ON i.SyncGuid=gc.SyncGuid AND (TableName='item' AND gc.StoreId=@StoreID)
    LEFT JOIN Alias a ON i.ID=a.ItemID
WHERE a.SyncGuid IS NOT NULL AND (a.SyncGuid NOT IN (SELECT gc.SyncGuid
    FROM GlobalCatalog gc
    WHERE (gc.TableName=@TableName AND gc.StoreId=@StoreID)))

-- Add SupplierList dependency 
SET @TableName='SupplierList'

INSERT INTO GlobalCatalog
SELECT DISTINCT
    sl.SyncGuid, @StoreID, @TableName, GETDATE(), GETDATE(), 1
FROM #ItemFilter i
    INNER JOIN GlobalCatalog gc ON i.SyncGuid=gc.SyncGuid AND (TableName='item' AND gc.StoreId=@StoreID)
    LEFT JOIN Supplier s ON i.SupplierID=s.ID
    LEFT JOIN SupplierList sl ON (sl.ItemID=i.ID AND sl.SupplierID = s.ID)
WHERE sl.SyncGuid IS NOT NULL AND (sl.SyncGuid NOT IN (SELECT gc.SyncGuid
    FROM GlobalCatalog gc
    WHERE (gc.TableName=@TableName AND gc.StoreId=@StoreID)))

UPDATE GlobalCatalog
SET [UpdatedOn] = GETDATE(), [IsActive] = 1
FROM GlobalCatalog gc   
WHERE gc.TableName=@TableName AND gc.StoreId=@StoreID AND gc.SyncGuid IN (SELECT sl.SyncGuid
    FROM #ItemFilter i
    LEFT JOIN Supplier s ON i.SupplierID=s.ID
    LEFT JOIN SupplierList sl ON (sl.ItemID=i.ID AND sl.SupplierID = s.ID)
    WHERE sl.SyncGuid IS NOT NULL)
";

        /// <summary>
        /// Builds the item selection once for all stores. It first drops any temp tables left in
        /// the session, then fills #Entity from a derived table joined to Alias, SupplierList and
        /// Supplier, so the {0} filter can use those columns. DISTINCT collapses the duplicate rows
        /// those joins produce. #ItemFilter then keeps only the Item columns that the store blocks
        /// read. Any literal brace added here must be doubled, because the text passes through
        /// string.Format.
        /// </summary>
        const string ItemFilterQuery =
            @"
-- Create FilterItem TABLE
IF OBJECT_ID('tempdb..#Entity') IS NOT NULL DROP TABLE #Entity
IF OBJECT_ID('tempdb..#ItemFilter') IS NOT NULL DROP TABLE #ItemFilter

SELECT DISTINCT [SyncGuid], [ItemLookupCode], [Description], [ItemType] INTO #Entity
FROM (
	SELECT Entity.SyncGuid,Entity.ItemLookupCode,Entity.Description,Entity.ItemType,Entity.Quantity AS AvailableQty,Entity.BinLocation,Entity.DepartmentID,Entity.CategoryID,
        Entity.Price,Entity.Cost,Entity.LastCost,Entity.ReplacementCost,Entity.QuantityCommitted,Entity.ReorderPoint,Entity.RestockLevel,CAST(Entity.ExtendedDescription AS NVARCHAR(MAX)) AS ExtendedDescription,
        Entity.SubDescription1,SubDescription2,Entity.SubDescription3,Entity.SerialNumberCount,Entity.LastReceived,Entity.LastUpdated,Entity.LastSold,Entity.Quantity - Entity.QuantityCommitted AS Quantity,
        Alias.Alias AS Alias,S.Code AS Supplier,Entity.SupplierID FROM Item Entity
        LEFT OUTER JOIN ALIAS ON ENTITY.ID=Alias.ItemID
        LEFT OUTER JOIN SUPPLIERLIST SL ON SL.ITEMID=ENTITY.ID
        LEFT OUTER JOIN SUPPLIER S ON SL.SUPPLIERID=S.ID
        ) Entity
{0}

SELECT Item.SyncGuid, Item.TaxID, Item.SupplierID, Item.DepartmentID, Item.CategoryID, Item.MessageID, Item.TenderID, Item.ID, Item.Price, Item.Cost, Item.PriceA, Item.PriceB,
 Item.PriceC, Item.MSRP, Item.SalePrice, Item.SaleStartDate, Item.SaleEndDate, Item.PriceLowerBound, Item.PriceUpperBound, Item.BuydownPrice, Item.BuydownQuantity INTO #ItemFilter
FROM Item
	INNER JOIN #Entity ON Item.SyncGuid=#Entity.SyncGuid

DECLARE @StoreID INT
DECLARE @TableName NVARCHAR(50)";

        #endregion Private Methods
    }
}
