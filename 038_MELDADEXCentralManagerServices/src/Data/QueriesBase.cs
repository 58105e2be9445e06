/*
 * Gives table-backed query classes a shared way to read rows of a synchronizable model type with
 * Dapper. A subclass supplies only the table name, and the two SQL texts are built from it each
 * time they are read. The explicit IQueries<T> methods forward to virtual hooks, so a subclass can
 * replace either the SQL or the whole lookup. Every query helper opens its own SqlConnection from
 * the connection string factory and disposes it once the awaited query returns.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Threading.Tasks;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Models;
using Dapper;

namespace MELDADEX.Central.Manager.Services.Data
{
    public abstract class QueriesBase<T> : IQueries<T> where T : SynchronizableModel
    {
        protected readonly IConnectionStringFactory _connectionStringFactory;

        protected abstract string TableName { get; }

        public QueriesBase(IConnectionStringFactory csf)
        {
            _connectionStringFactory = csf;
        }

        /// <summary>
        /// For a TableName of Supplier this yields SELECT * FROM Supplier WITH (NOLOCK) ORDER BY
        /// ID. It is rebuilt on every read, so overriding TableName alone is enough to retarget it.
        /// </summary>
        protected virtual string SqlSelectModels => string.Format("SELECT * FROM {0} WITH (NOLOCK) ORDER BY ID", TableName);

        protected virtual string SqlSelectModelById => string.Format("SELECT * FROM {0} WITH (NOLOCK) WHERE ID = @ID", TableName);

        protected IConnectionStringFactory ConnectionStringFactory
        {
            get { return _connectionStringFactory; }
        }

        Task<T> IQueries<T>.GetModelByIdAsync(int id)
        {
            return OnGetModelByIdAsync(id);
        }

        Task<IEnumerable<T>> IQueries<T>.GetModelsAsync()
        {
            return OnGetModelsAsync();
        }

        protected virtual async Task<T> OnGetModelByIdAsync(int id)
        {
            return await QueryFirstOrDefaultAsync(SqlSelectModelById, new { ID = id });
        }

        protected virtual async Task<IEnumerable<T>> OnGetModelsAsync()
        {
            return await QueryAsync(SqlSelectModels);
        }

        /// <summary>
        /// Returns the first mapped row, or default (null for a class model) when the query yields
        /// none. OnGetModelByIdAsync passes that null straight back for an unknown ID.
        /// </summary>
        protected async Task<T> QueryFirstOrDefaultAsync(string sql, object param = null, IDbTransaction transaction = null, int? commandTimeout = null, CommandType? commandType = null)
        {
            using (SqlConnection connection = new SqlConnection(_connectionStringFactory.GetConnectionString()))
            {
                await connection.OpenAsync();
                return await connection.QueryFirstOrDefaultAsync<T>(sql, param, transaction, commandTimeout, commandType);
            }
        }


        /// <summary>
        /// Generic over T1 so subclasses can read other shapes, such as a list of ints. Dapper
        /// buffers rows by default, so the sequence is filled before the using block disposes the
        /// connection.
        /// </summary>
        protected async Task<IEnumerable<T1>> QueryAsync<T1>(string sql, object param = null, IDbTransaction transaction = null, int? commandTimeout = null, CommandType? commandType = null)
        {
            using (SqlConnection connection = new SqlConnection(_connectionStringFactory.GetConnectionString()))
            {
                await connection.OpenAsync();
                return await connection.QueryAsync<T1>(sql, param, transaction, commandTimeout, commandType);
            }
        }

        protected Task<IEnumerable<T>> QueryAsync(string sql, object param = null, IDbTransaction transaction = null, int? commandTimeout = null, CommandType? commandType = null)
        {
            return QueryAsync<T>(sql, param, transaction, commandTimeout, commandType);
        }
    }


}
