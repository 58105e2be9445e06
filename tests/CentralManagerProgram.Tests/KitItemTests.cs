/*
 * Walks the new-assembly flow across five forms, using one timer as a step machine: type chooser,
 * assembly card, component mode dialog, item chooser and the card's save. step records how far the
 * flow has got, from 0 to 4. Each branch fires only at its own step, so a form still seen on a
 * later tick is not handled twice. The grid's New click blocks while these modal forms run, and a
 * 60 s deadline disposes them so that the test ends and fails. Afterwards the assembly's class
 * type and its single component are read from the database.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinListView;
using MELDADEX.APP.Resources;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.WinUI.Forms;
using MELDADEX.Central.Models.Enums;
using Xunit;

namespace CentralManagerProgram.Tests
{
    /// <summary>
    /// The assembly (kit) card as the items grid's "New" opens it.
    /// </summary>
    [Collection("Central database")]
    public sealed class KitItemTests
    {
        private readonly CentralDatabase central;

        public KitItemTests(CentralDatabase central)
        {
            this.central = central;
        }

        /// <summary>
        /// The items grid's "New" (an assembly item), its code and description typed into the card, an existing
        /// item added as its component through the card's "Add" and the item chooser, "Save and Close": the
        /// assembly and its component are in the database.
        /// </summary>
        [Fact]
        public void NewAssemblyWithAComponentSavedFromItsCardIsInTheDatabase()
        {
            // The part to be picked as the component; the item chooser's row is matched on its ID.
            central.Scalar("INSERT INTO Item (ItemLookupCode, Description) VALUES ('KIT-PART', 'Kit part')");
            var part = Convert.ToInt32(central.Scalar("SELECT ID FROM Item WHERE ItemLookupCode = 'KIT-PART'"));
            var grid = new GridForm(DataSourceKind.Items);
            var step = 0;
            var deadline = DateTime.Now.AddSeconds(60);
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                // Snapshot, taken on each tick, of the visible forms other than the grid.
                var open = Application.OpenForms.Cast<Form>().Where(f => f.Visible && f != grid).ToList();
                var chooser = open.OfType<ItemTypeForm>().FirstOrDefault();
                var card = open.OfType<LotAndAssemblyItemDetailForm>().FirstOrDefault();
                var mode = open.OfType<LMAssCompItemSelectionForm>().FirstOrDefault();
                var items = open.OfType<ChooseItemForm>().FirstOrDefault();
                // Past the deadline every open form is disposed with validation switched off,
                // which lets the blocked New click return.
                if (DateTime.Now > deadline)
                    open.ForEach(f => { f.AutoValidate = AutoValidate.Disable; f.Dispose(); });
                else if (chooser != null)
                {
                    // The type chooser has no step guard: whenever it shows, Assembly is selected
                    // by its ItemType key and confirmed.
                    var list = ItemsTests.Find<UltraListView>(chooser, "lstItemType");
                    list.SelectedItems.Clear();
                    list.SelectedItems.Add(list.Items.Cast<UltraListViewItem>().Single(i => i.Key == ((int)ItemType.Assembly).ToString()));
                    ItemsTests.Find<UltraButton>(chooser, "btnOk").PerformClick();
                }
                else if (items != null && step == 2 && ItemsTests.Find<UltraGrid>(items, "listGrid").Rows.Any(r => part.Equals(Convert.ToInt32(r.Cells["ID"].Value))))
                {
                    // Reached at step 2, once the chooser's grid lists the part; the row is
                    // selected and OK is posted.
                    step = 3;
                    var list = ItemsTests.Find<UltraGrid>(items, "listGrid");
                    list.Selected.Rows.Add(list.Rows.First(r => part.Equals(Convert.ToInt32(r.Cells["ID"].Value))));
                    items.BeginInvoke((Action)ItemsTests.Find<UltraButton>(items, "cmdOK").PerformClick);
                }
                else if (mode != null && step == 1)
                {
                    // The mode dialog that Add opens is confirmed as it stands.
                    step = 2;
                    mode.BeginInvoke((Action)ItemsTests.Find<UltraButton>(mode, "btnOk").PerformClick);
                }
                else if (card != null && step == 0 && card.Text == AppResource.NEWASSEMBLY_ITEM && Tool(card, AppResource.BTN_ADD) != null)
                {
                    // The card counts as ready once its title is the new-assembly caption and Add
                    // is enabled; the code and description are typed before Add is pressed.
                    step = 1;
                    ItemsTests.Find<Control>(card, "txtLookupCode").Text = "KIT-BASKET";
                    ItemsTests.Find<Control>(card, "txtDescription").Text = "Gift basket";
                    // Posted so that this tick returns before Add opens its modal dialogs, which
                    // later ticks then handle.
                    card.BeginInvoke((Action)Tool(card, AppResource.BTN_ADD).PerformClick);
                }
                else if (card != null && step == 3 && ItemsTests.Find<UltraGrid>(card, "ultraGrid1").Rows.Count > 0)
                {
                    // A row in the component grid shows that the part was added, so the save
                    // follows.
                    step = 4;
                    card.BeginInvoke((Action)Tool(card, AppResource.TOOL_BTN_SAVE1).PerformClick);
                }
            };
            try
            {
                timer.Start();
                grid.Show();
                CentralDatabase.PumpUntil(() => ((UltraGrid)grid.Controls.Find("listGrid", true)[0]).DataSource != null);
                // Blocks until the whole flow has finished or the deadline has disposed its forms.
                ItemsTests.Click(grid, AppResource.LBL_NEW);
            }
            finally
            {
                timer.Dispose();
                grid.Dispose();
            }

            // All four steps ran, and the deadline had not passed, so the card closed by itself
            // after its save.
            Assert.Equal(4, step);
            Assert.True(DateTime.Now < deadline, "the card closes itself after its save");
            Assert.Equal((int)ClassType.Assembly, Convert.ToInt32(central.Scalar("SELECT ClassType FROM ItemClass WHERE ItemLookupCode = 'KIT-BASKET'")));
            Assert.Equal(part, Convert.ToInt32(central.Scalar("SELECT c.ItemID FROM ItemClassComponent c JOIN ItemClass k ON k.ID = c.ItemClassID WHERE k.ItemLookupCode = 'KIT-BASKET'")));
        }

        /// <summary>The card's enabled toolbar button with this caption, or null.</summary>
        private static ToolStripItem Tool(Control form, string caption)
        {
            // Both the strip and the item must be enabled; the null result lets the tick wait.
            return All(form).OfType<ToolStrip>().Where(t => t.Enabled).SelectMany(t => t.Items.OfType<ToolStripItem>()).FirstOrDefault(i => i.Text == caption && i.Enabled);
        }

        private static IEnumerable<Control> All(Control control)
        {
            // Each control followed by its descendants, the same order as the iterators in the
            // other tests.
            return control.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));
        }
    }
}
