using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinTabControl;
using MELDADEX.APP.Resources;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.WinUI.Forms;
using MELDADEX.Central.Models.Enums;
using Xunit;

namespace CentralManagerProgram.Tests
{
    /// <summary>
    /// The kinds and tabs of the standard item card that save otherwise than a plain standard item,
    /// the card opened as the items grid's "New" opens it.
    /// </summary>
    [Collection("Central database")]
    public sealed class ItemKindsTests
    {
        private readonly CentralDatabase central;

        public ItemKindsTests(CentralDatabase central)
        {
            this.central = central;
            central.Scalar("UPDATE HQConfiguration SET NextNumber = '1;1' WHERE NextNumber IS NULL");
            central.Scalar("IF NOT EXISTS (SELECT * FROM HQConfiguration) INSERT INTO HQConfiguration (AccountLockedCheck, LockOutAttempts, NextNumber) VALUES (1, 3, '1;1')");
        }

        /// <summary>
        /// A voucher (the card's item type), global: saved without its tender it is refused, with the
        /// voucher tender picked on the voucher tab it is saved with its type, tender and global flag.
        /// </summary>
        [Fact]
        public void GlobalVoucherIsRefusedWithoutItsTenderAndSavedWithIt()
        {
            central.Scalar("INSERT INTO Tender (Description, Code, AdditionalDetailType) VALUES ('Gift voucher K', 'GVK', 8)");
            var tender = Convert.ToInt32(central.Scalar("SELECT ID FROM Tender WHERE Code = 'GVK'"));
            var messages = new List<string>();
            var step = 0;
            object tenders = null;
            var closed = NewItem(card =>
            {
                var type = ItemsTests.Find<UltraComboEditor>(card, "cmbItemType");
                var tenderCombo = ItemsTests.Find<UltraComboEditor>(card, "cmbVoucherTender");
                if (step == 0)
                {
                    Type(card, "txtItemlookupcode", "GIFT-K50");
                    Type(card, "txtDescription", "Gift voucher 50");
                    type.SelectedIndex = Index(type, (int)ItemType.Voucher);
                    step = 1;
                }
                else if (step == 1 && Index(tenderCombo, tender) > 0)
                {
                    tenders = tenderCombo.DataSource;
                    ItemsTests.Find<UltraCheckEditor>(card, "chkGlobal").Checked = true;
                    step = 2;
                }
                else if (step == 2 && tenderCombo.DataSource != tenders && Save(card) != null)
                {
                    step = 3;
                    Later(card, Save(card).PerformClick);
                }
                else if (step == 3 && messages.Count > 0 && card.Enabled)
                {
                    step = 4;
                    Enter(tenderCombo);
                    tenderCombo.SelectedIndex = Index(tenderCombo, tender);
                }
                else if (step == 4 && Save(card) != null)
                {
                    step = 5;
                    Later(card, Save(card).PerformClick);
                }
            }, messages);

            Assert.True(5 == step, step + ": " + string.Join(" | ", messages));
            Assert.Equal(new[] { CentralResource.MSG_GLOBALITEM_ASSOCIATEDTENDER }, messages);
            Assert.True(closed, "the card closes itself after its save");
            Assert.Equal((int)ItemType.Voucher, Convert.ToInt32(central.Scalar("SELECT ItemType FROM Item WHERE ItemLookupCode = 'GIFT-K50'")));
            Assert.Equal(tender, Convert.ToInt32(central.Scalar("SELECT TenderID FROM Item WHERE ItemLookupCode = 'GIFT-K50'")));
            Assert.True(Convert.ToBoolean(central.Scalar("SELECT IsGlobalvoucher FROM Item WHERE ItemLookupCode = 'GIFT-K50'")));
        }

