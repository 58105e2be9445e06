using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using MELDADEX.APP.Resources;
using SelneRia.POS.Core.Shared.Service.Logging;
using SelneRia.POS.Core.Shared.Services;
using Xunit;

namespace APP.Tests
{
    /// <summary>
    /// Both ForceInstallTables programs (082), each run from its own folder with its own arguments:
    /// the store's, which installs the store tables and records their version, and the head
    /// office's, which installs the head office tables and records theirs. Each runs in an
    /// application domain of its own (both assemblies are named ForceInstallTables), as that
    /// domain's entry assembly, with a logger registered first:
    /// the programs' own logger (018's TraceLogger) sets Windows file security, which Mono does
    /// not have, and the programs then end with 1 before doing anything.
    /// </summary>
    [Collection("Store")]
    public class ForceInstallTablesTests
    {
        private static readonly string Root = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(typeof(ForceInstallTablesTests).Assembly.Location), "..", "..", "..", "..", ".."));
        private static readonly string StoreProgram = Path.Combine(Root, "082_MELDADEX", "src", "APP", "ForceInstallTables", "bin", "Debug", "net48", "ForceInstallTables.exe");
        private static readonly string CentralProgram = Path.Combine(Root, "082_MELDADEX", "src", "Central", "ForceInstallTables", "bin", "Debug", "net48", "ForceInstallTables.exe");

        /// <summary>
        /// Runs the program's Main in a new application domain based in the program's folder; the
        /// exit code, and what the program wrote on the console and to its log.
        /// </summary>
        private static int Run(string program, out string output, params string[] args)
        {
            var setup = new AppDomainSetup
            {
                ApplicationBase = Path.GetDirectoryName(program),
                ConfigurationFile = program + ".config",
            };
            AppDomain domain = AppDomain.CreateDomain("ForceInstallTables", null, setup);
            try
            {
                var runner = (ProgramRunner)domain.CreateInstanceFromAndUnwrap(typeof(ProgramRunner).Assembly.Location, typeof(ProgramRunner).FullName);
                return runner.Run(program, args, out output);
            }
            finally
            {
                AppDomain.Unload(domain);
            }
        }

        [Fact]
        public void StoreProgramInstallsTheStoreTablesOnAnEmptyDatabase()
        {
            string cs = StoreFixture.Server + "Initial Catalog=" + StoreFixture.NewDatabase("APPFit") + ";";
            string output;
            Assert.Equal(0, Run(StoreProgram, out output, cs));
            Assert.Contains(AppResource.MSG_TABLES_START_CREATE, output);
            Assert.Contains(AppResource.MSG_TABLES_UPDATED_SUCCESSFULLY, output);
            Assert.Equal("2.86", StoreFixture.Scalar(cs, "SELECT [TEXT] FROM RR_APPLICATION WHERE APPID = 1020 AND ID = 1"));
            foreach (string table in new[] { "Cashier", "Configuration", "Register", "PasswordHistory", "RR_LoginData", "RR_AppRole", "RR_LoginRole", "ConfigurationExt" })
            {
                Assert.Equal(1, StoreFixture.Scalar(cs, "SELECT COUNT(*) FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME = '" + table + "'"));
            }

            // The tables in place, a second run fails on the first table it makes again, and the
            // version stays as the first run recorded it.
            Assert.Equal(1, Run(StoreProgram, out output, cs));
            Assert.Contains(AppResource.MSG_TABLES_UPDATED_FAILED, output);
            Assert.Equal(1, StoreFixture.Scalar(cs, "SELECT COUNT(*) FROM RR_APPLICATION WHERE APPID = 1020"));
        }

        [Fact]
        public void StoreProgramFailsOnADatabaseItCannotReach()
        {
            string output;
            Assert.Equal(1, Run(StoreProgram, out output, StoreFixture.Server + "Initial Catalog=NoSuchStore_" + Guid.NewGuid().ToString("N").Substring(0, 8) + ";"));
            Assert.Contains(AppResource.MSG_TABLES_START_CREATE, output);
            Assert.Contains(AppResource.MSG_TABLES_UPDATED_FAILED, output);
        }

        [Fact]
        public void CentralProgramInstallsAnEmptyDatabaseAndRecordsItsVersion()
        {
            string cs = StoreFixture.Server + "Initial Catalog=" + StoreFixture.NewDatabase("APPCentralFit") + ";";
            string output;
            Assert.Equal(0, Run(CentralProgram, out output, "-c", cs, "-f", "true"));
            Assert.Contains("forceInstallAll = True", output);
            Assert.Contains(AppResource.MSG_TABLES_UPDATED_SUCCESSFULLY, output);

            // The head office schema (038's embedded V1.0Create.sql) is in place, with its version
            // recorded, and the head office's configuration row (store 0), and the sync GUIDs that
            // carry the store's number in their first three digits. (A session of the SQL Server
            // stand-in knows the functions there were when it opened the database, so the pooled
            // ones opened before the run are let go.)
            System.Data.SqlClient.SqlConnection.ClearAllPools();
            Assert.Equal(1, StoreFixture.Scalar(cs, "SELECT COUNT(*) FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME = 'ItemDynamic'"));
            Assert.Equal(1.0, StoreFixture.Scalar(cs, "SELECT [Version] FROM MELDADEX_VERSIONHISTORY"));
            Assert.Equal(1, StoreFixture.Scalar(cs, "SELECT COUNT(*) FROM Configuration WHERE StoreID = 0"));
            Assert.Equal(5, StoreFixture.Scalar(cs, "SELECT LockOutAttempts FROM Configuration"));
            Assert.StartsWith("000", StoreFixture.Scalar(cs, "SELECT dbo.GenerateSyncGuid()").ToString());
            StoreFixture.Execute(cs, "UPDATE Configuration SET StoreID = 26");
            Assert.StartsWith("01A", StoreFixture.Scalar(cs, "SELECT dbo.GenerateSyncGuid()").ToString().ToUpperInvariant());

            // Run again without forcing, it skips the script it recorded, keeps the row and the
            // function it finds, and adds a row for store 0 since none is left.
            Assert.Equal(0, Run(CentralProgram, out output, "-c", cs, "-f", "false"));
            Assert.Contains("forceInstallAll = False", output);
            Assert.Equal(2, StoreFixture.Scalar(cs, "SELECT COUNT(*) FROM Configuration"));
            Assert.Equal(1, StoreFixture.Scalar(cs, "SELECT COUNT(*) FROM Configuration WHERE StoreID = 26"));
            Assert.Equal(1, StoreFixture.Scalar(cs, "SELECT COUNT(*) FROM MELDADEX_VERSIONHISTORY"));

            // Forced, it runs the script again, which makes nothing on a database that holds it.
            Assert.Equal(0, Run(CentralProgram, out output, "-c", cs, "-f", "true"));
            Assert.Equal(2, StoreFixture.Scalar(cs, "SELECT COUNT(*) FROM Configuration"));
            Assert.Equal(1, StoreFixture.Scalar(cs, "SELECT COUNT(*) FROM MELDADEX_VERSIONHISTORY"));
        }

        [Fact]
        public void CentralProgramFailsOnADatabaseItCannotReach()
        {
            string output;
            Assert.Equal(1, Run(CentralProgram, out output, "-c", StoreFixture.Server + "Initial Catalog=NoSuchCentral_" + Guid.NewGuid().ToString("N").Substring(0, 8) + ";", "-f", "true"));
            Assert.Contains(AppResource.MSG_TABLES_UPDATED_FAILED, output);
        }
    }

    /// <summary>
    /// Runs a program in the application domain it is made in (see ForceInstallTablesTests), with
    /// a logger that keeps what is logged and a settings file of its own for the programs' shared
    /// library (018), which would otherwise read the machine's.
    /// </summary>
    public sealed class ProgramRunner : MarshalByRefObject
    {
        public int Run(string program, string[] args, out string output)
        {
            var log = new ListLogger();
            ServiceProvider.Instance.RegisterService(typeof(ILogger), log);
            // The logger's settings file (whether errors go on line) of this run alone, not the
            // machine's shared one.
            string settings = Path.Combine(Path.GetTempPath(), "APP.Tests.SelneRia." + Guid.NewGuid().ToString("N") + ".config");
            File.WriteAllText(settings, "<?xml version=\"1.0\" encoding=\"utf-8\"?><configuration />");
            SelneRia.POS.Core.Shared.RHSettings.ConfigFilePath = settings;
            var console = new StringWriter();
            TextWriter before = Console.Out;
            Console.SetOut(console);
            try
            {
                // Run as the domain's entry assembly, as when started (the head office's upgrade
                // asks for it).
                int code = AppDomain.CurrentDomain.ExecuteAssembly(program, args);
                output = console + string.Join(Environment.NewLine, log.Lines);
                return code;
            }
            finally
            {
                Console.SetOut(before);
                File.Delete(settings);
            }
        }

        private sealed class ListLogger : ILogger
        {
            public readonly List<string> Lines = new List<string>();
            public void Debug(string message) { Lines.Add(message); }
            public void Info(string message) { Lines.Add(message); }
            public void Warn(string message) { Lines.Add(message); }
            public void Error(string message) { Lines.Add(message); }
            public void Error(Exception ex) { Lines.Add(ex.ToString()); }
            public void Fatal(string message) { Lines.Add(message); }
            public void Fatal(Exception ex) { Lines.Add(ex.ToString()); }
        }
    }
}
