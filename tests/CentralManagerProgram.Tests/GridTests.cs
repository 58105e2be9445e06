using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using MELDADEX.Central.Manager.IoC;
using MELDADEX.Central.Manager.UiControllers;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.WinUI.Forms;
using MELDADEX.Central.Manager.WinUI.SubViewManagers;
using Xunit;

namespace CentralManagerProgram.Tests
{
    /// <summary>
    /// The list window (GridForm) as the main window opens it for a kind, and the by-name lookup it
    /// rests on.
    /// </summary>
    [Collection("Central database")]
    public sealed class GridTests
    {
        private readonly CentralDatabase central;

        public GridTests(CentralDatabase central)
        {
            this.central = central;
        }

        [Fact]
        public void DepartmentsGridListsARowAndItsDoubleClickOpensTheCard()
        {
            central.Scalar("INSERT INTO Department (Code, Name) VALUES (@code, @name)",
                new SqlParameter("@code", "G1"), new SqlParameter("@name", "Grid garden"));
            var form = new GridForm(DataSourceKind.Departments);
            form.Show();
            var grid = All(form).OfType<UltraGrid>().Single();
            UltraGridRow row = null;
            CentralDatabase.PumpUntil(() => (row = grid.Rows.Cast<UltraGridRow>().FirstOrDefault(r => "G1".Equals(r.Cells["Code"].Value))) != null);

            // The card opens modally: read it and close it from within its own message loop.
            string cardName = null;
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                var card = Application.OpenForms.OfType<DepartmentDetailForm>().FirstOrDefault();
                var name = card?.Controls.Find("txtName", true).FirstOrDefault();
                if (name != null && name.Text != "")
                {
                    cardName = name.Text;
                    timer.Stop();
                    card.Close();
                }
            };
            timer.Start();
            grid.ActiveRow = row;
            var view = All(grid).OfType<DataGridView>().Single();
            typeof(DataGridView).GetMethod("OnCellDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(view, new object[] { new DataGridViewCellEventArgs(0, grid.Rows.IndexOf(row)) });
            timer.Dispose();
            form.Dispose();
            Assert.Equal("Grid garden", cardName);
        }

        /// <summary>
        /// The grid window finds its sub view manager as "&lt;kind&gt;GridSubViewManager" in the program's
        /// assembly and its controller as "&lt;kind&gt;GridController" in 068: every sub view manager
        /// built must be named after a kind, be found under the assembly name the lookup gives, and
        /// have its controller.
        /// </summary>
        [Fact]
        public void EverySubViewManagerIsFoundByItsKindWithItsController()
        {
            var locator = ServiceFactory.Default.Resolve<GridControllerLocator>();
            var subViewManagers = typeof(GridForm).Assembly.GetTypes()
                .Where(t => typeof(IGridSubViewManger).IsAssignableFrom(t) && t.Name.EndsWith("GridSubViewManager")).ToList();
            Assert.NotEmpty(subViewManagers);
            var missing = new List<string>();
            foreach (var type in subViewManagers)
            {
                var kind = type.Name.Substring(0, type.Name.Length - "GridSubViewManager".Length);
                if (!Enum.TryParse(kind, out DataSourceKind dsk)
                    || Type.GetType("MELDADEX.Central.Manager.WinUI.SubViewManagers." + dsk + "GridSubViewManager, MELDADEX.CentralManager", false) != type
                    || locator.GetController(dsk) == null)
                    missing.Add(kind);
            }
            Assert.Empty(missing);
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
    }
}
