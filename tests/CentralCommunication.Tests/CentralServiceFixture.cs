/*
 * Builds everything the central service needs, runs its Main on a background task, and gives tests
 * an HTTP client, the vault folder, the store hub port and the connection string. InitializeAsync
 * works in order: it copies the API extension assemblies and rule files, copies each background
 * extension's build output, and writes the compatibility settings. It then points the shared
 * constants at these folders, creates and seeds a new database, writes the config with free ports,
 * starts Main, and probes until the HTTP gateway answers. The SQL helpers, Jobs and WaitFor let
 * tests seed data and wait on the asynchronous hub. xUnit shares one instance across the
 * collection.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using MELDADEX.Central.Communication.Central;
using MELDADEX.Central.Communication.Central.ApiExtension.AR;
using MELDADEX.Central.Communication.Central.ApiExtension.GV;
using MELDADEX.Central.Communication.Central.ApiExtension.RA;
using MELDADEX.Communication.Core.Helpers;
using MELDADEX.Communication.Core.Models;
using MELDADEX.Communication.Flash.Components;
using Newtonsoft.Json;
using Xunit;

namespace CentralCommunication.Tests
{
    /// <summary>
    /// Starts the central communication service once, in this process, through its Main: a fresh
    /// central database on the SQL Server stand-in with the stores its hub keeps vaults for (11,
    /// 12, 14, 15 and 16; 13 is inactive; 14 is not upgraded from the classic central; 16 has a hub,
    /// StoreHub), a config file with free ports for it and that store hub, and an extension folder
    /// holding the API and background extensions, each
    /// background one in a folder of its own as its build leaves it.
    /// </summary>
    public sealed class CentralServiceFixture : IAsyncLifetime
    {
        /// <summary>
        /// Main receives this id as an argument, and the config file repeats it as ServiceId.
        /// </summary>
        public const string ServiceId = "5b1f7c2e-8d4a-4c4e-9a57-2f0e6c1d3a90";

        /// <summary>
        /// The background extensions' projects, by the folder their build goes to.
        /// </summary>
        private static readonly string[] BackgroundExtensions =
        {
            "057_MELDADEXCentralCommunicationCent", "003_MELDEZOCommunicationExtensionInt", "099_MELDADEXCentralCommunicationCent",
            "045_MELDADEXCentralToolInitialSyncSe", "090_MELDADEXCentralToolConsistencyCh",
        };

        public string VaultFolder { get; private set; }

        public HttpClient Client { get; private set; }

        public int StoreHubPort { get; private set; }

        public string ConnectionString { get; private set; }

        /// <summary>
        /// Temporary root holding the extensions, vault and config; DisposeAsync deletes it.
        /// </summary>
        private string folder;

        public async Task InitializeAsync()
        {
            // A GUID in the folder name keeps separate runs from sharing files.
            folder = Path.Combine(Path.GetTempPath(), "central-communication-tests-" + Guid.NewGuid().ToString("N"));
            var extensions = Directory.CreateDirectory(Path.Combine(folder, "Extensions")).FullName;
            // These assemblies are loaded from the test output, so copying their files puts them
            // into the folder the service is told to read extensions from.
            foreach (var assembly in new[] { typeof(CentralReturnsAndAvailabiltyExtension).Assembly, typeof(CentralGVExtension).Assembly, typeof(ARExtensionController).Assembly, typeof(CentralLoyaltyExtension).Assembly })
            {
                File.Copy(assembly.Location, Path.Combine(extensions, Path.GetFileName(assembly.Location)));
            }
            var ruleFiles = Directory.CreateDirectory(Path.Combine(extensions, "RuleFiles")).FullName;
            foreach (var ruleFile in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "RuleFiles")))
            {
                File.Copy(ruleFile, Path.Combine(ruleFiles, Path.GetFileName(ruleFile)));
            }
            // Five levels up from the test output (framework folder, Debug, bin, test project,
            // tests) reaches the folder holding the background projects side by side.
            var root = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "..", "..", "..", "..", ".."));
            foreach (var part in BackgroundExtensions)
            {
                var output = Path.Combine(root, part, "bin", "Debug", "net10.0");
                // Every file is copied with its subfolders, so each background extension keeps the
                // layout its build left, in a folder of its own.
                foreach (var file in Directory.GetFiles(output, "*", SearchOption.AllDirectories))
                {
                    var target = Path.Combine(extensions, part, Path.GetRelativePath(output, file));
                    Directory.CreateDirectory(Path.GetDirectoryName(target));
                    File.Copy(file, target);
                }
            }
            // The backward compatibility extension's settings: store 14 still takes its jobs from the
            // classic holder; a round each second.
            File.WriteAllText(Path.Combine(extensions, "BackwardCompatibility.json"),
                @"{ ""StoreConfigs"": [ { ""StoreId"": 14, ""Upgraded"": false } ], ""JobProcessInterval"": 1 }");
            // Main runs in this process, so setting these shared constants before starting it
            // points the service at the temporary folders.
            Constants.ExtensionConfigFolder = extensions;
            VaultFolder = Path.Combine(folder, "Vault");
            Constants.VaultFolder = VaultFolder;

            // A random suffix gives each run a database of its own.
            var database = "MELDADEXCentral_" + Guid.NewGuid().ToString("N").Substring(0, 8);
            CreateDatabase(database);
            ConnectionString = $"Data Source=127.0.0.1;Initial Catalog={database};User ID=sa;Password=MELDADEX;";
            // Store 13 is seeded inactive; the other stores are the ones tests send jobs to and
            // read from.
            Execute("INSERT INTO Store (ID, Name) VALUES (11, 'North'), (12, 'South'), (14, 'Classic'), (15, 'Busy'), (16, 'Hub'); INSERT INTO Store (ID, Name, Inactive) VALUES (13, 'Closed', 1)");

            // The gateway and store hub ports are chosen fresh each run.
            var port = FreePort();
            StoreHubPort = FreePort();
            var config = Path.Combine(folder, "MELDEZOCentralHub.config");
            // Doubled braces are literal JSON braces in the interpolated string. The input
            // gateway, store 0, is the address the HTTP client uses, and the output gateway points
            // at the store hub's port.
            File.WriteAllText(config, $@"{{ ""ServiceId"": ""{ServiceId}"", ""ServiceName"": ""MELDADEX Central Hub"",
  ""MainDatabaseConnectionString"": ""{ConnectionString}"",
  ""InputGateways"": [ {{ ""StoreID"": 0, ""Host"": ""127.0.0.1"", ""Port"": {port} }} ],
  ""OutputGateways"": [ {{ ""StoreID"": {StoreHub.StoreId}, ""Host"": ""127.0.0.1"", ""Port"": {StoreHubPort} }} ],
  ""RuntimeConfig"": {{ ""HandshakeInterval"": 1 }} }}");
            // Main runs for as long as the service does, so it is started on the thread pool and
            // its task is kept to detect an early exit.
            var service = Task.Run(() => Program.Main(new[] { "0", ServiceId, "-c", config }));

            Client = new HttpClient { BaseAddress = new Uri($"http://127.0.0.1:{port}/") };
            // Up to 300 tries, 100 ms apart, give the service about 30 seconds to open its port.
            for (var i = 0; i < 300; i++)
            {
                try
                {
                    // Any HTTP answer, even not found for a missing extension, shows the gateway
                    // is listening.
                    await Client.GetAsync("api/extension/none/none");
                    return;
                }
                catch (HttpRequestException) when (!service.IsCompleted)
                {
                    // A refused connection is retried only while Main is still running. Once Main
                    // has ended, the filter lets the exception escape at once.
                    await Task.Delay(100);
                }
            }
            // Reached only when every try failed while Main kept running. The task's exception is
            // passed along and is null if the task has not faulted.
            throw new TimeoutException("The central communication service did not start.", service.Exception);
        }

        public Task DisposeAsync()
        {
            // The recursive delete removes the extensions, vaults and config together.
            Directory.Delete(folder, true);
            return Task.CompletedTask;
        }

        /// <summary>
        /// Opens a new connection for each statement, so calls stay independent of one another and
        /// of the service's own connections.
        /// </summary>
        public void Execute(string sql)
        {
            using (var conn = new SqlConnection(ConnectionString))
            using (var cmd = new SqlCommand(sql, conn))
            {
                conn.Open();
                cmd.ExecuteNonQuery();
            }
        }

        public object Scalar(string sql)
        {
            return Scalar(ConnectionString, sql);
        }

        /// <summary>
        /// Static so it can query any database, not only the fixture's.
        /// </summary>
        public static object Scalar(string connectionString, string sql)
        {
            using (var conn = new SqlConnection(connectionString))
            using (var cmd = new SqlCommand(sql, conn))
            {
                conn.Open();
                return cmd.ExecuteScalar();
            }
        }

        /// <summary>
        /// The business objects waiting in the hub's vault of a store, oldest first.
        /// </summary>
        public List<BusinessObject> Jobs(int storeId)
        {
            // Opens its own vault object on the folder named after the store id, the layout the
            // tests use for central as 0. Each holder's packed Data is unpacked into a business
            // object.
            var vault = new MELDADEXFlashVault(new Destination(storeId), Path.Combine(VaultFolder, storeId.ToString()));
            return vault.GetTopAvailableBO(int.MaxValue).Select(o => JsonConvert.DeserializeObject<BusinessObject>(DataStringHelper.Decompress(o.Data))).ToList();
        }

        /// <summary>
        /// The probe's result once it has one (not null or false), tried for up to 20 seconds.
        /// </summary>
        public static async Task<T> WaitFor<T>(Func<T> probe)
        {
            // 200 tries at 100 ms give the 20 seconds.
            for (var i = 0; i < 200; i++)
            {
                var result = probe();
                // Comparing with a boxed false means a bool probe counts only when true, while for
                // other types any non-null result counts. A probe that throws ends the wait with
                // that exception.
                if (result != null && !Equals(result, false))
                {
                    return result;
                }
                await Task.Delay(100);
            }
            throw new TimeoutException("The service did not get there.");
        }

        public static string CreateDatabase(string database)
        {
            // The connection goes to master first because the new database does not exist yet.
            using (var conn = new SqlConnection("Data Source=127.0.0.1;Initial Catalog=master;User ID=sa;Password=MELDADEX;"))
            {
                conn.Open();
                new SqlCommand($"CREATE DATABASE [{database}]", conn).ExecuteNonQuery();
                // Switching to the new database lets the scripts run without naming it.
                conn.ChangeDatabase(database);
                // The loyalty script is appended after a GO line so it starts a batch of its own.
                var script = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "MELDADEXCentral.sql"))
                    + "\nGO\n" + File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "LoyaltyTables.sql"));
                // GO is a batch separator for client tools that SqlCommand does not accept. The
                // script is therefore split on lines holding only GO, and each batch is run alone;
                // empty pieces, such as text after a final GO, are skipped.
                foreach (var batch in Regex.Split(script, @"^\s*GO\s*$", RegexOptions.Multiline))
                {
                    if (!string.IsNullOrWhiteSpace(batch))
                    {
                        new SqlCommand(batch, conn).ExecuteNonQuery();
                    }
                }
            }
            return database;
        }

        private static int FreePort()
        {
            // Port 0 lets the system pick an unused port. The listener is stopped at once so the
            // service can bind that port.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }
    }

    /// <summary>
    /// Ties the collection name on the test classes to this fixture, so those classes share one
    /// service and do not run in parallel with each other.
    /// </summary>
    [CollectionDefinition("central service")]
    public class CentralServiceCollection : ICollectionFixture<CentralServiceFixture>
    {
    }
}
