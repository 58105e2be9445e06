/*
 * Runs the licensing manager program and its controllers against a shared test database, reached
 * through the program's own service container. The constructor writes a temporary central settings
 * file and makes the container read it, clears the key and terminal tables, then opens the
 * session, so each test starts with no licence keys or terminal links. Tests drive forms by
 * reflection and on-screen controls, pump the message loop themselves, and use MessageBoxes to
 * record and dismiss any message box instead of blocking. Checks read RR_AppTerminal back through
 * Registers.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using CYVANO.MultiLicensingManager.Forms;
using CYVANO.MultiLicensingManager.Interfaces;
using CYVANO.MultiLicensingManager.Interfaces.MultiLicense;
using CYVANO.MultiLicensingManager.IoC;
using CYVANO.MultiLicensingManager.Shared;
using CYVANO.MultiLicensingManager.UiControllers;
using CYVANO.MultiLicensingManager.ViewManagers;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolbars;
using Licensing.Tests;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.ProdLicense.Rules;
using Xunit;

namespace MELDADEX.Licensing.Tests
{
    /// <summary>
    /// The Multi Licensing Manager (025) on a head office database of the tests' own, named in the
    /// central settings (MELDADEX.Central.config) and the framework's configuration as the program
    /// reads them. No licence server answers here: the start ends on its no-server path, and the
    /// jobs behind it run as the program runs them after its checks.
    /// </summary>
    [Collection("Licensing")]
    public class MultiLicensingManagerTests : IDisposable
    {
        private readonly LicensingFixture _db;

        public MultiLicensingManagerTests(LicensingFixture db)
        {
            _db = db;
            // The settings must be read before the session starts, because the container keeps the
            // first connection string it resolves.
            ReadCentralSettings(db.Database);
            // The fixture is shared by the whole collection, so rows left by an earlier test are
            // removed here.
            _db.Execute("DELETE FROM RR_AppKey; DELETE FROM MLM_AppKey; DELETE FROM RR_AppTerminal");
            Session.Create().Initialize(db.ConnectionString);
        }

        public void Dispose()
        {
        }

        /// <summary>
        /// The program reads the central settings once (its container keeps them); the file is put
        /// back at once, as other programs' tests read it too.
        /// </summary>
        private static void ReadCentralSettings(string database)
        {
            // The program looks for its settings at this fixed path under the common application
            // data folder, so the test writes to the same place.
            var file = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "SelneRia", "MELDADEX Central Manager", "MELDADEX.Central.config");
            // Null means no file existed before, and the finally block then deletes the file
            // instead of restoring it.
            var saved = File.Exists(file) ? File.ReadAllText(file) : null;
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            // The database element names the test database; the other attributes are what the
            // program needs to build a SQL login connection string.
            new XDocument(new XElement("configuration", new XElement("database", new XAttribute("server", "127.0.0.1"), new XAttribute("name", database),
                new XAttribute("user", "sa"), new XAttribute("password", ""), new XAttribute("timeout", "15"), new XAttribute("useTrusted", "false")))).Save(file);
            try
            {
                // Resolving and calling the factory is what makes the container read and keep the
                // file, so this has to happen while the temporary file is in place.
                ServiceFactory.Default.Resolve<IConnectionStringFactory>().GetConnectionString();
                // The data provider's transactions come from a second container (IServiceFactory is
                // also wired to its class by name), which reads them too.
                ServiceFactory.Default.Resolve<IServiceFactory>().Resolve<IConnectionStringFactory>().GetConnectionString();
            }
            finally
            {
                // Runs even if resolving throws, so a failed read never leaves the test settings
                // in place for other programs' tests.
                if (saved != null) File.WriteAllText(file, saved); else File.Delete(file);
            }
        }

        [Fact]
        public void StartEndsOnTheNoServerPath()
        {
            using (var boxes = new MessageBoxes())
            {
                // Main is found by reflection and invoked with no arguments, just as the program
                // would start.
                var main = typeof(CYVANO.MultiLicensingManager.Program).GetMethod("Main", BindingFlags.Public | BindingFlags.Static);
                main.Invoke(null, null);

                // The main window showed, checked the database against the configuration, asked the
                // licence server, and closed on its answer.
                Assert.Single(boxes.Messages);
                // With no licence server, the start shows exactly one message, about the server,
                // and closes every form it opened.
                Assert.Contains("licensing server", boxes.Messages[0]);
                Assert.Empty(Application.OpenForms.Cast<Form>());
            }
        }

        [Fact]
        public void ExpiredLicencesReleaseTheirTerminals()
        {
            // Key 30425 has an expiry date in the past and key 30426 one far in the future.
            _db.Execute("INSERT INTO RR_AppKey (ID, Code, Name, Version, ExpDate) VALUES (30425, 'EXPIRED-KEY', 'Store Manager', 4, '2020-01-31'), (30426, 'CURRENT-KEY', 'POS', 4, '2099-12-31')");
            _db.Execute("INSERT INTO RR_AppTerminal (AppID, RegisterID) VALUES (30425, 1), (30425, 2), (30426, 3)");

            // Registers 1 and 2 belong to the expired key and register 3 to the current one, so
            // only 3 should remain afterwards.
            MainFormViewManager.AutoReleaseStores();

            Assert.Equal(new[] { 3 }, Registers());
        }

        [Fact]
        public async System.Threading.Tasks.Task LicenceKeysAreListedFromTheManagersTableWhenTheProductsHaveNone()
        {
            var queries = ServiceFactory.Default.Resolve<IMultiLicenseQueries>();
            // The row with ID 0 and empty fields must not appear, so the expected list holds only
            // MLM-KEY.
            _db.Execute("INSERT INTO MLM_AppKey (ID, Code, Name, Version) VALUES (0, '', '', 0), (30431, 'MLM-KEY', 'Multi Licensing', 4)");

            Assert.Equal(new[] { "MLM-KEY" }, (await queries.GetLicenseKeyAsync(0)).Select(k => k.Code));

            // Once RR_AppKey has a key, the query lists that table instead of the manager's table.
            _db.Execute("INSERT INTO RR_AppKey (ID, Code, Name, Version) VALUES (30425, 'RR-KEY', 'Store Manager', 4)");
            Assert.Equal(new[] { "RR-KEY" }, (await queries.GetLicenseKeyAsync(0)).Select(k => k.Code));
        }

        [Fact]
        public async System.Threading.Tasks.Task DeactivationIsRefusedWithoutTheLicenceServer()
        {
            _db.Execute("INSERT INTO RR_AppKey (ID, Code, Name, Version) VALUES (30425, 'RR-KEY', 'Store Manager', 4)");
            var controller = ServiceFactory.Default.Resolve<LicensingDetailController>();
            using (var boxes = new MessageBoxes())
            {
                // A null result and a single server message mean the request was refused; the
                // query below confirms the key row was not removed.
                Assert.Null(await controller.PerformDeactivateLicenseAsync(true, "RR-KEY"));
                Assert.Contains("licensing server", Assert.Single(boxes.Messages));
            }
            using (var conn = new SqlConnection(_db.ConnectionString))
            {
                conn.Open();
                Assert.Equal("RR-KEY", new SqlCommand("SELECT Code FROM RR_AppKey WHERE ID = 30425", conn).ExecuteScalar());
            }
        }

        [Fact]
        public async System.Threading.Tasks.Task ReLicensingIsRefusedWhileTheStoresProgramsAreConnected()
        {
            var controller = ServiceFactory.Default.Resolve<LicensingDetailController>();
            // The extra Application Name makes this open connection look like a running till to
            // the manager's check.
            using (var till = new SqlConnection(_db.ConnectionString + "Application Name=MELDADEXStore POS;"))
            {
                till.Open();
                // The connection stays open inside the using block while re-licensing is
                // attempted, and the refusal arrives as a ValidationException.
                var refusal = await Assert.ThrowsAsync<MELDADEX.APP.Core.ValidationException>(() => controller.PerformReLicense());
                Assert.Contains("needs to close all running", refusal.Message);
            }
        }

        [Fact]
        public void TheLicenceListOpensBehindTheChecks()
        {
            // As the start does once the licence server, sign-in and token checks have passed.
            using (var boxes = new MessageBoxes())
            using (var main = new MainForm())
            {
                // ViewManager and OpenView are non-public, so the test reaches them by reflection
                // to open the list without the start-up checks.
                var manager = typeof(MainForm).GetProperty("ViewManager", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(main);
                manager.GetType().GetMethod("OpenView", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(manager, new object[] { "MultiLicensing" });

                // Single fails if the view opened no grid form or more than one.
                var list = main.MdiChildren.OfType<CYVANO.MultiLicensingManager.GridForm>().Single();
                Assert.Equal(DataSourceKind.MultiLicensing, list.DataSourceKind);
                // The toolbar keys must match in this exact order.
                Assert.Equal(new[] { "Refresh", "EditStore", "Licensing", "Diagnostics", "ResetStore", "DatabaseWizard", "Help" },
                    list.ToolBar.Ribbon.Tabs["HOME"].Groups["BATCHOPERATION"].Tools.Cast<ToolBase>().Select(t => t.Key));
                // The licences come from the licence server, which does not answer here.
                Application.DoEvents();
                // DoEvents lets the list's load run; it ends with no rows and, because the
                // server's failure is expected here, without a message box.
                Assert.Equal(0, list.Grid.Rows.Count);
                Assert.Empty(boxes.Messages);
            }
        }

        [Fact]
        public void ATerminalTickedInTheTerminalListIsAssignedToTheLicence()
        {
            // The terminal list is built from these Register rows; they are deleted in the finally
            // block because the fixture is shared.
            _db.Execute("INSERT INTO Register (Number, Description) VALUES ('1', 'Front'), ('2', 'Back')");
            try
            {
                // A perpetual store manager key, so a terminal assigned to it should later show
                // the licence type Perpetual.
                var storeManager = new RRAppKeyModel { ID = MainFormViewManager.MELDADEXStoreManagerProduct, Code = "RR-KEY", Name = "Store Manager", LicProductType = EnumLicenseType.Perpetual };
                // The licence card prepares its tables as it loads; its Terminals button opens the list.
                ServiceFactory.Default.Resolve<LicensingDetailController>().PrepareLicenseAsync().Wait();
                // The first pass ticks Front and saves; its rows were captured as loaded, before
                // the save, so every row still shows None.
                var terminals = OpenTerminals(storeManager, list =>
                {
                    list.Single(t => t.Name == "Front").Selected = true;
                    return "Save";
                });
                Assert.All(terminals, t => Assert.Equal("None", t.LicenseType));

                // Reopening with no changes shows what was saved: only Front ticked, its licence
                // type, and its RecID as the only register in RR_AppTerminal.
                terminals = OpenTerminals(storeManager, list => "Close");
                Assert.Equal(new[] { "Front" }, terminals.Where(t => t.Selected).Select(t => t.Name));
                Assert.Equal("Perpetual", terminals.Single(t => t.Name == "Front").LicenseType);
                Assert.Equal(new[] { terminals.Single(t => t.Name == "Front").RecID }, Registers());
            }
            finally
            {
                _db.Execute("DELETE FROM Register");
            }
        }

        /// <summary>
        /// The terminal list of a store licence of two seats, as it loads; <paramref name="act"/> changes
        /// its rows and names the tool clicked then.
        /// </summary>
        private static List<LicenseHolderViewModel> OpenTerminals(RRAppKeyModel product, Func<List<LicenseHolderViewModel>, string> act)
        {
            // The last argument is the licence's seat count, two here.
            using (var form = new LicensingTerminalListDetailForm(CYVANO.MultiLicensingManager.Models.LicenseProductType.store, product, 2))
            {
                form.Show();
                // The form holds exactly one grid, found anywhere in its control tree.
                var grid = All(form).OfType<UltraGrid>().Single();
                // The grid's data source is filled asynchronously, so the loop pumps messages for
                // up to 200 steps of 50 ms, about 10 seconds.
                for (var waited = 0; grid.DataSource == null && waited < 200; waited++)
                {
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(50);
                }
                // The same view model objects stay bound to the grid, so changes made by act reach
                // the form.
                var terminals = ((IEnumerable<LicenseHolderViewModel>)grid.DataSource).ToList();
                var tool = act(terminals);
                // First throws if no toolbar item has the text act returned.
                All(form).OfType<ToolStrip>().SelectMany(s => s.Items.OfType<ToolStripItem>()).First(i => i.Text == tool).PerformClick();
                // Clicking Save or Close should hide the form; the loop waits up to the same 10
                // seconds before the assertion below.
                for (var waited = 0; form.Visible && waited < 200; waited++)
                {
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(50);
                }
                Assert.False(form.Visible);
                return terminals;
            }
        }

        private static IEnumerable<Control> All(Control control)
        {
            // Flattens the control tree depth first, listing each child before its own
            // descendants.
            return control.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));
        }

        private List<int> Registers()
        {
            var registers = new List<int>();
            using (var conn = new SqlConnection(_db.ConnectionString))
            {
                conn.Open();
                // Ordered by RegisterID so tests can compare against a fixed sequence.
                using (var reader = new SqlCommand("SELECT RegisterID FROM RR_AppTerminal ORDER BY RegisterID", conn).ExecuteReader())
                    while (reader.Read())
                        registers.Add(reader.GetInt32(0));
            }
            return registers;
        }

        /// <summary>
        /// Reads and answers (OK) each message box the program shows, from a timer of the test's
        /// thread that ticks inside the box's modal loop.
        /// </summary>
        private sealed class MessageBoxes : IDisposable
        {
            /// <summary>
            /// A Windows Forms timer ticks on the thread that created it, which keeps ticking while
            /// a modal message box runs its own message loop.
            /// </summary>
            private readonly Timer _timer = new Timer { Interval = 50 };
            private readonly HashSet<Form> _answered = new HashSet<Form>();

            public MessageBoxes()
            {
                _timer.Tick += (s, e) =>
                {
                    // HashSet.Add returns false for a box already handled, so a box still visible
                    // on a later tick is recorded only once.
                    foreach (var box in Application.OpenForms.Cast<Form>().Where(f => f.Visible && f.GetType().Name.Contains("MessageBox") && _answered.Add(f)).ToList())
                    {
                        // Mono's message box keeps its text in this field.
                        var text = box.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                        // When the field is missing, the form's Text, its caption, is recorded
                        // instead.
                        Messages.Add(text != null ? (string)text.GetValue(box) : box.Text);
                        // Setting DialogResult closes the modal box, and Show returns OK to the
                        // code under test.
                        box.DialogResult = DialogResult.OK;
                    }
                };
                _timer.Start();
            }

            public List<string> Messages { get; } = new List<string>();

            public void Dispose() => _timer.Dispose();
        }
    }
}
