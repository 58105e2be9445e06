/*
 * Declares a single write that stores a job for a store, given as a string plus its sync Guid,
 * inside the caller's transaction.
 */
using System;
using System.Threading.Tasks;

namespace MELDADEX.Central.Manager.Interfaces.Data
{
    public interface ICentralHolderUpstreamCommands
    {
        Task InsertNewJobAsync(IMeldadexTransactionContext context, int storeId, string compressedJob, Guid jobSyncGuid);
    }
}