        /// <summary>
        /// An existing item with a price level and a cost, double-clicked in the items grid, its
        /// description changed and saved: its price level and cost are kept (the card fills its
        /// other tabs from the item, and its save reads them back).
        /// </summary>
        [Fact]
        public void ExistingItemChangedInItsCardKeepsItsPriceAndCost()
        {
            central.Scalar("INSERT INTO Item (ItemLookupCode, Description, ItemType, PriceA, Cost, SyncGuid) VALUES ('HOSE-K25', 'Garden hose', 0, 19.5, 7.25, '5b2e8f41-3c7a-4d96-b1e0-9a4f6c2d7e18')");
            ChangeDescription("HOSE-K25", "Garden hose", "Garden hose, 25 m");
            Assert.Equal("Garden hose, 25 m", central.Scalar("SELECT Description FROM Item WHERE ItemLookupCode = 'HOSE-K25'"));
            Assert.Equal(19.5m, Convert.ToDecimal(central.Scalar("SELECT PriceA FROM Item WHERE ItemLookupCode = 'HOSE-K25'")));
            Assert.Equal(7.25m, Convert.ToDecimal(central.Scalar("SELECT Cost FROM Item WHERE ItemLookupCode = 'HOSE-K25'")));
        }

        /// <summary>
        /// An existing item whose category is not its department's first, with a mix and match
        /// quantity discount, its description changed and saved: its category and discount are kept
        /// (the card fills the department, category and discount tab from the item).
        /// </summary>
        [Fact]
        public void ExistingItemChangedInItsCardKeepsItsCategoryAndQuantityDiscount()
        {
            var department = Convert.ToInt32(central.Scalar("INSERT INTO Department (Code, Name) VALUES ('GK', 'Garden K'); SELECT ID FROM Department WHERE Code = 'GK'"));
            central.Scalar("INSERT INTO Category (Code, Name, DepartmentID) VALUES ('GKH', 'Hoses K', " + department + ")");
            var category = Convert.ToInt32(central.Scalar("INSERT INTO Category (Code, Name, DepartmentID) VALUES ('GKS', 'Sprinklers K', " + department + "); SELECT ID FROM Category WHERE Code = 'GKS'"));
            var discount = Convert.ToInt32(central.Scalar("INSERT INTO QuantityDiscount (Description, Type) VALUES ('Any 3 K', 1); SELECT ID FROM QuantityDiscount WHERE Description = 'Any 3 K'"));
            central.Scalar("INSERT INTO Item (ItemLookupCode, Description, ItemType, DepartmentID, CategoryID, QuantityDiscountID, SyncGuid) VALUES ('SPRK-K1', 'Sprinkler', 0, "
                + department + ", " + category + ", " + discount + ", '7c41d2e9-0b5f-4a83-9e26-d1f80a3b6c57')");
            ChangeDescription("SPRK-K1", "Sprinkler", "Sprinkler, round");
            Assert.Equal("Sprinkler, round", central.Scalar("SELECT Description FROM Item WHERE ItemLookupCode = 'SPRK-K1'"));
            Assert.Equal(department, Convert.ToInt32(central.Scalar("SELECT DepartmentID FROM Item WHERE ItemLookupCode = 'SPRK-K1'")));
            Assert.Equal(category, Convert.ToInt32(central.Scalar("SELECT CategoryID FROM Item WHERE ItemLookupCode = 'SPRK-K1'")));
            Assert.Equal(discount, Convert.ToInt32(central.Scalar("SELECT QuantityDiscountID FROM Item WHERE ItemLookupCode = 'SPRK-K1'")));
        }

