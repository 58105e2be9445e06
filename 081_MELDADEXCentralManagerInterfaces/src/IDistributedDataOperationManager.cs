/*
 * Declares how synchronizable entities are written: insert, update or delete of a single entity,
 * and update of a list. Each write runs inside an IMeldadexTransactionContext and can take a
 * destination, foreign key GUIDs by name, an explicit store ID that defaults to -1, a table name
 * and extra parameters. Update methods can also take getters of the changed fields, keyed by name.
 * Two store group members take GUID and string pairs with store IDs, and use a raw SqlTransaction
 * instead of a context.
 */
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Models;
using MELDADEX.Communication.Core.Models;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Threading.Tasks;

namespace MELDADEX.Central.Manager.Interfaces
{
    public interface IDistributedDataOperationManager
    {
        /// <summary>
        /// Takes no arguments and returns nothing; it is the only synchronous member.
        /// </summary>
        void StartDefer();

        Task InsertSynchronizableEntityAsyncV2<T>(IMeldadexTransactionContext context, T entity, Destination destination = null,
            IDictionary<string, Guid> foreignKeys = null, int explicitlyRequestedStoreId = -1, string tableName = null,
            params object[] parameters) where T : SynchronizableModel;

        Task UpdateSynchronizableEntityAsyncV2<T>(IMeldadexTransactionContext context, T entity, Destination destination = null,
            IDictionary<string, Guid> foreignKeys = null, int explicitlyRequestedStoreId = -1,
            IDictionary<string, Func<object, object>> gettersOfChanged = null, string tableName = null,
            params object[] parameters) where T : SynchronizableModel;

        /// <summary>
        /// Configuration entities take only a context and the entity, with none of the destination,
        /// store or table options.
        /// </summary>
        Task UpdateConfigurationEntityAsync<T>(IMeldadexTransactionContext context, T entity)
            where T : ConfigurationSynchronizableModel;

        /// <summary>
        /// The transaction defaults to null, so the call can run outside a caller's transaction.
        /// </summary>
        Task DeactiveStoreGroup(List<Tuple<Guid, string>> entities, IEnumerable<int> storesInStoreGroup,
            SqlTransaction transaction = null);

        Task DeleteSynchronizableEntityAsyncV2<T>(IMeldadexTransactionContext context, T entity, Destination destination = null,
            IDictionary<string, Guid> foreignKeys = null, int explicitlyRequestedStoreId = -1, string tableName = null,
            params object[] parameters) where T : SynchronizableModel;

        Task ToggleActiveStoreGroupsAsync(List<Tuple<Guid, string>> entities, IEnumerable<int> storesInStoreGroup,
            SqlTransaction transaction = null);

        /// <summary>
        /// Unlike the single-entity methods, destination has no default here and must always be
        /// passed.
        /// </summary>
        Task UpdateSynchronizableListEntityAsyncV2<T>(IMeldadexTransactionContext context, List<T> entity,
            Destination destination,
            IDictionary<string, Guid> foreignKeys = null, int explicitlyRequestedStoreId = -1,
            IDictionary<string, Func<object, object>> gettersOfChanged = null, string tableName = null,
            params object[] parameters) where T : SynchronizableModel;

    }
}
