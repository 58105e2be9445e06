/*
 * Declares asynchronous account group reads: every group, one group by its integer ID, and a
 * yes-or-no check on an ID and a code. It also declares a sync GUID lookup that takes a
 * transaction context, a table name and a row ID.
 */
using MELDADEX.Central.Models;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MELDADEX.Central.Manager.Interfaces.Data
{
    public interface IAccountGroupQueries
    {
        Task<IEnumerable<AR_AccountGroupModel>> GetAccountGroupAsync();

        Task<Guid> GetSyncGuidAsync(IMeldadexTransactionContext context, string tableName, int id);

        Task<AR_AccountGroupModel> GetAccountGroupByIDAsync(int ID);

        Task<bool> HasOtherAccountGroupWithCodeAsync(int Id, string code);
    }
}
