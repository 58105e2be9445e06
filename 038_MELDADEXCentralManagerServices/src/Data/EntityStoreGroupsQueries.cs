/*
 * Builds store-group lists for the manager screens from SQL Server through Dapper, and reads which
 * store IDs an entity is catalogued for in GlobalCatalog. Each list method opens its own
 * connection from the injected factory and loads the joined group-store rows once. It then builds
 * one EntityStoreGroupModel per group ID in memory, with that group's stores in an
 * ObservableCollection. The lookup by entity can also set each group's Status, while the
 * previous-selection query runs on a connection and transaction supplied by the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Data.SqlClient;
using System.Text.RegularExpressions;
using Dapper;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Models;
using MELDADEX.Central.Manager.ViewModels;
using System.Collections.ObjectModel;

namespace MELDADEX.Central.Manager.Services.Data
{
    public class EntityStoreGroupsQueries : IEntityStoreGroupsQueries
    {
        /// <summary>
        /// Returns the store IDs of active GlobalCatalog rows for one entity, identified by its
        /// SyncGuid together with the source table name.
        /// </summary>
        private const string sqlGetPrevRecOfEntity = "Select StoreID from GlobalCatalog where [IsActive] = 1 AND SyncGuid=@SyncGuid And TableName=@TableName";

        private const string sqlSelectStoreGroups = "SELECT ID,CODE,[DESCRIPTION] FROM MELDADEX_STOREGROUP SG";

        /// <summary>
        /// Yields one row per group and store pair. The WHERE tests STORE.Inactive, so rows where
        /// the outer joins found no store are dropped. A group with no active store therefore
        /// produces no row, and groups built from this list hold only active stores.
        /// </summary>
        private const string sqlSelectStoreGroupStoreList = @"SELECT STORE.ID AS STOREID,STORE.StoreCode,STORE.Name as StoreName,SG.ID AS ID,SG.Code AS CODE,
        SG.Description AS [DESCRIPTION]
        FROM 
        MELDADEX_StoreGroup SG
        LEFT OUTER JOIN MELDADEX_StoreGroupStoreList SGS ON SG.ID= SGS.StoreGroupID
        LEFT OUTER JOIN STORE ON STORE.ID= SGS.StoreID WHERE STORE.Inactive=0";

        /// <summary>
        /// Accepts only letters, digits, underscore, dot and square brackets, with at least one
        /// character, because entity and key names are concatenated into SQL text rather than bound
        /// as parameters.
        /// </summary>
        private static readonly Regex identifierPattern = new Regex(@"^[A-Za-z0-9_\.\[\]]+$");

        private readonly IConnectionStringFactory _csf;

        public EntityStoreGroupsQueries(IConnectionStringFactory csf)
        {
            _csf = csf;
        }

        private static void EnsureIdentifier(string name, string paramName)
        {
            // A null name passes unchecked; an empty string fails the pattern and throws, as does
            // any name containing spaces, quotes or semicolons.
            if (name != null && !identifierPattern.IsMatch(name))
                throw new ArgumentException("Invalid SQL identifier.", paramName);
        }

        async Task<IEnumerable<EntityStoreGroupModel>> IEntityStoreGroupsQueries.GetAllEntityStoreGroupsAsync()
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                var storeGroup = await sql.QueryAsync<StoreGroupStoreListModel>(sqlSelectStoreGroups);
                var storeGroupStoreList = await sql.QueryAsync<StoreGroupStoreListModel>(sqlSelectStoreGroupStoreList);
                var storeGroups = new List<EntityStoreGroupModel>();

                // The loop is driven by the plain group list, so results follow that query's
                // order. Each group's header fields come from its first joined row, and its stores
                // come from all of its joined rows.
                foreach (var rec in storeGroup.GroupBy(sgGr => sgGr.ID))
                {
                    var sgm = storeGroupStoreList.Where(selector => selector.ID == rec.Key).Select(p => new EntityStoreGroupModel()
                    {
                        ID = p.ID,
                        Code = p.Code,
                        Description = p.Description,

                    }).FirstOrDefault();

                    // A group with no row in the joined list, as when it has no active store
                    // linked, is left out of the result.
                    if(sgm != null)
                    {
                        sgm.Stores = new ObservableCollection<EntityStoreModel>(storeGroupStoreList.Where(selector => selector.ID == rec.Key).Select(st => new EntityStoreModel()
                        {
                            ID = st.StoreID,
                            Name = st.StoreName,
                            StoreCode = st.StoreCode,
                        }));
                        storeGroups.Add(sgm);
                    }
                }

                return storeGroups;                
            }
        }

        async Task<IEnumerable<EntityStoreGroupModel>> IEntityStoreGroupsQueries.GetEntityStoreGroupsAsync()
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                var storeGroupStoreList = await sql.QueryAsync<StoreGroupStoreListModel>(sqlSelectStoreGroupStoreList);
                var storeGroups = new List<EntityStoreGroupModel>();

                // Here the groups come from the joined rows themselves, so every key has at least
                // one row and sgm is never null. Order follows each group's first appearance in
                // the joined result.
                foreach (var rec in storeGroupStoreList.GroupBy(sgGr => sgGr.ID))
                {
                    var sgm = storeGroupStoreList.Where(selector => selector.ID == rec.Key).Select(p => new EntityStoreGroupModel()
                    {
                        ID = p.ID,
                        Code = p.Code,
                        Description = p.Description,

                    }).FirstOrDefault();
                    if (sgm != null)
                    {
                        sgm.Stores = new ObservableCollection<EntityStoreModel>(storeGroupStoreList.Where(selector => selector.ID == rec.Key).Select(st => new EntityStoreModel()
                        {
                            ID = st.StoreID,
                            Name = st.StoreName,
                            StoreCode = st.StoreCode,
                        }));
                        storeGroups.Add(sgm);
                    }
                }

                return storeGroups;
            }
        }
        async Task<IEnumerable<EntityStoreGroupModel>> IEntityStoreGroupsQueries.GetEntityStoreGroupsByIDAsync(string entityName, int Id, string pkFieldName = "ID")
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                var storeGroupStoreList = await sql.QueryAsync<StoreGroupStoreListModel>(sqlSelectStoreGroupStoreList);
                // Stays null when Id is 0, which skips the GlobalCatalog lookup and leaves Status
                // unset by this method.
                IEnumerable<int> storeGroupId = null; 

                if (Id!=0)
                {
                    // The names are checked only when they are about to be spliced into SQL, so
                    // with Id 0 any entityName is accepted.
                    EnsureIdentifier(entityName, nameof(entityName));
                    EnsureIdentifier(pkFieldName, nameof(pkFieldName));
                    // entityName serves both as the joined table and, bound as @TableName, as the
                    // GlobalCatalog filter. The entity row is matched through the shared SyncGuid
                    // and the key column named by pkFieldName.
                    string sqlSelectStoreGroupEntity = "SELECT gc.STOREID FROM GLOBALCATALOG gc JOIN " + entityName + " i ON gc.SyncGuid = i.SyncGuid WHERE gc.[IsActive] = 1 AND gc.TABLENAME=@TableName AND i."+ pkFieldName +" = @Id";
                    storeGroupId = await sql.QueryAsync<int>(sqlSelectStoreGroupEntity, new { TableName = entityName, Id = Id });
                }

                var storeGroups = new List<EntityStoreGroupModel>();

                foreach (var rec in storeGroupStoreList.GroupBy(sgGr => sgGr.ID))
                {
                    var sgm = storeGroupStoreList.Where(selector => selector.ID == rec.Key).Select(p => new EntityStoreGroupModel()
                    {
                        ID = p.ID,
                        Code = p.Code,
                        Description = p.Description,

                    }).FirstOrDefault();
                    if (sgm != null)
                    {
                        sgm.Stores = new ObservableCollection<EntityStoreModel>(storeGroupStoreList.Where(selector => selector.ID == rec.Key).Select(st => new EntityStoreModel()
                        {
                            ID = st.StoreID,
                            Name = st.StoreName,
                            StoreCode = st.StoreCode,
                        }));
                        storeGroups.Add(sgm);

                        // Status becomes 1 when any store of the group is among the entity's
                        // catalogued store IDs, else 0. For example, group stores 3 and 5 with
                        // catalogued IDs 5 and 9 join once, giving a count of 1 and Status 1.
                        if (storeGroupId != null)
                        {
                            //Validate if entity exists on store group then Check the Checkbox
                            int selectCount =
                                (from allStores in sgm.Stores
                                 join gc in storeGroupId on allStores.ID equals gc
                                 select new
                                 {
                                     ID = allStores.ID
                                 }
                            ).Count();

                            sgm.Status = (short) (selectCount > 0 ? 1 : 0);
                        }
                    }
                }

                return storeGroups;
            }
        }
        /// <summary>
        /// Runs on the caller's open connection inside its transaction, so it sees that
        /// transaction's own writes and neither opens nor disposes the connection.
        /// </summary>
        async Task<IEnumerable<int>> IEntityStoreGroupsQueries.GetPreviousSelectionsOfStoreGroupsAsync(IMeldadexTransactionContext context, string sourceTableName, Guid syncGuid)
        {
            return await context.Connection.QueryAsync<int>(sqlGetPrevRecOfEntity
                , new { SyncGuid = syncGuid, TableName = sourceTableName }
                , transaction: context.Transaction);
        }
    }
}
