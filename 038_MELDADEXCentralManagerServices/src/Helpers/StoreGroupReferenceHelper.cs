/*
 * Finds records that an entity references, directly or through further references, that are not
 * active in every store of a given store set, judged by counting active GlobalCatalog rows.
 * refTable tells, per entity name, which property of the entity points to which table and column,
 * and which SQL expression labels the hit. The first query uses the in-memory entity's property
 * values. Each hit is then walked recursively with per-table SQL from GetSqlCommand, which reads
 * the referencing values from the database by SyncGuid. CheckStoreGroupReference shows the hits in
 * a dialog, and on OK it stores them in cached so that a later call with useCached true returns
 * them once. Queries run on the caller's transaction context when one is given, otherwise on the
 * shared connection string.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Models.Enums;
using MELDADEX.Central.Models.Interface;
using MELDADEX.Framework.Helpers;
using MELDADEX.Central.Models;
using MELDADEX.Central.FlashBridge.Components;
using System.Windows.Forms;

namespace MELDADEX.Central.Manager.Services.Helpers
{
    public class StoreGroupReferenceHelper
    {
        /// <summary>
        /// Created on the first read of Instance, with no locking; cached and queryStrings live on
        /// this one shared object.
        /// </summary>
        private static StoreGroupReferenceHelper instance;
        public static StoreGroupReferenceHelper Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new StoreGroupReferenceHelper();
                }

                return instance;
            }
        }

        public async Task<bool> CheckStoreGroupReference(IEntityStoreGroupAssociatedStores entity)
        {
            return await this.CheckStoreGroupReference(entity, null);
        }

        public async Task<bool> CheckStoreGroupReference(IEntityStoreGroupAssociatedStores entity, List<Tuple<string, SynchronizableModel>> supportedEntities)
        {
            var inconsistencyEntities =
                await GetInconsistencyEntities(entity, null, supportedEntities, false);

            // Also true when the only hits have blank Display, such as the external links whose
            // Display expression is ''. Those hits are never shown, yet they are still cached on
            // OK.
            if (inconsistencyEntities.All(o => string.IsNullOrWhiteSpace(o.Display))) return true;

            var message =
                "The item has dependencies such as:\r\n\r\n"
                + string.Join("\r\n",
                    inconsistencyEntities.Where(o => !string.IsNullOrWhiteSpace(o.Display))
                        .Select(o => $"{(" ".PadLeft(o.Level * 3))}- {o.Table}:  {o.Display}"))
                +
                "\r\n\r\nDo you want to automatically synchronize these dependencies to the same store group?";

            // Cancel returns false and caches nothing.
            if (MessageBox.Show(message, "Inconsistency Store Groups", MessageBoxButtons.OKCancel) != DialogResult.OK)
                return false;

            if (entity is SynchronizableModel)
            {
                // Keeps the whole list, blank-Display hits included, and replaces any earlier
                // entry for the same SyncGuid. A later call with useCached true picks it up.
                this.cached[((SynchronizableModel)entity).SyncGuid] = inconsistencyEntities.ToList();
            }

            return true;
        }

        /// <summary>
        /// The shorter overloads default to no transaction context, no supported entities and
        /// useCached false.
        /// </summary>
        public async Task<IEnumerable<GCEntity>> GetInconsistencyEntities(IEntityStoreGroupAssociatedStores entity)
        {
            return await this.GetInconsistencyEntities(entity, null);
        }

        public async Task<IEnumerable<GCEntity>> GetInconsistencyEntities(IEntityStoreGroupAssociatedStores entity, IMeldadexTransactionContext context)
        {
            return await GetInconsistencyEntities(entity, context, null, false);
        }

        public async Task<IEnumerable<GCEntity>> GetInconsistencyEntities(IEntityStoreGroupAssociatedStores entity, IMeldadexTransactionContext context, bool useCached)
        {
            return await GetInconsistencyEntities(entity, context, null, useCached);
        }

        public Task<IEnumerable<GCEntity>> GetInconsistencyEntities(IEntityStoreGroupAssociatedStores entity, IMeldadexTransactionContext context, List<Tuple<string, SynchronizableModel>> supportedEntities)
        {
            return GetInconsistencyEntities(entity, context, supportedEntities, false);
        }

        public async Task<IEnumerable<GCEntity>> GetInconsistencyEntities(IEntityStoreGroupAssociatedStores entity, IMeldadexTransactionContext context, List<Tuple<string, SynchronizableModel>> supportedEntities, bool useCached)
        {
            // Stores is invoked as a delegate, so a null delegate means there are no stores to
            // compare against, and the result is empty.
            if (entity.Stores == null)
                return new List<GCEntity>();

            var stores = entity.Stores().ToArray();
            // The type name without "Model" must be a refTable key, for example ItemModel becomes
            // Item. Replace removes every occurrence of "Model", not only a suffix.
            var entityName = entity.GetType().Name.Replace("Model", string.Empty);

            if (!this.refTable.ContainsKey(entityName)) return new List<GCEntity>();

            // An entity that is not a SynchronizableModel arrives as null and yields an empty
            // list.
            return await GetInconsistencyEntities(entity as SynchronizableModel, entityName, stores, context,
                supportedEntities, useCached);
        }

        public async Task<IEnumerable<GCEntity>> GetInconsistencyEntities(SynchronizableModel entity, string entityName, int[] stores, IMeldadexTransactionContext context, List<Tuple<string, SynchronizableModel>> supportedEntities, bool useCached)
        {
            if (entity == null)
                return new List<GCEntity>();

            // A cached result is consumed once: it is read and then removed, so a second useCached
            // call goes back to the database.
            if (useCached && this.cached.ContainsKey(entity.SyncGuid))
            {
                var cachedValue = this.cached[entity.SyncGuid];
                this.cached.Remove(entity.SyncGuid);
                return cachedValue;
            }

            var storeCount = stores.Length;
            if (storeCount == 0)
                return new List<GCEntity>();

            // The integer store ids are inlined into the SQL text as a comma list, for example
            // "3,5,9", and storeCount is compared with the per-record count.
            var strStores = string.Join(",", stores);
            var query = @"
                                DECLARE @temp TABLE
                                (
	                                [SyncGuid] UNIQUEIDENTIFIER,
	                                [Table] NVARCHAR(50),
	                                [Display] NVARCHAR(50),
                                    [Order] INT
                                )";
            var index = 0;
            var newEntities = new List<GCEntity>();
            if (this.refTable.ContainsKey(entityName))
            {
                var command = new SqlCommand();

                foreach (var line in this.refTable[entityName])
                {

                    // A link is skipped when its property is missing on this type or holds null.
                    // index counts only the links that are used, so the parameters run @value1,
                    // @value2 without gaps and Order follows that sequence.
                    var prop = entity.GetType().GetProperty(line.PropertyName);

                    if (prop == null) continue;

                    var value = prop.GetValue(entity);

                    if (value == null) continue;

                    index++;
                    command.Parameters.AddWithValue($"value{index}", value);
                    // Reports each row of line.Table whose line.Column equals the entity's value
                    // and whose active GlobalCatalog row count within the stores differs from the
                    // store count. For example, with stores 1,2,3, a record active only in 1 and 3
                    // counts 2, which differs from 3, so it is reported. line.Display is spliced
                    // into the SELECT as a SQL expression.
                    query += $@"
                                INSERT INTO @temp ( [SyncGuid], [Table], [Display], [Order])
                                    SELECT [SyncGuid], '{line.Table}', {line.Display}, {index} FROM [{line.Table}] AS A
                                        WHERE   {line.Column} = @value{index}
                                            AND ((SELECT COUNT(1) FROM [GlobalCatalog] WHERE [SyncGuid] = A.[SyncGuid] AND [TableName] = '{line.Table}' AND [IsActive] = 1 AND ([StoreId]  IN({strStores}))) != {storeCount})";
                }

                query += @"
                                SELECT * FROM @temp ORDER BY [Order]";

                command.CommandText = query;

                if (context != null)
                {
                    newEntities.AddRange(await context.Transaction.Map<GCEntity>(command));
                }
                else
                {
                    newEntities.AddRange(await MELDADEXFlashBridge.Instance.ConnectionString.Map<GCEntity>(command));
                }
            }

            // Each tuple pairs an entity name with a model. Each one is checked against the same
            // stores with no cache and no nested supported entities, and a hit whose SyncGuid is
            // already listed is not added again.
            if (supportedEntities != null)
            {
                foreach (var supportedEntity in supportedEntities)
                {
                    foreach (var item in await GetInconsistencyEntities(supportedEntity.Item2, supportedEntity.Item1, stores, context,
                        null, false))
                    {
                        if (!newEntities.Any(o => o.SyncGuid == item.SyncGuid))
                        {
                            newEntities.Add(item);
                        }
                    }
                }
            }

            // Iterates a snapshot because the walk appends to newEntities. Each direct hit starts
            // its walk at level 1 with its own visited set, and duplicates across walks are
            // dropped by SyncGuid.
            foreach (var newEntity in newEntities.ToList())
            {
                await GetInconsistencyEntities(newEntity, stores, newEntities, context, 1);
            }

            return newEntities;
        }

        /// <summary>
        /// Drops every pending cached result, including ones CheckStoreGroupReference stored and
        /// nobody consumed yet.
        /// </summary>
        public void ClearCache()
        {
            this.cached.Clear();
        }

        public List<Link> GetLinks(string entityName)
        {
            if (!this.refTable.ContainsKey(entityName)) return new List<Link>();

            // Returns the list instance held in refTable, not a copy.
            return this.refTable[entityName];
        }

        /// <summary>
        /// PropertyName is the value read from the referencing entity, Table is searched where
        /// Column equals that value, and Display is a SQL expression over Table's columns used as
        /// the label. IsExternalTable makes GetSqlCommand visit every matching row with a cursor
        /// instead of only the first.
        /// </summary>
        public struct Link
        {
            public string PropertyName { get; set; }
            public string Table { get; set; }
            public string Column { get; set; }
            public string Display { get; set; }
            public bool IsExternalTable { get; set; }

            public Link(string propertyName, string table, string column, string display)
                : this(propertyName, table, column, display, false)
            {
            }

            public Link(string propertyName, string table, string column, string display, bool external)
            {
                this.PropertyName = propertyName;
                this.Table = table;
                this.Column = column;
                this.Display = display;
                this.IsExternalTable = external;
            }
        }

        /// <summary>
        /// Keys are entity names, which are also the Table values of GCEntity rows. A name without
        /// a key has no outgoing links, so the walk stops there. Links with Display '' produce hits
        /// that the dialog does not list.
        /// </summary>
        private readonly Dictionary<string, List<Link>> refTable = new Dictionary<string, List<Link>>()
        {
            {"Item", new List<Link>()
                            {
                                new Link("DepartmentID", "Department", "ID", "[Code] + ' (' + [Name] + ')'"),
                                new Link("CategoryID", "Category", "ID", "[Code] + ' (' + [Name] + ')'"),
                                new Link("SaleScheduleID", "Schedule", "ID", "[Description]"),
                                new Link("TagAlongItem", "Item", "ID", "[ItemLookupCode]"),
                                new Link("ParentItem", "Item", "ID", "[ItemLookupCode]"),
                                new Link("MessageID", "ItemMessage", "ID", "[Title]"),
                                new Link("BlockSalesScheduleID", "Schedule", "ID", "[Description]"),
                                new Link("TenderID", "Tender", "ID", "[Code] + ' (' + [Description] + ')'"),
                                new Link("QuantityDiscountID", "QuantityDiscount", "ID", "[Description]"),
                                new Link("ID", "Kit", "KitItemID", "''", external: true),
                                new Link("ID", "Alias", "ItemID", "''", external: true),
                                new Link("ID", "POA_Item", "ID", "''", external: true),
                                new Link("ID", "SupplierList", "ItemID", "''")
                            }
            },
            {"POA_Item", new List<Link>()
            {
                new Link("TaxGroupID", "ItemTax", "ID", "[Description]")
            }},
            {"Supplier", new List<Link>()
            {
                new Link("CurrencyID", "Currency", "ID", "[Code] + ' (' + [Description] + ')'")
            }},
            {"Tender", new List<Link>()
            {
                new Link("CurrencyID", "Currency", "ID", "[Code] + ' (' + [Description] + ')'")
            }},
            {"Category", new List<Link>()
            {
                new Link("DepartmentID", "Department", "ID", "[Code] + ' (' + [Name] + ')'")
            }},
            {"Kit", new List<Link>()
            {
                new Link("ComponentItemID", "Item", "ID", "[ItemLookupCode]")
            }},
            {"Substitute", new List<Link>()
            {
                new Link("SubstituteItemID", "Item", "ID", "[ItemLookupCode]")
            }},
            {"SupplierList", new List<Link>()
            {
                new Link("SupplierId", "Supplier", "ID", "[Code] + ' (' + [SupplierName] + ')'")
            }},
            {"ItemClass", new List<Link>()
            {
                new Link("DepartmentID", "Department", "ID", "[Code] + ' (' + [Name] + ')'"),
                new Link("CategoryID", "Category", "ID", "[Code] + ' (' + [Name] + ')'"),
                new Link("SupplierID", "Supplier", "ID", "[Code] + ' (' + [SupplierName] + ')'")
            }},
            {"ItemClassComponent", new List<Link>()
            {
                new Link("ItemID", "Item", "ID", "[ItemLookupCode]")
            }},
            {"ItemDynamic", new List<Link>()
            {
                new Link("TaxID", "ItemTax", "ID", "[Description]")
            }},
            {"ItemTax", new List<Link>()
            {
                new Link("TaxID01", "Tax", "ID", "[Description]"),
                new Link("TaxID02", "Tax", "ID", "[Description]"),
                new Link("TaxID03", "Tax", "ID", "[Description]"),
                new Link("TaxID04", "Tax", "ID", "[Description]"),
                new Link("TaxID05", "Tax", "ID", "[Description]"),
                new Link("TaxID06", "Tax", "ID", "[Description]"),
                new Link("TaxID07", "Tax", "ID", "[Description]"),
                new Link("TaxID08", "Tax", "ID", "[Description]"),
                new Link("TaxID09", "Tax", "ID", "[Description]"),
                new Link("TaxID10", "Tax", "ID", "[Description]")
            }}
        };

        /// <summary>
        /// Keyed by the checked entity's SyncGuid. It is filled by CheckStoreGroupReference and
        /// emptied entry by entry by useCached lookups or all at once by ClearCache.
        /// </summary>
        public readonly Dictionary<Guid, IEnumerable<GCEntity>> cached = new Dictionary<Guid, IEnumerable<GCEntity>>();

        public async Task GetInconsistencyEntities(GCEntity gcEntity, int[] stores, List<GCEntity> entities, IMeldadexTransactionContext context, int level)
        {
            // A fresh visited set per call, so revisit protection covers one walk only.
            await GetInconsistencyEntities(gcEntity, stores, entities, context, level, new HashSet<Guid>());
        }

        private async Task GetInconsistencyEntities(GCEntity gcEntity, int[] stores, List<GCEntity> entities, IMeldadexTransactionContext context, int level, HashSet<Guid> visited)
        {
            // HashSet.Add returns false for a SyncGuid already seen in this walk. This stops
            // cycles, such as an Item whose TagAlongItem or ParentItem leads back to itself.
            if (!visited.Add(gcEntity.SyncGuid)) return;

            var sqlCommand = GetSqlCommand(gcEntity.Table, gcEntity.SyncGuid, stores, level);
            // Null when the entity's table has no refTable entry, which makes it a leaf.
            if (sqlCommand == null) return;

            var newEntities = new List<GCEntity>();
            if (context != null)
            {
                newEntities.AddRange(await context.Transaction.Map<GCEntity>(sqlCommand));
            }
            else
            {
                newEntities.AddRange(await MELDADEXFlashBridge.Instance.ConnectionString.Map<GCEntity>(sqlCommand));
            }

            // Children are walked before merging and receive this call's newEntities as their
            // target list, so their descendants collect here first. The snapshot keeps the loop
            // off entries that were added during recursion.
            foreach (var newEntity in newEntities.ToList())
            {
                await GetInconsistencyEntities(newEntity, stores, newEntities, context, level + 1, visited);
            }

            foreach (var entity in newEntities)
            {
                // Merges the direct hits and their descendants into the caller's list, skipping
                // any SyncGuid already present.
                if (!entities.Any(o => o.SyncGuid == entity.SyncGuid))
                {
                    entities.Add(entity);
                }
            }
        }

        /// <summary>
        /// The same walk on a transaction of the caller's, keyed by SyncGuid: every record the
        /// root entity refers to, at any depth, that the stores lack.
        /// </summary>
        public async Task GetInconsistencyEntities(GCEntity gcEntity, int[] stores, Dictionary<Guid, GCEntity> entities, SqlTransaction transaction, int level = 0)
        {
            // There is no visited set here: a SyncGuid already in the dictionary is skipped before
            // recursing, which also ends cycles. The root itself is never added.
            var sqlCommand = GetSqlCommand(gcEntity.Table, gcEntity.SyncGuid, stores, level);
            if (sqlCommand == null) return;

            foreach (var entity in (await transaction.Map<GCEntity>(sqlCommand)).ToList())
            {
                if (entities.ContainsKey(entity.SyncGuid)) continue;
                entities[entity.SyncGuid] = entity;
                await GetInconsistencyEntities(entity, stores, entities, transaction, level + 1);
            }
        }

        private Dictionary<string, string> queryStrings = new Dictionary<string, string>();
        private SqlCommand GetSqlCommand(string entityName, Guid syncGuid, int[] stores, int level)
        {
            // Entity names outside refTable produce no command.
            if (!this.refTable.ContainsKey(entityName)) return null;

            SqlCommand command = null;

            if (queryStrings.ContainsKey(entityName))
            {
                command = new SqlCommand(queryStrings[entityName]);
            }
            else
            {
                // #RefEntityCached is a session temp table created only when missing. A SyncGuid's
                // Display and GlobalCount computed once for a store set are reused by later commands on the same
                // session.
                var query = @"
                                IF OBJECT_ID('tempdb..#RefEntityCached') IS NULL
                                BEGIN
                                    CREATE TABLE #RefEntityCached
                                    (   
                                        [SyncGuid] UNIQUEIDENTIFIER,
                                        [Display] NVARCHAR(50),
										[GlobalCount] INT,
                                        [StoreKey] NVARCHAR(MAX)
                                    );
                                END

                                DECLARE @temp TABLE
                                (
                                    [SyncGuid] UNIQUEIDENTIFIER,
                                    [Table] NVARCHAR(50),
                                    [Display] NVARCHAR(50),
                                    [Order] INT,
                                    [Level] INT
                                );
                                
                                DECLARE @syncGuid AS UNIQUEIDENTIFIER;";

                // order numbers the links of this entity in refTable order and becomes the Order
                // column of each hit.
                var order = 0;
                foreach (var refItem in this.refTable[entityName])
                {
                    // Only for POA_Item, the GlobalCatalog count is limited to rows whose
                    // TableName is 'ItemTax'.
                    var posFilter = entityName.Equals("POA_Item") ? "AND [TableName] = 'ItemTax'" : string.Empty;

                    order++;
                    // External links can match many rows, such as every Alias of an item, so a
                    // cursor visits each match. Non-external links take only the first row that
                    // matches.
                    if (refItem.IsExternalTable)
                    {
                        query += $@"
                                DECLARE syncGuidCursor CURSOR FOR (SELECT [SyncGuid] FROM [{refItem.Table}] WHERE {refItem.Column} = (SELECT TOP(1) [{refItem.PropertyName}] FROM [{entityName}] WHERE [SyncGuid] = @entityGuid));

                                OPEN syncGuidCursor  
								FETCH NEXT FROM syncGuidCursor INTO @syncGuid  

								WHILE @@FETCH_STATUS = 0  
                                BEGIN
                                    IF NOT EXISTS(SELECT 1 FROM #RefEntityCached WHERE [SyncGuid] = @syncGuid AND [StoreKey] = @storeKey)
                                    BEGIN
                                        INSERT INTO #RefEntityCached ( [SyncGuid], [Display], [GlobalCount], [StoreKey])
                                        SELECT  @syncGuid, {refItem.Display}, (SELECT COUNT(1) FROM [GlobalCatalog] WHERE [SyncGuid] = @syncGuid AND [IsActive] = 1 {posFilter} AND ([StoreId] IN (@storeList))), @storeKey FROM [{refItem.Table}]
                                            WHERE [SyncGuid] = @syncGuid
                                    END

                                    INSERT INTO @temp ( [SyncGuid], [Table], [Display], [Order], [Level])
                                        SELECT  @syncGuid,'{refItem.Table}', [Display], {order}, @level FROM #RefEntityCached WHERE [GlobalCount] != @storeCount AND [SyncGuid] = @syncGuid AND [StoreKey] = @storeKey
    
                                    FETCH NEXT FROM syncGuidCursor INTO @syncGuid 
                                END

                                CLOSE syncGuidCursor  
                                DEALLOCATE syncGuidCursor 
                        ";
                    }
                    else
                    {
                        // Finds the first row of refItem.Table whose Column equals the referencing
                        // entity's PropertyName value. It fills the cache row if it is missing and
                        // reports the row when its count differs from @storeCount.
                        query += $@"
                                SET @syncGuid = (SELECT TOP(1) [SyncGuid] FROM [{refItem.Table}] WHERE {refItem.Column} = (SELECT TOP(1) [{refItem.PropertyName}] FROM [{entityName}] WHERE [SyncGuid] = @entityGuid));

                                IF @syncGuid IS NOT NULL
                                BEGIN
                                    IF NOT EXISTS(SELECT 1 FROM #RefEntityCached WHERE [SyncGuid] = @syncGuid AND [StoreKey] = @storeKey)
                                    BEGIN
                                        INSERT INTO #RefEntityCached ( [SyncGuid], [Display], [GlobalCount], [StoreKey])
                                        SELECT  @syncGuid, {refItem.Display}, (SELECT COUNT(1) FROM [GlobalCatalog] WHERE [SyncGuid] = @syncGuid AND [IsActive] = 1 {posFilter} AND ([StoreId] IN (@storeList))), @storeKey FROM [{refItem.Table}]
                                            WHERE [SyncGuid] = @syncGuid
                                    END

                                    INSERT INTO @temp ( [SyncGuid], [Table], [Display], [Order], [Level])
                                        SELECT  @syncGuid,'{refItem.Table}', [Display], {order}, @level FROM #RefEntityCached WHERE [GlobalCount] != @storeCount AND [SyncGuid] = @syncGuid AND [StoreKey] = @storeKey
                                END
                        ";
                    }
                }

                query += @"
                                SELECT * FROM @temp ORDER BY [Order];";

                queryStrings[entityName] = query;

                command = new SqlCommand(query);
            }

            // Parameters are added to every command, whether its text was just built or came from
            // queryStrings.
            command.Parameters.AddWithValue("entityGuid", syncGuid);
            command.Parameters.AddWithValue("storeCount", stores.Length);
            command.Parameters.AddWithValue("storeKey", string.Join(",", stores));
            command.Parameters.AddWithValue("level", level);
            // Has to run after the text is in place. For stores {4,7}, it adds @storeList0 = 4 and
            // @storeList1 = 7 and rewrites "IN (@storeList)" to "IN (@storeList0,@storeList1)".
            AddParametersWithValues(command, "storeList", stores);

            return command;
        }

        /// <summary>
        /// Every occurrence of "@" + parameterName in the text is replaced, so no other parameter
        /// name in the command may start with it.
        /// </summary>
        private void AddParametersWithValues<T>(SqlCommand cmd, string parameterName, params T[] values)
        {
            var paramNames = new List<string>();
            for (int i = 0; i < values.Count(); i++)
            {
                var paramName = $"@{parameterName}{i}";
                cmd.Parameters.AddWithValue(paramName, values.ElementAt(i));
                paramNames.Add(paramName);
            }
            // replace the parameter in the CommandText with the actual params we've made
            cmd.CommandText = cmd.CommandText.Replace("@" + parameterName, string.Join(",", paramNames));
        }

        public class GCEntity
        {
            public string Table { get; set; }
            public Guid SyncGuid { get; set; }
            public string Display { get; set; }
            public int Level { get; set; }
        }
    }
}
