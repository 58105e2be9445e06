/*
 * Opens the item tax and quantity discount cards as new entries, fills their fields, saves through
 * the toolbar, and polls the shared database for the saved row. Find and Click are internal so
 * that KitItemTests can reuse them. Click waits through PumpUntil until a toolbar button with the
 * caption is enabled, so a card still loading is not clicked too early.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win.UltraWinEditors;
using MELDADEX.APP.Resources;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.WinUI.Forms;
using MELDADEX.Central.Models.Enums;
using Xunit;

namespace CentralManagerProgram.Tests
{
    /// <summary>
    /// The item screens (item taxes, quantity discounts, items) as their grids open them.
    /// </summary>
    [Collection("Central database")]
    public sealed class ItemsTests
    {
        private readonly CentralDatabase central;

        public ItemsTests(CentralDatabase central)
        {
            this.central = central;
        }

        [Fact]
        public void NewItemTaxSavedFromItsCardIsInTheDatabase()
        {
            // IsNew makes the card open a blank new entry.
            var form = new ItemTaxesDetailForm(new DetailContext { IsNew = true });
            form.Show();
            // The card fills its ten tax combos from the sales taxes when it is shown.
            CentralDatabase.PumpUntil(() => Find<UltraComboEditor>(form, "cmbTax1").DataSource != null);
            // The load ends with the title, after the store groups (whose view manager reads the
            // controller's context by reflection) are set up.
            CentralDatabase.PumpUntil(() => form.Text.EndsWith(AppResource.LBL_NEW));
            Find<Control>(form, "txtCode").Text = "IT7";
            Find<Control>(form, "txtDescription").Text = "Garden tax";
            // With this box ticked, the saved Options value asserted below is 3.
            Find<UltraCheckEditor>(form, "chkWeight").Checked = true;

            Click(form, AppResource.TOOL_BTN_SAVE1);

            // The as-string cast gives null while the row is missing, so polling continues until
            // the description is saved.
            CentralDatabase.PumpUntil(() => central.Scalar("SELECT Description FROM ItemTax WHERE Code = 'IT7'") as string == "Garden tax");
            Assert.Equal(3, Convert.ToInt32(central.Scalar("SELECT Options FROM ItemTax WHERE Code = 'IT7'")));
            form.Dispose();
        }

        [Fact]
        public void NewQuantityDiscountSavedFromItsCardIsInTheDatabase()
        {
            var form = new DiscountDetailForm(new DetailContext { IsNew = true });
            form.Show();
            CentralDatabase.PumpUntil(() => form.Visible);
            Find<Control>(form, "txtDescription").Text = "Two for one";
            // The option set here is DiscountPrice, yet the row is expected to hold
            // BuyXGetYForZUnitPrice, the type the card saves for this choice.
            Find<UltraOptionSet>(form, "ultraOptionsType").Value = (int)QuantityDiscountType.DiscountPrice;
            Find<UltraNumericEditor>(form, "txtQuantityToBuyAtFullPrice").Value = 1;
            Find<UltraNumericEditor>(form, "txtQuantityToGetAtDiscount").Value = 1;

            Click(form, AppResource.TOOL_BTN_SAVE1);

            CentralDatabase.PumpUntil(() => central.Scalar("SELECT Type FROM QuantityDiscount WHERE Description = 'Two for one'") != null);
            Assert.Equal((int)QuantityDiscountType.BuyXGetYForZUnitPrice, Convert.ToInt32(central.Scalar("SELECT Type FROM QuantityDiscount WHERE Description = 'Two for one'")));
            form.Dispose();
        }

        internal static T Find<T>(Control form, string name) where T : Control
        {
            // Casts the first match at any depth; it throws when nothing matches or when the
            // control is of another type.
            return (T)form.Controls.Find(name, true)[0];
        }

        /// <summary>Clicks the card's toolbar button with this caption, once it is enabled.</summary>
        internal static void Click(Control form, string caption)
        {
            ToolStripItem tool = null;
            // The assignment inside the condition keeps the found item for the click after the
            // wait.
            CentralDatabase.PumpUntil(() => (tool = All(form).OfType<ToolStrip>().SelectMany(s => s.Items.OfType<ToolStripItem>()).FirstOrDefault(i => i.Text == caption && i.Enabled)) != null);
            tool.PerformClick();
        }

        /// <summary>
        /// Each control before its descendants; the starting control itself is excluded.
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
