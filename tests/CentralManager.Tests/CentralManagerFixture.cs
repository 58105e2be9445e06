/*
 * Gives all "central manager" tests one shared head office. It creates a fresh database from the
 * schema script and seeds store 1 and the head office settings. It then points the settings file
 * at that database, and only then initializes the service factory the tests resolve from. Execute
 * and Scalar run ad hoc SQL on that database. WaitForJobAsync polls the upstream holder table for
 * a queued job. Dispose puts back the settings file that was there before.
 */
using System;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using MELDADEX.Central.Manager.Interfaces;
using MELDADEX.Central.Manager.IoC;
using MELDADEX.Communication.Core.Base;
using MELDADEX.Communication.Core.Helpers;
using MELDADEX.Communication.Core.Models.Enums;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xunit;

namespace CentralManager.Tests
{
    /// <summary>
    /// A fresh head office database on the SQL Server stand-in, loaded from database/MELDADEXCentral.sql,
    /// with one store; the Central Manager's settings file pointed at it (any file already there is
    /// put back afterwards); then the program's own ServiceFactory, as Program.Main starts it. The
    /// tests run in the test host's own application domain (xunit.runner.json), whose base folder is
    /// set to this folder, where the program's rule files are, as the program's is.
    /// </summary>
    public sealed class CentralManagerFixture : IDisposable
    {
        private readonly string configPath;
        private readonly string savedConfig;

        public CentralManagerFixture()
        {
            var folder = Path.GetDirectoryName(typeof(CentralManagerFixture).Assembly.Location);
            // Reaches the current application domain's non-public setup by reflection and sets its
            // base folder to this assembly's folder, with a trailing separator.
            var setup = (AppDomainSetup)typeof(AppDomain).GetProperty("SetupInformationNoCopy", BindingFlags.NonPublic | BindingFlags.Instance)
                .GetValue(AppDomain.CurrentDomain);
            setup.ApplicationBase = folder + Path.DirectorySeparatorChar;

            Database = "MELDADEXCentral_" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (var conn = new SqlConnection("Data Source=127.0.0.1;Initial Catalog=master;User ID=sa;Password=MELDADEX;"))
            {
                conn.Open();
                // The database is created from master, then the connection switches to it so the
                // script's batches run inside it.
                new SqlCommand($"CREATE DATABASE [{Database}]", conn).ExecuteNonQuery();
                conn.ChangeDatabase(Database);
                var script = File.ReadAllText(Path.Combine(folder, "MELDADEXCentral.sql"));
                // The script is split on lines holding only GO, because SqlCommand does not accept
                // the batch separator. Blank pieces, such as the one after a trailing GO, are
                // skipped.
                foreach (var batch in Regex.Split(script, @"^\s*GO\s*$", RegexOptions.Multiline))
                {
                    if (!string.IsNullOrWhiteSpace(batch))
                        new SqlCommand(batch, conn).ExecuteNonQuery();
                }
            }
            ConnectionString = $"Data Source=127.0.0.1;Initial Catalog={Database};User ID=sa;Password=MELDADEX;";
            Execute("INSERT INTO Store (ID, Name, StoreCode) VALUES (1, 'Main street', 'S1')");
            Execute("INSERT INTO HQConfiguration (HQName, HQCity, NextNumber) VALUES ('Head office', 'Porto', '1000;1')");

            var configFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "SelneRia", "MELDADEX Central Manager");
            configPath = Path.Combine(configFolder, "MELDADEX.Central.config");
            // An existing settings file is kept in memory for Dispose to write back. Null means
            // there was none, and Dispose deletes the one written here.
            savedConfig = File.Exists(configPath) ? File.ReadAllText(configPath) : null;
            var config = XDocument.Load(Path.Combine(folder, "MELDADEX.Central.config"));
            // The template's database element is given the new database's name before the file is
            // saved where the program reads its settings.
            config.Root.Element("database").SetAttributeValue("name", Database);
            Directory.CreateDirectory(configFolder);
            config.Save(configPath);

            // Initialized only after the settings file names the new database.
            Services = ServiceFactory.Default;
            Services.Initialize();
        }

        public string Database { get; }

        public string ConnectionString { get; }

        public IServiceFactory Services { get; }

        public T Resolve<T>() => Services.Resolve<T>();

        public void Execute(string sql)
        {
            using (var conn = new SqlConnection(ConnectionString))
            {
                conn.Open();
                new SqlCommand(sql, conn).ExecuteNonQuery();
            }
        }

        public object Scalar(string sql)
        {
            using (var conn = new SqlConnection(ConnectionString))
            {
                conn.Open();
                return new SqlCommand(sql, conn).ExecuteScalar();
            }
        }

        /// <summary>
        /// Returns the value of one named field. Single throws when the field is missing or appears
        /// twice.
        /// </summary>
        public static string Field(JToken job, string name) => (string)job["Fields"].Single(f => (string)f["Name"] == name)["Value"];

        /// <summary>
        /// The job of the given row and operation queued for store 1, read until it is there (the
        /// holder is written in the background).
        /// </summary>
        public async Task<JToken> WaitForJobAsync(Guid syncGuid, JobOperation operation)
        {
            // Up to 100 rounds, 100 ms apart: about ten seconds plus query time before giving up.
            for (int i = 0; i < 100; i++)
            {
                // Each round opens a new connection and rereads every holder row for store 1.
                using (var conn = new SqlConnection(ConnectionString))
                {
                    conn.Open();
                    using (var reader = new SqlCommand("SELECT Job FROM CentralHolderUpstream WHERE StoreID = 1", conn).ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            // Each row holds compressed JSON. It is decompressed, read as a root
                            // object, and its Data string is parsed as the business object.
                            var businessObject = JObject.Parse(JsonConvert.DeserializeObject<DataRootObject>(DataStringHelper.Decompress(reader.GetString(0))).Data);
                            // The int? cast turns a missing JobOperation into null, which never
                            // equals the operation sought, instead of throwing.
                            if ((int?)businessObject["JobOperation"] != (int)operation) // a business command has none
                                continue;
                            var job = businessObject["Jobs"].FirstOrDefault(j => (Guid)j["SyncGuid"] == syncGuid);
                            if (job != null)
                                return job;
                        }
                    }
                }
                await Task.Delay(100);
            }
            throw new TimeoutException("no such job in CentralHolderUpstream");
        }

        public void Dispose()
        {
            // Writes back the earlier file, or deletes this one if there was none.
            if (savedConfig != null)
                File.WriteAllText(configPath, savedConfig);
            else
                File.Delete(configPath);
        }
    }

    /// <summary>
    /// Every class in the "central manager" collection shares one fixture instance, and xUnit runs
    /// them one after another rather than in parallel.
    /// </summary>
    [CollectionDefinition("central manager")]
    public class CentralManagerCollection : ICollectionFixture<CentralManagerFixture>
    {
    }
}
