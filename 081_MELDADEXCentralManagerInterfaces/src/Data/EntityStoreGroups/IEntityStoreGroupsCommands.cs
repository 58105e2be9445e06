/*
 * Inserts global catalog entries for one record, named by its source table and row Guid, into each
 * selected store id within the caller's transaction.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
namespace MELDADEX.Central.Manager.Interfaces.Data.EntityStoreGroups
{
    public interface IEntityStoreGroupsCommands
    {
        Task InsertGlobalCatalogAsync(IMeldadexTransactionContext context, string sourceTableName, Guid currentRecGuid, IEnumerable<int> selectedStores);
    }
}
