using System;
using System.Data.SqlClient;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using MELDADEX.Central.Communication.Central;
using MELDADEX.Central.Communication.Central.ApiExtension.GV;
using MELDADEX.Central.Communication.Central.ApiExtension.RA;
using Xunit;

namespace CentralCommunication.Tests
{
    /// <summary>
    /// Starts the central communication service once, in this process, through its Main: a fresh
    /// central database on the SQL Server stand-in, a config file with a free port, and an
    /// extension folder holding the API extensions.
    /// </summary>
    public sealed class CentralServiceFixture : IAsyncLifetime
    {
        public const string ServiceId = "5b1f7c2e-8d4a-4c4e-9a57-2f0e6c1d3a90";

        public HttpClient Client { get; private set; }

        public string ConnectionString { get; private set; }

        private string folder;

        public async Task InitializeAsync()
        {
            folder = Path.Combine(Path.GetTempPath(), "central-communication-tests-" + Guid.NewGuid().ToString("N"));
            var extensions = Directory.CreateDirectory(Path.Combine(folder, "Extensions")).FullName;
            foreach (var assembly in new[] { typeof(CentralReturnsAndAvailabiltyExtension).Assembly, typeof(CentralGVExtension).Assembly, typeof(ARExtensionController).Assembly, typeof(MELDADEX.Central.Communication.Central.ApiExtension.AR.CentralBOMExtension).Assembly })
            {
                File.Copy(assembly.Location, Path.Combine(extensions, Path.GetFileName(assembly.Location)));
            }
            Constants.ExtensionConfigFolder = extensions;

            var database = "MELDADEXCentral_" + Guid.NewGuid().ToString("N").Substring(0, 8);
            CreateDatabase(database);
            ConnectionString = $"Data Source=127.0.0.1;Initial Catalog={database};User ID=sa;Password=MELDADEX;";

            var port = FreePort();
            var config = Path.Combine(folder, "MELDEZOCentralHub.config");
            File.WriteAllText(config, $@"{{ ""ServiceId"": ""{ServiceId}"", ""ServiceName"": ""MELDADEX Central Hub"",
  ""MainDatabaseConnectionString"": ""{ConnectionString}"",
  ""InputGateways"": [ {{ ""StoreID"": 0, ""Host"": ""127.0.0.1"", ""Port"": {port} }} ] }}");
            var service = Task.Run(() => Program.Main(new[] { "0", ServiceId, "-c", config }));

            Client = new HttpClient { BaseAddress = new Uri($"http://127.0.0.1:{port}/") };
            for (var i = 0; i < 300; i++)
            {
                try
                {
                    await Client.GetAsync("api/extension/none/none");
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
            Directory.Delete(folder, true);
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

        public object Scalar(string sql)
        {
            using (var conn = new SqlConnection(ConnectionString))
            using (var cmd = new SqlCommand(sql, conn))
            {
                conn.Open();
                return cmd.ExecuteScalar();
            }
        }

        private static void CreateDatabase(string database)
        {
            using (var conn = new SqlConnection("Data Source=127.0.0.1;Initial Catalog=master;User ID=sa;Password=MELDADEX;"))
            {
                conn.Open();
                new SqlCommand($"CREATE DATABASE [{database}]", conn).ExecuteNonQuery();
                conn.ChangeDatabase(database);
                var script = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "MELDADEXCentral.sql"));
                foreach (var batch in Regex.Split(script, @"^\s*GO\s*$", RegexOptions.Multiline))
                {
                    if (!string.IsNullOrWhiteSpace(batch))
                    {
                        new SqlCommand(batch, conn).ExecuteNonQuery();
                    }
                }
            }
        }

        private static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }
    }

    [CollectionDefinition("central service")]
    public class CentralServiceCollection : ICollectionFixture<CentralServiceFixture>
    {
    }
}
