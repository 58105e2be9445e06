/*
 * Sets up the store database shared by the APP tests and provides the helpers they use. The
 * constructor creates a uniquely named database and runs the store schema script found next to the
 * test assembly. It then inserts a cashier and a configuration row, and points AppSettings at the
 * database before building the BusinessContext, so both reach the same catalog. Static helpers run
 * SQL on any connection string, and Call and Field reach non-public members of forms by
 * reflection. The "Store" collection gives every test class that names it this single instance.
 */
using System;
using System.Data.SqlClient;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using MELDADEX.APP.BO;
using MELDADEX.APP.Core.Shared;
using MELDADEX.APP.Core.Shared.Contracts;
using Xunit;

namespace APP.Tests
{
    /// <summary>
    /// A fresh store database on the SQL Server stand-in at 127.0.0.1, made from
    /// database/RMHStore.sql, with one cashier and the store's configuration row; the application's
    /// settings point at it, as the program sets them once it has connected.
    /// </summary>
    public sealed class StoreFixture : IDisposable
    {
        /// <summary>
        /// Has no catalog; callers append "Initial Catalog=...;" to aim it at a database.
        /// </summary>
        public const string Server = "Data Source=127.0.0.1;User ID=sa;Password=x;";

        public StoreFixture()
        {
            // The schema script sits beside the test assembly, so its folder comes from the
            // assembly's location.
            Folder = Path.GetDirectoryName(typeof(StoreFixture).Assembly.Location);
            Database = NewDatabase("APPStore");
            ConnectionString = Server + "Initial Catalog=" + Database + ";";
            RunScript(ConnectionString, File.ReadAllText(Path.Combine(Folder, "RMHStore.sql")));
            Execute("INSERT INTO Cashier (Number, Name, Password, SecurityLevel) VALUES ('100', 'Anna', 'secret', 0)");
            Execute("INSERT INTO Configuration (StoreID) VALUES (1)");
            // Code that reads AppSettings rather than Context reaches the same new catalog as SQL
            // Server.
            AppSettings.Database = new DatabaseSettings { DatabaseType = DatabaseType.SQLServer, ConnectionString = ConnectionString };
            Context = new BusinessContext(ConnectionString);
        }

        public string Folder { get; }

        public string Database { get; }

        public string ConnectionString { get; }

        public BusinessContext Context { get; }

        /// <summary>
        /// Makes an empty database with a name of its own.
        /// </summary>
        public static string NewDatabase(string prefix)
        {
            // Eight hex characters of a new GUID keep the name short and make clashes between runs
            // unlikely, e.g. prefix APPStore gives APPStore_1a2b3c4d.
            string name = prefix + "_" + Guid.NewGuid().ToString("N").Substring(0, 8);
            // CREATE DATABASE runs from master, because the new catalog does not exist yet.
            using (var conn = new SqlConnection(Server + "Initial Catalog=master;"))
            {
                conn.Open();
                new SqlCommand("CREATE DATABASE [" + name + "]", conn).ExecuteNonQuery();
            }
            return name;
        }

        public static void RunScript(string connectionString, string script)
        {
            using (var conn = new SqlConnection(connectionString))
            {
                conn.Open();
                // GO is a batch separator for client tools and not T-SQL, so the script is split
                // on lines holding only GO. Multiline lets ^ and $ match at every line, and the
                // match is case-sensitive. Whitespace-only pieces, such as the one after a
                // trailing GO, are skipped.
                foreach (string batch in Regex.Split(script, @"^\s*GO\s*$", RegexOptions.Multiline))
                {
                    if (!string.IsNullOrWhiteSpace(batch)) new SqlCommand(batch, conn).ExecuteNonQuery();
                }
            }
        }

        public void Execute(string sql)
        {
            Execute(ConnectionString, sql);
        }

        public static void Execute(string connectionString, string sql)
        {
            using (var conn = new SqlConnection(connectionString))
            {
                conn.Open();
                new SqlCommand(sql, conn).ExecuteNonQuery();
            }
        }

        public object Scalar(string sql)
        {
            return Scalar(ConnectionString, sql);
        }

        public static object Scalar(string connectionString, string sql)
        {
            using (var conn = new SqlConnection(connectionString))
            {
                conn.Open();
                // ExecuteScalar gives the first column of the first row, or null when the query
                // returns no rows.
                return new SqlCommand(sql, conn).ExecuteScalar();
            }
        }

        /// <summary>
        /// A non-public member of a form, as the form's own tools and handlers call it.
        /// </summary>
        public static object Call(object target, string method, params object[] args)
        {
            // The method is chosen by the exact runtime types of the arguments, so every argument
            // must be non-null.
            return target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.FlattenHierarchy, null,
                Array.ConvertAll(args, a => a.GetType()), null).Invoke(target, args);
        }

        public static T Field<T>(object target, string name)
        {
            // GetField does not return private fields declared on a base class, so the loop climbs
            // the type chain from the most derived type up.
            for (Type t = target.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (f != null) return (T)f.GetValue(target);
            }
            // Reached only when no type in the chain declares the field.
            throw new MissingFieldException(target.GetType().Name, name);
        }

        public void Dispose()
        {
        }
    }

    /// <summary>
    /// Test classes marked [Collection("Store")] share one StoreFixture and do not run in parallel
    /// with each other.
    /// </summary>
    [CollectionDefinition("Store")]
    public class StoreCollection : ICollectionFixture<StoreFixture>
    {
    }
}
