/*
 * Declares two asynchronous reads: all account manager models, and a sync GUID for a given table
 * name and row ID, read inside a transaction context.
 */
using MELDADEX.Central.Models.ARModel;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MELDADEX.Central.Manager.Interfaces.Data
{
    public interface IAccountManagerQueries
    {
        Task<IEnumerable<AR_AccountManagerModel>> GetAccountManagerAsync();

        Task<Guid> GetSyncGuidAsync(IMeldadexTransactionContext context, string tableName, int id);
    }
}