        /// <summary>
        /// An existing item with a supplier: a supplier cost added on its purchase tab (the cost
        /// group's "Add", the supplier cost dialog's save) is saved with the item.
        /// </summary>
        [Fact]
        public void SupplierCostAddedInTheCardOfAnExistingItemIsSaved()
        {
            var supplier = Convert.ToInt32(central.Scalar("INSERT INTO Supplier (Code, SupplierName) VALUES ('SCK', 'Cost supplies K'); SELECT ID FROM Supplier WHERE Code = 'SCK'"));
            central.Scalar("IF NOT EXISTS (SELECT * FROM Currency) INSERT INTO Currency (Code, Description) VALUES ('SCKC', 'Crown K')");
            central.Scalar("INSERT INTO Item (ItemLookupCode, Description, ItemType, SyncGuid) VALUES ('RAKE-K1', 'Rake', 0, '2d8e4b71-6f3a-4c05-8b9d-e1a7c35f0d42')");
            var item = Convert.ToInt32(central.Scalar("SELECT ID FROM Item WHERE ItemLookupCode = 'RAKE-K1'"));
            central.Scalar("INSERT INTO SupplierList (ItemID, SupplierID) VALUES (" + item + ", " + supplier + ")");
            var step = 0;
            ChangeDescription("RAKE-K1", "Rake", "Rake, wide", card =>
            {
                var dialog = Application.OpenForms.OfType<frmItemPrice>().FirstOrDefault(f => f.Visible);
                var currency = dialog == null ? null : ItemsTests.Find<UltraComboEditor>(dialog, "cmbCurrency");
                if (step == 0 && All(card).OfType<ToolStrip>().SelectMany(t => t.Items.OfType<ToolStripItem>())
                    .LastOrDefault(i => i.Text == AppResource.BTN_ADD && i.Enabled && i.Available) is ToolStripItem add)
                {
                    step = 1;
                    Later(card, add.PerformClick);
                }
                else if (step == 1 && currency?.SelectedItem != null && Save(dialog) != null)
                {
                    step = 2;
                    ((UltraCurrencyEditor)dialog.Controls.Find("numUnitCost", true)[0]).Value = 4.75m;
                    Later(dialog, Save(dialog).PerformClick);
                }
                return step == 2 && dialog == null;
            });
            Assert.Equal(supplier, Convert.ToInt32(central.Scalar("SELECT SupplierID FROM POC_ItemPrice WHERE ItemID = " + item)));
            Assert.Equal(4.75m, Convert.ToDecimal(central.Scalar("SELECT UnitCost FROM POC_ItemPrice WHERE ItemID = " + item)));
        }

