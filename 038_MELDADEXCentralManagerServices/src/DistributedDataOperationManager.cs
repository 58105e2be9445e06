/*
 * Turns insert, update and delete requests for synchronizable entities into distribution jobs, and
 * hands every job to one shared MELDEZODataModuleBase instance. Each V2 entry point forwards to
 * BuildJobV2 or BuildJobFromListV2 with a fixed JobOperation. Those methods take a type name from
 * the generic type, or from an explicit table name, and build the path of a rule XML file under
 * RuleFiles/V2 in the application base directory. They then remap the name through
 * GetActualTypeName and pass everything to the module, so the rule file and the name the module
 * receives can differ. Configuration updates always use Configuration.xml, and store-group
 * activation calls go straight through to the module. StartDefer switches on deferral and empties
 * the holding collections.
 */
using System;
using System.Data.SqlClient;
using System.IO;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.Interfaces.Data.Configuration;
using MELDADEX.Central.Manager.Interfaces.Data.EntityStoreGroups;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Linq;
using MELDADEX.Central.Manager.Interfaces;
using MELDADEX.Central.Models.Interface;
using MELDADEX.Central.Models;
using MELDADEX.Communication.Core.Models;
using MELDADEX.Communication.Core.Models.Enums;

namespace MELDADEX.Central.Manager.Services
{
    public sealed class DistributedDataOperationManager : IDistributedDataOperationManager
    {
        private readonly IJobXmlParser _jobXml;
        private readonly ISyncGuidGenerator _syncGuidGenerator;
        private readonly ICentralHolderUpstreamCommands _commands;
        private readonly IStoreQueries _queries;
        private readonly IEntityStoreGroupsCommands _storeGroupCommands;
        private readonly IEntityStoreGroupsQueries _entityStoreGroupsQueries;
        private readonly IDataProvider dataProvider;
        private readonly IConnectionStringFactory _csf;
        /// <summary>
        /// Built once in the constructor. Every job call and every store-group activation call in
        /// this class goes through this one instance.
        /// </summary>
        private readonly MELDEZODataModuleBase _v2Module;
        /// <summary>
        /// Emptied by StartDefer together with DependencyJobs, so a new deferred batch starts
        /// without entries from an earlier one.
        /// </summary>
        private List<HoldingJob> HoldingJobs { get; } = new List<HoldingJob>();
        private Dictionary<Guid, string> DependencyJobs { get; } = new Dictionary<Guid, string>();

        public DistributedDataOperationManager(IJobXmlParser jobXml,
            ISyncGuidGenerator syncGuidGenerator,
            ICentralHolderUpstreamCommands commands, IStoreQueries queries,
            IEntityStoreGroupsCommands storeGroupsCommands, IEntityStoreGroupsQueries entityStoreGroupsQueries,
            IDataProvider dataProvider, IConnectionStringFactory csf, ICentralConfigurationHolder centralConfigurationHolder)
        {
            _jobXml = jobXml;
            _syncGuidGenerator = syncGuidGenerator;
            _commands = commands;
            _queries = queries;
            _storeGroupCommands = storeGroupsCommands;
            _entityStoreGroupsQueries = entityStoreGroupsQueries;
            _csf = csf;
            this.dataProvider = dataProvider;
            // The module receives the same store-group query object and connection string factory
            // held by this instance, so both read from the same sources.
            _v2Module = new MELDEZODataModuleBase(syncGuidGenerator, _entityStoreGroupsQueries, _csf, centralConfigurationHolder);
        }

        /// <summary>
        /// StartDefer sets this to true; within this class, only the public setter can turn it off
        /// again.
        /// </summary>
        public Boolean IsDeferSynchronize { get; set; }

        /// <summary>
        /// Clears both holding collections after raising the flag, so nothing collected before this
        /// call is kept with the new batch.
        /// </summary>
        void IDistributedDataOperationManager.StartDefer()
        {
            IsDeferSynchronize = true;
            HoldingJobs.Clear();
            DependencyJobs.Clear();
        }

        /// <summary>
        /// One job held back during deferral: its sync GUID, its destination and the type name used
        /// to find its rules.
        /// </summary>
        private struct HoldingJob
        {
            public Guid SyncGuid { get; set; }
            public Destination Destination { get; set; }
            public string TypeName { get; set; }
        }

        #region v2

        Task IDistributedDataOperationManager.DeleteSynchronizableEntityAsyncV2<T>(IMeldadexTransactionContext context, T entity, Destination destination, IDictionary<string, Guid> foreignKeys, int explicitlyRequestedStoreId, string tableName, params object[] parameters)
        {
            return BuildJobV2<T>(context, entity, foreignKeys, explicitlyRequestedStoreId, null, tableName, destination, JobOperation.Delete, parameters);
        }

