/*
 * Builds sync jobs from rule files for changed entities, hands them to the shared
 * MELDADEXFlashBridge singleton for delivery to central, the global catalog, global distribution
 * or chosen stores, and records in [dbo].[GlobalCatalog] which stores an entity is active for. The
 * constructor points that singleton at the factory's connection string, and every later method
 * reads the connection string and OriginalSource back from it. Each send path calls the sync GUID
 * generator with 0 before generating the job. The V2 initiators then work out target stores from
 * the entity's store list and, on updates, from its previous selections. After routing, they
 * upsert the catalog rows through a generated T-SQL batch.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System;
using MELDADEX.Central.FlashBridge.Components;
using MELDADEX.Central.Manager.Interfaces;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.Interfaces.Data.Configuration;
using MELDADEX.Central.Manager.Services.Helpers;
using MELDADEX.Central.Models;
using MELDADEX.Central.Models.Interface;
using MELDADEX.Communication.Core.Base.Generators;
using MELDADEX.Communication.Core.Helpers;
using MELDADEX.Communication.Core.Models;
using MELDADEX.Communication.Core.Models.Enums;
using MELDADEX.Communication.Core.Models.Field;
using MELDADEX.Framework.Helpers;

namespace MELDADEX.Central.Manager.Services
{
    public class MELDEZODataModuleBase
    {
        private ISyncGuidGenerator _syncGuidGenerator;
        /// <summary>
        /// Used only on update jobs, to read an entity's previous store-group selections.
        /// </summary>
        private readonly IEntityStoreGroupsQueries _entityStoreGroupsQueries;
        private readonly IConnectionStringFactory _csf;
        private readonly ICentralConfigurationHolder _centralConfig;

        public MELDEZODataModuleBase(ISyncGuidGenerator syncGuidGenerator, IEntityStoreGroupsQueries entityStoreGroupsQueries, IConnectionStringFactory csf, ICentralConfigurationHolder centralConfigurationHolder)
        {
            _syncGuidGenerator = syncGuidGenerator;
            _entityStoreGroupsQueries = entityStoreGroupsQueries;
            _csf = csf;
            _centralConfig = centralConfigurationHolder;
            // These ServicePointManager settings are process-wide, so every construction overrides
            // them for all outgoing web requests, not just this class's.
            System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls | System.Net.SecurityProtocolType.Tls11 | System.Net.SecurityProtocolType.Tls12;
            System.Net.ServicePointManager.Expect100Continue = true;
            // Reinitialises the singleton bridge on every construction with store id 0, so the
            // last constructed instance decides the connection string every method here uses.
            MELDADEXFlashBridge.Instance.Initialize(new FlashBridge.Arguments.MELDADEXFlashBridgeInitArgument { ConnectionString = _csf.GetConnectionString(), StoreID = 0 });
        }

        public async Task<BusinessObject> InsertOrUpdateAutoFill(string rulefile, params object[] parameters)
        {
            // Unlike the other send paths, this one opens its own connection and passes it to the
            // generator. The generator is disposed before the connection, and both live only until
            // the job has been queued.
            using (var cnn = new SqlConnection(MELDADEXFlashBridge.Instance.ConnectionString))
            {
                cnn.Open();
                using (var jobGenerator = new MELDEZOManagerJobGenerator(_centralConfig, cnn))
                {
                    _syncGuidGenerator.GenerateSyncGuid(0);

                    // Always an Update job, queued for Destination.Central.
                    var bo = jobGenerator.GenerateJob(rulefile, JobOperation.Update, MELDADEXFlashBridge.Instance.OriginalSource, parameters);

                    await MELDADEXFlashBridge.Instance.AddJobToHolder(bo, Destination.Central);

                    return bo;
                }
            }
        }

        /// <summary>
        /// The overload chain ends in the five-argument AddJobToHolder: Update operation,
        /// ForeignKeyHolder.Empty, Destination.Central.
        /// </summary>
        public async Task<BusinessObject> InsertOrUpdate(string rulefile, params object[] parameters)
        {
            return await InsertOrUpdate(rulefile, ForeignKeyHolder.Empty, parameters);
        }

        public Task<BusinessObject> InsertOrUpdate(string rulefile, ForeignKeyHolder foreignKeyHolder, params object[] parameters)
        {
            return AddJobToHolder(rulefile, JobOperation.Update, foreignKeyHolder, parameters);
        }

        public Task<BusinessObject> AddJobToHolder(string rulefile, JobOperation jobOperation, ForeignKeyHolder foreignKeyHolder, params object[] parameters)
        {
            return AddJobToHolder(rulefile, jobOperation, Destination.Central, foreignKeyHolder, parameters);
        }

        public async Task<BusinessObject> AddJobToHolder(string rulefile, JobOperation jobOperation, Destination destination, ForeignKeyHolder foreignKeyHolder, params object[] parameters)
        {
            _syncGuidGenerator.GenerateSyncGuid(0);

            // The generator here gets the foreign-key holder instead of a connection or
            // transaction, and no GlobalCatalog rows are written on this path.
            using (var jobGenerator = new MELDEZOManagerJobGenerator(_centralConfig, foreignKeyHolder))
            {
                var bo = jobGenerator.GenerateJob(rulefile, jobOperation, MELDADEXFlashBridge.Instance.OriginalSource, parameters);
                await MELDADEXFlashBridge.Instance.AddJobToHolder(bo, destination);

                return bo;
            }
        }

        /// <summary>
        /// Main method used for creating and sending MELDEZO jobs
        /// </summary>
        /// <typeparam name="T">Entity type (if exists in central db.)</typeparam>
        /// <param name="context">Transaction context</param>
        /// <param name="ruleFilePath">Full path to rule file</param>
        /// <param name="typeName">Entity type name e.g. Employee.</param>
        /// <param name="entity">T</param>
        /// <param name="explicitlyRequestedStoreId">
        ///     Provide store id in wich job will be explicitly send.
        ///     Provide 0 if it is not needed.This parameter ensures,
        ///     that job will be sent only in required store
        /// </param>
        /// <param name="gettersOfChanged">getters of changed values of entity</param>
        /// <param name="destination">destination to send job updates</param>
        public async Task InitiateJobAsyncV2<T>(
            IMeldadexTransactionContext context,
            string ruleFilePath,
            string typeName,
            T entity,
            int explicitlyRequestedStoreId,
            IDictionary<string, Func<object, object>> gettersOfChanged,
            Destination destination,
            IDictionary<string, Guid> foreignKeys = null,
            JobOperation jobOperation = JobOperation.Insert,
            params object[] parameters)
        where T : SynchronizableModel
        {
            //make sure entity is first passed as first parameter
            var p = new List<object> { entity };
            // The entity is inserted ahead of the extra parameters, so the rule file always sees
            // it at index 0 of the parameter array.
            if (parameters != null)
            {
                p.AddRange(parameters.ToArray());
            }

            // Fails before any GUID generation or job generation when the rule file path does not
            // exist.
            if (!File.Exists(ruleFilePath))
            {
                throw new ArgumentException($"Cannot find rule file for entity '{typeName}' on path '{ruleFilePath}'");
            }

            _syncGuidGenerator.GenerateSyncGuid(0);
            bool executeUpdateJob = false;
            if (jobOperation == JobOperation.Update)
            {
                executeUpdateJob = true;
            }

            using (var jobGenerator = new MELDEZOManagerJobGenerator(_centralConfig, context.Transaction))
            {
                var bo = jobGenerator.GenerateJob(ruleFilePath, jobOperation, MELDADEXFlashBridge.Instance.OriginalSource, p.ToArray());
                // When the rule produces no jobs, the method returns before store lookup, routing
                // or catalog writes.
                if (bo.Jobs.Count == 0)
                {
                    return;
                }

                bo.Name = $"{typeName} ({entity})";

                // Null means the entity has no store list at all. An empty tuple means its list is
                // empty: nothing then matches below, and the catalog query comes out empty, so
                // nothing is sent.
                var storesInfo = await GetStoresList<T>(entity, context, typeName, executeUpdateJob);

                IEnumerable<int> storesInStoreGroup = storesInfo?.Item1 ?? new List<int>();
                IEnumerable<int> newSelelectedStores = storesInfo?.Item2 ?? new List<int>();

                // Routing priority is GlobalCatalog first, then an explicit store id, then global
                // distribution when there is no store info, then the computed store lists.
                if (destination == Destination.GlobalCatalog)
                {
                    await MELDADEXFlashBridge.Instance.AddJobToHolder(bo, Destination.GlobalCatalog);
                    return;
                }
                else if (explicitlyRequestedStoreId > 0)
                {
                    await MELDADEXFlashBridge.Instance.AddJobToHolder(bo, new Destination(explicitlyRequestedStoreId));
                    // canDeactive is false, so only the explicit store's catalog row is activated
                    // and other stores' rows keep their state.
                    await ToggleActiveStoreGroupsAsync(bo, new List<int> { explicitlyRequestedStoreId }, context.Transaction, false);
                    return;
                }

                if (storesInfo == null)
                {
                    //HACK: To avoid sending jobs of store groups to all stores.
                    if (entity is IEntityStoreGroupAssociatedStores)
                    {
                        return;
                    }

                    await MELDADEXFlashBridge.Instance.AddJobToHolder(bo, Destination.GlobalDistribution);
                    return;
                }

                // Item2 and Item1 are sent as two separate destinations. For example, Item1 {2,3}
                // and Item2 {1} queue the job for {1}, then for {2,3}, and then activate catalog
                // rows for 1, 2 and 3 while deactivating the entity's rows for every other store.
                if (newSelelectedStores != null && newSelelectedStores.Any())
                {
                    await MELDADEXFlashBridge.Instance.AddJobToHolder(bo, new Destination(newSelelectedStores));
                }

                if (storesInStoreGroup != null && storesInStoreGroup.Any())
                {
                    await MELDADEXFlashBridge.Instance.AddJobToHolder(bo, new Destination(storesInStoreGroup));
                }

                await ToggleActiveStoreGroupsAsync(bo, storesInStoreGroup.Concat(newSelelectedStores), context.Transaction);
            }
        }

        public async Task InitiateJobFromListEntitiesAsyncV2<T>(
            IMeldadexTransactionContext context,
            string ruleFilePath,
            string typeName,
            List<T> listEntities,
            int explicitlyRequestedStoreId,
            IDictionary<string, Func<object, object>> gettersOfChanged,
            Destination destination,
            IDictionary<string, Guid> foreignKeys = null,
            JobOperation jobOperation = JobOperation.Insert,
            params object[] parameters)
        where T : SynchronizableModel
        {
            // List variant: one job batch for all entities, named only by type name, with stores
            // merged across entities.
            if (!File.Exists(ruleFilePath))
            {
                throw new ArgumentException($"Cannot find rule file for entity '{typeName}' on path '{ruleFilePath}'");
            }

            bool executeUpdateJob = false;
            if (jobOperation == JobOperation.Update)
            {
                executeUpdateJob = true;
            }

            using (var jobGenerator = new MELDEZOManagerJobGenerator(_centralConfig, context.Transaction))
            {
                var p = new List<object>();
                // Entities come first in the parameter array, in list order, followed by the extra
                // parameters.
                p.AddRange(listEntities);
                if (parameters != null)
                {
                    p.AddRange(parameters.ToArray());
                }

                var bo = jobGenerator.GenerateJob(ruleFilePath, jobOperation, MELDADEXFlashBridge.Instance.OriginalSource, p.ToArray());

                Tuple<IEnumerable<Int32>, IEnumerable<Int32>> storesInfo = null;
                // Store lookups run for every entity even if the batch later turns out to have no
                // jobs.
                foreach (var x in listEntities)
                {
                    var item = await GetStoresList<T>(x, context, typeName, executeUpdateJob);
                    // The first non-null result is taken as is, and later non-null results are
                    // unioned into it with duplicates removed. For example, {1,2}/{} then
                    // {2,3}/{4} gives {1,2,3}/{4}.
                    if (storesInfo == null)
                    {
                        storesInfo = item;
                    }
                    else if (item != null)
                    {
                        // ToList materialises the deferred Where sequences coming from
                        // GetStoresList.
                        storesInfo = new Tuple<IEnumerable<Int32>, IEnumerable<Int32>>(
                            storesInfo.Item1.Concat(item.Item1).Distinct().ToList(),
                            storesInfo.Item2.Concat(item.Item2).Distinct().ToList());
                    }
                }

                if (bo.Jobs.Count == 0)
                {
                    return;
                }

                bo.Name = $"{typeName}";

                IEnumerable<int> storesInStoreGroup = storesInfo?.Item1 ?? new List<int>();
                IEnumerable<int> newSelelectedStores = storesInfo?.Item2 ?? new List<int>();

                if (destination == Destination.GlobalCatalog)
                {
                    await MELDADEXFlashBridge.Instance.AddJobToHolder(bo, Destination.GlobalCatalog);
                    return;
                }
                else if (explicitlyRequestedStoreId > 0)
                {
                    await MELDADEXFlashBridge.Instance.AddJobToHolder(bo, new Destination(explicitlyRequestedStoreId));
                    await ToggleActiveStoreGroupsAsync(bo, new List<int> { explicitlyRequestedStoreId }, context.Transaction, false);
                    return;
                }

                // When no entity yields a store list, including an empty listEntities, the batch
                // goes to global distribution with no store-group check.
                if (storesInfo == null)
                {
                    await MELDADEXFlashBridge.Instance.AddJobToHolder(bo, Destination.GlobalDistribution);
                    return;
                }

                if (newSelelectedStores != null && newSelelectedStores.Any())
                {
                    await MELDADEXFlashBridge.Instance.AddJobToHolder(bo, new Destination(newSelelectedStores));
                }

                if (storesInStoreGroup != null && storesInStoreGroup.Any())
                {
                    await MELDADEXFlashBridge.Instance.AddJobToHolder(bo, new Destination(storesInStoreGroup));
                }

                await ToggleActiveStoreGroupsAsync(bo, storesInStoreGroup.Concat(newSelelectedStores), context.Transaction);
            }
        }

        private async Task ToggleActiveStoreGroupsAsync(BusinessObject bof, IEnumerable<int> storesInStoreGroup, SqlTransaction transaction, bool canDeactive = true)
        {
            // Each job must carry a field marked IsSyncKey whose value parses as a Guid. Otherwise
            // First or Guid.Parse throws before any SQL runs.
            var entities = bof.Jobs.Select(o => new Tuple<Guid, string>(Guid.Parse(o.Fields.First(x => x.IsSyncKey).Value), o.Table)).ToList();
            var script = GetStoreGroupsQuery(entities, storesInStoreGroup, canDeactive);
            await ExecuteGetStoreGroupsQuery(transaction, script);
        }

        /// <summary>
        /// Public overload that never deactivates, so it only upserts active rows for the given
        /// stores.
        /// </summary>
        public async Task ToggleActiveStoreGroupsAsync(List<Tuple<Guid, string>> entities, IEnumerable<int> storesInStoreGroup, SqlTransaction transaction = null)
        {
            var script = GetStoreGroupsQuery(entities, storesInStoreGroup, false);
            await ExecuteGetStoreGroupsQuery(transaction, script);
        }

        private async Task ExecuteGetStoreGroupsQuery(SqlTransaction transaction, string query)
        {
            // GetStoreGroupsQuery returns an empty string when the store list is empty, so that
            // case executes nothing.
            if (string.IsNullOrWhiteSpace(query))
            {
                return;
            }

            if (transaction == null)
            {
                // Without a transaction, the batch runs once on the bridge's connection string
                // with no deadlock retry.
                await MELDADEXFlashBridge.Instance.ConnectionString.ExecuteNonQueryAsync(query);
                return;
            }

            await DatabaseHelper.ExecuteWithDeadlockRetryAsync(async (attempt) =>
            {
                using (var command = new SqlCommand(query))
                {
                    // The timeout grows with the attempt number the retry helper passes in. For
                    // example, a 15-second connection timeout gives 30 seconds on attempt 2.
                    command.CommandTimeout = transaction.Connection.ConnectionTimeout * attempt;
                    return await transaction.ExecuteNonQueryAsync(command);
                }
            }, 3, 1000);
        }

        private static string EscapeSqlLiteral(string value)
        {
            // Doubles single quotes so a table name stays inside its quoted literal, so "a'b"
            // becomes "a''b". A null value stays null.
            return value?.Replace("'", "''");
        }

        public static string GetStoreGroupsQuery(List<Tuple<Guid, string>> entities, IEnumerable<int> storesInStoreGroup, bool hasInactived)
        {
            string otherStoresQuery = string.Empty;
            // Each store becomes its own exclusion clause. Stores {1,2} give " AND [StoreId] != 1
            // AND [StoreId] != 2 ".
            if (storesInStoreGroup.Any())
            {
                otherStoresQuery = string.Join("", storesInStoreGroup.Select(o => $" AND [StoreId] != {o} "));
            }
            else
            {
                return string.Empty;
            }

            string query = $@"
                                BEGIN";
            // Active GlobalCatalog records
            foreach (var store in storesInStoreGroup)
            {
                foreach (var entity in entities)
                {
                    var tableName = EscapeSqlLiteral(entity.Item2);
                    // One IF EXISTS upsert per store and entity pair, so 3 stores and 4 entities
                    // emit 12 statements. Each one sets IsActive = 1 on the row keyed by SyncGuid,
                    // StoreId and TableName, or inserts that row.
                    query += $@"
                                IF EXISTS(SELECT * FROM [dbo].[GlobalCatalog] WHERE [SyncGuid]=N'{entity.Item1}' AND [StoreId]={store} AND [TableName]='{tableName}')
                                    UPDATE [dbo].[GlobalCatalog] WITH (ROWLOCK) SET [UpdatedOn]=GETDATE(), [IsActive] = 1
                                        WHERE [SyncGuid]=N'{entity.Item1}' AND [StoreId]={store} AND [TableName]='{tableName}'
                                ELSE
                                    INSERT INTO [dbo].[GlobalCatalog] ([SyncGuid], [StoreId], [TableName], [CreatedOn], [IsActive])
                                        VALUES (N'{entity.Item1}', {store}, '{tableName}', GETDATE(), 1);";
                }
            }

            // Inactive GlobalCatalog records

            if (hasInactived)
            {
                // For each entity, every catalog row with the same guid and table whose store is
                // not in the list is set inactive.
                foreach (var entity in entities)
                {
                    query += $@"
                                UPDATE [dbo].[GlobalCatalog] WITH (ROWLOCK) SET [UpdatedOn] = GETDATE(), [IsActive] = 0
                                        WHERE [SyncGuid] = N'{entity.Item1}' {otherStoresQuery} AND [TableName] = '{EscapeSqlLiteral(entity.Item2)}';";
                }
            }

            query += @"
                                END";
            return query;
        }

        public async Task DeactiveStoreGroup(List<Tuple<Guid, string>> entities, IEnumerable<int> storesInStoreGroup, SqlTransaction transaction = null)
        {
            // Inactive GlobalCatalog records
            string otherStoresQuery = string.Empty;
            // Unlike GetStoreGroupsQuery, an empty store list here leaves no StoreId filter, so
            // every catalog row of the entity's guid and table is deactivated.
            if (storesInStoreGroup.Any())
            {
                otherStoresQuery = string.Join("", storesInStoreGroup.Select(o => $" AND [StoreId] != {o} "));
            }

            string query = $@"
                                BEGIN";

            foreach (var entity in entities)
            {
                query += $@"
                                UPDATE [dbo].[GlobalCatalog] SET [UpdatedOn] = GETDATE(), [IsActive] = 0
                                        WHERE [SyncGuid] = N'{entity.Item1}' {otherStoresQuery} AND [TableName] = '{EscapeSqlLiteral(entity.Item2)}';";
            }

            query += $@"
                                END";

            // Runs directly, without the ROWLOCK hint or deadlock retry used by
            // ExecuteGetStoreGroupsQuery.
            if (transaction != null)
            {
                await transaction.ExecuteNonQueryAsync(query);
            }
            else
            {
                await MELDADEXFlashBridge.Instance.ConnectionString.ExecuteNonQueryAsync(query);
            }
        }

        private async Task<Tuple<IEnumerable<Int32>, IEnumerable<Int32>>> GetStoresList<T>(T entity, IMeldadexTransactionContext context, string typeName, bool executeUpdateJob = false) where T : SynchronizableModel
        {
            IEnumerable<int> storesInStoreGroup = GetStoresInStoreGroup(entity);
            IEnumerable<int> deletedStores = null;
            // Null here means the entity is not store-scoped, and callers treat that as global
            // distribution.
            if (storesInStoreGroup == null)
            {
                return null;
            }

            if (storesInStoreGroup != null)
            {
                if (storesInStoreGroup.Count() == 0)
                {
                    return new Tuple<IEnumerable<int>, IEnumerable<int>>(new List<int>(), new List<int>());
                }

                if (executeUpdateJob)
                {
                    // On updates the current list is compared with the stored previous selections
                    // for this type and SyncGuid.
                    var previousSelections = await _entityStoreGroupsQueries.GetPreviousSelectionsOfStoreGroupsAsync(context, typeName, entity.SyncGuid);
                    // Item2 gets current stores absent from the previous selections, and Item1
                    // keeps current stores also present there. For example, current {1,2,3} and
                    // previous {2,3,4} give Item1 {2,3} and Item2 {1}. With null previous
                    // selections, Item1 keeps everything and Item2 is empty. Both are deferred
                    // queries over the same sequence.
                    deletedStores = storesInStoreGroup.Where(store => previousSelections != null && !previousSelections.Any(psStore => store == psStore));
                    storesInStoreGroup = storesInStoreGroup.Where(
                                                    s => previousSelections == null || previousSelections.Any(
                                                        p => p == s));
                }
            }

            return new Tuple<IEnumerable<int>, IEnumerable<int>>(storesInStoreGroup, deletedStores ?? new List<int>());
        }

        private IEnumerable<Int32> GetStoresInStoreGroup<T>(T entity)
        {
            var t = entity as IEntityStoreGroupAssociatedStores;

            // Returns null when the entity lacks the interface, its Stores delegate is null, or
            // the delegate returns null.
            return t?.Stores?.Invoke(); // Do not define <StoreIds> in querie just return all the available stores.
        }

        private string GetTableName(object model)
        {
            // Runtime type's short name without namespace. A generic type keeps its arity suffix,
            // for example "List`1".
            var tableName = model.GetType().Name;

            return tableName;
        }
    }
}
