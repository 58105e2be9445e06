/*
 * Drives the simple list cards on shown forms through their own toolbars, then reads the database
 * to see what each card wrote. A test opens a card either with a new DetailContext or by
 * double-clicking a grid row through ListGridsTests. It fills controls located by name with Find,
 * and Save clicks the enabled save item, which it locates by walking every nested control with
 * All. A modal window blocks the test's own code, so Timers created on the test thread act inside
 * that window's message loop, and a step counter keeps their actions in order.
 * CentralDatabase.PumpUntil keeps messages flowing until a query or condition shows the expected
 * state, rather than assuming a write is done when a click returns.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Windows.Forms;
using MELDADEX.APP.Resources;
using MELDADEX.Central.Manager.ViewModels;
using Infragistics.Win.UltraWinGrid;
using MELDADEX.Central.Manager.WinUI.Forms;
using MELDADEX.Central.Models;
using MELDADEX.Central.Models.Item;
using Xunit;

namespace CentralManagerProgram.Tests
{
    /// <summary>
    /// The simple list cards (reason codes, currencies, sales taxes, tenders ...), opened as the
    /// grid's double-click opens them. They share one path (card, controller, commands), so one
    /// card is saved here, and the cards with rules of their own are tried on those rules.
    /// </summary>
    [Collection("Central database")]
    public sealed class SimpleListsTests
    {
        /// <summary>
        /// The same instance is shared by the "Central database" collection, so these tests run one
        /// after another against one database and see rows left by earlier tests.
        /// </summary>
        private readonly CentralDatabase central;

        /// <summary>
        /// xUnit passes in the collection's single CentralDatabase for every test of the class.
        /// </summary>
        public SimpleListsTests(CentralDatabase central)
        {
            this.central = central;
            // Main sets the culture that the cards' masks read.
            MELDADEX.APP.Forms.FormHelper.MachinCultureInfo = System.Threading.Thread.CurrentThread.CurrentCulture;
        }

        [Fact]
        public void NewReasonCodeSavedFromItsCardIsInTheDatabase()
        {
            // A DetailContext with IsNew set opens a blank card for a record that does not exist
            // yet.
            var form = new ReasonCodeDetailForm(new DetailContext { IsNew = true });
            form.Show();
            var type = (Infragistics.Win.UltraWinEditors.UltraComboEditor)Find(form, "cmbType");
            // The type combo is bound only once the card has finished loading, so the fields are
            // typed into after that load rather than before it.
            CentralDatabase.PumpUntil(() => type.DataSource != null);
            Find(form, "txtCode").Text = "RC7";
            Find(form, "txtDescription").Text = "Broken on arrival";

            Save(form);

            // The query is polled until it returns the typed description, because the row may not
            // exist yet when the save click returns.
            CentralDatabase.PumpUntil(() => central.Scalar("SELECT Description FROM ReasonCode WHERE Code = 'RC7'") as string == "Broken on arrival");
            form.Dispose();
        }

        [Fact]
        public void NumberSeriesCodeIsTakenOnlyOnce()
        {
            // This first save expects no refusal, so the helper waits for the row to appear and
            // the caption it returns stays null.
            SaveNumberSeries("NS1", false);
            // Saving the same code a second time makes the helper wait for a message box instead,
            // and it returns that box's caption.
            var caption = SaveNumberSeries("NS1", true);

            // The second card shows the controller's refusal and writes nothing.
            Assert.Equal(CentralResource.LBL_CENTRAL_OPR_MANAGER, caption);
            Assert.Equal(1, System.Convert.ToInt32(central.Scalar("SELECT COUNT(*) FROM RR_NumberSeries WHERE Code = 'NS1'")));
        }

        [Fact]
        public void SalesTaxPartialDollarTableIsSavedInItsBrackets()
        {
            // The head office settings row that the card reads (the sign-in test's lockout values, if it is the first).
            central.Scalar("IF NOT EXISTS (SELECT * FROM HQConfiguration) INSERT INTO HQConfiguration (AccountLockedCheck, LockOutAttempts) VALUES (1, 3)");
            // Only a NULL NextNumber is given a value, so a value set earlier by another test is
            // kept.
            central.Scalar("UPDATE HQConfiguration SET NextNumber = '0;1' WHERE NextNumber IS NULL");
            var form = new SalesTaxesDetailForm(new DetailContext { IsNew = true });
            form.Show();
            var partial = (UltraGrid)Find(form, "grdPartial");
            // The partial-dollar grid gets its DataSource once the card has built its rows, and
            // the cast below relies on that source being a List<PartialTaxTable>.
            CentralDatabase.PumpUntil(() => partial.DataSource != null);
            Find(form, "txtCode").Text = "ST7";
            Find(form, "txtDescription").Text = "County tax";
            ((CheckBox)Find(form, "chkPartialDollar")).Checked = true;
            // The row of 3 cents: a sale up to 0.35 is taxed 3 cents.
            ((List<PartialTaxTable>)partial.DataSource)[3].UpperBracket = 0.35m;

            Save(form);

            // Row 3 of the table is stored in column Bracket03. The pattern match is false on null
            // or DBNull, so polling goes on until the row exists with the value.
            CentralDatabase.PumpUntil(() => central.Scalar("SELECT Bracket03 FROM Tax WHERE Code = 'ST7'") is decimal bracket && bracket == 0.35m);
            // The checkbox is stored as a bit column, which is read back as a bool.
            Assert.Equal(true, central.Scalar("SELECT UsePartialDollar FROM Tax WHERE Code = 'ST7'"));
            form.Dispose();
        }

        [Fact]
        public void TenderDenominationsAreAddedOnlyAfterAValueAndSavedWithTheirTender()
        {
            var form = new TenderTypeDetailForm(new DetailContext { IsNew = true });
            form.Show();
            var kind = (Infragistics.Win.UltraWinEditors.UltraComboEditor)Find(form, "cmbTenderType");
            // The combo is bound once the card has loaded, and only then are the code and
            // description typed.
            CentralDatabase.PumpUntil(() => kind.DataSource != null);
            Find(form, "txtTenderCode").Text = "CA";
            Find(form, "txtDescription").Text = "Cash";

            // The denominations dialog is modal: the first timer works in it, the second closes
            // the message box that refuses a second new row while the last one has no value.
            var rowsAfterEachAdd = new List<int>();
            // Counts modal forms other than the denominations dialog, which in this test are the
            // message boxes refusing an Add.
            var refusals = 0;
            // Only the worker advances this counter. After step 3 runs, it becomes 4 and the
            // worker does nothing more.
            var step = 0;
            // This timer ticks twice as often as the worker, so a refusal box is closed before the
            // worker's next action.
            var closer = new Timer { Interval = 50 };
            closer.Tick += (s, e) =>
            {
                // ToList takes a copy before closing anything, because closing a form changes
                // Application.OpenForms while it is being enumerated.
                foreach (var box in Application.OpenForms.Cast<Form>().Where(f => f.Modal && !(f is TenderDenominationDetailForm)).ToList())
                {
                    refusals++;
                    box.Close();
                }
            };
            var worker = new Timer { Interval = 100 };
            worker.Tick += (s, e) =>
            {
                var dialog = Application.OpenForms.OfType<TenderDenominationDetailForm>().FirstOrDefault();
                // Ticks before the dialog opens, and ticks after the save in step 3, do nothing.
                if (dialog == null || step > 3)
                    return;
                var grid = (UltraGrid)Find(dialog, "grdTenderDenomination");
                var rows = (List<TenderDenominationsModel>)grid.DataSource;
                var add = (Button)Find(dialog, "btnAdd");
                // The case is chosen by the value before the increment, so each tick performs
                // exactly one action. Step 0 adds a row, step 1's Add is refused because row 0 has
                // no Value, step 2 sets 5 and adds a second row, and step 3 sets 10 and saves.
                switch (step++)
                {
                    case 0:
                    case 1:
                        add.PerformClick();
                        break;
                    case 2:
                        rows[0].Value = 5m;
                        add.PerformClick();
                        break;
                    case 3:
                        rows[1].Value = 10m;
                        Save(dialog);
                        break;
                }
                // The count is read again from the grid after each action, which gives 1, 1, 2, 2
                // for the four steps.
                rowsAfterEachAdd.Add(((List<TenderDenominationsModel>)grid.DataSource).Count);
            };
            closer.Start();
            worker.Start();
            ((Button)Find(form, "btnDenomination")).PerformClick();
            // Reached only once the modal dialog opened by the button has closed; the timers are
            // then disposed so they stop ticking.
            worker.Dispose();
            closer.Dispose();

            Assert.Equal(new[] { 1, 1, 2, 2 }, rowsAfterEachAdd);
            // Only the Add made in step 1 is refused.
            Assert.Equal(1, refusals);
            Save(form);
            CentralDatabase.PumpUntil(() => System.Convert.ToInt32(central.Scalar("SELECT COUNT(*) FROM TenderDenominations d JOIN Tender t ON t.ID = d.TenderID WHERE t.Code = 'CA'")) == 2);
            // 5 + 10 = 15, so both denominations are written under the tender's ID.
            Assert.Equal(15m, central.Scalar("SELECT SUM(d.Value) FROM TenderDenominations d JOIN Tender t ON t.ID = d.TenderID WHERE t.Code = 'CA'"));
            form.Dispose();
        }

        [Fact]
        public void TenderRenamedInTheCardOpenedFromItsGridKeepsItsVerificationTypeAndDisplayOrder()
        {
            // The third check verification option, and a display order past 32767.
            central.Scalar("INSERT INTO Tender (Code, Description, VerificationType, DisplayOrder) VALUES ('CQ', 'Cheque', 2, 40000)");
            var saved = false;
            // The && chain calls SaveName only for a tender card whose store groups have loaded,
            // and the assignment inside it keeps SaveName's result in saved.
            ListGridsTests.DoubleClickRow(DataSourceKind.TenderTypes, "Description", "Cheque", card => card is TenderTypeDetailForm && ListGridsTests.StoreGroupsLoaded(card) && (saved = ListGridsTests.SaveName(card, "txtDescription", "Cheque", "Bank cheque")));

            Assert.True(saved);
            CentralDatabase.PumpUntil(() => "Bank cheque".Equals(central.Scalar("SELECT Description FROM Tender WHERE Code = 'CQ'")));
            // Neither column is shown by the steps this test takes, yet the save must write both
            // back unchanged.
            Assert.Equal(2, central.Scalar("SELECT VerificationType FROM Tender WHERE Code = 'CQ'"));
            Assert.Equal(40000, central.Scalar("SELECT DisplayOrder FROM Tender WHERE Code = 'CQ'"));
        }

        [Fact]
        public void ShippingCarrierRenamedInTheCardOpenedFromItsGridIsSavedWithItsServices()
        {
            central.Scalar("INSERT INTO ShippingCarrier (Code, Name) VALUES ('JSC', 'Parcel post')");
            central.Scalar("INSERT INTO ShippingService (CarrierID, Name, Charge1) VALUES ((SELECT ID FROM ShippingCarrier WHERE Code = 'JSC'), 'Express', 7.5)");
            var saved = false;
            // As with the tender, SaveName runs only on a loaded carrier card, and its result is
            // recorded in saved.
            ListGridsTests.DoubleClickRow(DataSourceKind.ShippingCarriers, "Name", "Parcel post", card => card is ShippingCarrierDetailForm && ListGridsTests.StoreGroupsLoaded(card) && (saved = ListGridsTests.SaveName(card, "txtName", "Parcel post", "Parcel express")));

            Assert.True(saved);
            CentralDatabase.PumpUntil(() => "Parcel express".Equals(central.Scalar("SELECT Name FROM ShippingCarrier WHERE Code = 'JSC'")));
            // The save writes the carrier's services anew: the one it had is kept.
            Assert.Equal(7.5m, central.Scalar("SELECT s.Charge1 FROM ShippingService s JOIN ShippingCarrier c ON c.ID = s.CarrierID WHERE c.Code = 'JSC' AND s.Name = 'Express'"));
        }

        [Fact]
        public void NewShippingCarrierWithAServiceTypedInItsDialogIsSaved()
        {
            // This row only gives the grid an active row.
            central.Scalar("INSERT INTO ShippingCarrier (Code, Name) VALUES ('JSD', 'Courier')");
            var step = 0;
            // The using blocks dispose the grid and stop the timer even when an assertion inside
            // them throws.
            using (var grid = new GridForm(DataSourceKind.ShippingCarriers))
            using (var timer = new Timer { Interval = 50 })
            {
                grid.Show();
                var deadline = DateTime.Now.AddSeconds(30);
                // The card opens modally from the grid's "New", and its "Add" opens the service dialog modally.
                timer.Tick += (s, e) =>
                {
                    var card = Application.OpenForms.OfType<ShippingCarrierDetailForm>().FirstOrDefault(f => f.Visible);
                    var service = Application.OpenForms.OfType<ShippingServiceDetailForm>().FirstOrDefault(f => f.Visible);
                    // After 30 s every window except the grid is closed. That ends the modal loops
                    // so the New click returns, and step stays below 3, so the assertion fails.
                    if (DateTime.Now > deadline)
                        Application.OpenForms.Cast<Form>().Where(f => f != grid).ToList().ForEach(f => f.Close());
                    else if (step == 0 && card != null && ListGridsTests.StoreGroupsLoaded(card))
                    {
                        // The step is set before acting, so a slow tick cannot repeat the action.
                        step = 1;
                        Find(card, "txtName").Text = "Air cargo";
                        ((Infragistics.Win.UltraWinTabControl.UltraTabControl)Find(card, "tabShippingCarrier")).Tabs[1].Selected = true;
                        // BeginInvoke queues the click to run after this tick, so the service
                        // dialog's modal loop does not start inside the tick, where this timer
                        // would not tick again.
                        card.BeginInvoke((Action)((Button)Find(card, "btnAdd")).PerformClick);
                    }
                    else if (step == 1 && service != null && service.Text.EndsWith("New"))
                    {
                        // A title ending in "New" marks the service dialog opened by Add rather
                        // than one opened for an existing service.
                        step = 2;
                        Find(service, "txtServiceName").Text = "Overnight";
                        service.BeginInvoke((Action)(() => Save(service)));
                    }
                    else if (step == 2 && service == null && card != null)
                    {
                        // The service dialog has gone after its save returned control to the card,
                        // so the card itself is saved now.
                        step = 3;
                        card.BeginInvoke((Action)(() => Save(card)));
                    }
                };
                // Single assumes the grid window holds exactly one UltraGrid, and it throws
                // otherwise.
                var list = All(grid).OfType<UltraGrid>().Single();
                UltraGridRow row = null;
                // The assignment inside the lambda keeps the Courier row, which is found once the
                // grid has loaded.
                CentralDatabase.PumpUntil(() => (row = list.Rows.Cast<UltraGridRow>().FirstOrDefault(r => "Courier".Equals(r.Cells["Name"].Value))) != null);
                // Its controller offers "New" only while a row is active.
                list.ActiveRow = row;
                // The timer is started before the click, because the click does not return until
                // the card's modal loop ends.
                timer.Start();
                // Only an enabled New item is taken, so First throws if the active row did not
                // turn it on.
                All(grid).OfType<ToolStrip>().SelectMany(t => t.Items.OfType<ToolStripItem>()).First(i => i.Text == AppResource.LBL_NEW && i.Enabled).PerformClick();
            }
            // A value of 3 means all three steps ran before the deadline.
            Assert.Equal(3, step);
            // The new carrier gets its ID from the insert, and its service is written under it.
            Assert.Equal(1, System.Convert.ToInt32(central.Scalar("SELECT COUNT(*) FROM ShippingService s JOIN ShippingCarrier c ON c.ID = s.CarrierID WHERE c.Name = 'Air cargo' AND s.Name = 'Overnight'")));
        }

        /// <summary>Types the code into a new number series card and saves it; returns the caption of the message the card shows, if any.</summary>
        private string SaveNumberSeries(string code, bool refused)
        {
            var form = new NumberSeriesDetailForm(new DetailContext { IsNew = true });
            form.Show();
            // A caption starting with the series label shows that the card has loaded.
            CentralDatabase.PumpUntil(() => form.Text.StartsWith(AppResource.LBL_NUMBERSERIES));
            Find(form, "txtCode").Text = code;
            Find(form, "txtName").Text = "Invoices";
            string caption = null;
            // A message box is modal: the timer reads and closes it.
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                // Any modal form other than the card is taken to be the message box. The card
                // qualifies as neither, because it was opened with Show and is not modal.
                var box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f != form && f.Modal);
                if (box != null)
                {
                    // The caption is read before Close, while the box still exists.
                    caption = box.Text;
                    box.Close();
                }
            };
            timer.Start();
            Save(form);
            // A refused save is done once a box has been seen, and an accepted one once its row
            // can be read back; the code is passed as a parameter.
            CentralDatabase.PumpUntil(() => refused ? caption != null : central.Scalar("SELECT Name FROM RR_NumberSeries WHERE Code = @code", new SqlParameter("@code", code)) != null);
            // Disposing the timer stops it, so it cannot close boxes in later tests.
            timer.Dispose();
            form.Dispose();
            return caption;
        }

        internal static Control Find(Form form, string name)
        {
            // Searches all nested controls. The [0] index throws IndexOutOfRangeException when no
            // control has the name, which fails the test at once.
            return form.Controls.Find(name, true)[0];
        }

        internal static void Save(Form form)
        {
            // Takes the first enabled toolbar item captioned with the save text. First throws when
            // that item is missing or disabled, for example while the card refuses to save.
            All(form).OfType<ToolStrip>().SelectMany(s => s.Items.OfType<ToolStripItem>()).First(i => i.Text == AppResource.TOOL_BTN_SAVE1 && i.Enabled).PerformClick();
        }

        private static IEnumerable<Control> All(Control control)
        {
            // Depth first, each parent before its children, so controls inside panels, tabs and
            // toolbars are reached too.
            foreach (Control child in control.Controls)
            {
                yield return child;
                foreach (var grandChild in All(child))
                    yield return grandChild;
            }
        }
    }
}
