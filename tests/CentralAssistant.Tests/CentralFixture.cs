/*
 * Builds, once per "central" collection, a temp folder, a fresh central database with three stores
 * and a running central communication service, and gives tests its HTTP client, connection string
 * and hub config. InitializeAsync points the service's extension and vault folders at the temp
 * folder and writes a hub config. That config has an input gateway on a free port and one output
 * gateway for store 5 on another. It then starts Program.Main on a worker task and polls the
 * status endpoint until it answers. DisposeAsync only removes the folder.
 */
using System;
using System.Data.SqlClient;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Runtime.Loader;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using MELDADEX.Central.Communication.Central;
using MELDADEX.Central.Communication.Central.Controllers;
using MELDADEX.Communication.Flash.Components.Services.Configurations;
using Xunit;

namespace CentralAssistant.Tests
{
    /// <summary>
    /// A central database on the SQL Server stand-in (with three stores, one inactive) and the
    /// central communication service running on it in this process, as the assistant finds it
    /// beside it; its config names one store hub (store 5) that does not answer.
    /// </summary>
    public sealed class CentralFixture : IAsyncLifetime
    {
        /// <summary>
        /// Written into the hub config and passed to Program.Main, so the service started here
        /// takes that config as its own.
        /// </summary>
        public const string ServiceId = "0c6f1e2a-3b4d-4e5f-8a9b-1c2d3e4f5a6b";

        /// <summary>
        /// WPF does not run here: the one WPF assembly whose types the tested classes derive from
        /// (the validation rule) is the test helper of the Wpf folder.
        /// </summary>
        [ModuleInitializer]
        internal static void ResolveWpf()
        {
            // Any request for PresentationFramework is served from the Wpf subfolder of the test
            // output; every other unresolved assembly gets null, so normal load failure applies.
            AssemblyLoadContext.Default.Resolving += (context, name) => name.Name == "PresentationFramework"
                ? context.LoadFromAssemblyPath(Path.Combine(AppContext.BaseDirectory, "Wpf", "PresentationFramework.dll"))
                : null;
        }

        public string Folder { get; private set; }

        public string ConnectionString { get; private set; }

        public HttpClient Client { get; private set; }

        public MELDADEXFlashHubConfig HubConfig { get; private set; }

        public async Task InitializeAsync()
        {
            // A fresh GUID-named folder per run keeps vaults and extension configs apart from
            // other runs.
            Folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "central-assistant-tests-" + Guid.NewGuid().ToString("N"))).FullName;
            // Set before Program.Main runs so the service uses the temp folders.
            Constants.ExtensionConfigFolder = Directory.CreateDirectory(Path.Combine(Folder, "Extensions")).FullName;
            Constants.VaultFolder = Path.Combine(Folder, "Vault");
            ConnectionString = CreateDatabase("Central", true);
            // Store 7 is inactive; tests rely on this to check that only active stores are
            // counted.
            Execute("INSERT INTO Store (ID, Name, Inactive) VALUES (3, 'Store 3', 0), (5, 'Store 5', 0), (7, 'Store 7', 1)");

            // This port is both the central's input gateway (store 0) and the base address of the
            // client below.
            var port = FreePort();
            var config = Path.Combine(Folder, "MELDEZOCentralHub.config");
            // Doubled braces are literal JSON braces in the interpolated string. Store 5's output
            // gateway points at a port nothing listens on, so that hub never answers.
            File.WriteAllText(config, $@"{{ ""ServiceId"": ""{ServiceId}"", ""ServiceName"": ""MELDADEX Central Hub"",
  ""MainDatabaseConnectionString"": ""{ConnectionString}"",
  ""InputGateways"": [ {{ ""StoreID"": 0, ""Host"": ""127.0.0.1"", ""Port"": {port} }} ],
  ""OutputGateways"": [ {{ ""StoreID"": 5, ""Host"": ""127.0.0.1"", ""Port"": {FreePort()} }} ] }}");
            // Main runs on its own task; if it ends early, its exception is kept and passed to the
            // timeout below.
            var service = Task.Run(() => Program.Main(new[] { "0", ServiceId, "-c", config }));
            Client = new HttpClient { BaseAddress = new Uri($"http://127.0.0.1:{port}/") };
            // Up to 300 tries, 100 ms apart, about 30 seconds. Any HTTP answer counts as started;
            // connection failures are retried only while Main is still running, otherwise the
            // exception escapes.
            for (var i = 0; i < 300; i++)
            {
                try
                {
                    await Client.GetAsync("api/hub/status");
                    // Read only after the service answers, from the controller it started.
                    HubConfig = MELDEZOCentralController.Instance.ConfigManager.HubConfig;
                    return;
                }
                catch (HttpRequestException) when (!service.IsCompleted)
                {
                    await Task.Delay(100);
                }
            }
            throw new TimeoutException("The central communication service did not start.", service.Exception);
        }

        public Task DisposeAsync()
        {
            // A recursive delete, taking the vaults and configs with the folder.
            Directory.Delete(Folder, true);
            return Task.CompletedTask;
        }

        public void Execute(string sql)
        {
            using (var conn = new SqlConnection(ConnectionString))
            using (var cmd = new SqlCommand(sql, conn))
            {
                conn.Open();
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// A new database, with the central schema or with no table; its connection string.
        /// </summary>
        public static string CreateDatabase(string prefix, bool centralSchema)
        {
            // Eight hex characters of a new GUID keep names unique across tests, e.g.
            // Plain_3f2a9c1b.
            var database = prefix + "_" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (var conn = new SqlConnection("Data Source=127.0.0.1;Initial Catalog=master;User ID=sa;Password=MELDADEX;"))
            {
                conn.Open();
                new SqlCommand($"CREATE DATABASE [{database}]", conn).ExecuteNonQuery();
                conn.ChangeDatabase(database);
                // With no schema the script is empty, the split yields one empty batch and nothing
                // runs, leaving a database with no tables.
                var script = centralSchema ? File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "MELDADEXCentral.sql")) : string.Empty;
                // GO is a batch separator for tools rather than a T-SQL statement, so the script
                // is split on lines holding only GO and each batch is sent on its own.
                foreach (var batch in Regex.Split(script, @"^\s*GO\s*$", RegexOptions.Multiline))
                {
                    if (!string.IsNullOrWhiteSpace(batch))
                    {
                        new SqlCommand(batch, conn).ExecuteNonQuery();
                    }
                }
            }
            return $"Data Source=127.0.0.1;Initial Catalog={database};User ID=sa;Password=MELDADEX;";
        }

        /// <summary>
        /// Port 0 lets the OS pick a free loopback port, which is read and then released.
        /// </summary>
        private static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }
    }

    /// <summary>
    /// Lets test classes marked [Collection("central")] share one CentralFixture instance.
    /// </summary>
    [CollectionDefinition("central")]
    public class CentralCollection : ICollectionFixture<CentralFixture>
    {
    }
}
