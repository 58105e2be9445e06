using System;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml.Linq;
using Infragistics.Win.UltraWinExplorerBar;
using Infragistics.Win.UltraWinToolbars;
using MELDADEX.Central.Admin.WinUI.ViewManagers;
using MELDADEX.Central.Admin.WinUI.Views;
using MELDADEX.Central.Manager.IoC;
using Xunit;

namespace CentralAdmin.Tests
{
    /// <summary>
    /// A fresh head office database on the SQL Server stand-in at 127.0.0.1, made from
    /// database/MELDADEXCentral.sql, with two active stores; the head office settings file
    /// pointed at it (one already there is put back afterwards), as the program reads it; and the
    /// program's own ServiceFactory.
    /// </summary>
    public sealed class AdminFixture : IDisposable
    {
        public const string Server = "Data Source=127.0.0.1;User ID=sa;Password=x;";

        private readonly string _configPath;
        private readonly string _savedConfig;

        public AdminFixture()
        {
            // SqlClient on Windows logs in with the process's own id (sysprocesses.hostprocess), by
            // which the program tells its own connections from others; Mono's sends a random number.
            typeof(SqlConnection).Assembly.GetType("System.Data.SqlClient.TdsParserStaticMethods")
                ?.GetField("s_currentProcessId", BindingFlags.Static | BindingFlags.NonPublic)
                ?.SetValue(null, System.Diagnostics.Process.GetCurrentProcess().Id);
            Folder = Path.GetDirectoryName(typeof(AdminFixture).Assembly.Location);
            // The program's base folder is its own, where ForceInstallTables stands beside it.
            var setup = (AppDomainSetup)typeof(AppDomain).GetProperty("SetupInformationNoCopy", BindingFlags.NonPublic | BindingFlags.Instance)
                .GetValue(AppDomain.CurrentDomain);
            setup.ApplicationBase = Folder + Path.DirectorySeparatorChar;
            Database = NewDatabase("AdminCentral");
            ConnectionString = Server + "Initial Catalog=" + Database + ";";
            RunScript(ConnectionString, File.ReadAllText(Path.Combine(Folder, "MELDADEXCentral.sql")));
            Execute(ConnectionString, "INSERT INTO HQConfiguration (HQName, HQCity, NextNumber) VALUES ('Head office', 'Porto', '1000;1')");
            Execute(ConnectionString, "INSERT INTO Store (ID, Name, StoreCode, Inactive) VALUES (1, 'Main street', 'S1', 0)");
            Execute(ConnectionString, "INSERT INTO Store (ID, Name, StoreCode, Inactive) VALUES (2, 'Harbour', 'S2', 0)");

            var configFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "SelneRia", "MELDADEX Central Manager");
            _configPath = Path.Combine(configFolder, "MELDADEX.Central.config");
            _savedConfig = File.Exists(_configPath) ? File.ReadAllText(_configPath) : null;
            Directory.CreateDirectory(configFolder);
            new XDocument(new XElement("configuration", new XElement("database", new XAttribute("server", "127.0.0.1"), new XAttribute("name", Database),
                new XAttribute("user", "sa"), new XAttribute("password", ""), new XAttribute("timeout", "15"), new XAttribute("useTrusted", "false")))).Save(_configPath);
            ServiceFactory.Default.Initialize();
        }

        public string Folder { get; }

        public string Database { get; }

        public string ConnectionString { get; }

        /// <summary>
        /// Makes an empty database with a name of its own.
        /// </summary>
        public static string NewDatabase(string prefix)
        {
            string name = prefix + "_" + Guid.NewGuid().ToString("N").Substring(0, 8);
            Execute(Server + "Initial Catalog=master;", "CREATE DATABASE [" + name + "]");
            return name;
        }

        public static void RunScript(string connectionString, string script)
        {
            using (var conn = new SqlConnection(connectionString))
            {
                conn.Open();
                foreach (string batch in Regex.Split(script, @"^\s*GO\s*$", RegexOptions.Multiline))
                    if (!string.IsNullOrWhiteSpace(batch)) new SqlCommand(batch, conn).ExecuteNonQuery();
            }
        }

