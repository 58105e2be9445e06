using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using MELDADEX.APP.Resources;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.WinUI.Forms;
using MELDADEX.Central.Models.Enums;
using Xunit;

namespace CentralManagerProgram.Tests
{
    /// <summary>
    /// The item cards as the items grid opens them.
    /// </summary>
    [Collection("Central database")]
    public sealed class ItemCardsTests
    {
        private readonly CentralDatabase central;

        public ItemCardsTests(CentralDatabase central)
        {
            this.central = central;
            // The head office's configuration row, which the cards read (its next number is
            // "number;increment"); the sign-in test's lockout settings are kept.
            central.Scalar("UPDATE HQConfiguration SET NextNumber = '1;1' WHERE NextNumber IS NULL");
            central.Scalar("IF NOT EXISTS (SELECT * FROM HQConfiguration) INSERT INTO HQConfiguration (AccountLockedCheck, LockOutAttempts, NextNumber) VALUES (1, 3, '1;1')");
        }

        /// <summary>
        /// The items grid's "New": the item type dialog (standard, as it starts) and then the
        /// standard item card, which loads a new item from the database.
        /// </summary>
        [Fact]
        public void ItemsGridNewOpensTheStandardCardOnANewItem()
        {
            var grid = new GridForm(DataSourceKind.Items);
            object loadedType = null;
            var started = DateTime.Now;
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                var chooser = Application.OpenForms.OfType<ItemTypeForm>().FirstOrDefault();
                if (chooser != null && chooser.Visible)
                {
                    ((Button)chooser.Controls.Find("btnOk", true)[0]).PerformClick();
                    return;
                }
                var card = Application.OpenForms.OfType<StandardItemDetailForm>().FirstOrDefault();
                if (card == null || !card.Visible)
                    return;
                // The card enables its toolbar once its load has run.
                if (All(card).OfType<ToolStrip>().Any(b => !b.Enabled) && (DateTime.Now - started).TotalSeconds < 30)
                    return;
                timer.Stop();
                loadedType = ItemsTests.Find<UltraComboEditor>(card, "cmbItemType").Value;
                // Closed unsaved: its fields are not validated on the way out.
                card.AutoValidate = AutoValidate.Disable;
                card.Close();
            };
            timer.Start();
            grid.Show();
            CentralDatabase.PumpUntil(() => ((UltraGrid)grid.Controls.Find("listGrid", true)[0]).DataSource != null);
            ItemsTests.Click(grid, AppResource.LBL_NEW);
            timer.Dispose();
            grid.Dispose();
            // The type is shown once the controller has loaded the new item.
            Assert.NotNull(loadedType);
            Assert.Equal((int)ItemType.Standard, Convert.ToInt32(loadedType));
        }

        /// <summary>
        /// The items grid names its sub-description columns after the head office's custom
        /// captions; a blank caption keeps the default one.
        /// </summary>
        [Fact]
        public void ItemsGridNamesItsSubDescriptionsAfterTheCustomCaptions()
        {
            central.Scalar("DELETE FROM CustomCaption WHERE Style IN (16, 17); INSERT INTO CustomCaption (Style, Caption) VALUES (16, 'Colour'); INSERT INTO CustomCaption (Style, Caption) VALUES (17, '')");
            var grid = new GridForm(DataSourceKind.Items);
            grid.Show();
            var list = (UltraGrid)grid.Controls.Find("listGrid", true)[0];
            CentralDatabase.PumpUntil(() => list.DisplayLayout.Bands.Count > 0 && list.DisplayLayout.Bands[0].Columns.Exists("SubDescription1")
                && list.DisplayLayout.Bands[0].Columns["SubDescription1"].Header.Caption == "Colour");
            Assert.Equal(AppResource.ITEM_COLCAP_SUBDESC2, list.DisplayLayout.Bands[0].Columns["SubDescription2"].Header.Caption);
            grid.Dispose();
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
