/*
 * Exercises the orders grid, the order card, the order settings form, the shipping method picker
 * and the order report's e-mail paths against the shared database. Orders are seeded by
 * InsertOrder and opened through OpenOrder, which double-clicks the grid row and reads the modal
 * card from a timer. SignIn sets the logged-in user through the main form's controller and must
 * run before a card whose display depends on rights is opened. The e-mail tests point the SMTP
 * settings at ReceiveMail, a one-message server on a loopback port, and reset those settings in
 * finally.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using MELDADEX.APP.Resources;
using MELDADEX.Central.Manager.Services.Legacy;
using MELDADEX.Central.Manager.IoC;
using MELDADEX.Central.Manager.UiControllers;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.WinUI;
using MELDADEX.Central.Manager.WinUI.Forms;
using MELDADEX.Central.Manager.WinUI.ViewManagers;
using MELDADEX.Central.Models;
using MELDADEX.Central.Models.Enums;
using MELDADEX.Central.Models.Security;
using Xunit;

namespace CentralManagerProgram.Tests
{
    /// <summary>
    /// The purchase and transfer orders as the main window's menu opens them (the orders grid of a
    /// subtype) and the order card its double-click opens.
    /// </summary>
    [Collection("Central database")]
    public sealed class PurchaseOrdersTests
    {
        /// <summary>
        /// Database helper from the xunit collection, used for seeding and for reading results.
        /// </summary>
        private readonly CentralDatabase central;

        public PurchaseOrdersTests(CentralDatabase central)
        {
            this.central = central;
        }

        [Fact]
        public void APurchaseOrderOpenedFromItsGridShowsItsLinesAndTaxedTotal()
        {
            // User 1 with privilege bit 6 set; the cost test signs the same user back in when it
            // ends.
            SignIn(new HQUserModel { ID = 1, UserPrivileges = 1 << 6 });
            InsertOrder(8101, 0, "PO-8101");
            // Document type 2 is a transfer in, seeded so the test can show the purchase grid
            // leaves it out.
            InsertOrder(8102, 2, "TI-8102");

            string number = null;
            decimal total = 0, tax = 0;
            int lines = 0;
            // The card's values are copied out inside the callback, because OpenOrder closes the
            // card right after calling it.
            var listed = OpenOrder("PurchaseOrders", "PO-8101", card =>
            {
                number = Field(card, "txtOrderNo").Text;
                total = ((UltraCurrencyEditor)Field(card, "numTotal")).Value;
                tax = ((UltraCurrencyEditor)Field(card, "numTax")).Value;
                lines = ((UltraGrid)Field(card, "ugItem")).Rows.Count;
            });

            Assert.Equal("PO-8101", number);
            Assert.Equal(1, lines);
            // 4 at 25.00 taxed at 10 %: the order's 100.00 and 10.00 tax.
            Assert.Equal(10m, tax);
            Assert.Equal(110m, total);
            // The purchase orders' grid lists no transfer in.
            Assert.DoesNotContain("TI-8102", listed);
        }

        /// <summary>
        /// Field 7 of the order settings' cost view (1004) hides a purchase order's cost (its totals
        /// greyed and disabled) from a user who is no administrator.
        /// </summary>
        [Fact]
        public void AnOrdersCostIsHiddenFromAUserTheCostViewSettingKeepsOut()
        {
            InsertOrder(8201, 0, "PO-8201");
            // Order options as ten colon-separated fields; the field at index 7 is 1, which the
            // card reads as hide cost.
            central.Scalar("INSERT INTO MELDADEX_OrderSetting (AppID, ID, Text) VALUES (1020, 1004, '0:0:0:0:0:0:0:1:0:0')");
            // User 2 with role 5 and no privileges set.
            SignIn(new HQUserModel { ID = 2, UserRoleID = 5 });
            try
            {
                var taxShown = true;
                // The card is read only once numTotal is disabled, so taxShown reflects the loaded
                // card and not its initial state.
                OpenOrder("PurchaseOrders", "PO-8201", card => taxShown = Field(card, "numTax").Enabled, card => !Field(card, "numTotal").Enabled);
                Assert.False(taxShown);
            }
            finally
            {
                // The default user and the setting are put back even when the assertion fails.
                SignIn(new HQUserModel { ID = 1, UserPrivileges = 1 << 6 });
                central.Scalar("DELETE FROM MELDADEX_OrderSetting WHERE AppID = 1020 AND ID = 1004");
            }
        }

        /// <summary>
        /// The inventory order settings, as the menu opens them: "hide the cost of purchase orders"
        /// ticked and saved is field 7 of the order options (setting 1004 of application 1020),
        /// the field the order card reads.
        /// </summary>
        [Fact]
        public void HidingThePurchaseOrdersCostIsSavedInTheOrderSettings()
        {
            var form = new InventoryOrderSettingForm();
            form.Show();
            try
            {
                // The matrix columns editor holding 2 is the sign that the settings have loaded.
                CentralDatabase.PumpUntil(() => ((UltraNumericEditor)Field(form, "numMtxColumns")).Value is int columns && columns == 2);
                var hideCost = (UltraCheckEditor)Field(form, "chkHideCostOnPO");
                // OnMouseDown is protected, so reflection raises the mouse-down the user's click
                // would give before the check changes.
                typeof(Control).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(hideCost, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 2, 2, 0) });
                hideCost.Checked = true;
                // The save's notice (restart to take effect) is closed as the user does.
                var closer = new Timer { Interval = 100 };
                // On each tick, closes every form captioned "Central Manager" other than the
                // settings form.
                closer.Tick += (s, e) => Application.OpenForms.Cast<Form>().Where(f => f is not InventoryOrderSettingForm && f.Text == "Central Manager").ToList().ForEach(f => f.Close());
                closer.Start();
                All(form).OfType<ToolStrip>().SelectMany(t => t.Items.OfType<ToolStripItem>()).First(i => i.Text == MELDADEX.APP.Resources.AppResource.TOOL_BTN_SAVE1 && i.Enabled).PerformClick();
                // Waits until field 7 of the saved text is 1; the pattern match keeps waiting
                // while the row is missing or its text is null.
                CentralDatabase.PumpUntil(() => central.Scalar("SELECT Text FROM MELDADEX_OrderSetting WHERE AppID = 1020 AND ID = 1004") is string text && text.Split(':')[7] == "1");
                closer.Dispose();
            }
            finally
            {
                form.Dispose();
                // Removes every order setting, not only 1004.
                central.Scalar("DELETE FROM MELDADEX_OrderSetting");
            }
        }

        /// <summary>
        /// The shipping method picker, as the worksheet's order card opens it: it lists the active
        /// methods only, and OK hands back the one chosen.
        /// </summary>
        [Fact]
        public void AShippingMethodChosenInItsPickerIsHandedBack()
        {
            // One active and one inactive method; only AIR should reach the picker's list.
            central.Scalar("INSERT INTO POA_ShipVia (Code, Name, Inactive) VALUES ('AIR', 'Air freight', 0), ('OLD', 'Old barge', 1)");
            List<string> listed = null;
            var ticks = 0;
            using (var picker = new ChooseShippingMethodsForm())
            {
                var timer = new Timer { Interval = 50 };
                timer.Tick += (s, e) =>
                {
                    var grid = (UltraGrid)Field(picker, "listGrid");
                    var row = grid.Rows.Cast<UltraGridRow>().FirstOrDefault(r => "AIR".Equals(r.Cells["Code"].Value));
                    if (row == null)
                    {
                        // After 600 ticks (30 s at 50 ms) the picker is closed, so ShowDialog
                        // returns and the assertion after it fails.
                        if (++ticks > 600)
                            picker.Close();
                        return;
                    }
                    // Stopped first, so OK is clicked only once.
                    timer.Stop();
                    listed = grid.Rows.Cast<UltraGridRow>().Select(r => Convert.ToString(r.Cells["Code"].Value)).ToList();
                    grid.ActiveRow = row;
                    ((Infragistics.Win.Misc.UltraButton)Field(picker, "cmdOK")).PerformClick();
                };
                timer.Start();
                // ShowDialog runs its own message loop, and the timer ticks inside it.
                Assert.Equal(DialogResult.OK, picker.ShowDialog());
                timer.Dispose();
                // The chosen method is the row that was active when OK was clicked.
                Assert.Equal("Air freight", picker.ShippingMethodsSelected.Name);
            }
            Assert.DoesNotContain("OLD", listed);
        }

        /// <summary>
        /// A purchase order e-mailed as its order dialog's "E-mail" does it (the report view manager the service
        /// factory gives the dialog): refused with a message, nothing sent, while the SMTP settings name no sender;
        /// with a sender and the settings' mail server (a listener on this machine), the address typed into the
        /// mail dialog gets the order's report attached as a PDF.
        /// </summary>
        [Fact]
        public void APurchaseOrderIsEmailedWithItsReportAttached()
        {
            // Inserted only when absent, so repeated runs do not collide on store 66.
            central.Scalar("IF NOT EXISTS (SELECT * FROM Store WHERE ID = 66) INSERT INTO Store (ID, Name, StoreCode, Inactive) VALUES (66, 'Mole', 'M66', 0)");
            // SCOPE_IDENTITY returns the new ID as a decimal, hence the conversion.
            var item = Convert.ToInt32(central.Scalar("INSERT INTO Item (ItemLookupCode, Description) VALUES ('POM-1', 'Mooring line'); SELECT SCOPE_IDENTITY()"));
            // The columns are added by name only, so they hold strings; the single line is 3 at 12
            // with no tax.
            var entries = new DataTable();
            foreach (var name in new[] { "ItemID", "ItemLookupCode", "ItemDescription", "OrderNumber", "Quantity", "Price", "TaxPercent" })
                entries.Columns.Add(name);
            entries.Rows.Add(item, "POM-1", "Mooring line", "ML-3", 3, 12, 0);
            var header = new WorksheetHeaderPurchaseOrderModel { PONumber = "PO-88", DateCreated = DateTime.Today, RequiredDate = DateTime.Today };
            var stores = new[] { new WorksheetStoreModel { StoreID = 66 } };
            // The same report view manager the order dialog gets from the service factory.
            var manager = ServiceFactory.Default.Resolve<PurchaseAndInvTransferReportViewManager>();
            var settings = ServiceFactory.Default.Resolve<IRHSettings>();
            // Port 0 lets the system choose a free port, which is read back later from
            // LocalEndpoint.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            string mail = null;
            // The one-message server runs on the thread pool; mail stays null until a message's
            // data has arrived.
            Task.Run(() => mail = ReceiveMail(listener));
            // Installs a WinForms context so that continuations inside EmailOrder come back to
            // this thread, where the timer also runs.
            System.Threading.SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            var messages = 0;
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                // Message boxes are recognised by the manager's caption; each one is counted and
                // closed.
                foreach (var box in Application.OpenForms.Cast<Form>().Where(f => f.Text == CentralResource.LBL_CENTRAL_OPR_MANAGER).ToList())
                {
                    messages++;
                    box.Close();
                }
                // The mail dialog gets the recipient and is confirmed.
                var send = Application.OpenForms.OfType<frmSendEmail>().FirstOrDefault(f => f.Visible);
                if (send != null)
                {
                    Field(send, "txtTo").Text = "buyer@example.com";
                    ((Button)Field(send, "cmdOK")).PerformClick();
                }
            };
            timer.Start();
            try
            {
                // No sender is set yet, so the send returns false after showing exactly one
                // message.
                Assert.False(manager.EmailOrder(WorksheetStyle.PurchaseOrderPurchaseOrderPlanner, stores, header, entries, null).GetAwaiter().GetResult());
                Assert.Equal(1, messages);

                settings.SmtpHost = "127.0.0.1";
                settings.SmtpPort = ((IPEndPoint)listener.LocalEndpoint).Port;
                settings.EmailFrom = "hq@example.com";
                // Now with the local server and a sender; the task is pumped instead of blocked
                // on, so its continuations can run on this thread.
                var sending = manager.EmailOrder(WorksheetStyle.PurchaseOrderPurchaseOrderPlanner, stores, header, entries, null);
                CentralDatabase.PumpUntil(() => sending.IsCompleted);
                Assert.True(sending.Result);
            }
            finally
            {
                timer.Dispose();
                listener.Stop();
                // Put back to no sender, localhost and port 25.
                settings.EmailFrom = null;
                settings.SmtpHost = "localhost";
                settings.SmtpPort = 25;
            }

            Assert.Contains("To: buyer@example.com", mail);
            Assert.Contains("Subject: Purchase Order: PO-88", mail);
            // The attachment's lines, after its headers, up to the next part's boundary.
            var parts = mail.Substring(mail.IndexOf("PurchaseOrder.pdf")).Split(new[] { "\r\n" }, StringSplitOptions.None);
            // Skips the attachment's header lines up to the blank line, joins the base64 lines up
            // to the next line starting with "--", and decodes them; ASCII is enough to find the
            // text markers.
            var pdf = Encoding.ASCII.GetString(Convert.FromBase64String(string.Concat(parts.SkipWhile(l => l.Length > 0).Skip(1).TakeWhile(l => !l.StartsWith("--")))));
            // %PDF is the file signature; the order number and the item code must also appear in
            // the file's bytes.
            Assert.StartsWith("%PDF", pdf);
            Assert.Contains("PO-88", pdf);
            Assert.Contains("POM-1", pdf);
        }

        /// <summary>
        /// The order report's own "email" tool in the report viewer (the order dialog's "Print"): the report exported
        /// to a PDF in the export dialog goes to the address typed, and the user is told it was sent.
        /// </summary>
        [Fact]
        public void AnOrderReportIsEmailedFromTheReportViewer()
        {
            // Inserted only when absent, as in the e-mail test above.
            central.Scalar("IF NOT EXISTS (SELECT * FROM Store WHERE ID = 66) INSERT INTO Store (ID, Name, StoreCode, Inactive) VALUES (66, 'Mole', 'M66', 0)");
            var entries = new DataTable();
            foreach (var name in new[] { "ItemID", "ItemLookupCode", "ItemDescription", "OrderNumber", "Quantity", "Price", "TaxPercent" })
                entries.Columns.Add(name);
            // No entries: the report carries only the header.
            var header = new WorksheetHeaderPurchaseOrderModel { PONumber = "PO-89", DateCreated = DateTime.Today, RequiredDate = DateTime.Today };
            var manager = ServiceFactory.Default.Resolve<PurchaseAndInvTransferReportViewManager>();
            var settings = ServiceFactory.Default.Resolve<IRHSettings>();
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            string mail = null;
            Task.Run(() => mail = ReceiveMail(listener));
            // The settings are complete from the start, so the one message expected is the notice
            // that the mail was sent.
            settings.SmtpHost = "127.0.0.1";
            settings.SmtpPort = ((IPEndPoint)listener.LocalEndpoint).Port;
            settings.EmailFrom = "hq@example.com";
            System.Threading.SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            var messages = 0;
            // clicked keeps the email tool from being pressed twice; ticks counts ticks after that
            // click.
            var clicked = false;
            var ticks = 0;
            string exported = null;
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                foreach (var box in Application.OpenForms.Cast<Form>().Where(f => f.Text == CentralResource.LBL_CENTRAL_OPR_MANAGER).ToList())
                {
                    messages++;
                    box.Close();
                }
                // The export dialog keeps its proposed file name; it is recorded so the file can
                // be deleted later and its name found in the mail.
                var export = Application.OpenForms.OfType<frmMailExport>().FirstOrDefault(f => f.Visible);
                if (export != null)
                {
                    exported = Field(export, "txtFile").Text;
                    ((Button)Field(export, "cmdOK")).PerformClick();
                }
                var send = Application.OpenForms.OfType<frmSendEmail>().FirstOrDefault(f => f.Visible);
                if (send != null)
                {
                    Field(send, "txtTo").Text = "buyer@example.com";
                    ((Button)Field(send, "cmdOK")).PerformClick();
                }
                var viewer = Application.OpenForms.OfType<ReportViewerForm>().FirstOrDefault(f => f.Visible);
                if (viewer != null && !clicked)
                {
                    clicked = true;
                    // Clicked outside the tick: its dialogs and message open from the viewer's own loop.
                    var tool = All(viewer).OfType<ToolStrip>().SelectMany(t => t.Items.OfType<ToolStripItem>()).First(i => i.Text == "email");
                    // Posted to the viewer, so the export dialog, the mail dialog and the notice
                    // open from its loop, where later ticks handle them.
                    viewer.BeginInvoke((Action)tool.PerformClick);
                }
                else if (viewer != null && (messages > 0 || clicked && ++ticks > 300))
                    viewer.Close();
            };
            timer.Start();
            try
            {
                // The preview task completes only after the viewer closes; pumping keeps the
                // viewer and the timer running meanwhile.
                var preview = manager.PrintPreviewOrder(WorksheetStyle.PurchaseOrderPurchaseOrderPlanner, new[] { new WorksheetStoreModel { StoreID = 66 } }, header, entries, null);
                CentralDatabase.PumpUntil(() => preview.IsCompleted);
            }
            finally
            {
                timer.Dispose();
                listener.Stop();
                settings.EmailFrom = null;
                settings.SmtpHost = "localhost";
                settings.SmtpPort = 25;
                // The file is deleted only when its name was read from the export dialog.
                if (exported != null)
                    File.Delete(exported);
            }

            // Exactly one message: the notice that the mail was sent.
            Assert.Equal(1, messages);
            Assert.Contains("To: buyer@example.com", mail);
            Assert.Contains("Subject: Purchase Order: PO-89", mail);
            // The mail names the exported file.
            Assert.Contains(Path.GetFileName(exported), mail);
        }

        /// <summary>A mail server for one message: takes the SMTP commands of one connection and returns its data.</summary>
        internal static string ReceiveMail(TcpListener listener)
        {
            // Blocks on a worker thread until a single client connects.
            using (var client = listener.AcceptTcpClient())
            using (var stream = client.GetStream())
            {
                var reader = new StreamReader(stream, Encoding.ASCII);
                var writer = new StreamWriter(stream, Encoding.ASCII) { AutoFlush = true, NewLine = "\r\n" };
                // The 220 greeting comes first, because SMTP clients wait for it before sending
                // commands.
                writer.WriteLine("220 localhost");
                var data = new StringBuilder();
                // Every command other than DATA and QUIT is answered 250 without being checked,
                // which covers the greeting, sender and recipient commands.
                for (var line = reader.ReadLine(); line != null && !line.StartsWith("QUIT"); line = reader.ReadLine())
                {
                    if (!line.StartsWith("DATA"))
                    {
                        writer.WriteLine("250 OK");
                        continue;
                    }
                    writer.WriteLine("354 Go ahead");
                    // Every line before the lone dot belongs to the message, and CRLF is appended
                    // after each one.
                    for (var text = reader.ReadLine(); text != "."; text = reader.ReadLine())
                        data.Append(text).Append("\r\n");
                    writer.WriteLine("250 Queued");
                    // Returns right after the first message, without waiting for QUIT.
                    return data.ToString();
                }
                // Null when the client quits or disconnects before DATA.
                return null;
            }
        }

        private static void SignIn(HQUserModel user)
        {
            // Pumps until the sign-in task completes instead of blocking on it, so continuations
            // posted to this thread can run.
            var signIn = ServiceFactory.Default.Resolve<MainFormUiController>().SetLoggedUserAsync(user);
            CentralDatabase.PumpUntil(() => signIn.IsCompleted);
        }

        /// <summary>
        /// An order of the store, as the stores' sync writes it: the store's PurchaseOrder row, its
        /// POD_Order under the given AutoID and one line of 4 at 25.00 taxed at 10 %.
        /// </summary>
        private void InsertOrder(int autoId, int docType, string number)
        {
            // Every order this helper seeds shares store 81, which is created only once.
            central.Scalar("IF NOT EXISTS (SELECT * FROM Store WHERE ID = 81) INSERT INTO Store (ID, Name) VALUES (81, 'Order Store')");
            // Each call adds its own supplier, item, tax and item tax; MAX(ID) in the same batch
            // is taken as the row just added.
            var supplierId = Convert.ToInt32(central.Scalar("INSERT INTO Supplier (SupplierName, Code) VALUES ('Bay Traders', 'BT1'); SELECT MAX(ID) FROM Supplier"));
            // The item code is the order number with "-1" appended, so each order gets its own
            // item.
            var itemId = Convert.ToInt32(central.Scalar("INSERT INTO Item (ItemLookupCode, Description) VALUES (@code, 'Anchor chain'); SELECT MAX(ID) FROM Item",
                new SqlParameter("@code", number + "-1")));
            var taxId = Convert.ToInt32(central.Scalar("INSERT INTO Tax (Description, Percentage) VALUES ('VAT', 10); SELECT MAX(ID) FROM Tax"));
            var itemTaxId = Convert.ToInt32(central.Scalar("INSERT INTO ItemTax (Description, Code, TaxID01) VALUES ('VAT', 'V10', @tax); SELECT MAX(ID) FROM ItemTax",
                new SqlParameter("@tax", taxId)));
            // The store's PurchaseOrder row, which POD_Order points to through RmsID.
            var rmsId = Convert.ToInt32(central.Scalar("INSERT INTO PurchaseOrder (PONumber, StoreID, SupplierID) VALUES (@number, 81, @supplier); SELECT MAX(ID) FROM PurchaseOrder",
                new SqlParameter("@number", number), new SqlParameter("@supplier", supplierId)));
            // TotalAmount 100 is 4 × 25 before tax; with the 10 % tax the card shows 10 tax and a
            // total of 110.
            var orderId = Convert.ToInt32(central.Scalar(
                "INSERT INTO POD_Order (AutoID, Number, StoreID, RmsID, DocType, SupplierID, TotalAmount, OrderDate) VALUES (@auto, @number, 81, @rms, @type, @supplier, 100, GETDATE()); SELECT MAX(ID) FROM POD_Order",
                new SqlParameter("@auto", autoId), new SqlParameter("@number", number), new SqlParameter("@rms", rmsId),
                new SqlParameter("@type", docType), new SqlParameter("@supplier", supplierId)));
            central.Scalar("INSERT INTO POD_OrderEntry (OrderID, StoreID, LineNumber, EntryType, EntryID, Description, Quantity, UnitCost, ItemTaxID) VALUES (@order, 81, 1, 2, @item, 'Anchor chain', 4, 25, @itemTax)",
                new SqlParameter("@order", orderId), new SqlParameter("@item", itemId), new SqlParameter("@itemTax", itemTaxId));
        }

        /// <summary>
        /// Opens the orders grid of the subtype as the menu does, double-clicks the order's row and
        /// hands the card, once loaded (and <paramref name="shown"/>), to <paramref name="read"/> before
        /// closing it. Returns the order numbers the grid listed.
        /// </summary>
        private static List<string> OpenOrder(string subType, string number, Action<Form> read, Func<Form, bool> shown = null)
        {
            // The subtype chooses which orders the grid lists, as the menu passes it.
            var form = new GridForm(DataSourceKind.PurchaseAndTransferOrders, subType);
            form.Show();
            var grid = All(form).OfType<UltraGrid>().Single();
            UltraGridRow row = null;
            // Polls until the grid has loaded a row with the order number; the assignment keeps
            // that row.
            CentralDatabase.PumpUntil(() => (row = grid.Rows.Cast<UltraGridRow>().FirstOrDefault(r => number.Equals(r.Cells["Number"].Value))) != null);
            // Snapshot of every listed number, returned so callers can check which orders were
            // left out.
            var listed = grid.Rows.Cast<UltraGridRow>().Select(r => Convert.ToString(r.Cells["Number"].Value)).ToList();

            // The card opens modally: read it and close it from within its own message loop.
            var opened = false;
            var ticks = 0;
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                var card = Application.OpenForms.OfType<PurchaseOrderDetailForm>().FirstOrDefault();
                if (card == null)
                    return;
                // The card counts as loaded once it shows this order's number, a non-zero total
                // and, when given, the caller's condition.
                opened = Field(card, "txtOrderNo").Text == number && ((UltraCurrencyEditor)Field(card, "numTotal")).Value != 0 && (shown == null || shown(card));
                // After 600 ticks (30 s at 50 ms) the card is closed unread, so the double-click
                // returns and Assert.True(opened) fails.
                if (opened || ++ticks > 600)
                {
                    timer.Stop();
                    if (opened)
                        read(card);
                    card.Close();
                }
            };
            timer.Start();
            // The row is made active before the double-click is raised on it.
            grid.ActiveRow = row;
            var view = All(grid).OfType<DataGridView>().Single();
            // Raises the protected double-click handler on the row's index; it returns only after
            // the modal card has closed.
            typeof(DataGridView).GetMethod("OnCellDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(view, new object[] { new DataGridViewCellEventArgs(0, grid.Rows.IndexOf(row)) });
            timer.Dispose();
            form.Dispose();
            Assert.True(opened);
            return listed;
        }

        /// <summary>
        /// First control with this name at any depth; it throws when there is none.
        /// </summary>
        private static Control Field(Control form, string name) => form.Controls.Find(name, true)[0];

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
