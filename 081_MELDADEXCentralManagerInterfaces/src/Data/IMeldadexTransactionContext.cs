/*
 * Declares a disposable unit of work that exposes one SQL connection and its transaction, plus a
 * settable error. Each operation that begins or ends the transaction comes in a synchronous and an
 * asynchronous form, and each returns the context so calls can be chained.
 */
using System;
using System.Data.SqlClient;
using System.Threading.Tasks;

namespace MELDADEX.Central.Manager.Interfaces.Data
{
    public interface IMeldadexTransactionContext : IDisposable
    {
        SqlConnection Connection { get; }

        SqlTransaction Transaction { get; }

        Exception Error { get; set; }

        Task<IMeldadexTransactionContext> BeginTransactionAsync();

        Task<IMeldadexTransactionContext> EndTransactionAsync();

        IMeldadexTransactionContext BeginTransaction();

        IMeldadexTransactionContext EndTransaction();
    }
}
