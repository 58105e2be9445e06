/*
 * Read-only queries for store groups and their store links. Each method opens and disposes its own
 * SqlConnection from the connection string factory. Besides simple lookups, the class joins every
 * active store to its group links so that a list can show membership per store, and it can list
 * the stores in the same group as a given store. The lookup by ID throws when the group is missing
 * instead of returning null.
 */
using Dapper;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Models;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Threading.Tasks;


namespace MELDADEX.Central.Manager.Services.Data
{
    public sealed class StoreGroupQueries : IStoreGroupQueries
    {
        const string SqlSelectStoreGroup =
          "SELECT * FROM MELDADEX_StoreGroup ORDER BY ID";
        const string SqlSelectStoreGroupByID =
          "SELECT TOP (1) * FROM MELDADEX_StoreGroup WHERE ID=@ID";
        /// <summary>
        /// Counts groups with this code other than the given ID, so a group being edited is not
        /// counted against itself. A result above 0 means the code is already used.
        /// </summary>
        const string SqlSelectStoreGroupByCode =
            "SELECT COUNT(*) FROM MELDADEX_StoreGroup WHERE code = @code AND ID <> @StoreGroupID";
        /// <summary>
        /// Takes the first group the store is linked to and returns every store ID in that group,
        /// including the given store. The subquery has no ORDER BY, so for a store in several
        /// groups, which group is used is not fixed. A store in no group makes the subquery NULL,
        /// and the comparison then matches nothing, giving an empty result.
        /// </summary>
        const string SqlSelectStoresSameGroupWithStoreId =
            "SELECT [StoreID]  FROM [dbo].[MELDADEX_StoreGroupStoreList] WHERE[StoreGroupID] = (SELECT TOP(1) [StoreGroupID] FROM[MELDADEX_StoreGroupStoreList] WHERE[StoreID]  = @storeID)";
        /// <summary>
        /// The LEFT JOINs keep every active store. Status is 1 when a link exists and 0 when not,
        /// and the group columns are null for unlinked stores. A store linked to two groups appears
        /// twice. The Status, StoreGroupID and StoreID columns carry the same names that
        /// InsertStoreGroupListAsync reads from its items.
        /// </summary>
        const string SqlSelectStoreAndStoreGroupList =
            @"SELECT case WHEN SGL.StoreGroupID IS NULL THEN 0 ELSE 1 END AS Status ,S.ID,S.StoreCode,S.NAME,S.City,S.State,
                S.Country,S.Zip,SG.Code as StoreGroupCode ,
                SG.Description as StoreGroupDescription,SGL.StoreGroupID,S.ID as StoreID FROM Store S LEFT OUTER JOIN MELDADEX_StoreGroupStoreList SGL ON S.ID = SGL.StoreID 
                LEFT OUTER JOIN MELDADEX_StoreGroup SG ON SG.ID = SGL.StoreGroupID WHERE S.Inactive =  0";

        #region SQL

        private readonly IConnectionStringFactory _csf;
        public StoreGroupQueries(IConnectionStringFactory csf)
        {
            _csf = csf;
        }      

        #endregion SQL

        async Task<StoreGroupModel> IStoreGroupQueries.GetStoreGroupByIdAsync(int storeGroupId)
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                // QueryFirstAsync throws an InvalidOperationException when no group has the ID,
                // unlike the null-returning lookups used elsewhere.
                return await sql.QueryFirstAsync
                    <StoreGroupModel>(SqlSelectStoreGroupByID, new { ID = storeGroupId});
            }
        }
        public async Task<IEnumerable<StoreGroupModel>> GetStoreGroupsAsync()
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                return await sql.QueryAsync<StoreGroupModel>(SqlSelectStoreGroup);
            }
        }

        async Task<bool> IStoreGroupQueries.HasOtherStoreGroupWithCodeAsync(int storeGroupId, string code)
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();

                var count = await sql.QueryFirstOrDefaultAsync<int>(SqlSelectStoreGroupByCode,
                    new {StoreGroupId = storeGroupId, code});

                return count > 0;
            }
        }

        public async Task<IEnumerable<StoreAndStoreGroupListModel>> GetStoreAndStoreGroupListAsync()
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                // Results come from one joined query, so each link of a store becomes its own row.
                return await sql.QueryAsync<StoreAndStoreGroupListModel>(SqlSelectStoreAndStoreGroupList);
            }
        }

        public async Task<IEnumerable<int>> GetStoresSameGroupWithStoreIdAsync(int storeId)
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                // Returns an empty sequence when the store belongs to no group.
                return await sql.QueryAsync<int>(SqlSelectStoresSameGroupWithStoreId,new { storeID = storeId});
            }
        }
    }
}
