/*
 * Creates a uniquely named database, runs the schema script on it batch by batch, and writes a
 * configuration file that points at it. ConfigurationManagement is then switched to that file,
 * with its cached configuration cleared both before and after. A Trace listener collects the log
 * lines that TakeLog hands out and clears. xUnit shares one instance across the "Licensing"
 * collection and calls Dispose at the end.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using MELDADEX.APP.Admin.Core;
using Xunit;

namespace Licensing.Tests
{
    /// <summary>
    /// A fresh head office database on the SQL Server stand-in, loaded from database/MELDADEXCentral.sql,
    /// named in a configuration file of the tests' own, which the programs read in place of RMHPOS.config
    /// (ConfigurationManagement.currentConfigFileName); and the lines the licence log writes (its
    /// TraceLogger writes through Trace), kept for the tests to read.
    /// </summary>
    public sealed class LicensingFixture : IDisposable
    {
        private readonly string configFile;
        private readonly LogListener listener = new LogListener();

        public LicensingFixture()
        {
            var folder = Path.GetDirectoryName(typeof(LicensingFixture).Assembly.Location);
            // Eight hex characters from a Guid give every run its own database name.
            Database = "Licensing_" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (var conn = new SqlConnection("Data Source=127.0.0.1;Initial Catalog=master;User ID=sa;Password=MELDADEX;"))
            {
                conn.Open();
                new SqlCommand($"CREATE DATABASE [{Database}]", conn).ExecuteNonQuery();
                conn.ChangeDatabase(Database);
                // GO lines only separate batches for client tools and are not T-SQL, so the script
                // is split on lines that hold nothing else. Blank pieces are skipped.
                foreach (var batch in Regex.Split(File.ReadAllText(Path.Combine(folder, "MELDADEXCentral.sql")), @"^\s*GO\s*$", RegexOptions.Multiline))
                    if (!string.IsNullOrWhiteSpace(batch))
                        new SqlCommand(batch, conn).ExecuteNonQuery();
            }
            ConnectionString = $"Data Source=127.0.0.1;Initial Catalog={Database};User ID=sa;Password=MELDADEX;";

            // The exe path is never created. Its name only fixes where Read and Write place the
            // file, and ChangeExtension gives the .config path.
            var exe = Path.Combine(Path.GetTempPath(), Database + ".exe");
            configFile = Path.ChangeExtension(exe, "config");
            // The cache is cleared so that Read builds for this exe instead of returning a
            // configuration it already holds.
            ForgetReadConfiguration();
            var config = ConfigurationManagement.Read(exe, rrappConfigurationType.Database);
            config.Database.Server = "127.0.0.1";
            config.Database.Name = Database;
            config.Database.ConnectionString = ConnectionString;
            ConfigurationManagement.Write(exe, config);
            ConfigurationManagement.currentConfigFileName = configFile;
            // The cache is cleared again so that the next read loads the newly written file.
            ForgetReadConfiguration();
            Trace.Listeners.Add(listener);
        }

        public string Database { get; }
        public string ConnectionString { get; }

        /// <summary>
        /// The log lines written since the last call.
        /// </summary>
        public List<string> TakeLog()
        {
            // The lock matches the one in WriteLine, because Trace may write from other threads
            // while lines are taken.
            lock (listener.Lines)
            {
                var lines = new List<string>(listener.Lines);
                listener.Lines.Clear();
                return lines;
            }
        }

        public void Execute(string sql)
        {
            using (var conn = new SqlConnection(ConnectionString))
            {
                conn.Open();
                new SqlCommand(sql, conn).ExecuteNonQuery();
            }
        }

        /// <summary>
        /// The configuration is read once per run and kept.
        /// </summary>
        private static void ForgetReadConfiguration()
        {
            // Reflection nulls the private static cache, and it throws if no field named _config
            // exists.
            typeof(ConfigurationManagement).GetField("_config", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
        }

        public void Dispose()
        {
            Trace.Listeners.Remove(listener);
            File.Delete(configFile);
        }

        private sealed class LogListener : TraceListener
        {
            public readonly List<string> Lines = new List<string>();
            /// <summary>
            /// Text written without a line end is dropped, so only whole lines are kept.
            /// </summary>
            public override void Write(string message) { }
            public override void WriteLine(string message) { lock (Lines) Lines.Add(message); }
        }
    }

    [CollectionDefinition("Licensing")]
    public class LicensingCollection : ICollectionFixture<LicensingFixture> { }
}
