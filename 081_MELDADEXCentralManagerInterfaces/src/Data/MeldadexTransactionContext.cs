/*
 * Implements the transaction context. Begin opens a new SqlConnection from the connection string
 * factory and starts a transaction on it. End commits that transaction and closes the connection.
 * Dispose rolls back and logs when the caller has set Error, then disposes the connection. Every
 * member is implemented explicitly, so callers can reach them only through the
 * IMeldadexTransactionContext interface. Begin must run before End, because End uses the
 * transaction that Begin created.
 */
using System;
using System.Data.SqlClient;
using System.Threading.Tasks;

namespace MELDADEX.Central.Manager.Interfaces.Data
{
    public sealed class MeldadexTransactionContext : IMeldadexTransactionContext
    {
        /// <summary>
        /// Holds this object typed as the interface, because Error is an explicit implementation
        /// and can only be read through the interface type, as Dispose does.
        /// </summary>
        private readonly IMeldadexTransactionContext _this;
        private readonly IConnectionStringFactory _csf;
        private readonly IMeldadexLogger _logger;
        /// <summary>
        /// Both fields stay null until a Begin call and are replaced on each later Begin.
        /// </summary>
        private SqlConnection _connection;
        private SqlTransaction _transaction;

        public MeldadexTransactionContext(IConnectionStringFactory csf, IMeldadexLogger logger)
        {
            _this = this;
            _csf = csf;
            _logger = logger;
        }

        SqlConnection IMeldadexTransactionContext.Connection => _connection;

        SqlTransaction IMeldadexTransactionContext.Transaction => _transaction;

        /// <summary>
        /// Auto-property with no logic. Dispose rolls back and logs only when this is non-null.
        /// </summary>
        Exception IMeldadexTransactionContext.Error { get; set; }

        async Task<IMeldadexTransactionContext> IMeldadexTransactionContext.BeginTransactionAsync()
        {
            // The asynchronous Begin awaits the open, but BeginTransaction itself runs
            // synchronously once the connection is open.
            _connection = new SqlConnection(_csf.GetConnectionString());
            await _connection.OpenAsync();
            _transaction = _connection.BeginTransaction();

            return this;
        }

        Task<IMeldadexTransactionContext> IMeldadexTransactionContext.EndTransactionAsync()
        {
            // Needs an earlier Begin call; without one, _transaction is null and this line throws.
            _transaction.Commit();

            if (_connection.State == System.Data.ConnectionState.Open)
            {
                _connection.Close();
            }

            // Finishes synchronously, so the returned task is already complete when the commit and
            // close are done.
            return Task.FromResult<IMeldadexTransactionContext>(this);
        }

        IMeldadexTransactionContext IMeldadexTransactionContext.BeginTransaction()
        {
            _connection = new SqlConnection(_csf.GetConnectionString());
            _connection.Open();
            _transaction = _connection.BeginTransaction();

            return this;
        }

        IMeldadexTransactionContext IMeldadexTransactionContext.EndTransaction()
        {
            _transaction.Commit();

            if (_connection.State == System.Data.ConnectionState.Open)
            {
                _connection.Close();
            }

            return this;
        }

        void IDisposable.Dispose()
        {
            // Reads Error through the interface reference; a null Error skips both the rollback
            // and the logging.
            if (_this.Error != null)
            {
                _transaction?.Rollback();
                _logger.LogError(_this.Error);
            }
            // A caller that leaves without ending the transaction (a refused save returning its
            // message) closes the connection here, which rolls back what it began.
            _connection?.Dispose();
        }
    }
}
