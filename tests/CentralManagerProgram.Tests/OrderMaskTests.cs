/*
 * Opens the order number mask dialog on a transfer-in mask and waits for its preview label to
 * fill. It checks that OK writes the shown mask back with the type unchanged, and that Up and Down
 * change nothing while no grid row is active. The constructor takes the database helper only so
 * that the class joins the shared collection.
 */
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using MELDADEX.Central.Manager.WinUI.Forms;
using MELDADEX.Central.Models;
using MELDADEX.Central.Models.Enums;
using Xunit;

namespace CentralManagerProgram.Tests
{
    /// <summary>
    /// The order number mask dialog, as the inventory order settings open it for one of their five
    /// masks, which they read back by its type (their position: transfer in is 1).
    /// </summary>
    [Collection("Central database")]
    public sealed class OrderMaskTests
    {
        public OrderMaskTests(CentralDatabase central)
        {
        }

        [Fact]
        public void TransferInMaskKeepsItsTypeWhenConfirmed()
        {
            // Type 1 is the transfer-in position, matching MaskOrderType.TI.
            var mask = new MaskViewModel { Type = 1, Mask = "C1-SN", Seperator = "-", Constant1 = "TI", Constant2 = "", Constant3 = "" };
            var form = new MaskOrderForm(mask, MaskOrderType.TI);
            form.Show();
            // The preview label is filled after the dialog is shown, so it is read only once it is
            // non-empty.
            CentralDatabase.PumpUntil(() => form.Controls.Find("lblShowMask", true)[0].Text != "");

            var shown = form.Controls.Find("lblShowMask", true)[0].Text;

            ((Button)form.Controls.Find("cmdOk", true)[0]).PerformClick();

            Assert.Equal(1, mask.Type);
            Assert.Equal(shown, mask.Mask);
            form.Dispose();
        }

        [Fact]
        public void UpAndDownBeforeAPartIsChosenLeaveTheMaskAsItIs()
        {
            var mask = new MaskViewModel { Type = 1, Mask = "C1-SN", Seperator = "-", Constant1 = "TI", Constant2 = "", Constant3 = "" };
            var form = new MaskOrderForm(mask, MaskOrderType.TI);
            form.Show();
            CentralDatabase.PumpUntil(() => form.Controls.Find("lblShowMask", true)[0].Text != "");
            var shown = form.Controls.Find("lblShowMask", true)[0].Text;
            // No active row means Up and Down have no part to move.
            Assert.Null(((UltraGrid)form.Controls.Find("grdMask", true)[0]).ActiveRow);

            ((IButtonControl)form.Controls.Find("cmdUp", true)[0]).PerformClick();
            ((IButtonControl)form.Controls.Find("cmdDown", true)[0]).PerformClick();

            Assert.Equal(shown, form.Controls.Find("lblShowMask", true)[0].Text);
            form.Dispose();
        }
    }
}