        Task IDistributedDataOperationManager.InsertSynchronizableEntityAsyncV2<T>(IMeldadexTransactionContext context, T entity, Destination destination, IDictionary<string, Guid> foreignKeys, int explicitlyRequestedStoreId, string tableName, params object[] parameters)
        {
            return BuildJobV2<T>(context, entity, foreignKeys, explicitlyRequestedStoreId, null, tableName, destination, JobOperation.Insert, parameters);
        }

        /// <summary>
        /// Only the update entry points forward gettersOfChanged; insert and delete pass null for
        /// them.
        /// </summary>
        Task IDistributedDataOperationManager.UpdateSynchronizableEntityAsyncV2<T>(IMeldadexTransactionContext context, T entity, Destination destination, IDictionary<string, Guid> foreignKeys, int explicitlyRequestedStoreId, IDictionary<string, Func<object, object>> gettersOfChanged, string tableName, params object[] parameters)
        {
            return BuildJobV2<T>(context, entity, foreignKeys, explicitlyRequestedStoreId, gettersOfChanged, tableName, destination, JobOperation.Update, parameters);
        }

        /// <summary>
        /// Example: entity type SupplierCost with no tableName gives the name POC_ItemCost from
        /// GetTypeName, so the rules come from RuleFiles/V2/POC_ItemCost.xml and the module
        /// receives POC_ItemCost unchanged. With tableName "POC_SupplierDiscount_Item", the file is
        /// POC_SupplierDiscount_Item.xml but the module receives POC_SupplierDiscount.
        /// </summary>
        private Task BuildJobV2<T>(
            IMeldadexTransactionContext context,
            T entity,
            IDictionary<string, Guid> foreignKeys, int explicitlyRequestedStoreId,
            IDictionary<string, Func<object, object>> gettersOfChanged,
            string tableName,
            Destination destination, JobOperation jobOperation = JobOperation.Insert,
            params object[] parameters) where T : SynchronizableModel
        {
            var typeName = GetTypeName<T>();
            // A non-empty tableName replaces the derived name both for the rule file and, after
            // remapping, for the name sent to the module.
            if (!String.IsNullOrEmpty(tableName))
            {
                typeName = tableName;
            }
            // The path is built from the application base directory, so rule files are found next
            // to the deployed binaries regardless of the working directory.
            var xmlFilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "RuleFiles", "V2", typeName + ".xml");

            // The remap happens after the path is built, so several table names can keep their own
            // rule files while sharing one target name.
            typeName = GetActualTypeName(typeName);
            return _v2Module.InitiateJobAsyncV2(context, xmlFilePath, typeName, entity,
                explicitlyRequestedStoreId, gettersOfChanged,
                destination, foreignKeys, jobOperation, parameters);
        }

        /// <summary>
        /// Every configuration type shares Configuration.xml. The module gets store id -1, no
        /// changed-field getters, no foreign keys, global distribution and the Insert and Update
        /// flags combined. It also gets an empty parameter array rather than null.
        /// </summary>
        Task IDistributedDataOperationManager.UpdateConfigurationEntityAsync<T>(IMeldadexTransactionContext context, T entity)
        {
            var typeName = GetTypeName<T>();
            var xmlFilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "RuleFiles", "V2", "Configuration.xml");

