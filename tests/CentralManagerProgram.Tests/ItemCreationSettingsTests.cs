/*
 * Exercises the item creation settings screen and its profile cards against the shared database.
 * Profiles are seeded by calling ItemProfile's InitRec, filling its current record through
 * ItemCreationTests.Fill and asserting Save, and their IDs are then read back by code. Cards, the
 * mask editor and message boxes are modal, so timers started before the click that opens them
 * handle them from inside their loops. Open shows the screen and waits for its profile grid to
 * bind. The tests then read MELDADEX_ICW_Profile, MELDADEX_ICW_Config and MELDADEX_ICW_UserField,
 * including that a refused save writes neither settings nor user fields.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinTabControl;
using MELDADEX.APP.Resources;
using MELDADEX.Central.Manager.WinUI.Forms;
using MELDADEX.Central.Manager.WinUI.Forms.ItemCreationSetting;
using MELDADEX.Central.Manager.WinUI.UserControls;
using Xunit;

namespace CentralManagerProgram.Tests
{
    /// <summary>
    /// The item creation settings screen, opened as the menu's "ItemCreationSetting" opens it: its
    /// profiles tab opens the profile card, and its save writes the settings and the user fields
    /// in one transaction.
    /// </summary>
    [Collection("Central database")]
    public sealed class ItemCreationSettingsTests
    {
        private readonly CentralDatabase central;

        public ItemCreationSettingsTests(CentralDatabase central)
        {
            this.central = central;
        }

        [Fact]
        public void ProfileEditedFromTheSettingsScreenIsSaved()
        {
            var profiles = new ItemProfile();
            profiles.InitRec();
            // Save must report success; the new ID is then looked up by its unique test code.
            Assert.True(profiles.Save(ItemCreationTests.Fill(profiles.current, "JEANS", "Jeans")));
            var id = Convert.ToInt32(central.Scalar("SELECT ID FROM MELDADEX_ICW_Profile WHERE Code = 'JEANS'"));

            var form = Open();
            // The row must be active before Edit, which opens the card on the active profile.
            SelectProfile(form, id);

            // The card opens modally: change it and save it from within its own message loop.
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                var card = Application.OpenForms.OfType<frmItemProfile>().FirstOrDefault(f => f.Visible);
                // Seeing the seeded description proves the card has loaded this profile before its
                // text is changed.
                if (card != null && card.Controls.Find("txtDesc", true)[0].Text == "Jeans")
                {
                    // Stopped first, so no later tick acts again while the save closes the card.
                    timer.Stop();
                    card.Controls.Find("txtDesc", true)[0].Text = "Jeans by waist";
                    // The card shows its designer's captions (it is opened without InitForm).
                    Tool(card, "Save And Close").PerformClick();
                }
            };
            timer.Start();
            // Blocks while the modal card is open and returns once Save And Close has closed it.
            Tool(form, AppResource.ATN_Edit).PerformClick();

            // Polls the database until the new description is stored.
            CentralDatabase.PumpUntil(() => central.Scalar("SELECT Description FROM MELDADEX_ICW_Profile WHERE ID = @ID", new SqlParameter("@ID", id)) as string == "Jeans by waist");
            timer.Dispose();
            form.Dispose();
        }

        [Fact]
        public void MaskButtonOfTheProfileCardOpensTheMaskEditor()
        {
            var profiles = new ItemProfile();
            profiles.InitRec();
            Assert.True(profiles.Save(ItemCreationTests.Fill(profiles.current, "PANTS", "Pants")));
            var form = Open();
            SelectProfile(form, Convert.ToInt32(central.Scalar("SELECT ID FROM MELDADEX_ICW_Profile WHERE Code = 'PANTS'")));

            // The card and the editor open modally: a timer clicks the lookup code's mask button on
            // the card's Mask tab, closes the editor if it opens, and closes the card after the click.
            bool clicked = false, done = false, opened = false;
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                // The editor is checked first: while it is open the card is still visible, and the
                // editor must close before the card can.
                var editor = Application.OpenForms.OfType<frmMaskEditor>().FirstOrDefault(f => f.Visible);
                var card = Application.OpenForms.OfType<frmItemProfile>().FirstOrDefault(f => f.Visible);
                if (editor != null)
                {
                    opened = true;
                    editor.Close();
                }
                else if (card != null && done)
                {
                    timer.Stop();
                    card.Close();
                }
                else if (card != null && !clicked && card.Controls.Find("txtDesc", true)[0].Text == "Pants")
                {
                    // Set at once so ticks that run before the queued click don't click again.
                    clicked = true;
                    var button = (Button)card.Controls.Find("btnItemLookupCode", true)[0];
                    // Every enclosing tab page is selected, innermost first, so the button is on a
                    // showing page when clicked.
                    for (var parent = button.Parent; parent != null; parent = parent.Parent)
                        if (parent is UltraTabPageControl page)
                            page.Tab.Selected = true;
                    // Queued through BeginInvoke instead of clicked in the tick. The editor it
                    // opens is modal, and done is set only after that editor closes, so the next
                    // ticks close the editor first and then the card.
                    card.BeginInvoke((Action)(() => { button.PerformClick(); done = true; }));
                }
            };
            timer.Start();
            Tool(form, AppResource.ATN_Edit).PerformClick();

            // Edit returned only after the card closed.
            timer.Dispose();
            form.Dispose();
            // True only if a visible editor was seen by some tick.
            Assert.True(opened, "the mask editor opens");
        }

        [Fact]
        public void SettingsAndUserFieldsSavedAreInTheDatabase()
        {
            var form = Open();
            ((Infragistics.Win.UltraWinEditors.UltraNumericEditor)form.Controls.Find("txtLookupCodeLength", true)[0]).Value = 12;
            // The first user-field row is stored as number 1; its type, name and length are set
            // through the grid's cells.
            var field = UserFieldRow(form, 0);
            field.Cells["FieldType"].Value = MELDADEX.RMSPOP.Forms.enumFieldType.Text;
            field.Cells["FieldName"].Value = "Colour";
            field.Cells["MaxLength"].Value = 10;

            var message = SaveAndReadMessage(form);
            form.Dispose();

            // A save that passes ends with the restart notice, not an error.
            Assert.Equal(CentralResource.MSG_RESTART_CENTRAL_MANAGER_TO_EFFECTIVE_CHANGES, message);
            // Config ID 1000 receives the lookup code length entered above, stored as text.
            Assert.Equal("12", central.Scalar("SELECT Value FROM MELDADEX_ICW_Config WHERE ID = 1000"));
            Assert.Equal("Colour", central.Scalar("SELECT Name FROM MELDADEX_ICW_UserField WHERE Number = 1"));
            // Opened again, the screen shows what was saved.
            form = Open();
            // Reopening reads back from the database, not from the disposed screen.
            Assert.Equal(12, Convert.ToInt32(((Infragistics.Win.UltraWinEditors.UltraNumericEditor)form.Controls.Find("txtLookupCodeLength", true)[0]).Value));
            Assert.Equal("Colour", UserFieldRow(form, 0).Cells["FieldName"].Value);
            form.Dispose();
        }

        [Fact]
        public void TextUserFieldWithoutLengthRefusesTheWholeSave()
        {
            var form = Open();
            ((Infragistics.Win.UltraWinEditors.UltraNumericEditor)form.Controls.Find("txtLookupCodeLength", true)[0]).Value = 7;
            // The second row, which the refusal message names UserField2.
            var field = UserFieldRow(form, 1);
            field.Cells["FieldType"].Value = MELDADEX.RMSPOP.Forms.enumFieldType.Text;
            field.Cells["FieldName"].Value = "Fabric";
            // A text field with zero maximum length is what the save rejects.
            field.Cells["MaxLength"].Value = 0;

            var message = SaveAndReadMessage(form);

            // The resource text followed by the field's label.
            Assert.Equal(AppResource.VAL_SPECIFY_MAX_LEN + " UserField2", message);
            // The length typed in the same save is not stored either, so the settings and user
            // fields fail together.
            Assert.NotEqual("7", central.Scalar("SELECT Value FROM MELDADEX_ICW_Config WHERE ID = 1000") as string);
            Assert.Null(central.Scalar("SELECT Name FROM MELDADEX_ICW_UserField WHERE Name = 'Fabric'"));
            // The refused screen stays open with what was typed, to be put right.
            Assert.True(form.Visible);
            Assert.Equal("Fabric", UserFieldRow(form, 1).Cells["FieldName"].Value);
            form.Dispose();
        }

        [Fact]
        public void ProfileDeletedFromTheProfileListIsGone()
        {
            var profiles = new ItemProfile();
            profiles.InitRec();
            Assert.True(profiles.Save(ItemCreationTests.Fill(profiles.current, "SOCKS", "Socks")));
            var id = Convert.ToInt32(central.Scalar("SELECT ID FROM MELDADEX_ICW_Profile WHERE Code = 'SOCKS'"));

            // The profile list form on its own; the using disposes it once the delete is done.
            using (var form = new ItemProfileDetailForm())
            {
                form.Show();
                var grid = All(form).OfType<ItemProfileUC>().Single().UltraGrid;
                CentralDatabase.PumpUntil(() => grid.DataSource != null);
                // Mono makes the form's binding context on first use and then puts the grid back
                // on its first row, so it is made before the row is chosen.
                Assert.NotNull(form.BindingContext);
                // The active row is found by ID among whatever profiles other tests left in the
                // table.
                grid.ActiveRow = grid.Rows.Cast<UltraGridRow>().Single(r => Convert.ToInt32(r.Cells["ID"].Value) == id);
                // Delete acts on the row made active above.
                Tool(form, AppResource.ATN_Delete).PerformClick();
            }

            // Null means the row is gone.
            Assert.Null(central.Scalar("SELECT ID FROM MELDADEX_ICW_Profile WHERE ID = @ID", new SqlParameter("@ID", id)));
        }

        [Fact]
        public void DefaultTaxOfAProfileIsSavedAsTheTaxChosen()
        {
            // A deleted tax leaves a gap, so a tax's place in the list is not its ID.
            var gap = central.Scalar("INSERT INTO ItemTax (Description) VALUES ('Profile tax gap'); SELECT SCOPE_IDENTITY()");
            // Inserted after the gap row, whose deletion leaves this ID ahead of the tax's place.
            // For example, if earlier IDs ran 1–4 with no gaps, gap gets 5 and tax 6; with 5
            // deleted, tax is the fifth entry yet has ID 6.
            var tax = Convert.ToInt32(central.Scalar("INSERT INTO ItemTax (Description) VALUES ('Profile tax'); SELECT SCOPE_IDENTITY()"));
            central.Scalar("DELETE FROM ItemTax WHERE ID = @ID", new SqlParameter("@ID", gap));
            var profiles = new ItemProfile();
            profiles.InitRec();
            Assert.True(profiles.Save(ItemCreationTests.Fill(profiles.current, "TIES", "Ties")));
            var id = Convert.ToInt32(central.Scalar("SELECT ID FROM MELDADEX_ICW_Profile WHERE Code = 'TIES'"));

            using (var card = new frmItemProfile())
            {
                // Loaded straight into the card for that ID, without showing it.
                card.EditRow(MELDADEX.APP.Forms.CardFormAction.Edit, id);
                ((Infragistics.Win.UltraWinEditors.UltraComboEditor)card.Controls.Find("cmbDefaultItemTax", true)[0]).Value = tax;
                // SaveRecord must report success.
                Assert.True(card.SaveRecord());
            }

            // The stored ItemTaxID must be the tax's ID, not its position in the list.
            Assert.Equal(tax, Convert.ToInt32(central.Scalar("SELECT ItemTaxID FROM MELDADEX_ICW_Profile WHERE ID = @ID", new SqlParameter("@ID", id))));
        }

        /// <summary>
        /// The caller owns the returned form and disposes it.
        /// </summary>
        private static ItemCreationSettingForm Open()
        {
            var form = new ItemCreationSettingForm();
            form.Show();
            // The screen loads its settings, user fields and profiles when it is shown.
            var grid = All(form).OfType<ItemProfileUC>().Single().UltraGrid;
            CentralDatabase.PumpUntil(() => grid.DataSource != null);
            return form;
        }

        /// <summary>Makes the profile of this ID the active row of the screen's profiles tab.</summary>
        private static void SelectProfile(Control form, int id)
        {
            var list = All(form).OfType<ItemProfileUC>().Single();
            // The tab control with more than seven tabs is the screen's main one; its eighth tab
            // (index 7) holds the profiles list.
            var tabs = All(form).OfType<UltraTabControl>().First(t => t.Tabs.Count > 7);
            tabs.Tabs[7].Selected = true;
            // OnClick is protected, so reflection raises the Click that a user's click on the tabs
            // would raise.
            typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(tabs, new object[] { EventArgs.Empty });
            // Single throws if no row or several rows carry that ID.
            list.UltraGrid.ActiveRow = list.UltraGrid.Rows.Cast<UltraGridRow>().Single(r => Convert.ToInt32(r.Cells["ID"].Value) == id);
        }

        private static UltraGridRow UserFieldRow(Control form, int index)
        {
            var grid = (UltraGrid)form.Controls.Find("grdUserField", true)[0];
            // The row is activated first, and the caller then edits the grid's active row cell by
            // cell.
            grid.ActiveRow = grid.Rows[index];
            return grid.ActiveRow;
        }

        /// <summary>Clicks Save; the message box that follows is modal, so a timer reads and closes it.</summary>
        private static string SaveAndReadMessage(Form form)
        {
            string message = null;
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                // Any modal form other than the screen is taken as the message box.
                var box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f != form && f.Modal);
                if (box != null)
                {
                    // Mono's message box keeps its text in a field of its own.
                    message = box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(box) as string ?? box.Text;
                    box.Close();
                }
            };
            timer.Start();
            // Returns once the timer has closed the box; the pump below covers a box that appears
            // later.
            Tool(form, AppResource.TOOL_BTN_SAVE1).PerformClick();
            CentralDatabase.PumpUntil(() => message != null);
            timer.Dispose();
            return message;
        }

        /// <summary>
        /// First enabled item with the caption across all nested toolstrips; First throws when
        /// there is none.
        /// </summary>
        private static ToolStripItem Tool(Control form, string caption) =>
            All(form).OfType<ToolStrip>().SelectMany(s => s.Items.OfType<ToolStripItem>()).First(i => i.Text == caption && i.Enabled);

        /// <summary>
        /// Depth-first walk yielding every descendant, parent before its children.
        /// </summary>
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
