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

        /// <summary>
        /// A child entry of the batch (one with a parent item), opened from the wizard's list and
        /// saved, keeps its costs.
        /// </summary>
        [Fact]
        public void ChildEntrySavedFromTheListKeepsItsCosts()
        {
            central.Scalar("INSERT INTO MELDADEX_ICW_Item (ID, ItemLookupCode, Description) VALUES (-900, 'WZP1', 'Wizard parent')");
            central.Scalar("INSERT INTO MELDADEX_ICW_Item (ID, ItemLookupCode, Description, Cost, ReplacementCost, ParentItem, ParentQuantity) VALUES (-901, 'WZC1', 'Wizard child', 5, 6, -900, 2)");
            var list = new GridForm(DataSourceKind.ItemCreationWizard);
            list.Show();
            var grid = All(list).OfType<Infragistics.Win.UltraWinGrid.UltraGrid>().Single();
            Infragistics.Win.UltraWinGrid.UltraGridRow row = null;
            // Chosen once the list has settled: a reload makes the first row active again.
            CentralDatabase.PumpUntil(() =>
            {
                row = grid.Rows.Cast<Infragistics.Win.UltraWinGrid.UltraGridRow>().FirstOrDefault(r => "WZC1".Equals(r.Cells["ItemLookupCode"].Value));
                if (row != null)
                    grid.ActiveRow = row;
                return row != null && grid.ActiveRow == row;
            });

            // The card opens modally: change and save it from within its own message loop.
            var deadline = DateTime.Now.AddSeconds(30);
            var saving = false;
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                var card = Application.OpenForms.OfType<ItemCreationWizardDetailForm>().FirstOrDefault();
                    var description = card?.Controls.Find("ctlDescription", true)[0].Controls.Find("txtMask", true).First(c => c is Infragistics.Win.UltraWinEditors.UltraTextEditor);
                if (description?.Text == "Wizard child")
                {
                    // Entered first, as the user does: the card counts a change only in a box entered.
                    typeof(Control).GetMethod("OnEnter", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(description, new object[] { EventArgs.Empty });
                    description.Text = "Wizard kid";
                }
                var save = description?.Text == "Wizard kid" ? All(card).OfType<ToolStrip>().SelectMany(t => t.Items.OfType<ToolStripItem>()).FirstOrDefault(i => i.Text == AppResource.TOOL_BTN_SAVE1 && i.Enabled) : null;
                if (save != null && !saving)
                {
                    saving = true;
                    card.BeginInvoke((Action)save.PerformClick);
                }
                if (DateTime.Now > deadline)
                    Application.OpenForms.Cast<Form>().Where(f => f != list).ToList().ForEach(f => f.Close());
            };
            timer.Start();
            typeof(DataGridView).GetMethod("OnCellDoubleClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .Invoke(All(grid).OfType<DataGridView>().Single(), new object[] { new DataGridViewCellEventArgs(0, grid.Rows.IndexOf(row)) });
            timer.Dispose();
            list.Dispose();

            Assert.Equal("Wizard kid", central.Scalar("SELECT Description FROM MELDADEX_ICW_Item WHERE ID = -901"));
            Assert.Equal(5m, Convert.ToDecimal(central.Scalar("SELECT Cost FROM MELDADEX_ICW_Item WHERE ID = -901")));
            Assert.Equal(6m, Convert.ToDecimal(central.Scalar("SELECT ReplacementCost FROM MELDADEX_ICW_Item WHERE ID = -901")));
        }

        /// <summary>
        /// The preview puts a number at the %N of a lookup code mask, as its MakeAuto does, and
        /// keeps the mask's text after the token, with or without a "{n}" size.
        /// </summary>
        [Fact]
        public void PreviewNumberKeepsTheMaskTextAfterItsToken()
        {
            var preview = ServiceFactory.Default.Resolve<ItemPreviewDetailController>();
            foreach (var (mask, code) in new[] { ("WZ%N-X", "WZ00013-X"), ("WZ%N{3}-X", "WZ013-X") })
            {
                var text = mask;
                long pos = 0, size = 0, next = 0;
                Assert.Equal("N", preview.AutoFindCode(ref text, new[] { new object[] { "N", 5 } }, ref pos, ref size));
                Assert.Equal(code, preview.AutoCreateCode(text, 13.0, pos, (int)size, ref next));
            }
        }

        /// <summary>
        /// Two items from a %N mask are numbered on from the last stored code that starts with the
        /// mask's text before the token.
        /// </summary>
        [Fact]
        public void PreviewNumbersOnFromTheLastCodeWithTheMasksLeadingText()
        {
            central.Scalar("INSERT INTO Item (ItemLookupCode, Description, DepartmentID, Inactive) VALUES ('WZQ00012', 'Numbered', 0, 0)");
            var form = OpenNewEntry();
            Type(form, "ctlItemLookupCode", "WZQ%N");
            Type(form, "ctlDescription", "Numbered shirt");
            ((Infragistics.Win.UltraWinEditors.UltraNumericEditor)form.Controls.Find("txtAutoQty", true)[0]).Value = 2;
            string[] codes = null;
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                var preview = Application.OpenForms.OfType<frmItemPreview>().FirstOrDefault();
                var grid = preview?.Controls.Find("grdItems", true).FirstOrDefault() as Infragistics.Win.UltraWinGrid.UltraGrid;
                // Each item's row is followed by its child's, which has no code here.
                var numbered = grid?.Rows.Cast<Infragistics.Win.UltraWinGrid.UltraGridRow>().Select(r => r.Cells["ItemLookupCode"].Value as string).Where(c => c != "").ToArray();
                if (numbered?.Length > 1)
                {
                    timer.Stop();
                    codes = numbered;
                    preview.Close();
                }
            };
            timer.Start();
            Save(form).PerformClick();

            CentralDatabase.PumpUntil(() => codes != null);
            timer.Dispose();
            form.Dispose();
            Assert.Equal(new[] { "WZQ00013", "WZQ00014" }, codes);
        }

        /// <summary>
        /// A dimension code shorter than the "{n}" size of its %M token goes into the code whole,
        /// a number padded with zeros, as MakeMatrix inserts it.
        /// </summary>
        [Fact]
        public void PreviewInsertsADimensionCodeShorterThanItsTokenSize()
        {
            var preview = ServiceFactory.Default.Resolve<ItemPreviewDetailController>();
            foreach (var (value, code) in new[] { ("L", "SHL-X"), ("7", "SH007-X") })
            {
                var text = "SH%M{3}-X";
                long pos = 0, size = 0, next = 0;
                Assert.Equal("M", preview.AutoFindCode(ref text, new[] { new object[] { "K", 2 }, new object[] { "M", 0 }, new object[] { "N", 5 } }, ref pos, ref size, true));
                Assert.Equal(code, preview.AutoCreateCode(text, value, pos, (int)size, ref next));
            }
        }

        /// <summary>
        /// The child's description mask takes the parent's bin location as %B.
        /// </summary>
        [Fact]
        public void PreviewChildDescriptionTakesTheBinLocation()
        {
            var form = OpenNewEntry();
            Type(form, "ctlItemLookupCode", "WZB");
            Type(form, "ctlDescription", "Binned shirt");
            Type(form, "ctlBinLocation", "BN1");
            ((Infragistics.Win.UltraWinEditors.UltraNumericEditor)form.Controls.Find("txtChildQty", true)[0]).Value = 2;
            form.Controls.Find("ctlMatrixLookupCode", true)[0].Controls.Find("txtMask", true).OfType<Infragistics.Win.UltraWinEditors.UltraComboEditor>().First().Text = "%P-K";
            Type(form, "ctlMatrixDescription", "Kid %B");
            string[] descriptions = null;
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                var preview = Application.OpenForms.OfType<frmItemPreview>().FirstOrDefault();
                var grid = preview?.Controls.Find("grdItems", true).FirstOrDefault() as Infragistics.Win.UltraWinGrid.UltraGrid;
                if (grid?.Rows.Count > 1)
                {
                    timer.Stop();
                    descriptions = grid.Rows.Cast<Infragistics.Win.UltraWinGrid.UltraGridRow>().Select(r => r.Cells["Description"].Value as string).ToArray();
                    preview.Close();
                }
            };
            timer.Start();
            Save(form).PerformClick();

            CentralDatabase.PumpUntil(() => descriptions != null);
            timer.Dispose();
            form.Dispose();
            Assert.Equal(new[] { "Binned shirt", "Kid BN1" }, descriptions);
        }

        /// <summary>
        /// The preview's check removes the rows without a code (here each item's child) and still
        /// checks the row after each: a number that is a stored alias is left out.
        /// </summary>
        [Fact]
        public void PreviewCheckTestsTheRowAfterARowWithoutCode()
        {
            central.Scalar("INSERT INTO Item (ItemLookupCode, Description, DepartmentID, Inactive) VALUES ('WZS00012', 'Numbered', 0, 0)");
            central.Scalar("INSERT INTO Alias (ItemID, Alias) VALUES (0, 'WZS00014')");
            var form = OpenNewEntry();
            Type(form, "ctlItemLookupCode", "WZS%N");
            Type(form, "ctlDescription", "Checked shirt");
            ((Infragistics.Win.UltraWinEditors.UltraNumericEditor)form.Controls.Find("txtAutoQty", true)[0]).Value = 2;
            string[] included = null;
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                // The duplicate message box is modal: closed first.
                var box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f != form && f.Modal && !(f is frmItemPreview));
                if (box != null)
                {
                    box.Close();
                    return;
                }
                var preview = Application.OpenForms.OfType<frmItemPreview>().FirstOrDefault();
                var rows = (preview?.Controls.Find("grdItems", true).FirstOrDefault() as Infragistics.Win.UltraWinGrid.UltraGrid)?.Rows.Cast<Infragistics.Win.UltraWinGrid.UltraGridRow>().ToList();
                // Checked once no row without a code is left.
                if (rows?.Count > 0 && rows.All(r => r.Cells["ItemLookupCode"].Value as string != ""))
                {
                    timer.Stop();
                    included = rows.Where(r => (bool)r.Cells["Inc"].Value).Select(r => r.Cells["ItemLookupCode"].Value as string).ToArray();
                    preview.Close();
                }
            };
            timer.Start();
            Save(form).PerformClick();

            CentralDatabase.PumpUntil(() => included != null);
            timer.Dispose();
            form.Dispose();
            Assert.Equal(new[] { "WZS00013" }, included);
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