            typeName = GetActualTypeName(typeName);
            return _v2Module.InitiateJobAsyncV2(context, xmlFilePath, typeName, entity, -1, null,
                Destination.GlobalDistribution, null, JobOperation.Insert | JobOperation.Update, new object[0]);
        }

        /// <summary>
        /// Pass-through to the module; the transaction is optional and defaults to null.
        /// </summary>
        async Task IDistributedDataOperationManager.DeactiveStoreGroup(List<Tuple<Guid, string>> entities, IEnumerable<int> storesInStoreGroup, SqlTransaction transaction = null)
        {
            await _v2Module.DeactiveStoreGroup(entities, storesInStoreGroup, transaction);
        }

        async Task IDistributedDataOperationManager.ToggleActiveStoreGroupsAsync(List<Tuple<Guid, string>> entities, IEnumerable<int> storesInStoreGroup, SqlTransaction transaction = null)
        {
            await _v2Module.ToggleActiveStoreGroupsAsync(entities, storesInStoreGroup, transaction);
        }

        /// <summary>
        /// Returns null when the entity does not implement IEntityStoreGroupAssociatedStores or its
        /// Stores delegate is null. Otherwise it invokes the delegate on every call.
        /// </summary>
        private IEnumerable<int> GetStoresInStoreGroup<T>(T entity)
        {
            var source = entity as IEntityStoreGroupAssociatedStores;
            return source?.Stores?.Invoke();
        }

        /// <summary>
        /// Three type names map straight to fixed names and skip suffix trimming. Any other name
        /// loses a trailing "Model", so "ItemModel" becomes "Item", while "Item" stays as it is.
        /// </summary>
        private static string GetTypeName<T>()
        {
            var typeName = typeof(T).Name;
            switch (typeName)
            {
                case "WaM_TareConfigModel":
                    return "MELDADEX_WAM_TareConfig";
                case "SupplierItem":
                    return "SupplierList";
                case "SupplierCost":
                    return "POC_ItemCost";
            }
            if (typeName.EndsWith("Model"))
            {
                typeName = typeName.Substring(0, typeName.Length - 5);
            }
            return typeName;
        }

        /// <summary>
        /// Second mapping, applied after the rule file is chosen. Note that "SupplierCost" here
        /// becomes POC_ItemPrice, while GetTypeName maps the same type name to POC_ItemCost.
        /// </summary>
        private static string GetActualTypeName(string typeName)
        {
            if (typeName == "SupplierItem")
            {
                return "SupplierList";
            }

            if (typeName == "SupplierCost")
            {
                return "POC_ItemPrice";
            }

            // The three discount tables keep separate rule files but all reach the module as one
            // name.
            if (typeName == "POC_SupplierDiscount_Category"
                || typeName == "POC_SupplierDiscount_Department"
                || typeName == "POC_SupplierDiscount_Item"
            )
            {
                return "POC_SupplierDiscount";
            }

            if (typeName == "SubstituteSummary")
            {
                return "Substitute";
            }

            return typeName;
        }

        /// <summary>
        /// Returns null when the entity has no store list, and a pair of empty lists when the list
        /// is empty. When not updating, the pair is all current stores plus an empty list. When
        /// updating, it reads the previous selection for typeName and the sync GUID. The first item
        /// then holds current stores also in that selection, and the second holds current stores
        /// missing from it. Example: current {1,2,3} and previous {2,3,4} give {2,3} and {1}. Both
        /// filters are lazy and run only when enumerated.
        /// </summary>
        private async Task<Tuple<IEnumerable<int>, IEnumerable<int>>> GetStoresList<T>(T entity, IMeldadexTransactionContext context, string typeName, bool executeUpdateJob = false) where T : SynchronizableModel
        {
            IEnumerable<int> stores = GetStoresInStoreGroup(entity);
            IEnumerable<int> removedStores = null;
            // A null store list is a distinct outcome from an empty one and is returned as null,
            // not as a pair.
            if (stores == null) return null;
            if (stores != null && stores.Count() == 0)
            {
                return new Tuple<IEnumerable<int>, IEnumerable<int>>(new List<int>(), new List<int>());
            }
            if (executeUpdateJob)
            {
                var storeGroups = await _entityStoreGroupsQueries.GetPreviousSelectionsOfStoreGroupsAsync(context, typeName, entity.SyncGuid);
                var previousSelections = storeGroups;
                removedStores = stores.Where(store => previousSelections != null && !previousSelections.Any(psStore => store == psStore));
                stores = stores.Where(s => previousSelections.Any(p => p == s));
            }

            return new Tuple<IEnumerable<int>, IEnumerable<int>>(stores, removedStores ?? new List<int>());
        }

        Task IDistributedDataOperationManager.UpdateSynchronizableListEntityAsyncV2<T>(
            IMeldadexTransactionContext context,
            List<T> entity,
            Destination destination,
            IDictionary<string, Guid> foreignKeys,
            int explicitlyRequestedStoreId,
            IDictionary<string, Func<object, object>> gettersOfChanged,
            string tableName,
            params object[] parameters)
        {
            return BuildJobFromListV2<T>(context, entity, foreignKeys, explicitlyRequestedStoreId, gettersOfChanged, tableName, destination, JobOperation.Update, parameters);
        }

        /// <summary>
        /// Same naming and rule-file steps as BuildJobV2, with the name taken from the element type
        /// T. The whole list goes to the module's list-based job method.
        /// </summary>
        private Task BuildJobFromListV2<T>(
            IMeldadexTransactionContext context,
            List<T> entity,
            IDictionary<string, Guid> foreignKeys, int explicitlyRequestedStoreId,
            IDictionary<string, Func<object, object>> gettersOfChanged,
            string tableName,
            Destination destination, JobOperation jobOperation = JobOperation.Insert,
            params object[] parameters) where T : SynchronizableModel
        {
            var typeName = GetTypeName<T>();
            if (!String.IsNullOrEmpty(tableName))
            {
                typeName = tableName;
            }
            var xmlFilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "RuleFiles", "V2", typeName + ".xml");

            typeName = GetActualTypeName(typeName);
            return _v2Module.InitiateJobFromListEntitiesAsyncV2(context, xmlFilePath, typeName, entity,
                explicitlyRequestedStoreId, gettersOfChanged,
                destination, foreignKeys, jobOperation, parameters);
        }

        #endregion v2
    }
}