        public static void Execute(string connectionString, string sql)
        {
            using (var conn = new SqlConnection(connectionString))
            {
                conn.Open();
                new SqlCommand(sql, conn).ExecuteNonQuery();
            }
        }

        public static object Scalar(string connectionString, string sql)
        {
            using (var conn = new SqlConnection(connectionString))
            {
                conn.Open();
                return new SqlCommand(sql, conn).ExecuteScalar();
            }
        }

        public static bool DatabaseExists(string name)
        {
            return Convert.ToInt32(Scalar(Server + "Initial Catalog=master;", "SELECT COUNT(*) FROM sys.databases WHERE name = '" + name + "'")) == 1;
        }

        /// <summary>
        /// Runs the window's messages until the condition holds (a job's awaited steps finish on
        /// this thread), or fails after the given seconds.
        /// </summary>
        public static void Pump(Func<bool> until, int seconds = 30, [System.Runtime.CompilerServices.CallerLineNumber] int line = 0)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!until())
            {
                if (DateTime.Now > end) throw new TimeoutException("the job awaited at line " + line + " did not finish");
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
        }

        public static T Field<T>(object target, string name)
        {
            for (Type type = target.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo field = type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (field != null) return (T)field.GetValue(target);
            }
            throw new MissingFieldException(target.GetType().Name, name);
        }

        public static object Call(object target, string method, params object[] args)
        {
            return target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(target, args);
        }

        public void Dispose()
        {
            if (_savedConfig != null)
                File.WriteAllText(_configPath, _savedConfig);
            else
                File.Delete(_configPath);
        }
    }

    /// <summary>
    /// The main window as Program.Main opens it, once it has loaded the settings; the tools and
    /// explorer bar items clicked through its view manager's own handlers.
    /// </summary>
    public sealed class AdminWindow : IDisposable
    {
        public AdminWindow()
        {
            Form = new MainForm();
            Form.Show();
            AdminFixture.Pump(() => Form.ViewManager.DBConnected != null);
        }

        public MainForm Form { get; }

        public AdminMainFormViewManager ViewManager => Form.ViewManager;

        public void Tool(string key)
        {
            var tools = AdminFixture.Field<UltraToolbarsManager>(ViewManager, "_ultraTBAdmin");
            AdminFixture.Call(ViewManager, "_ultraTBAdmin_ToolClick", tools, new ToolClickEventArgs(tools.Tools[key], null));
        }

        public void Item(string key)
        {
            var bar = AdminFixture.Field<UltraExplorerBar>(ViewManager, "_ultrEBAdmin");
            var item = bar.Groups.SelectMany(g => g.Items).Single(i => i.Key == key);
            Assert.True(item.Settings.Enabled != Infragistics.Win.DefaultableBoolean.False && item.Group.Enabled, key + " is not enabled");
            AdminFixture.Call(ViewManager, "OnUltrEB_ItemClick", bar, new ItemEventArgs(item));
        }

        /// <summary>
        /// Connects through the connect dialog, to the settings' database or to the one named.
        /// </summary>
        public void Connect(Dialogs dialogs, string database = null)
        {
            dialogs.On<frmConnect>(f =>
            {
                if (database != null) AdminFixture.Field<Infragistics.Win.UltraWinEditors.UltraComboEditor>(f, "comboDatabase").Text = database;
                AdminFixture.Call(f, "btnConnect_Click", f, EventArgs.Empty);
            });
            Tool("DB_CONNECT");
            dialogs.Check();
            Assert.NotNull(ViewManager.DBConnected);
        }

        public void Dispose()
        {
            Form.Close();
            Form.Dispose();
        }
    }

    [CollectionDefinition("admin")]
    public class AdminCollection : ICollectionFixture<AdminFixture>
    {
    }
}