        /// <summary>
        /// The supplier cost dialog, as the item card's "Add" opens it for an item that already has
        /// a cost of the supplier in its first currency (no unit, minimum or starting date): the
        /// same entry saved again is refused with the dialog's message, and the dialog stays open.
        /// </summary>
        [Fact]
        public void SupplierCostDialogRefusesACostTheItemAlreadyHas()
        {
            var supplier = Convert.ToInt32(central.Scalar("INSERT INTO Supplier (Code, SupplierName) VALUES ('SCD', 'Cost twins'); SELECT ID FROM Supplier WHERE Code = 'SCD'"));
            central.Scalar("IF NOT EXISTS (SELECT * FROM Currency) INSERT INTO Currency (Code, Description) VALUES ('SCKC', 'Crown K')");
            var currency = Convert.ToInt32(central.Scalar("SELECT MIN(ID) FROM Currency"));
            var context = new ItemPriceDetailContext
            {
                ID = 0,
                FormName = "TWIN-1 - Twin",
                lstSuppliers = new[] { new SupplierListViewModel { SupplierId = supplier, SupplierCode = "SCD" } },
                lstSupplierCost = new List<SupplierCostViewModel> { new SupplierCostViewModel { SupplierID = supplier, CurrencyID = currency } },
                lstUOM = new List<MELDADEX.Central.Models.IdCodeName>()
            };
            // The message box is closed and its text kept; the dialog is cancelled once it has shown
            // one, or after 30 s.
            var messages = new List<string>();
            var saved = false;
            var deadline = DateTime.Now.AddSeconds(30);
            DialogResult result;
            using (var dialog = new frmItemPrice(context))
            using (var timer = new Timer { Interval = 100 })
            {
                timer.Tick += (s, e) =>
                {
                    foreach (var box in Application.OpenForms.Cast<Form>().Where(f => f.Text == CentralResource.LBL_CENTRAL_OPR_MANAGER).ToList())
                    {
                        messages.Add((string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(box));
                        box.Close();
                    }
                    var currencies = ItemsTests.Find<UltraComboEditor>(dialog, "cmbCurrency");
                    if (messages.Count > 0 || DateTime.Now > deadline)
                        dialog.DialogResult = DialogResult.Cancel;
                    else if (!saved && dialog.Text.StartsWith("Item Cost") && Index(currencies, currency) >= 0 && Save(dialog) != null)
                    {
                        saved = true;
                        currencies.SelectedIndex = Index(currencies, currency);
                        Later(dialog, Save(dialog).PerformClick);
                    }
                };
                timer.Start();
                result = dialog.ShowDialog();
            }
            Assert.Equal(new[] { "Must be uniqe Record !!" }, messages);
            Assert.Equal(DialogResult.Cancel, result);
        }

        /// <summary>
        /// An existing item without a discount: the price table option of its discount tab, a row of the
        /// table (a quantity and its price) typed in and saved: the table is saved as the item's discount.
        /// </summary>
        [Fact]
        public void PriceTableDiscountEnteredInTheCardOfAnExistingItemIsSaved()
        {
            central.Scalar("INSERT INTO Item (ItemLookupCode, Description, ItemType, SyncGuid) VALUES ('SEED-K1', 'Seeds', 0, '9a3c6e14-2b7d-4f58-a0c1-5e8d2f7b4c93')");
            var step = 0;
            ChangeDescription("SEED-K1", "Seeds", "Seeds, mixed", card =>
            {
                var table = (UltraGrid)card.Controls.Find("grdPriceTable", true)[0];
                // The card's load has ended once its toolbar is enabled again.
                if (step == 0 && All(card).OfType<ToolStrip>().Any(t => t.Enabled && t.Items.OfType<ToolStripItem>().Any(i => i.Text == AppResource.TOOL_BTN_SAVE1)))
                {
                    step = 1;
                    ((RadioButton)card.Controls.Find("optQtyDiscount", true)[0]).Checked = true;
                }
                else if (step == 1 && table.Enabled)
                {
                    step = 2;
                    table.Rows[0].Cells["Quantity"].Value = 6d;
                    table.Rows[0].Cells["Unit Price"].Value = 2.25m;
                }
                return step == 2;
            });
            var discount = Convert.ToInt32(central.Scalar("SELECT QuantityDiscountID FROM Item WHERE ItemLookupCode = 'SEED-K1'"));
            Assert.NotEqual(0, discount);
            Assert.Equal(0, Convert.ToInt32(central.Scalar("SELECT Type FROM QuantityDiscount WHERE ID = " + discount)));
            Assert.Equal(6d, Convert.ToDouble(central.Scalar("SELECT Quantity1 FROM QuantityDiscount WHERE ID = " + discount)));
            Assert.Equal(2.25m, Convert.ToDecimal(central.Scalar("SELECT Price1 FROM QuantityDiscount WHERE ID = " + discount)));
        }

        /// <summary>
        /// The item double-clicked in the items grid, its description changed in the standard card
        /// (after the first step, when given, has ended) and saved; asserts that the card closes itself
        /// after its save.
        /// </summary>
        private static void ChangeDescription(string code, string description, string changed, Func<Form, bool> first = null)
        {
            var grid = new GridForm(DataSourceKind.Items);
            var deadline = DateTime.Now.AddSeconds(60);
            var typed = false;
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                var card = Application.OpenForms.OfType<StandardItemDetailForm>().FirstOrDefault();
                if (DateTime.Now > deadline)
                    Application.OpenForms.Cast<Form>().Where(f => f != grid).ToList().ForEach(f => { f.AutoValidate = AutoValidate.Disable; f.Dispose(); });
                else if (card == null || !card.Visible || !ItemSaveTests.OpenPurchaseTab(card) || (first != null && !first(card)))
                    return;
                else if (!typed && card.Controls.Find("txtDescription", true)[0].Text == description)
                {
                    Type(card, "txtDescription", changed);
                    typed = true;
                }
                else if (typed && Save(card) is ToolStripItem save)
                {
                    typed = false;
                    card.BeginInvoke((Action)save.PerformClick);
                }
            };
            try
            {
                timer.Start();
                grid.Show();
                var list = (UltraGrid)grid.Controls.Find("listGrid", true)[0];
                UltraGridRow row = null;
                CentralDatabase.PumpUntil(() => (row = list.Rows.Cast<UltraGridRow>().FirstOrDefault(r => r.Cells.Any(c => code.Equals(c.Value)))) != null);
                list.ActiveRow = row;
                typeof(DataGridView).GetMethod("OnCellDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(All(list).OfType<DataGridView>().Single(), new object[] { new DataGridViewCellEventArgs(0, list.Rows.IndexOf(row)) });
                Assert.True(DateTime.Now < deadline, "the card closes itself after its save");
            }
            finally
            {
                timer.Dispose();
                grid.Dispose();
            }
        }

        /// <summary>
        /// The items grid's "New" and the item type dialog's OK (a standard item); once the card has
        /// loaded, the step runs on each tick. The message boxes shown are closed and their texts kept;
        /// the forms still open after 60 s are disposed. Tells whether the card closed before that.
        /// </summary>
        private static bool NewItem(Action<Form> step, List<string> messages)
        {
            var grid = new GridForm(DataSourceKind.Items);
            var deadline = DateTime.Now.AddSeconds(60);
            var loaded = false;
            Exception error = null;
            // The message boxes are closed by a timer of their own, as a user closes them.
            var closer = new Timer { Interval = 100 };
            closer.Tick += (s, e) =>
            {
                foreach (var box in Application.OpenForms.Cast<Form>().Where(f => f.Text == CentralResource.LBL_CENTRAL_OPR_MANAGER).ToList())
                {
                    // Mono's message box draws its text, kept in a field.
                    messages.Add((string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(box));
                    box.Close();
                }
            };
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                var open = Application.OpenForms.Cast<Form>().Where(f => f.Visible && f != grid).ToList();
                var chooser = open.OfType<ItemTypeForm>().FirstOrDefault();
                var card = open.OfType<StandardItemDetailForm>().FirstOrDefault();
                if (DateTime.Now > deadline)
                    open.ForEach(f => { f.AutoValidate = AutoValidate.Disable; f.Dispose(); });
                else if (chooser != null)
                    ((Button)chooser.Controls.Find("btnOk", true)[0]).PerformClick();
                else if (card != null && (loaded || (loaded = Save(card) != null && ItemSaveTests.OpenPurchaseTab(card))))
                {
                    // An exception thrown out of a tick stops Mono's timer for good: it is kept and thrown after.
                    try { step(card); }
                    catch (Exception ex) { error = error ?? ex; }
                }
            };
            try
            {
                timer.Start();
                closer.Start();
                grid.Show();
                CentralDatabase.PumpUntil(() => ((Infragistics.Win.UltraWinGrid.UltraGrid)grid.Controls.Find("listGrid", true)[0]).DataSource != null);
                ItemsTests.Click(grid, AppResource.LBL_NEW);
                if (error != null)
                    throw new InvalidOperationException("a step failed", error);
                return DateTime.Now < deadline;
            }
            finally
            {
                timer.Dispose();
                closer.Dispose();
                grid.Dispose();
            }
        }

        /// <summary>
        /// Clicks after the tick (a click that opens a message box must not run inside it), under the
        /// loop's synchronization context, as a user's click runs.
        /// </summary>
        private static void Later(Control owner, Action click)
        {
            var context = System.Threading.SynchronizationContext.Current;
            owner.BeginInvoke((Action)(() =>
            {
                System.Threading.SynchronizationContext.SetSynchronizationContext(context);
                click();
            }));
        }

        /// <summary>The index of the combo's entry with this value, or -1.</summary>
        private static int Index(UltraComboEditor combo, int value)
        {
            for (var i = 0; i < combo.Items.Count; i++)
                if (value.Equals(combo.Items[i].DataValue))
                    return i;
            return -1;
        }

        private static ToolStripItem Save(Form card) => Tool(card, AppResource.TOOL_BTN_SAVE1);

        /// <summary>The card's enabled and visible toolbar button with this caption, or null.</summary>
        private static ToolStripItem Tool(Form card, string caption)
        {
            return All(card).OfType<ToolStrip>().Where(t => t.Enabled).SelectMany(t => t.Items.OfType<ToolStripItem>())
                .FirstOrDefault(i => i.Text == caption && i.Enabled && i.Available);
        }

        /// <summary>Types the text into the card's box as a user does (the card counts a change only in a box the user has entered).</summary>
        private static void Type(Form card, string box, string text)
        {
            var editor = card.Controls.Find(box, true)[0];
            Enter(editor);
            editor.Text = text;
        }

        private static void Enter(Control editor)
        {
            typeof(Control).GetMethod("OnEnter", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(editor, new object[] { EventArgs.Empty });
        }

        private static IEnumerable<Control> All(Control control)
        {
            return control.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));
        }
    }
}
