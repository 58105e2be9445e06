/*
 * Creates a uniquely named database in its constructor, loads MELDADEXSampleTest.sql from the test
 * output folder into it, and exposes its connection string. Dispose drops it. Creation and
 * dropping connect to master, because the test catalog does not exist yet or is being removed.
 */
using System;
using System.Data.SqlClient;
using System.IO;

namespace StoreEntityFramework.Tests
{
    /// <summary>
    /// A new database on the SQL Server stand-in (127.0.0.1), loaded with database/MELDADEXSampleTest.sql,
    /// dropped again when the tests are done.
    /// </summary>
    public sealed class SampleDatabase : IDisposable
    {
        private const string Server = "Server=127.0.0.1;Persist Security Info=False;User ID=sa;Password=test;";
        /// <summary>
        /// The GUID suffix keeps this database from colliding with one from a concurrent or earlier
        /// run.
        /// </summary>
        private readonly string _name = "StoreEntityFrameworkTests_" + Guid.NewGuid().ToString("N");

        public SampleDatabase()
        {
            Execute(Server + "Initial Catalog=master;", "create database " + _name);
            ConnectionString = Server + "Initial Catalog=" + _name + ";";
            // The whole script runs as a single command against the new catalog.
            Execute(ConnectionString, File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MELDADEXSampleTest.sql")));
        }

        public string ConnectionString { get; }

        private static void Execute(string connectionString, string sql)
        {
            using (var connection = new SqlConnection(connectionString))
            using (var command = new SqlCommand(sql, connection))
            {
                connection.Open();
                command.ExecuteNonQuery();
            }
        }

        public void Dispose()
        {
            // Pooled connections keep sessions open on the database, and drop database fails while
            // any session uses it, so the pools are cleared first.
            SqlConnection.ClearAllPools();
            Execute(Server + "Initial Catalog=master;", "drop database " + _name);
        }
    }
}
