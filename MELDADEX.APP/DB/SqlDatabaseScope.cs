/*
 * Runs commands without making callers manage connections: each Execute method either attaches the
 * command to the scope's own open connection and transaction, or, in a default scope, opens a
 * fresh connection for that one call. A non-default scope opens its connection in the constructor,
 * so it must be disposed, and Commit must come before Dispose, because Dispose rolls back any
 * transaction still open. Run holds the shared choice between the two paths for scalar and
 * non-query calls; ExecuteReader has its own path because its connection must outlive the call.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace MELDADEX.APP.DB
{
    /// <summary>
    /// Runs commands on a database. The default scope opens a connection for each command (a
    /// reader keeps it until the reader closes); a private scope keeps one connection, and its
    /// transaction if it has one, until it is disposed.
    /// </summary>
    public class SqlDatabaseScope : ISqlDatabaseScope, IDisposable
    {
        private readonly SqlDatabase _database;
        private readonly SqlDatabaseScopeType _type;
        private SqlConnection _connection;
        private SqlTransaction _transaction;

        /// <summary>
        /// Only a non-default scope opens a connection here, and the transaction flag is ignored
        /// for the default type, so a default scope never has a transaction.
        /// </summary>
        internal SqlDatabaseScope(SqlDatabase database, SqlDatabaseScopeType type, bool transaction)
        {
            _database = database;
            _type = type;
            if (type != SqlDatabaseScopeType.Default)
            {
                _connection = database.CreateConnection();
                _connection.Open();
                if (transaction) _transaction = _connection.BeginTransaction();
            }
        }

        public SqlDatabase Database
        {
            get { return _database; }
        }

        public SqlDatabaseScopeType Type
        {
            get { return _type; }
        }

        public SqlTransaction Transaction
        {
            get { return _transaction; }
        }

        public SqlCommand CreateCommand(CommandType commandType, string commandText)
        {
            return new SqlCommand(commandText) { CommandType = commandType };
        }

        public SqlDataReader ExecuteReader(SqlCommand command)
        {
            if (_connection != null)
            {
                Attach(command);
                return command.ExecuteReader();
            }
            // Without a scope connection, the reader owns this new connection: CloseConnection
            // closes it when the caller closes the reader, so the caller must dispose the reader
            // or the connection stays open.
            SqlConnection cnn = _database.CreateConnection();
            command.Connection = cnn;
            cnn.Open();
            return command.ExecuteReader(CommandBehavior.CloseConnection);
        }

        public SqlDataReader ExecuteReader(CommandType commandType, string commandText)
        {
            return ExecuteReader(CreateCommand(commandType, commandText));
        }

        public object ExecuteScalar(SqlCommand command)
        {
            return Run(command, c => c.ExecuteScalar());
        }

        public object ExecuteScalar(CommandType commandType, string commandText)
        {
            return ExecuteScalar(CreateCommand(commandType, commandText));
        }

        public int ExecuteNonQuery(SqlCommand command)
        {
            return Run(command, c => c.ExecuteNonQuery());
        }

        public int ExecuteNonQuery(CommandType commandType, string commandText)
        {
            return ExecuteNonQuery(CreateCommand(commandType, commandText));
        }

        /// <summary>
        /// The field is cleared after committing so that a later Dispose doesn't roll back
        /// committed work; commands run afterwards in the same scope carry no transaction.
        /// </summary>
        public void Commit()
        {
            if (_transaction != null)
            {
                _transaction.Commit();
                _transaction = null;
            }
        }

        public void Dispose()
        {
            // A default scope has nothing to release, because each command closed its own
            // connection or handed it to its reader.
            if (_type == SqlDatabaseScopeType.Default) return;
            // A rollback happens only when Commit was not called, so leaving a scope without
            // committing discards its changes.
            if (_transaction != null)
            {
                _transaction.Rollback();
                _transaction = null;
            }
            if (_connection != null)
            {
                _connection.Dispose();
                _connection = null;
            }
        }

        /// <summary>
        /// On the default path, the using block closes the connection as soon as run returns or
        /// throws, so run must finish with its results inside the call, as ExecuteScalar and
        /// ExecuteNonQuery do.
        /// </summary>
        private T Run<T>(SqlCommand command, Func<SqlCommand, T> run)
        {
            if (_connection != null)
            {
                Attach(command);
                return run(command);
            }
            using (SqlConnection cnn = _database.CreateConnection())
            {
                command.Connection = cnn;
                cnn.Open();
                return run(command);
            }
        }

        private void Attach(SqlCommand command)
        {
            // The transaction is set along with the connection because SqlClient refuses a command
            // on a connection with a pending local transaction unless the command carries that
            // transaction; after Commit it is null.
            command.Connection = _connection;
            command.Transaction = _transaction;
        }
    }
}
