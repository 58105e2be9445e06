using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using MELDADEX.APP.Resources;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.WinUI.Forms;
using Xunit;

namespace CentralManagerProgram.Tests
{
    /// <summary>
    /// The Central Manager's screens as the program opens them after its licence check.
    /// </summary>
    [Collection("Central database")]
    public sealed class DepartmentJobTests
    {
        private readonly CentralDatabase central;

        public DepartmentJobTests(CentralDatabase central)
        {
            this.central = central;
        }

        [Fact]
        public void NewDepartmentSavedFromItsCardIsInTheDatabase()
        {
            var form = new DepartmentDetailForm(new DetailContext { IsNew = true });
            form.Show();
            // The card loads its record when it is shown; the categories grid gets its rows then.
            CentralDatabase.PumpUntil(() => ((Infragistics.Win.UltraWinGrid.UltraGrid)form.Controls.Find("grdCategories", true)[0]).DataSource != null);
            form.Controls.Find("txtCode", true)[0].Text = "D7";
            form.Controls.Find("txtName", true)[0].Text = "Garden";

            var save = All(form).OfType<ToolStrip>().SelectMany(s => s.Items.OfType<ToolStripItem>()).First(i => i.Text == AppResource.TOOL_BTN_SAVE1 && i.Enabled);
            save.PerformClick();

            // The card was opened without its grid here, so it stays open after the save.
            CentralDatabase.PumpUntil(() => central.Scalar("SELECT Name FROM Department WHERE Code = 'D7'") as string == "Garden");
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
    }
}
