using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinTabControl;
using MELDADEX.Central.Manager.IoC;
using MELDADEX.Central.Manager.UiControllers;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.WinUI.Forms;
using MELDADEX.Central.Models.Security;
using Xunit;

namespace CentralManagerProgram.Tests
{
    /// <summary>
    /// The worksheet card (WorksheetDetailForm with its view manager, 068's controller, 038's commands), opened as the
    /// worksheets grid's double-click opens it: a context on the worksheet's ID and the kind of its style.
    /// </summary>
    [Collection("Central database")]
    public sealed class WorksheetCardTests
    {
        private readonly CentralDatabase central;

        public WorksheetCardTests(CentralDatabase central)
        {
            this.central = central;
        }

        [Fact]
        public void APriceWorksheetTakesAScannedItemAndAChangedPriceAndIsSaved()
        {
            SignIn(1 << 6);
            var kept = NewItem("WSC-1", 5);
            var scanned = NewItem("WSC-2", 7);
            var worksheet = NewPriceWorksheet(kept);

            var form = Open(worksheet);
            var grid = Grid(form, "_grdContents");
            CentralDatabase.PumpUntil(() => grid.Rows.Count == 1);

            // The card's own "Add" opens the quick scan, which adds the code typed.
            var ticks = 0;
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                var scan = Application.OpenForms.OfType<QuickScanForm>().FirstOrDefault(f => f.Visible);
                if (scan == null) return;
                var code = scan.Controls.Find("txtCode", true)[0];
                if (ticks++ == 0)
                {
                    code.Text = "WSC-2";
                    ((UltraButton)scan.Controls.Find("cmdAccept", true)[0]).PerformClick();
                }
                else if (code.Text == string.Empty || ticks > 100)
                {
                    // Added (the box cleared for the next code), or given up: any message closed first.
                    foreach (var box in Application.OpenForms.Cast<Form>().Where(f => f != form && f != scan).ToList())
                    {
                        box.Close();
                    }
                    scan.Close();
                }
            };
            timer.Start();
            Button(form, "_btnAddRow").PerformClick();
            timer.Dispose();
            CentralDatabase.PumpUntil(() => grid.Rows.Count == 2);

            Row(grid, kept).Cells["Price"].Value = 6m;
            Button(form, "_btnOk").PerformClick();
            CentralDatabase.PumpUntil(() => !form.Visible);

            Assert.Equal(6m, Convert.ToDecimal(central.Scalar("SELECT Price FROM WorksheetUpdateItemPrices WHERE WorksheetID = " + worksheet + " AND ItemID = " + kept)));
            Assert.Equal(7m, Convert.ToDecimal(central.Scalar("SELECT Price FROM WorksheetUpdateItemPrices WHERE WorksheetID = " + worksheet + " AND ItemID = " + scanned)));
            form.Dispose();
        }

        /// <summary>Signed in as the program does after its sign-in window, with the privileges given (bit 6 the administrator's).</summary>
        private static void SignIn(int privileges)
        {
            var signIn = ServiceFactory.Default.Resolve<MainFormUiController>().SetLoggedUserAsync(new HQUserModel { ID = 1, UserPrivileges = privileges });
            CentralDatabase.PumpUntil(() => signIn.IsCompleted);
        }

        private int NewItem(string code, decimal price)
        {
            var item = Convert.ToInt32(central.Scalar("INSERT INTO Item (ItemLookupCode, Description, Price, Cost) VALUES ('" + code + "', 'Card " + code + "', " + price + ", 2); SELECT SCOPE_IDENTITY()"));
            central.Scalar("INSERT INTO ItemDynamic (ItemID, StoreID, Price, Cost) VALUES (" + item + ", 61, " + price + ", 2)");
            return item;
        }

        private int NewPriceWorksheet(int item)
        {
            // The head office's configuration, which the price contents' margins read.
            central.Scalar("UPDATE HQConfiguration SET NextNumber = '1;1' WHERE NextNumber IS NULL");
            central.Scalar("IF NOT EXISTS (SELECT * FROM HQConfiguration) INSERT INTO HQConfiguration (AccountLockedCheck, LockOutAttempts, NextNumber) VALUES (1, 3, '1;1')");
            if (Convert.ToInt32(central.Scalar("SELECT COUNT(*) FROM Store WHERE ID = 61")) == 0)
                central.Scalar("INSERT INTO Store (ID, Name, StoreCode, Inactive) VALUES (61, 'Harbour', 'H61', 0)");
            var worksheet = Convert.ToInt32(central.Scalar("INSERT INTO Worksheet (Style, Status, Title, EffectiveDate) VALUES (251, 1, 'Card prices', GETDATE()); SELECT SCOPE_IDENTITY()"));
            central.Scalar("INSERT INTO WorksheetStore (WorksheetID, StoreID, Status) VALUES (" + worksheet + ", 61, 1)");
            central.Scalar("INSERT INTO WorksheetUpdateItemPrices (WorksheetID, ItemID, Price, Cost) VALUES (" + worksheet + ", " + item + ", 5, 2)");
            return worksheet;
        }

        private static WorksheetDetailForm Open(int worksheet)
        {
            var form = new WorksheetDetailForm(new PopUpDetailContext { ID = worksheet, DataSource = DataSourceKind.InventoryWorksheetDetail_PriceChange });
            form.Show();
            // Loaded (the title is the window's), then the contents tab chosen, which loads the contents.
            CentralDatabase.PumpUntil(() => form.Text == "Card prices");
            var tabs = All(form).OfType<UltraTabControl>().Single();
            tabs.SelectedTab = tabs.Tabs["Contents"];
            return form;
        }

        private static UltraGridRow Row(UltraGrid grid, int item) =>
            grid.Rows.Cast<UltraGridRow>().Single(r => Convert.ToInt32(r.Cells["ItemID"].Value) == item);

        private static UltraGrid Grid(Control form, string name) => All(form).OfType<UltraGrid>().Single(g => g.Name == name);

        private static UltraButton Button(Control form, string name) => All(form).OfType<UltraButton>().Single(b => b.Name == name);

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
