using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinTabControl;
using MELDADEX.APP.Resources;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.WinUI.Forms;
using Xunit;

namespace CentralManagerProgram.Tests
{
    /// <summary>
    /// The item cards' saves, each card opened from the items grid as a user opens it.
    /// </summary>
    [Collection("Central database")]
    public sealed class ItemSaveTests
    {
        private readonly CentralDatabase central;

        public ItemSaveTests(CentralDatabase central)
        {
            this.central = central;
            central.Scalar("UPDATE HQConfiguration SET NextNumber = '1;1' WHERE NextNumber IS NULL");
            central.Scalar("IF NOT EXISTS (SELECT * FROM HQConfiguration) INSERT INTO HQConfiguration (AccountLockedCheck, LockOutAttempts, NextNumber) VALUES (1, 3, '1;1')");
        }

        /// <summary>
        /// The items grid's "New" (a standard item), its code and description typed into the
        /// standard card, saved with "Save and Close": the item is in the database.
        /// </summary>
        [Fact]
        public void NewStandardItemSavedFromItsCardIsInTheDatabase()
        {
            var grid = new GridForm(DataSourceKind.Items);
            var saved = false;
            var listed = false;
            var closed = OnEachTick(grid, () =>
            {
                var chooser = Application.OpenForms.OfType<ItemTypeForm>().FirstOrDefault();
                var card = Application.OpenForms.OfType<StandardItemDetailForm>().FirstOrDefault();
                if (chooser != null && chooser.Visible)
                    ((Button)chooser.Controls.Find("btnOk", true)[0]).PerformClick();
                else if (card != null && card.Visible && !saved && SaveAndClose(card) != null && OpenPurchaseTab(card))
                {
                    Type(card, "txtItemlookupcode", "GARDEN-HOSE");
                    Type(card, "txtDescription", "Garden hose");
                    saved = true;
                    card.BeginInvoke((Action)SaveAndClose(card).PerformClick);
                }
            }, () =>
            {
                var list = (UltraGrid)grid.Controls.Find("listGrid", true)[0];
                CentralDatabase.PumpUntil(() => list.DataSource != null);
                ItemsTests.Click(grid, AppResource.LBL_NEW);
                listed = list.Rows.Cast<UltraGridRow>().Any(r => r.Cells.Any(c => "GARDEN-HOSE".Equals(c.Value)));
            });

            Assert.True(saved);
            Assert.True(closed, "the card closes itself after its save");
            Assert.True(listed, "the grid lists the saved item");
            Assert.Equal("Garden hose", central.Scalar("SELECT Description FROM Item WHERE ItemLookupCode = 'GARDEN-HOSE'"));
        }

        /// <summary>
        /// Runs the action (which opens modal cards) with the step on a timer; a form still open
        /// after 60 s is disposed, so that the test fails instead of waiting. Tells whether the action ended before that.
        /// </summary>
        private static bool OnEachTick(Form window, Action step, Action action)
        {
            var deadline = DateTime.Now.AddSeconds(60);
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                if (DateTime.Now < deadline)
                    step();
                else
                    Application.OpenForms.Cast<Form>().Where(f => f != window).ToList().ForEach(f => { f.AutoValidate = AutoValidate.Disable; f.Dispose(); });
            };
            try
            {
                timer.Start();
                window.Show();
                action();
                return DateTime.Now < deadline;
            }
            finally
            {
                timer.Dispose();
                window.Dispose();
            }
        }

        /// <summary>
        /// Shows the card's purchase tab (once its load has ended) and tells when its units of measure are loaded. Mono's
        /// close validates every field (.NET validates none on a modal dialog's close), the units
        /// of measure too, which need the purchase tab loaded.
        /// </summary>
        private static bool OpenPurchaseTab(Form card)
        {
            var tabs = ItemsTests.Find<UltraTabControl>(card, "tabItem");
            if (tabs.SelectedTab.Key != "Purchase")
                tabs.SelectedTab = tabs.Tabs["Purchase"];
            return ItemsTests.Find<UltraComboEditor>(card, "cmbUnitOfMeasure").DataSource != null;
        }

        private static ToolStripItem SaveAndClose(Form card)
        {
            return All(card).OfType<ToolStrip>().Where(t => t.Enabled).SelectMany(t => t.Items.OfType<ToolStripItem>())
                .FirstOrDefault(i => i.Text == AppResource.TOOL_BTN_SAVE1 && i.Enabled);
        }

        /// <summary>Types the text into the card's box as a user does (the card counts a change only in a box the user has entered).</summary>
        private static void Type(Form card, string box, string text)
        {
            var editor = card.Controls.Find(box, true)[0];
            typeof(Control).GetMethod("OnEnter", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(editor, new object[] { EventArgs.Empty });
            editor.Text = text;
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
