using System;
using System.Data.SqlClient;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using MELDADEX.Central.Manager.IoC;
using Xunit;
using Xunit.Sdk;

namespace CentralManagerProgram.Tests
{
    /// <summary>
    /// A fresh head office database on the SQL Server stand-in for the tests of the collection, the
    /// settings file pointed at it (any earlier one put back afterwards), and the service factory
    /// initialized on it, as the program's start does before its licence check.
    /// </summary>
    public sealed class CentralDatabase : IDisposable
    {
        private readonly string database = "MELDADEXCentral_" + Guid.NewGuid().ToString("N").Substring(0, 8);
        private readonly string configPath;
        private readonly string savedConfig;

        public CentralDatabase()
        {
            var folder = Path.GetDirectoryName(typeof(CentralDatabase).Assembly.Location);
            // The program finds its rule files (RuleFiles/V2) in its own folder, as here.
            var setup = (AppDomainSetup)typeof(AppDomain).GetProperty("SetupInformationNoCopy", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(AppDomain.CurrentDomain);
            setup.ApplicationBase = folder + Path.DirectorySeparatorChar;
            using (var conn = new SqlConnection("Data Source=127.0.0.1;Initial Catalog=master;User ID=sa;Password=MELDADEX;"))
            {
                conn.Open();
                new SqlCommand($"CREATE DATABASE [{database}]", conn).ExecuteNonQuery();
                conn.ChangeDatabase(database);
                foreach (var batch in Regex.Split(File.ReadAllText(Path.Combine(folder, "MELDADEXCentral.sql")), @"^\s*GO\s*$", RegexOptions.Multiline))
                {
                    if (!string.IsNullOrWhiteSpace(batch))
                        new SqlCommand(batch, conn).ExecuteNonQuery();
                }
            }
            var configFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "SelneRia", "MELDADEX Central Manager");
            configPath = Path.Combine(configFolder, "MELDADEX.Central.config");
            savedConfig = File.Exists(configPath) ? File.ReadAllText(configPath) : null;
            var config = XDocument.Load(Path.Combine(folder, "MELDADEX.Central.config"));
            config.Root.Element("database").SetAttributeValue("name", database);
            Directory.CreateDirectory(configFolder);
            config.Save(configPath);
            ServiceFactory.Default.Initialize();
            MELDADEX.APP.Forms.FormHelper.MachinCultureInfo = Thread.CurrentThread.CurrentCulture;
        }

        public object Scalar(string sql, params SqlParameter[] parameters)
        {
            using (var conn = new SqlConnection($"Data Source=127.0.0.1;Initial Catalog={database};User ID=sa;Password=MELDADEX;"))
            {
                conn.Open();
                var command = new SqlCommand(sql, conn);
                command.Parameters.AddRange(parameters);
                return command.ExecuteScalar();
            }
        }

        /// <summary>Runs the window's messages until the condition holds (the screens load and save asynchronously).</summary>
        public static void PumpUntil(Func<bool> done)
        {
            for (var i = 0; i < 1500 && !done(); i++)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            Assert.True(done());
        }

        public void Dispose()
        {
            if (savedConfig != null)
                File.WriteAllText(configPath, savedConfig);
            else
                File.Delete(configPath);
        }
    }

    [CollectionDefinition("Central database")]
    [WindowsOnTheTestsThread]
    public sealed class CentralDatabaseCollection : ICollectionFixture<CentralDatabase>
    {
    }

    /// <summary>
    /// The program runs its windows on one thread; xunit runs each test on a thread of the pool. Mono's
    /// WindowsFormsSynchronizationContext posts every continuation (the screens' awaited loads and saves)
    /// to one control, made on the first thread that used it, whose messages no later test on another
    /// thread pumps: before each test it is made anew on the test's thread.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class WindowsOnTheTestsThreadAttribute : BeforeAfterTestAttribute
    {
        public override void Before(MethodInfo methodUnderTest)
        {
            var invokeControl = typeof(WindowsFormsSynchronizationContext).GetField("invoke_control", BindingFlags.NonPublic | BindingFlags.Static);
            if (invokeControl == null)
                return;
            // A control made installs Windows Forms' context on the thread; the test keeps the one it had.
            var context = SynchronizationContext.Current;
            var control = new Control();
            control.CreateControl();
            invokeControl.SetValue(null, control);
            SynchronizationContext.SetSynchronizationContext(context);
        }
    }
}
