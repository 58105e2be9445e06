using System;
using System.Data;
using System.Data.SqlClient;
using System.Threading.Tasks;

namespace CYVANO.MultiLicensingManager.Interfaces
{
    /// <summary>
    /// BeginTransactionAsync opens a connection and transaction, and EndTransactionAsync commits
    /// and closes. Dispose rolls back only if Error was set, and closes the connection.
    /// </summary>
    public sealed class MeldadexTransactionContext : IMeldadexTransactionContext, IDisposable
    {
        private readonly IMeldadexTransactionContext _this;
        private readonly IConnectionStringFactory _csf;
        private readonly IMeldadexLogger _logger;

        public MeldadexTransactionContext(IConnectionStringFactory csf, IMeldadexLogger logger)
        {
            _this = this;
            _csf = csf;
            _logger = logger;
        }

        SqlConnection IMeldadexTransactionContext.Connection => _connection;

        SqlTransaction IMeldadexTransactionContext.Transaction => _transaction;

        Exception IMeldadexTransactionContext.Error { get; set; }

        async Task<IMeldadexTransactionContext> IMeldadexTransactionContext.BeginTransactionAsync()
        {
            _connection = new SqlConnection(_csf.GetConnectionString());
            await _connection.OpenAsync();
            _transaction = _connection.BeginTransaction();
            return this;
        }

        Task<IMeldadexTransactionContext> IMeldadexTransactionContext.EndTransactionAsync()
        {
            // Commit must come before Close. Calling this before BeginTransactionAsync throws
            // NullReferenceException because _transaction is null.
            _transaction.Commit();
            if (_connection.State == ConnectionState.Open) _connection.Close();
            return Task.FromResult((IMeldadexTransactionContext) this);
        }

        void IDisposable.Dispose()
        {
            // Rollback and logging happen only when Error is set before disposal. The ?. lets
            // Dispose run even if Begin never did.
            if (_this.Error != null)
            {
                _transaction?.Rollback();
                _logger.LogError(_this.Error);
            }
            // A caller that leaves without ending the transaction (the terminal list, which only
            // reads in it) closes the connection here, which rolls back what it began.
            _connection?.Dispose();
        }

        private SqlConnection _connection;
        private SqlTransaction _transaction;
    }
}
