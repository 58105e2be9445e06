using Dapper;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Threading.Tasks;

namespace MELDADEX.Store.Core.EntityFramework.Services
{
    /// <summary>
    /// What every service of the store data layer offers: queries and commands on its connection
    /// string, with the rows mapped by column name onto the properties of T.
    /// Each synchronous member runs its asynchronous twin to the end.
    /// </summary>
    public abstract class BaseService
    {
        protected BaseService(string connectionString)
        {
            ConnectionString = connectionString;
        }

        protected string ConnectionString { get; }

        protected async Task<SqlConnection> OpenConnectionAsync()
        {
            var connection = new SqlConnection(ConnectionString);
            await connection.OpenAsync().ConfigureAwait(false);
            return connection;
        }

        /// <summary>
        /// The table that holds T: its name without "Model" (ItemModel is dbo.Item).
        /// </summary>
        protected static string TableName<T>()
        {
            string name = typeof(T).Name;
            return name.EndsWith("Model") ? name.Substring(0, name.Length - "Model".Length) : name;
        }

        /// <summary>
        /// Rows of T's table that match the where clause, whose @names bind to the properties of anonParams.
        /// </summary>
        public IList<T> FindBy<T>(string whereClause, object anonParams) => FindByAsync<T>(whereClause, anonParams).GetAwaiter().GetResult();

        public Task<IList<T>> FindByAsync<T>(string whereClause, object anonParams) =>
            QueryByAsync<T>("select * from dbo.[" + TableName<T>() + "] where " + whereClause, anonParams);

        /// <summary>
        /// Runs a whole statement, its @names bound to the properties of anonParams of the same name.
        /// </summary>
        public IList<T> QueryBy<T>(string sql, object anonParams) => QueryByAsync<T>(sql, anonParams).GetAwaiter().GetResult();

        public async Task<IList<T>> QueryByAsync<T>(string sql, object anonParams)
        {
            using (var connection = await OpenConnectionAsync().ConfigureAwait(false))
            {
                return (await connection.QueryAsync<T>(sql, anonParams).ConfigureAwait(false)).ToList();
            }
        }

        /// <summary>
        /// Runs a statement or procedure with SqlParameters (none when null); rows mapped as by ExecuteReader.
        /// </summary>
        public IList<T> QueryBy<T>(string commandText, CommandType commandType, SqlParameter[] parameters) =>
            ExecuteReader<T>(commandText, commandType, parameters);

        /// <summary>
        /// Runs a statement whose row holds five records one after the other, each starting at a column
        /// named splitOn; map joins the five into the result of the row.
        /// </summary>
        public IList<TReturn> Query<TFirst, TSecond, TThird, TFourth, TFifth, TReturn>(string sql, System.Func<TFirst, TSecond, TThird, TFourth, TFifth, TReturn> map, object anonParams, string splitOn)
        {
            using (var connection = OpenConnectionAsync().GetAwaiter().GetResult())
            {
                return connection.Query(sql, map, anonParams, splitOn: splitOn).ToList();
            }
        }

        public IList<T> ExecuteReader<T>(string commandText, CommandType commandType, SqlParameter[] parameters) =>
            ExecuteReaderAsync<T>(commandText, commandType, parameters).GetAwaiter().GetResult();

        public async Task<IList<T>> ExecuteReaderAsync<T>(string commandText, CommandType commandType, SqlParameter[] parameters)
        {
            using (var connection = await OpenConnectionAsync().ConfigureAwait(false))
            using (var command = CreateCommand(connection, commandText, commandType, parameters))
            using (var reader = await command.ExecuteReaderAsync().ConfigureAwait(false))
            {
                return reader.Parse<T>().ToList();
            }
        }

        /// <summary>
        /// Runs a statement or procedure; returns the number of rows it changed.
        /// </summary>
        public int ExecuteNonQuery(string commandText, CommandType commandType, SqlParameter[] parameters) =>
            ExecuteNonQueryAsync(commandText, commandType, parameters).GetAwaiter().GetResult();

        public async Task<int> ExecuteNonQueryAsync(string commandText, CommandType commandType, SqlParameter[] parameters)
        {
            using (var connection = await OpenConnectionAsync().ConfigureAwait(false))
            using (var command = CreateCommand(connection, commandText, commandType, parameters))
            {
                return await command.ExecuteNonQueryAsync().ConfigureAwait(false);
            }
        }

        private static SqlCommand CreateCommand(SqlConnection connection, string commandText, CommandType commandType, SqlParameter[] parameters)
        {
            var command = new SqlCommand(commandText, connection) { CommandType = commandType };
            if (parameters != null)
            {
                command.Parameters.AddRange(parameters);
            }
            return command;
        }
    }
}
