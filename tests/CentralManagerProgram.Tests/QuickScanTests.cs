using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using MELDADEX.Central.Manager.IoC;
using MELDADEX.Central.Manager.WinUI.Forms;
using MELDADEX.Central.Manager.WinUI.ViewManagers;
using MELDADEX.Central.Models.Enums;
using MELDADEX.Central.Models.InventoryWizard;
using Xunit;

namespace CentralManagerProgram.Tests
{
    /// <summary>
    /// The quick scan as the inventory wizard's "Add" opens it on the wizard's view model.
    /// </summary>
    [Collection("Central database")]
    public sealed class QuickScanTests
    {
        private readonly CentralDatabase central;

        public QuickScanTests(CentralDatabase central)
        {
            this.central = central;
        }

        [Fact]
        public void QuickScanAddsTheItemOfTheCodeTypedToTheInventoryWizard()
        {
            var item = Convert.ToInt32(central.Scalar("INSERT INTO Item (ItemLookupCode, Description, DoNotOrder) VALUES ('QS-1', 'Scanned spade', 0); SELECT SCOPE_IDENTITY()"));
            var wizard = ServiceFactory.Default.Resolve<InventoryWizardViewModel>();
            wizard.SelectedTask = wizard.Tasks.Single(t => t.Code == "1010");
            wizard.Entries = new List<object>();

            using (var scan = new QuickScanForm(RelatedEntity.Item, null, null, wizard, -1))
            {
                scan.Show();
                var code = (UltraTextEditor)scan.Controls.Find("txtCode", true)[0];
                code.Text = "QS-1";
                ((UltraButton)scan.Controls.Find("cmdAccept", true)[0]).PerformClick();
                // Once added, the box is cleared for the next scan.
                CentralDatabase.PumpUntil(() => code.Text == string.Empty);
                scan.Close();
            }
            Assert.Equal(new[] { item }, wizard.Entries.Cast<ItemInventoryWizardModel>().Select(e => e.ID));
        }

        /// <summary>A code that is neither an item's nor an alias opens the item chooser, and nothing is added.</summary>
        [Fact]
        public void QuickScanOpensTheChooserForACodeItDoesNotKnow()
        {
            var wizard = ServiceFactory.Default.Resolve<InventoryWizardViewModel>();
            wizard.SelectedTask = wizard.Tasks.Single(t => t.Code == "1010");
            wizard.Entries = new List<object>();
            var chooserOpened = false;
            var timer = ChooserCloser(() => chooserOpened = true);

            using (var scan = new QuickScanForm(RelatedEntity.Item, null, null, wizard, -1))
            {
                scan.Show();
                scan.Controls.Find("txtCode", true)[0].Text = "QS-UNKNOWN";
                timer.Start();
                ((UltraButton)scan.Controls.Find("cmdAccept", true)[0]).PerformClick();
                CentralDatabase.PumpUntil(() => chooserOpened);
                scan.Close();
            }
            timer.Dispose();
            Assert.Empty(wizard.Entries);
        }

        /// <summary>The chooser lists items, so a supplier quick scan opens none on an empty Accept.</summary>
        [Fact]
        public void SupplierQuickScanOpensNoItemChooserOnAnEmptyAccept()
        {
            var chooserOpened = false;
            var timer = ChooserCloser(() => chooserOpened = true);

            using (var scan = new QuickScanForm(RelatedEntity.Supplier, null, null, null, -1))
            {
                scan.Show();
                timer.Start();
                // The chooser, when it opens, is modal: the click returns once the timer closed it.
                ((UltraButton)scan.Controls.Find("cmdAccept", true)[0]).PerformClick();
                scan.Close();
            }
            timer.Dispose();
            Assert.False(chooserOpened);
        }

        /// <summary>A timer, to be started, that closes the item chooser once it shows and then reports it.</summary>
        private static Timer ChooserCloser(Action opened)
        {
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                var chooser = Application.OpenForms.OfType<ChooseItemForm>().FirstOrDefault(f => f.Visible);
                if (chooser == null)
                    return;
                timer.Stop();
                opened();
                chooser.Close();
            };
            return timer;
        }
    }
}
