/*
 * Describes a unit of work over a SQL Server connection and transaction, handed to the command
 * interfaces; begin and end return the context so calls can chain, and it must be disposed.
 */
using System;
using System.Data.SqlClient;
using System.Threading.Tasks;

namespace MELDADEX.Central.Manager.Interfaces.Data
{
    public interface IMeldadexTransactionContext : IDisposable
    {
        Task<IMeldadexTransactionContext> BeginTransactionAsync();
        Task<IMeldadexTransactionContext> EndTransactionAsync();

        IMeldadexTransactionContext BeginTransaction();
        IMeldadexTransactionContext EndTransaction();

        Exception Error { get; set; }
        SqlConnection Connection { get; }
        SqlTransaction Transaction { get; }
    }
}
