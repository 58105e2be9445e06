using System.Collections.Generic;
using System.Threading.Tasks;
using MELDADEX.Central.Models;

namespace MELDADEX.Central.Manager.Interfaces.Data
{
    public interface IEntityStoreGroupsQueries
    {
        /// <summary>
        /// pkFieldName defaults to "ID"; pass it when the entity's key column has another name.
        /// </summary>
        Task<IEnumerable<EntityStoreGroupModel>> GetEntityStoreGroupsByIDAsync(string entityName, int Id, string pkFieldName = "ID");
        /// <summary>
        /// Gets all previous chosen StoreGourps
        /// </summary>
        /// <param name="sourceTableName">Entity TableName(eg: for Items EntityTalbe)</param>
        /// <param name="syncGuid"> Entity SyncGUID</param>
        /// <returns>list of previoulsy selected Storegroup IDs</returns>
        Task<IEnumerable<int>> GetPreviousSelectionsOfStoreGroupsAsync(IMeldadexTransactionContext context, string sourceTableName, System.Guid syncGuid);
        Task<IEnumerable<EntityStoreGroupModel>> GetEntityStoreGroupsAsync();
        /// <summary>
        /// Both reads are unfiltered, and only GetPreviousSelectionsOfStoreGroupsAsync runs inside
        /// a transaction context.
        /// </summary>
        Task<IEnumerable<EntityStoreGroupModel>> GetAllEntityStoreGroupsAsync();
    }
}
