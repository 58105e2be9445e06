using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Windows.Forms;
using MELDADEX.APP.Resources;
using MELDADEX.Central.Manager.IoC;
using MELDADEX.Central.Manager.UiControllers;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.WinUI.Forms;
using MELDADEX.Central.Models.Enums;
using Xunit;

namespace CentralManagerProgram.Tests
{
    /// <summary>
    /// The item creation wizard, opened as its list opens it for a new entry: the entry goes
    /// through the preview into the wizard's batch.
    /// </summary>
    [Collection("Central database")]
    public sealed class ItemCreationWizardTests
    {
        private readonly CentralDatabase central;

        public ItemCreationWizardTests(CentralDatabase central)
        {
            this.central = central;
        }

        [Fact]
        public void NewItemEnteredInTheWizardIsInTheBatchAfterItsPreview()
        {
            var form = OpenNewEntry();
            Type(form, "ctlItemLookupCode", "WZ100");
            Type(form, "ctlDescription", "Wizard shirt");

            // The preview opens modally: confirm it from within its own message loop.
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                var preview = Application.OpenForms.OfType<frmItemPreview>().FirstOrDefault();
                var rows = (preview?.Controls.Find("grdItems", true).FirstOrDefault() as Infragistics.Win.UltraWinGrid.UltraGrid)?.Rows.Count;
                if (rows > 0)
                {
                    var ok = preview.Controls.Find("btnOk", true)[0];
                    timer.Stop();
                    ((Button)ok).PerformClick();
                }
            };
            timer.Start();
            Save(form).PerformClick();

            CentralDatabase.PumpUntil(() => central.Scalar("SELECT Description FROM MELDADEX_ICW_Item WHERE ItemLookupCode = @Code", new SqlParameter("@Code", "WZ100")) as string == "Wizard shirt");
            timer.Dispose();
            form.Dispose();

            // The wizard's list shows the batch.
            var list = new GridForm(DataSourceKind.ItemCreationWizard);
            list.Show();
            var grid = All(list).OfType<Infragistics.Win.UltraWinGrid.UltraGrid>().Single();
            CentralDatabase.PumpUntil(() => grid.Rows.Cast<Infragistics.Win.UltraWinGrid.UltraGridRow>().Any(r => "WZ100".Equals(r.Cells["ItemLookupCode"].Value)));
            list.Dispose();
        }

        [Fact]
        public void EntryWithoutLookupCodeIsRefusedBeforeThePreview()
        {
            var form = OpenNewEntry();
            Type(form, "ctlItemLookupCode", "");
            Type(form, "ctlDescription", "No code");
            string caption = null;
            var previewOpened = false;
            // A message box is modal: the timer reads and closes it.
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                previewOpened |= Application.OpenForms.OfType<frmItemPreview>().Any();
                var box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f != form && f.Modal);
                if (box != null)
                {
                    caption = box.Text;
                    box.Close();
                }
            };
            timer.Start();
            Save(form).PerformClick();

            CentralDatabase.PumpUntil(() => caption != null);
            timer.Dispose();
            form.Dispose();
            Assert.Equal(CentralResource.LBL_CENTRAL_OPR_MANAGER, caption);
            Assert.False(previewOpened);
            Assert.Equal(0, Convert.ToInt32(central.Scalar("SELECT COUNT(*) FROM MELDADEX_ICW_Item WHERE Description = 'No code'")));
        }

        private static ItemCreationWizardDetailForm OpenNewEntry()
        {
            var grid = ServiceFactory.Default.Resolve<ItemCreationWizardGridController>();
            grid.GetDataAsync().Wait();
            var form = new ItemCreationWizardDetailForm((MaskDetailContex)grid.GenerateDataContextForRowWithId(0, false), OpenFormType.Modal);
            form.Show();
            // The wizard loads its entry when it is shown, then takes the standard mode.
            CentralDatabase.PumpUntil(() => ((Infragistics.Win.UltraWinEditors.UltraComboEditor)form.Controls.Find("cmbMode", true)[0]).SelectedIndex == 1);
            return form;
        }

        private static void Type(Control form, string maskButton, string text) =>
            form.Controls.Find(maskButton, true)[0].Controls.Find("txtMask", true).First(c => c is Infragistics.Win.UltraWinEditors.UltraTextEditor).Text = text;

        private static ToolStripItem Save(Control form) =>
            All(form).OfType<ToolStrip>().SelectMany(s => s.Items.OfType<ToolStripItem>()).First(i => i.Text == AppResource.TOOL_BTN_SAVE1 && i.Enabled);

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
