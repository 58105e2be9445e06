using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using MELDADEX.APP.Resources;
using MELDADEX.Central.Manager.IoC;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.WinUI.Forms;
using Xunit;

namespace CentralManagerProgram.Tests
{
    /// <summary>
    /// The Central Manager's screens as the program opens them after its licence check, on a fresh
    /// head office database of the SQL Server stand-in (the settings file pointed at it, any earlier
    /// one put back afterwards).
    /// </summary>
    public sealed class DepartmentJobTests : IDisposable
    {
        private readonly string database = "MELDADEXCentral_" + Guid.NewGuid().ToString("N").Substring(0, 8);
        private readonly string configPath;
        private readonly string savedConfig;

        public DepartmentJobTests()
        {
            var folder = Path.GetDirectoryName(typeof(DepartmentJobTests).Assembly.Location);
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
        }

        private object Scalar(string sql)
        {
            using (var conn = new SqlConnection($"Data Source=127.0.0.1;Initial Catalog={database};User ID=sa;Password=MELDADEX;"))
            {
                conn.Open();
                return new SqlCommand(sql, conn).ExecuteScalar();
            }
        }

        /// <summary>Runs the window's messages until the condition holds (the screens load and save asynchronously).</summary>
        private static void PumpUntil(Func<bool> done)
        {
            for (var i = 0; i < 300 && !done(); i++)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            Assert.True(done());
        }

        [Fact]
        public void NewDepartmentSavedFromItsCardIsInTheDatabase()
        {
            var form = new DepartmentDetailForm(new DetailContext { IsNew = true });
            form.Show();
            // The card loads its record when it is shown; the categories grid gets its rows then.
            PumpUntil(() => ((Infragistics.Win.UltraWinGrid.UltraGrid)form.Controls.Find("grdCategories", true)[0]).DataSource != null);
            form.Controls.Find("txtCode", true)[0].Text = "D7";
            form.Controls.Find("txtName", true)[0].Text = "Garden";

            var save = All(form).OfType<ToolStrip>().SelectMany(s => s.Items.OfType<ToolStripItem>()).First(i => i.Text == AppResource.TOOL_BTN_SAVE1 && i.Enabled);
            save.PerformClick();

            // The card was opened without its grid here, so it stays open after the save.
            PumpUntil(() => Scalar("SELECT Name FROM Department WHERE Code = 'D7'") as string == "Garden");
            form.Dispose();
        }

        private static IEnumerable<Control> All(Control control)
        {
            foreach (Control child in control.Controls)
            {
                yield return child;
                foreach (var grandChild in All(child))
                    yield return grandChild;
            }
        }

        public void Dispose()
        {
            if (savedConfig != null)
                File.WriteAllText(configPath, savedConfig);
            else
                File.Delete(configPath);
        }
    }
}
