/*
 * Builds and runs an order settings window for inventory documents, with three tabs: general order
 * options, numbering masks for five document kinds, and matrix layout. Initialize creates every
 * Infragistics control in code, places it on its tab, wires the event handlers and hooks the card
 * toolbar; it must run before the form loads. IInventoryOrderSettingViewModel is implemented by
 * reading and writing control state directly, so the property values always reflect what is on
 * screen. On load the combo lists are filled before the controller initializes the view. After
 * that, mask buttons, next-number editors and the SAVE1 toolbar tool feed edits back into the
 * shared mask list and then to the controller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using MELDADEX.APP.Resources;
using MELDADEX.Central.Manager.UiControllers;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.WinBase;
using MELDADEX.Central.Manager.WinUI.Forms;
using MELDADEX.Central.Manager.WinUI.Properties;
using MELDADEX.Central.Models;
using MELDADEX.Central.Models.Enums;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinToolbars;

namespace MELDADEX.Central.Manager.WinUI.ViewManagers
{
    /// <summary>
    /// Acts as both the view builder and the view model the controller receives: every interface
    /// property reads or writes a control or a mask entry, and the controller itself is never asked
    /// for state here. Because the controls are created in Initialize and not in the constructor,
    /// none of the interface properties can be used until Initialize has run.
    /// </summary>
    public sealed class InventoryOrderSettingDetailViewManager : IViewManager<InventoryOrderSettingForm>, IInventoryOrderSettingViewModel
    {
        /// <summary>
        /// Mask entries set through the Mask property. Positions 0 to 4 are treated as purchase
        /// order, transfer in, transfer out, invoice and credit note by DisplayMaskDetails and by
        /// the button handlers. The next-number handlers instead look entries up by Type 0 to 4, so
        /// the list order and the Type values must agree for both paths to hit the same entry.
        /// </summary>
        private List<MaskViewModel> _mask;
        /// <summary>
        /// Supplies the toolbar and change tracking; it is initialized inside Initialize before any
        /// toolbar tool is touched, because the tools are looked up on its ToolBar.
        /// </summary>
        private readonly BaseCardViewManager _cardViewManager;
        /// <summary>
        /// Receives this object on form load and handles saving and record navigation from the
        /// toolbar.
        /// </summary>
        private readonly InventoryOrderSettingDetailController _controller;
        /// <summary>
        /// Set in Initialize. It owns the mask dialogs and is closed after a successful save.
        /// </summary>
        private InventoryOrderSettingForm _form;
        /// <summary>
        /// All control fields from here down are null until Initialize creates them.
        /// </summary>
        private Infragistics.Win.UltraWinTabControl.UltraTabControl ultraTab;
        private Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage ultraTabSharedControlsPage1;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl1;
        private UltraPanel ultraPanel1;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl2;
        private UltraPanel ultraPanel2;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl3;
        private UltraPanel ultraPanel3;
        private UltraCheckEditor chkCheckMPQ;
        private UltraCheckEditor chkKitReorder;
        private UltraCheckEditor chkChildReorder;
        private UltraCheckEditor chkBlockShippingTO;
        private UltraCheckEditor chkDisableOrderNumberEditing;
        private UltraComboEditor cmbSortEntries;
        private UltraCheckEditor chkBlockPurchaseOrder;
        private UltraCheckEditor chkHideCostOnPO;
        private UltraCheckEditor chkHideCostOnTO;
        private UltraCheckEditor chkHideCostOnTI;
        private UltraCheckEditor chkDoNotAllowChangePOWhenShipped;
        private UltraLabel lblSortEntries;
        private UltraCheckEditor chkPlaceOrder;
        /// <summary>
        /// Two-item option set; index 0 is the ascending choice and index 1 the descending one, and
        /// the Ascending property depends on that order.
        /// </summary>
        private UltraOptionSet optAscDesc;
        private UltraLabel lblExample;
        private UltraLabel lblNextNumber;
        /// <summary>
        /// The five numeric editors named txtNumebr* hold the next number for each mask row. Each
        /// one writes its value back into the matching mask entry through its ValueChanged handler.
        /// </summary>
        private UltraNumericEditor txtNumebrPO;
        private UltraTextEditor txtTransferIn1;
        private UltraTextEditor txtTransferOut1;
        private UltraTextEditor txtPurchaseOrder1;
        private UltraTextEditor txtExampleCrNo;
        private UltraButton btnInvoice;
        private UltraNumericEditor txtNumebrTI;
        private UltraTextEditor txtInvoice;
        private UltraButton btnCreditNote1;
        private UltraLabel lblCreditNote1;
        private UltraLabel lblPurchaseOrder1;
        private UltraTextEditor txtExampleInv;
        private UltraButton btnTransferOut1;
        private UltraNumericEditor txtNumebrTo;
        private UltraLabel lblMask;
        private UltraTextEditor txtCreditNote1;
        private UltraTextEditor txtExamplePO;
        private UltraLabel lblInvoice;
        private UltraLabel lblTransferIn1;
        private UltraTextEditor txtExampleTO;
        private UltraButton btnTransferIn1;
        private UltraNumericEditor txtNumebrInv;
        private UltraNumericEditor txtNumebrCredit;
        private UltraButton btnPurchaseOrder1;
        private UltraTextEditor txtExampleTI;
        private UltraLabel lblTransferOut1;
        /// <summary>
        /// Column count for the matrix tab, limited to 2 through 16 in Initialize.
        /// </summary>
        private UltraNumericEditor numMtxColumns;
        private UltraComboEditor cmbMatrixDim3;
        private UltraLabel ultraLabel13;
        private UltraLabel ultraLabel12;
        private UltraLabel ultraLabel11;
        private UltraCheckEditor chkHideMatrixHeader;
        private UltraComboEditor cmbMatrixDim2;
        private UltraLabel ultraLabel7;

        /// <summary>
        /// Stores the collaborators only. No control exists yet, so Initialize must be called
        /// before the form is shown or any view-model property is touched.
        /// </summary>
        public InventoryOrderSettingDetailViewManager(BaseCardViewManager cardViewManager, InventoryOrderSettingDetailController controller)
        {
            this._cardViewManager = cardViewManager;
            this._controller = controller;
        }
        /// <summary>
        /// Backed directly by the auto-release check box, so reading it returns whatever the user
        /// has ticked at that moment.
        /// </summary>
        bool IInventoryOrderSettingViewModel.PlaceOrderOnRelease
        {
            get => this.chkPlaceOrder.Checked;
            set => this.chkPlaceOrder.Checked = value;
        }
        /// <summary>
        /// Uses the combo's SelectedIndex, not its data value. FillSortEntries adds items with data
        /// values 0 to 9 in that same order, so index and data value coincide; setting an index
        /// beyond the filled items selects nothing meaningful.
        /// </summary>
        int IInventoryOrderSettingViewModel.SortEntries
        {
            get => this.cmbSortEntries.SelectedIndex;
            set => this.cmbSortEntries.SelectedIndex = value;
        }
        /// <summary>
        /// Each check-box-backed property here is a direct pass-through of the Checked state, with
        /// no conversion.
        /// </summary>
        bool IInventoryOrderSettingViewModel.BlockShippingTO
        {
            get => this.chkBlockShippingTO.Checked;
            set => this.chkBlockShippingTO.Checked = value;
        }
        bool IInventoryOrderSettingViewModel.DisableOrderNumberEditing
        {
            get => this.chkDisableOrderNumberEditing.Checked;
            set => this.chkDisableOrderNumberEditing.Checked = value;

        }
        bool IInventoryOrderSettingViewModel.BlockPurchaseOrder
        {
            get => this.chkBlockPurchaseOrder.Checked;
            set => this.chkBlockPurchaseOrder.Checked = value;

        }
        bool IInventoryOrderSettingViewModel.ItemChildReorder
        {
            get => this.chkChildReorder.Checked;
            set => this.chkChildReorder.Checked = value;

        }
        bool IInventoryOrderSettingViewModel.ItemKitReorder
        {
            get => this.chkKitReorder.Checked;
            set => this.chkKitReorder.Checked = value;

        }
        bool IInventoryOrderSettingViewModel.ItemCheckMPQ
        {
            get => this.chkCheckMPQ.Checked;
            set => this.chkCheckMPQ.Checked = value;

        }
        /// <summary>
        /// The getter is true only when the first option (index 0) is checked. The setter converts
        /// the bool to a number: true gives 1, which maps to index 0 (ascending); false gives 0,
        /// which maps to index 1 (descending). The option items' DataValue is never consulted.
        /// </summary>
        bool IInventoryOrderSettingViewModel.Ascending
        {
            get => this.optAscDesc.CheckedIndex == 0;
            set => this.optAscDesc.CheckedIndex = Convert.ToInt16(value) == 1 ? 0 : 1;

        }
        /// <summary>
        /// Converts the numeric editor's boxed Value to int. Setting a value outside the editor's 2
        /// to 16 range is left to the editor to handle.
        /// </summary>
        int IInventoryOrderSettingViewModel.MatixLayoutCol
        {
            get => Convert.ToInt32(this.numMtxColumns.Value);
            set => this.numMtxColumns.Value = value;

        }
        /// <summary>
        /// Reads and writes the combo's data value rather than its index. FillSortEntries gives
        /// this combo data values 0 and 1, one for each row/column arrangement of two dimensions.
        /// </summary>
        int IInventoryOrderSettingViewModel.MatixLayout2
        {
            get => Convert.ToInt32(this.cmbMatrixDim2.Value);
            set => this.cmbMatrixDim2.Value = value;

        }
        /// <summary>
        /// Same data-value mapping as the two-dimension combo, over six items with data values 0 to
        /// 5, one per ordering of three dimensions.
        /// </summary>
        int IInventoryOrderSettingViewModel.MatixLayout3
        {
            get => Convert.ToInt32(this.cmbMatrixDim3.Value);
            set => this.cmbMatrixDim3.Value = value;

        }
        bool IInventoryOrderSettingViewModel.HideMatrixGeader
        {
            get => this.chkHideMatrixHeader.Checked;
            set => this.chkHideMatrixHeader.Checked = value;

        }

        /// <summary>
        /// Plain auto-property with no control behind it; it only keeps whatever value the caller
        /// last assigned.
        /// </summary>
        bool IInventoryOrderSettingViewModel.IsEnableAdvPOP { get; set; }

        /// <summary>
        /// Exposes the shared mask list. The getter returns the same list instance held in the
        /// field, so edits made through the handlers are visible to whoever reads it.
        /// </summary>
        List<MaskViewModel> IInventoryOrderSettingViewModel.Mask
        {
            get => this._mask;
            // Assigning a new list repopulates the Mask tab at once. The field is set before
            // DisplayMaskDetails runs, so any next-number ValueChanged handler raised while the
            // editors are filled looks up entries in the new list and not the previous one.
            set
            {
                this._mask = value;
                this.DisplayMaskDetails(this._mask);
            }
        }

        /// <summary>
        /// The three hide-cost properties each map one check box, for purchase orders, transfer in
        /// and transfer out respectively.
        /// </summary>
        bool IInventoryOrderSettingViewModel.HideCostInformationInPurchaseOrder
        {
            get => this.chkHideCostOnPO.Checked;
            set => this.chkHideCostOnPO.Checked = value;
        }
        
        bool IInventoryOrderSettingViewModel.HideCostInformationInTransferIn
        {
            get => this.chkHideCostOnTI.Checked;
            set => this.chkHideCostOnTI.Checked = value;
        }
        bool IInventoryOrderSettingViewModel.HideCostInformationInTransferOut
        {
            get => this.chkHideCostOnTO.Checked;
            set => this.chkHideCostOnTO.Checked = value;
            
        }
        /// <summary>
        /// Backed by the check box placed last on the global options tab.
        /// </summary>
        bool IInventoryOrderSettingViewModel.DoNotAllowChangePOWhenShipped { 
            get => this.chkDoNotAllowChangePOWhenShipped.Checked;
            set => this.chkDoNotAllowChangePOWhenShipped.Checked = value;
        }
        /// <summary>
        /// Fills the Mask tab purely by list position. The first five entries go to the purchase
        /// order, transfer in, transfer out, invoice and credit note rows. Any further entries are
        /// ignored, and with fewer than five the remaining rows keep their previous values. An
        /// empty list changes nothing.
        /// </summary>
        private void DisplayMaskDetails(List<MaskViewModel> mask)
        {
            // Position counter that picks the row. It counts every entry, including those past the
            // fifth, which fall through to the default branch.
            var count = 0;
            foreach (var item in mask)
            {
                switch (count)
                {
                    // For each row, the mask code goes in the disabled text box, a preview built
                    // by GetNewMaskOrder goes in the example box, and StartNumber goes in the
                    // next-number editor.
                    case 0:
                        this.txtPurchaseOrder1.Value = item.Mask;
                        this.txtExamplePO.Value = this.GetNewMaskOrder(item);
                        this.txtNumebrPO.Value = item.StartNumber;
                        break;
                    case 1:
                        this.txtTransferIn1.Value = item.Mask;
                        this.txtExampleTI.Value = this.GetNewMaskOrder(item);
                        this.txtNumebrTI.Value = item.StartNumber;
                        break;
                    case 2:
                        this.txtTransferOut1.Value = item.Mask;
                        this.txtExampleTO.Value = this.GetNewMaskOrder(item);
                        this.txtNumebrTo.Value = item.StartNumber;
                        break;
                    case 3:
                        this.txtInvoice.Value = item.Mask;
                        this.txtExampleInv.Value = this.GetNewMaskOrder(item);
                        this.txtNumebrInv.Value = item.StartNumber;
                        break;
                    case 4:
                        this.txtCreditNote1.Value = item.Mask;
                        this.txtExampleCrNo.Value = this.GetNewMaskOrder(item);
                        this.txtNumebrCredit.Value = item.StartNumber;
                        break;
                    default:
                        break;
                }
                count++;
            }
        }
        /// <summary>
        /// Turns a mask code string into a sample number for preview. The mask is read as a
        /// sequence of two-character tokens. C1, C2 and C3 insert the entry's constants, SN inserts
        /// eight zeros, SI inserts three zeros, DA inserts today's date and TI inserts the current
        /// time. The separator, if any, is removed from the code first and then re-inserted between
        /// output parts.
        /// </summary>
        public string GetNewMaskOrder(MaskViewModel mask)
        {
            var str = new StringBuilder();
            // Works on a copy of the code, because the loop consumes it two characters at a time.
            var lable = mask.Mask;
            // A separator made only of spaces counts as no separator. It is neither stripped from
            // the code nor re-inserted into the output.
            if (mask.Seperator.Trim().Length > 0)
            {
                lable = lable.Replace(mask.Seperator, "");
            }
            // Example: Mask "C1-DA-SN" with separator "-" and Constant1 "PO" becomes the code
            // "C1DASN". The loop then emits "PO", then "-" plus the six-digit date, then "-" plus
            // "00000000", for a preview of "PO-<ddMMyy>-00000000".
            while (lable.Length > 0)
            {
                // The separator goes in only once something has already been written, so the
                // preview never starts with one. It is added before each later token, including an
                // unrecognised token that then adds nothing, which leaves a trailing separator.
                if (mask.Seperator.Trim().Length > 0 & str.Length > 0)
                {
                    str.Append(mask.Seperator);
                }
                // The token is always exactly the first two remaining characters; codes are
                // expected to be made entirely of these two-character units.
                switch (lable.Substring(0, 2))
                {
                    case "C1":
                        str.Append(mask.Constant1);
                        break;
                    case "C2":
                        str.Append(mask.Constant2);
                        break;
                    case "C3":
                        str.Append(mask.Constant3);
                        break;
                    // Stands in for the sequence part with a fixed width of eight zeros, not the
                    // actual next number from the editor.
                    case "SN":
                        str.Append(new string(Convert.ToChar("0"), 8));
                        break;
                    // Fixed three-zero placeholder, also independent of any stored value.
                    case "SI":
                        str.Append(new string(Convert.ToChar("0"), 3));
                        break;
                    // Current local date as day, month and two-digit year with no separators, six
                    // digits in total.
                    case "DA":
                        str.Append(DateTime.Now.ToString("ddMMyy"));
                        break;
                    // Current local time in 24-hour form, for example 14:05:09 becomes "140509".
                    case "TI":
                        str.Append(DateTime.Now.ToString("HHmmss"));
                        break;
                    // Unknown tokens add nothing but are still consumed below, so the loop keeps
                    // advancing.
                    default:
                        break;
                }
                // Drops the token just handled; the loop ends when the code is used up.
                lable = lable.Remove(0, 2);
            }
            return str.ToString();
        }
        /// <summary>
        /// Runs when the form's Load event fires. The combo items are added before the controller
        /// initializes the view, so the SortEntries index and the matrix data values it sets refer
        /// to items that already exist. The async void signature means exceptions from
        /// InitializeAsync surface through the UI synchronization context rather than to a caller.
        /// </summary>
        private async void OnFormLoadAsync(object sender, EventArgs e)
        {
            this.FillSortEntries();
            await _controller.InitializeAsync(this);
        }
        /// <summary>
        /// Clears and refills the three combos, so calling it again does not duplicate items.
        /// </summary>
        private void FillSortEntries()
        {
            // Sort options get data values 0 to 9 in the same order they are added, which keeps
            // SelectedIndex equal to the data value used by SortEntries.
            this.cmbSortEntries.Items.Clear();
            this.cmbSortEntries.Items.Add(0, "None");
            this.cmbSortEntries.Items.Add(1, "Departments");
            this.cmbSortEntries.Items.Add(2, "Categories");
            this.cmbSortEntries.Items.Add(3, "Item Cost");
            this.cmbSortEntries.Items.Add(4, "Item description");
            this.cmbSortEntries.Items.Add(5, "Item discount");
            this.cmbSortEntries.Items.Add(6, "Item quantity");
            this.cmbSortEntries.Items.Add(7, "Item Lookup Code");
            this.cmbSortEntries.Items.Add(8, "Supplier code");
            this.cmbSortEntries.Items.Add(9, "Item Quantity On Hand");

            // The interpolated braces hold integer constants, so the two items read "Row - 1,
            // Column - 2" and "Row - 2, Column - 1", with data values 0 and 1.
            this.cmbMatrixDim2.Items.Clear();
            this.cmbMatrixDim2.Items.Add(0, $"Row - {1}, Column - {2}");
            this.cmbMatrixDim2.Items.Add(1, $"Row - {2}, Column - {1}");

            // Six items, one for each ordering of dimensions 1, 2 and 3 across row, column and
            // selector, with data values 0 to 5 matching MatixLayout3.
            this.cmbMatrixDim3.Items.Clear();
            this.cmbMatrixDim3.Items.Add(0, $"Row - {1}, Column - {2}, Selector - {3}");
            this.cmbMatrixDim3.Items.Add(1, $"Row - {1}, Column - {3}, Selector - {2}");
            this.cmbMatrixDim3.Items.Add(2, $"Row - {2}, Column - {3}, Selector - {1}");
            this.cmbMatrixDim3.Items.Add(3, $"Row - {2}, Column - {1}, Selector - {3}");
            this.cmbMatrixDim3.Items.Add(4, $"Row - {3}, Column - {1}, Selector - {2}");
            this.cmbMatrixDim3.Items.Add(5, $"Row - {3}, Column - {2}, Selector - {1}");
        }
        /// <summary>
        /// Shows the mask editor modally with this form as owner and passes it the entry object
        /// itself. Callers re-read that same entry afterwards to refresh the preview.
        /// </summary>
        private void OpenMaskForm(MaskViewModel mask, MaskOrderType orderType)
        {
            var form = new MaskOrderForm(mask, orderType) { Owner = _form };
            if (form.ShowDialog() == DialogResult.OK)
            {
                // Enables the main save tool only when the dialog returns OK. Cancelling leaves
                // the save button as it was.
                this._cardViewManager.ToolBar.Tools["SAVE1"].SharedProps.Enabled = true;
            }
        }

        /// <summary>
        /// Opens the dialog for list position 0 but refreshes from the entry whose Type is 0. These
        /// are the same object only when the list is ordered by Type. The text and preview are
        /// refreshed whether the dialog was confirmed or cancelled.
        /// </summary>
        private void PurchaseOrder1Click(object sender, EventArgs e)
        {
            this.OpenMaskForm(this._mask[0], MaskOrderType.PO);
            var viewModel = this._mask.SingleOrDefault((a) => a.Type == 0);
            this.txtPurchaseOrder1.Value = viewModel.Mask;
            this.txtExamplePO.Value = this.GetNewMaskOrder(viewModel);
        }

        /// <summary>
        /// Credit note row: position 4 and Type 4, refreshed the same way as the purchase order
        /// row.
        /// </summary>
        private void CreditNote1Click(object sender, EventArgs e)
        {
            this.OpenMaskForm(this._mask[4], MaskOrderType.CreditNote);
            var viewModel = this._mask.SingleOrDefault((a) => a.Type == 4);
            this.txtCreditNote1.Value = viewModel.Mask;
            this.txtExampleCrNo.Value = this.GetNewMaskOrder(viewModel);
        }

        /// <summary>
        /// Invoice row: position 3 and Type 3.
        /// </summary>
        private void Invoice1Click(object sender, EventArgs e)
        {
            this.OpenMaskForm(this._mask[3], MaskOrderType.Invoice);
            var viewModel = this._mask.SingleOrDefault((a) => a.Type == 3);
            this.txtInvoice.Value = viewModel.Mask;
            this.txtExampleInv.Value = this.GetNewMaskOrder(viewModel);
        }

        /// <summary>
        /// Transfer-in row: position 1 and Type 1.
        /// </summary>
        private void TransferIn1Click(object sender, EventArgs e)
        {
            this.OpenMaskForm(this._mask[1], MaskOrderType.TI);
            var viewModel = this._mask.SingleOrDefault((a) => a.Type == 1);
            this.txtTransferIn1.Value = viewModel.Mask;
            this.txtExampleTI.Value = this.GetNewMaskOrder(viewModel);
        }

        /// <summary>
        /// Transfer-out row: position 2 and Type 2.
        /// </summary>
        private void TransferOut1Click(object sender, EventArgs e)
        {
            this.OpenMaskForm(this._mask[2], MaskOrderType.TO);
            var viewModel = this._mask.SingleOrDefault((a) => a.Type == 2);
            this.txtTransferOut1.Value = viewModel.Mask;
            this.txtExampleTO.Value = this.GetNewMaskOrder(viewModel);
        }

        /// <summary>
        /// Copies the editor's value into StartNumber as a 64-bit integer on the entry with Type 0.
        /// The change is made on the shared list object, so a later save sees it without any extra
        /// step. This also runs when DisplayMaskDetails fills the editor, if the editor raises
        /// ValueChanged for that assignment.
        /// </summary>
        private void TxtNumebrPO_ValueChanged(object sender, EventArgs e)
        {
            var item = this._mask.SingleOrDefault((a) => a.Type == 0);
            item.StartNumber = Convert.ToInt64(this.txtNumebrPO.Value);
        }

        /// <summary>
        /// Same write-back for the transfer-in entry, Type 1.
        /// </summary>
        private void TxtNumebrTI_ValueChanged(object sender, EventArgs e)
        {
            var item = this._mask.SingleOrDefault((a) => a.Type == 1);
            item.StartNumber = Convert.ToInt64(this.txtNumebrTI.Value);
        }

        /// <summary>
        /// Same write-back for the transfer-out entry, Type 2.
        /// </summary>
        private void TxtNumebrTo_ValueChanged(object sender, EventArgs e)
        {
            var item = this._mask.SingleOrDefault((a) => a.Type == 2);
            item.StartNumber = Convert.ToInt64(this.txtNumebrTo.Value);
        }

        /// <summary>
        /// Same write-back for the invoice entry, Type 3.
        /// </summary>
        private void TxtNumebrInv_ValueChanged(object sender, EventArgs e)
        {
            var item = this._mask.SingleOrDefault((a) => a.Type == 3);
            item.StartNumber = Convert.ToInt64(this.txtNumebrInv.Value);
        }

        /// <summary>
        /// Same write-back for the credit note entry, Type 4.
        /// </summary>
        private void TxtNumebrCredit_ValueChanged(object sender, EventArgs e)
        {
            var item = this._mask.SingleOrDefault((a) => a.Type == 4);
            item.StartNumber = Convert.ToInt64(this.txtNumebrCredit.Value);
        }

        /// <summary>
        /// Builds the whole window in code. It stores the form, initializes the card view manager
        /// (which the toolbar setup below relies on), creates all controls, suspends layout while
        /// setting their properties, attaches them to three tab pages and the form, wires the
        /// events, and then resumes layout. Call it once, before the form is shown: calling it
        /// again creates a second set of controls and adds the handlers again.
        /// </summary>
        public void Initialize(InventoryOrderSettingForm form, System.ComponentModel.IContainer container)
        {
            this._form = form;
            _cardViewManager.Initialize(form, container);

            // Appearance objects and tab definitions live only for this call; each is assigned to
            // exactly one control or tab below.
            Infragistics.Win.Appearance appearance27 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance28 = new Infragistics.Win.Appearance();
            Infragistics.Win.ValueListItem valueListItem2 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem3 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab1 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab2 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab4 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            // Creates every control field; before this point all of them are null.
            this.ultraTabPageControl1 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.ultraPanel1 = new Infragistics.Win.Misc.UltraPanel();
            this.optAscDesc = new Infragistics.Win.UltraWinEditors.UltraOptionSet();
            this.chkCheckMPQ = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkKitReorder = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkChildReorder = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkBlockShippingTO = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkDisableOrderNumberEditing = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkHideCostOnPO = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkHideCostOnTO = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkHideCostOnTI = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkDoNotAllowChangePOWhenShipped = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.cmbSortEntries = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.chkBlockPurchaseOrder = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.lblSortEntries = new Infragistics.Win.Misc.UltraLabel();
            this.chkPlaceOrder = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.ultraTabPageControl2 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.ultraPanel2 = new Infragistics.Win.Misc.UltraPanel();
            this.lblExample = new Infragistics.Win.Misc.UltraLabel();
            this.lblNextNumber = new Infragistics.Win.Misc.UltraLabel();
            this.txtNumebrPO = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.txtTransferIn1 = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtTransferOut1 = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtPurchaseOrder1 = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtExampleCrNo = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.btnInvoice = new Infragistics.Win.Misc.UltraButton();
            this.txtNumebrTI = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.txtInvoice = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.btnCreditNote1 = new Infragistics.Win.Misc.UltraButton();
            this.lblCreditNote1 = new Infragistics.Win.Misc.UltraLabel();
            this.lblPurchaseOrder1 = new Infragistics.Win.Misc.UltraLabel();
            this.txtExampleInv = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.btnTransferOut1 = new Infragistics.Win.Misc.UltraButton();
            this.txtNumebrTo = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.lblMask = new Infragistics.Win.Misc.UltraLabel();
            this.txtCreditNote1 = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtExamplePO = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.lblInvoice = new Infragistics.Win.Misc.UltraLabel();
            this.lblTransferIn1 = new Infragistics.Win.Misc.UltraLabel();
            this.txtExampleTO = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.btnTransferIn1 = new Infragistics.Win.Misc.UltraButton();
            this.txtNumebrInv = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.txtNumebrCredit = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.btnPurchaseOrder1 = new Infragistics.Win.Misc.UltraButton();
            this.txtExampleTI = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.lblTransferOut1 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraTabPageControl3 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.ultraPanel3 = new Infragistics.Win.Misc.UltraPanel();
            this.numMtxColumns = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.cmbMatrixDim3 = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.ultraLabel13 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel12 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel11 = new Infragistics.Win.Misc.UltraLabel();
            this.chkHideMatrixHeader = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.cmbMatrixDim2 = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.ultraLabel7 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraTab = new Infragistics.Win.UltraWinTabControl.UltraTabControl();
            this.ultraTabSharedControlsPage1 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
            ((System.ComponentModel.ISupportInitialize)(this._cardViewManager.ToolBar)).BeginInit();
            // Layout is suspended and ISupportInitialize.BeginInit is called so that property
            // changes below do not trigger repeated layout or validation. The matching
            // ResumeLayout and EndInit calls appear at the end of the method.
            this.ultraTabPageControl1.SuspendLayout();
            this.ultraPanel1.ClientArea.SuspendLayout();
            this.ultraPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.optAscDesc)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkCheckMPQ)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkKitReorder)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkChildReorder)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkBlockShippingTO)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDisableOrderNumberEditing)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbSortEntries)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkBlockPurchaseOrder)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkPlaceOrder)).BeginInit();
            this.ultraTabPageControl2.SuspendLayout();
            this.ultraPanel2.ClientArea.SuspendLayout();
            this.ultraPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtNumebrPO)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtTransferIn1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtTransferOut1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPurchaseOrder1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtExampleCrNo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtNumebrTI)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtInvoice)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtExampleInv)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtNumebrTo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCreditNote1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtExamplePO)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtExampleTO)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtNumebrInv)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtNumebrCredit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtExampleTI)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkHideCostOnPO)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkHideCostOnTO)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkHideCostOnTI)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDoNotAllowChangePOWhenShipped)).EndInit();
            this.ultraTabPageControl3.SuspendLayout();
            this.ultraPanel3.ClientArea.SuspendLayout();
            this.ultraPanel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numMtxColumns)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbMatrixDim3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkHideMatrixHeader)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbMatrixDim2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTab)).BeginInit();
            this.ultraTab.SuspendLayout();
            this._form.SuspendLayout();
            // 
            // _form
            // 
            this._cardViewManager.ToolBar.MenuSettings.ForceSerialization = true;
            appearance27.Image = "SelneRia_Large 32.ico";
            this._cardViewManager.ToolBar.Ribbon.ApplicationMenu2010.ContentArea.Settings.Appearance = appearance27;
            appearance28.Image = "SelneRia_Large 32.ico";
            this._cardViewManager.ToolBar.Ribbon.ApplicationMenu2010.HeaderAppearance = appearance28;
            this._cardViewManager.ToolBar.Ribbon.Visible = true;
            this._cardViewManager.ToolBar.ToolbarSettings.ForceSerialization = true;
            this._cardViewManager.ToolBar.Tools["SAVE2"].SharedProps.Visible = false;
            this._cardViewManager.ToolBar.Tools["SAVE3"].SharedProps.Visible = false;
            this._cardViewManager.ToolBar.Tools["Refresh"].SharedProps.Visible = false;
            //
            // toolBar
            //
            this._cardViewManager.ToolBar.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(OnToolBarToolClick);
            // 
            // ultraTabPageControl1
            // 
            this.ultraTabPageControl1.Controls.Add(this.ultraPanel1);
            // The first tab page holds the general order options on a panel that fills it.
            this.ultraTabPageControl1.Location = new System.Drawing.Point(1, 23);
            this.ultraTabPageControl1.Name = "ultraTabPageControl1";
            this.ultraTabPageControl1.Size = new System.Drawing.Size(548, 427);
            // 
            // ultraPanel1.ClientArea
            // 
            this.ultraPanel1.ClientArea.Controls.Add(this.optAscDesc);
            this.ultraPanel1.ClientArea.Controls.Add(this.chkCheckMPQ);
            this.ultraPanel1.ClientArea.Controls.Add(this.chkKitReorder);
            this.ultraPanel1.ClientArea.Controls.Add(this.chkChildReorder);
            this.ultraPanel1.ClientArea.Controls.Add(this.chkBlockShippingTO);
            this.ultraPanel1.ClientArea.Controls.Add(this.chkDisableOrderNumberEditing);
            this.ultraPanel1.ClientArea.Controls.Add(this.cmbSortEntries);
            this.ultraPanel1.ClientArea.Controls.Add(this.chkBlockPurchaseOrder);
            this.ultraPanel1.ClientArea.Controls.Add(this.lblSortEntries);
            this.ultraPanel1.ClientArea.Controls.Add(this.chkPlaceOrder);
            this.ultraPanel1.ClientArea.Controls.Add(this.chkHideCostOnPO);
            this.ultraPanel1.ClientArea.Controls.Add(this.chkHideCostOnTO);
            this.ultraPanel1.ClientArea.Controls.Add(this.chkHideCostOnTI);
            this.ultraPanel1.ClientArea.Controls.Add(this.chkDoNotAllowChangePOWhenShipped);
            this.ultraPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ultraPanel1.Location = new System.Drawing.Point(0, 0);
            this.ultraPanel1.Name = "ultraPanel1";
            this.ultraPanel1.TabIndex = 0;
            // 
            // optAscDesc
            // 
            this.optAscDesc.BorderStyle = UIElementBorderStyle.None;
            // Item order matters here: the Ascending property relies on the ascending item being
            // index 0 and descending index 1.
            valueListItem2.DataValue = "0";
            valueListItem2.DisplayText = AppResource.CHK_ASC;
            valueListItem3.DataValue = ((byte)(1));
            valueListItem3.DisplayText = AppResource.CHK_DESC;
            this.optAscDesc.Items.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem2,
            valueListItem3});
            // Horizontal spacing puts the two radio options side by side on one line.
            this.optAscDesc.ItemSpacingHorizontal = 60;
            this.optAscDesc.Location = new System.Drawing.Point(127, 70);
            this.optAscDesc.Name = "optAscDesc";
            this.optAscDesc.Size = new System.Drawing.Size(225, 16);
            this.optAscDesc.TabIndex = 2;
            // 
            // chkCheckMPQ
            // 
            this.chkCheckMPQ.BackColor = System.Drawing.Color.Transparent;
            this.chkCheckMPQ.BackColorInternal = System.Drawing.Color.Transparent;
            this.chkCheckMPQ.Location = new System.Drawing.Point(10, 185);
            this.chkCheckMPQ.Name = "chkCheckMPQ";
            this.chkCheckMPQ.Size = new System.Drawing.Size(141, 20);
            this.chkCheckMPQ.TabIndex = 8;
            this.chkCheckMPQ.Text = AppResource.CHK_CHECK_MPQ;
            // 
            // chkKitReorder
            // 
            this.chkKitReorder.BackColor = System.Drawing.Color.Transparent;
            this.chkKitReorder.BackColorInternal = System.Drawing.Color.Transparent;
            this.chkKitReorder.Location = new System.Drawing.Point(10, 166);
            this.chkKitReorder.Name = "chkKitReorder";
            this.chkKitReorder.Size = new System.Drawing.Size(141, 20);
            this.chkKitReorder.TabIndex = 7;
            this.chkKitReorder.Text = AppResource.CHK_KIT_REORDER;
            // 
            // chkChildReorder
            // 
            this.chkChildReorder.BackColor = System.Drawing.Color.Transparent;
            this.chkChildReorder.BackColorInternal = System.Drawing.Color.Transparent;
            this.chkChildReorder.Location = new System.Drawing.Point(10, 148);
            this.chkChildReorder.Name = "chkChildReorder";
            this.chkChildReorder.Size = new System.Drawing.Size(141, 20);
            this.chkChildReorder.TabIndex = 6;
            this.chkChildReorder.Text = AppResource.CHK_CHILD_REORDER;
            // 
            // chkBlockShippingTO
            // 
            this.chkBlockShippingTO.BackColor = System.Drawing.Color.Transparent;
            this.chkBlockShippingTO.BackColorInternal = System.Drawing.Color.Transparent;
            this.chkBlockShippingTO.Location = new System.Drawing.Point(10, 90);
            this.chkBlockShippingTO.Name = "chkBlockShippingTO";
            this.chkBlockShippingTO.Size = new System.Drawing.Size(471, 21);
            this.chkBlockShippingTO.TabIndex = 3;
            this.chkBlockShippingTO.Text = AppResource.CHK_BLOCK_SHIPPING_TO;
            // 
            // chkDisableOrderNumberEditing
            // 
            this.chkDisableOrderNumberEditing.BackColor = System.Drawing.Color.Transparent;
            this.chkDisableOrderNumberEditing.BackColorInternal = System.Drawing.Color.Transparent;
            this.chkDisableOrderNumberEditing.Location = new System.Drawing.Point(10, 110);
            this.chkDisableOrderNumberEditing.Name = "chkDisableOrderNumberEditing";
            this.chkDisableOrderNumberEditing.Size = new System.Drawing.Size(471, 20);
            this.chkDisableOrderNumberEditing.TabIndex = 4;
            this.chkDisableOrderNumberEditing.Text = AppResource.CHK_DISABLE_ORDER;
            // 
            // chkHideCostOnPO
            // 
            this.chkHideCostOnPO.BackColor = System.Drawing.Color.Transparent;
            this.chkHideCostOnPO.BackColorInternal = System.Drawing.Color.Transparent;
            this.chkHideCostOnPO.Location = new System.Drawing.Point(10, 205);
            // The hide-cost check boxes auto-size because their text is built by joining two
            // resource strings, so its length is not fixed.
            this.chkHideCostOnPO.AutoSize = true;
            this.chkHideCostOnPO.Name = "chkHideCostOnPO";
            this.chkHideCostOnPO.TabIndex = 9;
            this.chkHideCostOnPO.Text = AppResource.LBL_HIDE_COST_INFO_IN+" "+ AppResource.LBL_PURCHASE_ORDER;
            // 
            // chkHideCostOnTI
            // 
            this.chkHideCostOnTI.BackColor = System.Drawing.Color.Transparent;
            this.chkHideCostOnTI.BackColorInternal = System.Drawing.Color.Transparent;
            this.chkHideCostOnTI.Location = new System.Drawing.Point(10, 225);
            this.chkHideCostOnTI.Name = "chkHideCostOnTI";
            this.chkHideCostOnTI.AutoSize = true;
            this.chkHideCostOnTI.TabIndex = 10;
            this.chkHideCostOnTI.Text = AppResource.LBL_HIDE_COST_INFO_IN + " " + AppResource.LBL_TRANSFER_IN;
            // 
            // chkHideCostOnTO
            // 
            this.chkHideCostOnTO.BackColor = System.Drawing.Color.Transparent;
            this.chkHideCostOnTO.BackColorInternal = System.Drawing.Color.Transparent;
            this.chkHideCostOnTO.Location = new System.Drawing.Point(10, 245);
            this.chkHideCostOnTO.Name = "chkHideCostOnTO";
            this.chkHideCostOnTO.AutoSize = true;
            this.chkHideCostOnTO.TabIndex = 11;
            this.chkHideCostOnTO.Text = AppResource.LBL_HIDE_COST_INFO_IN +" "+ AppResource.LBL_TRANSFER_OUT;
            // 
            // chkDoNotAllowChangePOWhenShipped
            // 
            this.chkDoNotAllowChangePOWhenShipped.BackColor = System.Drawing.Color.Transparent;
            this.chkDoNotAllowChangePOWhenShipped.BackColorInternal = System.Drawing.Color.Transparent;
            this.chkDoNotAllowChangePOWhenShipped.Location = new System.Drawing.Point(10, 265);
            this.chkDoNotAllowChangePOWhenShipped.Name = "chkDoNotAllowChangePOWhenShipped";
            this.chkDoNotAllowChangePOWhenShipped.AutoSize = true;
            this.chkDoNotAllowChangePOWhenShipped.TabIndex = 12;
            this.chkDoNotAllowChangePOWhenShipped.Text = AppResource.CHK_DO_NOT_ALLOW_CHANGE_PO_WHEN_SHIPPED;
            // 
            // cmbSortEntries
            // 
            this.cmbSortEntries.Location = new System.Drawing.Point(127, 39);
            this.cmbSortEntries.Name = "cmbSortEntries";
            this.cmbSortEntries.Size = new System.Drawing.Size(225, 21);
            this.cmbSortEntries.TabIndex = 1;
            // Sort-entries combo is placed beside its label on the general options tab.
            this.cmbSortEntries.DropDownStyle = Infragistics.Win.DropDownStyle.DropDown;
            // 
            // chkBlockPurchaseOrder
            // 
            this.chkBlockPurchaseOrder.BackColor = System.Drawing.Color.Transparent;
            this.chkBlockPurchaseOrder.BackColorInternal = System.Drawing.Color.Transparent;
            this.chkBlockPurchaseOrder.Location = new System.Drawing.Point(10, 129);
            this.chkBlockPurchaseOrder.Name = "chkBlockPurchaseOrder";
            this.chkBlockPurchaseOrder.Size = new System.Drawing.Size(471, 20);
            this.chkBlockPurchaseOrder.TabIndex = 5;
            this.chkBlockPurchaseOrder.Text = AppResource.CHK_BLOCK_PURCHASE_ORDER;
            // 
            // lblSortEntries
            // 
            appearance17.BackColor = System.Drawing.Color.Transparent;
            appearance17.ImageVAlign = Infragistics.Win.VAlign.Top;
            this.lblSortEntries.Appearance = appearance17;
            this.lblSortEntries.Location = new System.Drawing.Point(10, 36);
            this.lblSortEntries.Name = "lblSortEntries";
            this.lblSortEntries.Size = new System.Drawing.Size(117, 21);
            this.lblSortEntries.TabIndex = 20;
            this.lblSortEntries.Text = AppResource.LBL_SORT_ENTRIES_BY;
            // 
            // chkPlaceOrder
            // 
            this.chkPlaceOrder.BackColor = System.Drawing.Color.Transparent;
            this.chkPlaceOrder.BackColorInternal = System.Drawing.Color.Transparent;
            this.chkPlaceOrder.Location = new System.Drawing.Point(10, 6);
            this.chkPlaceOrder.Name = "chkPlaceOrder";
            this.chkPlaceOrder.Size = new System.Drawing.Size(470, 25);
            this.chkPlaceOrder.TabIndex = 0;
            this.chkPlaceOrder.Text = AppResource.CHK_AUTO_RELEASE_ORDER;
            // 
            // ultraTabPageControl2
            // 
            this.ultraTabPageControl2.Controls.Add(this.ultraPanel2);
            // Non-selected tab pages start far off-screen; the tab control moves a page into view
            // when its tab is selected.
            this.ultraTabPageControl2.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl2.Name = "ultraTabPageControl2";
            this.ultraTabPageControl2.Size = new System.Drawing.Size(548, 247);
            // 
            // ultraPanel2.ClientArea
            // 
            this.ultraPanel2.ClientArea.Controls.Add(this.lblExample);
            this.ultraPanel2.ClientArea.Controls.Add(this.lblNextNumber);
            this.ultraPanel2.ClientArea.Controls.Add(this.txtNumebrPO);
            this.ultraPanel2.ClientArea.Controls.Add(this.txtTransferIn1);
            this.ultraPanel2.ClientArea.Controls.Add(this.txtTransferOut1);
            this.ultraPanel2.ClientArea.Controls.Add(this.txtPurchaseOrder1);
            this.ultraPanel2.ClientArea.Controls.Add(this.txtExampleCrNo);
            this.ultraPanel2.ClientArea.Controls.Add(this.btnInvoice);
            this.ultraPanel2.ClientArea.Controls.Add(this.txtNumebrTI);
            this.ultraPanel2.ClientArea.Controls.Add(this.txtInvoice);
            this.ultraPanel2.ClientArea.Controls.Add(this.btnCreditNote1);
            this.ultraPanel2.ClientArea.Controls.Add(this.lblCreditNote1);
            this.ultraPanel2.ClientArea.Controls.Add(this.lblPurchaseOrder1);
            this.ultraPanel2.ClientArea.Controls.Add(this.txtExampleInv);
            this.ultraPanel2.ClientArea.Controls.Add(this.btnTransferOut1);
            this.ultraPanel2.ClientArea.Controls.Add(this.txtNumebrTo);
            this.ultraPanel2.ClientArea.Controls.Add(this.lblMask);
            this.ultraPanel2.ClientArea.Controls.Add(this.txtCreditNote1);
            this.ultraPanel2.ClientArea.Controls.Add(this.txtExamplePO);
            this.ultraPanel2.ClientArea.Controls.Add(this.lblInvoice);
            this.ultraPanel2.ClientArea.Controls.Add(this.lblTransferIn1);
            this.ultraPanel2.ClientArea.Controls.Add(this.txtExampleTO);
            this.ultraPanel2.ClientArea.Controls.Add(this.btnTransferIn1);
            this.ultraPanel2.ClientArea.Controls.Add(this.txtNumebrInv);
            this.ultraPanel2.ClientArea.Controls.Add(this.txtNumebrCredit);
            this.ultraPanel2.ClientArea.Controls.Add(this.btnPurchaseOrder1);
            this.ultraPanel2.ClientArea.Controls.Add(this.txtExampleTI);
            this.ultraPanel2.ClientArea.Controls.Add(this.lblTransferOut1);
            this.ultraPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ultraPanel2.Location = new System.Drawing.Point(0, 0);
            this.ultraPanel2.Name = "ultraPanel2";
            this.ultraPanel2.Size = new System.Drawing.Size(548, 247);
            this.ultraPanel2.TabIndex = 0;
            // 
            // lblExample
            // 
            appearance6.BackColor = System.Drawing.Color.Transparent;
            this.lblExample.Appearance = appearance6;
            this.lblExample.Location = new System.Drawing.Point(252, 9);
            this.lblExample.Name = "lblExample";
            this.lblExample.Size = new System.Drawing.Size(100, 23);
            this.lblExample.TabIndex = 54;
            this.lblExample.Text = AppResource.LBL_EXAM;
            // 
            // lblNextNumber
            // 
            appearance7.BackColor = System.Drawing.Color.Transparent;
            this.lblNextNumber.Appearance = appearance7;
            this.lblNextNumber.Location = new System.Drawing.Point(468, 9);
            this.lblNextNumber.Name = "lblNextNumber";
            this.lblNextNumber.Size = new System.Drawing.Size(78, 23);
            this.lblNextNumber.TabIndex = 55;
            this.lblNextNumber.Text = AppResource.LBL_NEXT_NO;
            // 
            // txtNumebrPO
            // 
            this.txtNumebrPO.Location = new System.Drawing.Point(485, 38);
            this.txtNumebrPO.Name = "txtNumebrPO";
            this.txtNumebrPO.Size = new System.Drawing.Size(73, 21);
            this.txtNumebrPO.TabIndex = 5;
            this.txtNumebrPO.PromptChar = ' ';
            // Links this editor to the handler that writes its value into the Type 0 mask entry;
            // the other four next-number editors are linked the same way to their own types.
            this.txtNumebrPO.ValueChanged += new System.EventHandler(this.TxtNumebrPO_ValueChanged);
            // 
            // txtTransferIn1
            // 
            this.txtTransferIn1.Enabled = false;
            this.txtTransferIn1.Location = new System.Drawing.Point(105, 67);
            this.txtTransferIn1.Name = "txtTransferIn1";
            this.txtTransferIn1.Size = new System.Drawing.Size(100, 21);
            this.txtTransferIn1.TabIndex = 34;
            // 
            // txtTransferOut1
            // 
            this.txtTransferOut1.Enabled = false;
            this.txtTransferOut1.Location = new System.Drawing.Point(105, 96);
            this.txtTransferOut1.Name = "txtTransferOut1";
            this.txtTransferOut1.Size = new System.Drawing.Size(100, 21);
            this.txtTransferOut1.TabIndex = 35;
            // 
            // txtPurchaseOrder1
            // 
            this.txtPurchaseOrder1.Enabled = false;
            this.txtPurchaseOrder1.Location = new System.Drawing.Point(105, 38);
            this.txtPurchaseOrder1.Name = "txtPurchaseOrder1";
            this.txtPurchaseOrder1.Size = new System.Drawing.Size(100, 21);
            this.txtPurchaseOrder1.TabIndex = 33;
            // 
            // txtExampleCrNo
            // 
            this.txtExampleCrNo.Enabled = false;
            this.txtExampleCrNo.Location = new System.Drawing.Point(268, 154);
            this.txtExampleCrNo.Name = "txtExampleCrNo";
            this.txtExampleCrNo.Size = new System.Drawing.Size(212, 21);
            this.txtExampleCrNo.TabIndex = 47;
            // 
            // btnInvoice
            // 
            this.btnInvoice.Location = new System.Drawing.Point(208, 125);
            this.btnInvoice.Name = "btnInvoice";
            this.btnInvoice.Size = new System.Drawing.Size(58, 23);
            this.btnInvoice.TabIndex = 3;
            this.btnInvoice.Text = AppResource.LBL_MASK;
            // Each mask button opens the dialog for its own row; the handler fixes which list
            // position and Type it uses.
            this.btnInvoice.Click += new System.EventHandler(this.Invoice1Click);
            // 
            // txtNumebrTI
            // 
            this.txtNumebrTI.Location = new System.Drawing.Point(485, 67);
            this.txtNumebrTI.Name = "txtNumebrTI";
            this.txtNumebrTI.Size = new System.Drawing.Size(73, 21);
            this.txtNumebrTI.TabIndex = 6;
            this.txtNumebrTI.PromptChar = ' ';
            this.txtNumebrTI.ValueChanged += new System.EventHandler(this.TxtNumebrTI_ValueChanged);
            // 
            // txtInvoice
            // 
            this.txtInvoice.Enabled = false;
            this.txtInvoice.Location = new System.Drawing.Point(105, 125);
            this.txtInvoice.Name = "txtInvoice";
            this.txtInvoice.Size = new System.Drawing.Size(100, 21);
            this.txtInvoice.TabIndex = 36;
            // 
            // btnCreditNote1
            // 
            this.btnCreditNote1.Location = new System.Drawing.Point(208, 154);
            this.btnCreditNote1.Name = "btnCreditNote1";
            this.btnCreditNote1.Size = new System.Drawing.Size(58, 21);
            this.btnCreditNote1.TabIndex = 4;
            this.btnCreditNote1.Text = AppResource.LBL_MASK;
            this.btnCreditNote1.Click += new System.EventHandler(this.CreditNote1Click);
            // 
            // lblCreditNote1
            // 
            appearance8.BackColor = System.Drawing.Color.Transparent;
            this.lblCreditNote1.Appearance = appearance8;
            this.lblCreditNote1.Location = new System.Drawing.Point(5, 154);
            this.lblCreditNote1.Name = "lblCreditNote1";
            this.lblCreditNote1.Size = new System.Drawing.Size(83, 21);
            this.lblCreditNote1.TabIndex = 32;
            this.lblCreditNote1.Text = AppResource.INV_CR_NOTE+":";
            // 
            // lblPurchaseOrder1
            // 
            appearance9.BackColor = System.Drawing.Color.Transparent;
            this.lblPurchaseOrder1.Appearance = appearance9;
            this.lblPurchaseOrder1.Location = new System.Drawing.Point(5, 38);
            this.lblPurchaseOrder1.Name = "lblPurchaseOrder1";
            this.lblPurchaseOrder1.Size = new System.Drawing.Size(100, 23);
            this.lblPurchaseOrder1.TabIndex = 28;
            this.lblPurchaseOrder1.Text = AppResource.INV_PURCHASE_ORDERS+":";
            // 
            // txtExampleInv
            // 
            this.txtExampleInv.Enabled = false;
            this.txtExampleInv.Location = new System.Drawing.Point(268, 125);
            this.txtExampleInv.Name = "txtExampleInv";
            this.txtExampleInv.Size = new System.Drawing.Size(212, 21);
            this.txtExampleInv.TabIndex = 46;
            // 
            // btnTransferOut1
            // 
            this.btnTransferOut1.Location = new System.Drawing.Point(208, 96);
            this.btnTransferOut1.Name = "btnTransferOut1";
            this.btnTransferOut1.Size = new System.Drawing.Size(58, 21);
            this.btnTransferOut1.TabIndex = 2;
            this.btnTransferOut1.Text = AppResource.LBL_MASK;
            this.btnTransferOut1.Click += new System.EventHandler(this.TransferOut1Click);
            // 
            // txtNumebrTo
            // 
            this.txtNumebrTo.Location = new System.Drawing.Point(485, 96);
            this.txtNumebrTo.Name = "txtNumebrTo";
            this.txtNumebrTo.Size = new System.Drawing.Size(73, 21);
            this.txtNumebrTo.TabIndex = 7;
            this.txtNumebrTo.PromptChar = ' ';
            this.txtNumebrTo.ValueChanged += new System.EventHandler(this.TxtNumebrTo_ValueChanged);
            // 
            // lblMask
            // 
            appearance10.BackColor = System.Drawing.Color.Transparent;
            this.lblMask.Appearance = appearance10;
            this.lblMask.Location = new System.Drawing.Point(96, 9);
            this.lblMask.Name = "lblMask";
            this.lblMask.Size = new System.Drawing.Size(100, 23);
            this.lblMask.TabIndex = 53;
            this.lblMask.Text = AppResource.LBL_MASK;
            // 
            // txtCreditNote1
            // 
            this.txtCreditNote1.Enabled = false;
            this.txtCreditNote1.Location = new System.Drawing.Point(105, 154);
            this.txtCreditNote1.Name = "txtCreditNote1";
            this.txtCreditNote1.Size = new System.Drawing.Size(100, 21);
            this.txtCreditNote1.TabIndex = 37;
            // 
            // txtExamplePO
            // 
            this.txtExamplePO.Enabled = false;
            this.txtExamplePO.Location = new System.Drawing.Point(268, 38);
            this.txtExamplePO.Name = "txtExamplePO";
            this.txtExamplePO.Size = new System.Drawing.Size(212, 21);
            this.txtExamplePO.TabIndex = 43;
            // 
            // lblInvoice
            // 
            appearance11.BackColor = System.Drawing.Color.Transparent;
            this.lblInvoice.Appearance = appearance11;
            this.lblInvoice.Location = new System.Drawing.Point(5, 125);
            this.lblInvoice.Name = "lblInvoice";
            this.lblInvoice.Size = new System.Drawing.Size(83, 23);
            this.lblInvoice.TabIndex = 31;
            this.lblInvoice.Text = AppResource.LBL_INVOICE+":";
            // 
            // lblTransferIn1
            // 
            appearance12.BackColor = System.Drawing.Color.Transparent;
            this.lblTransferIn1.Appearance = appearance12;
            this.lblTransferIn1.Location = new System.Drawing.Point(5, 67);
            this.lblTransferIn1.Name = "lblTransferIn1";
            this.lblTransferIn1.Size = new System.Drawing.Size(83, 23);
            this.lblTransferIn1.TabIndex = 29;
            this.lblTransferIn1.Text = AppResource.LBL_TRANSFER_IN +":";
            // 
            // txtExampleTO
            // 
            this.txtExampleTO.Enabled = false;
            this.txtExampleTO.Location = new System.Drawing.Point(268, 96);
            this.txtExampleTO.Name = "txtExampleTO";
            this.txtExampleTO.Size = new System.Drawing.Size(212, 21);
            this.txtExampleTO.TabIndex = 45;
            // 
            // btnTransferIn1
            // 
            this.btnTransferIn1.Location = new System.Drawing.Point(208, 67);
            this.btnTransferIn1.Name = "btnTransferIn1";
            this.btnTransferIn1.Size = new System.Drawing.Size(58, 23);
            this.btnTransferIn1.TabIndex = 1;
            this.btnTransferIn1.Text = AppResource.LBL_MASK;
            this.btnTransferIn1.Click += new System.EventHandler(this.TransferIn1Click);
            // 
            // txtNumebrInv
            // 
            this.txtNumebrInv.Location = new System.Drawing.Point(485, 125);
            this.txtNumebrInv.Name = "txtNumebrInv";
            this.txtNumebrInv.Size = new System.Drawing.Size(73, 21);
            this.txtNumebrInv.TabIndex = 8;
            this.txtNumebrInv.PromptChar = ' ';
            this.txtNumebrInv.ValueChanged += new System.EventHandler(this.TxtNumebrInv_ValueChanged);
            // 
            // txtNumebrCredit
            // 
            this.txtNumebrCredit.Location = new System.Drawing.Point(485, 154);
            this.txtNumebrCredit.Name = "txtNumebrCredit";
            this.txtNumebrCredit.Size = new System.Drawing.Size(73, 21);
            this.txtNumebrCredit.TabIndex = 9;
            this.txtNumebrCredit.PromptChar = ' ';
            this.txtNumebrCredit.ValueChanged += new System.EventHandler(this.TxtNumebrCredit_ValueChanged);
            // 
            // btnPurchaseOrder1
            // 
            this.btnPurchaseOrder1.Location = new System.Drawing.Point(208, 38);
            this.btnPurchaseOrder1.Name = "btnPurchaseOrder1";
            this.btnPurchaseOrder1.Size = new System.Drawing.Size(58, 23);
            this.btnPurchaseOrder1.TabIndex = 0;
            this.btnPurchaseOrder1.Text = AppResource.LBL_MASK;
            this.btnPurchaseOrder1.Click += new System.EventHandler(this.PurchaseOrder1Click);
            // 
            // txtExampleTI
            // 
            this.txtExampleTI.Enabled = false;
            this.txtExampleTI.Location = new System.Drawing.Point(268, 67);
            this.txtExampleTI.Name = "txtExampleTI";
            this.txtExampleTI.Size = new System.Drawing.Size(212, 21);
            this.txtExampleTI.TabIndex = 44;
            // 
            // lblTransferOut1
            // 
            appearance13.BackColor = System.Drawing.Color.Transparent;
            this.lblTransferOut1.Appearance = appearance13;
            this.lblTransferOut1.Location = new System.Drawing.Point(5, 96);
            this.lblTransferOut1.Name = "lblTransferOut1";
            this.lblTransferOut1.Size = new System.Drawing.Size(83, 21);
            this.lblTransferOut1.TabIndex = 30;
            this.lblTransferOut1.Text = AppResource.LBL_TRANSFER_OUT +":";
            // 
            // ultraTabPageControl3
            // 
            this.ultraTabPageControl3.Controls.Add(this.ultraPanel3);
            this.ultraTabPageControl3.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl3.Name = "ultraTabPageControl3";
            this.ultraTabPageControl3.Size = new System.Drawing.Size(548, 247);
            // 
            // ultraPanel3.ClientArea
            // 
            this.ultraPanel3.ClientArea.Controls.Add(this.numMtxColumns);
            this.ultraPanel3.ClientArea.Controls.Add(this.cmbMatrixDim3);
            this.ultraPanel3.ClientArea.Controls.Add(this.ultraLabel13);
            this.ultraPanel3.ClientArea.Controls.Add(this.ultraLabel12);
            this.ultraPanel3.ClientArea.Controls.Add(this.ultraLabel11);
            this.ultraPanel3.ClientArea.Controls.Add(this.chkHideMatrixHeader);
            this.ultraPanel3.ClientArea.Controls.Add(this.cmbMatrixDim2);
            this.ultraPanel3.ClientArea.Controls.Add(this.ultraLabel7);
            this.ultraPanel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ultraPanel3.Location = new System.Drawing.Point(0, 0);
            this.ultraPanel3.Name = "ultraPanel3";
            this.ultraPanel3.Size = new System.Drawing.Size(548, 247);
            this.ultraPanel3.TabIndex = 0;
            // 
            // numMtxColumns
            // 
            this.numMtxColumns.Location = new System.Drawing.Point(115, 9);
            this.numMtxColumns.MaskDisplayMode = Infragistics.Win.UltraWinMaskedEdit.MaskMode.IncludePromptChars;
            this.numMtxColumns.MaxValue = 16;
            this.numMtxColumns.MinValue = 2;
            this.numMtxColumns.Name = "numMtxColumns";
            this.numMtxColumns.PromptChar = ' ';
            this.numMtxColumns.Size = new System.Drawing.Size(72, 21);
            this.numMtxColumns.SpinButtonDisplayStyle = Infragistics.Win.ButtonDisplayStyle.Always;
            this.numMtxColumns.SpinIncrement = 1;
            this.numMtxColumns.SpinWrap = true;
            this.numMtxColumns.TabIndex = 1;
            // 
            // cmbMatrixDim3
            // 
            this.cmbMatrixDim3.DropDownStyle = Infragistics.Win.DropDownStyle.DropDown;
            this.cmbMatrixDim3.Location = new System.Drawing.Point(115, 86);
            this.cmbMatrixDim3.Name = "cmbMatrixDim3";
            this.cmbMatrixDim3.Size = new System.Drawing.Size(225, 21);
            this.cmbMatrixDim3.TabIndex = 2;
            // 
            // ultraLabel13
            // 
            appearance18.BackColor = System.Drawing.Color.Transparent;
            this.ultraLabel13.Appearance = appearance18;
            this.ultraLabel13.Location = new System.Drawing.Point(10, 86);
            this.ultraLabel13.Name = "ultraLabel13";
            this.ultraLabel13.Size = new System.Drawing.Size(100, 24);
            this.ultraLabel13.TabIndex = 44;
            this.ultraLabel13.Text = AppResource.LBL_3_DIAMENSIONS + ":";
            // 
            // ultraLabel12
            // 
            appearance14.BackColor = System.Drawing.Color.Transparent;
            this.ultraLabel12.Appearance = appearance14;
            this.ultraLabel12.Location = new System.Drawing.Point(10, 57);
            this.ultraLabel12.Name = "ultraLabel12";
            this.ultraLabel12.Size = new System.Drawing.Size(100, 21);
            this.ultraLabel12.TabIndex = 43;
            this.ultraLabel12.Text = AppResource.LBL_2_DIAMENSIONS + ":";
            // 
            // ultraLabel11
            // 
            appearance15.BackColor = System.Drawing.Color.Transparent;
            this.ultraLabel11.Appearance = appearance15;
            this.ultraLabel11.Location = new System.Drawing.Point(10, 31);
            this.ultraLabel11.Name = "ultraLabel11";
            this.ultraLabel11.Size = new System.Drawing.Size(100, 18);
            this.ultraLabel11.TabIndex = 42;
            this.ultraLabel11.Text = AppResource.FRM_LISTVIEW +":";
            // 
            // chkHideMatrixHeader
            // 
            this.chkHideMatrixHeader.BackColor = System.Drawing.Color.Transparent;
            this.chkHideMatrixHeader.BackColorInternal = System.Drawing.Color.Transparent;
            this.chkHideMatrixHeader.Location = new System.Drawing.Point(10, 118);
            this.chkHideMatrixHeader.Name = "chkHideMatrixHeader";
            this.chkHideMatrixHeader.Size = new System.Drawing.Size(130, 20);
            this.chkHideMatrixHeader.TabIndex = 3;
            this.chkHideMatrixHeader.Text = AppResource.CHK_HIDE_MATRIX_HEADER;
            // 
            // cmbMatrixDim2
            // 
            this.cmbMatrixDim2.DropDownStyle = Infragistics.Win.DropDownStyle.DropDown;
            this.cmbMatrixDim2.Location = new System.Drawing.Point(115, 57);
            this.cmbMatrixDim2.Name = "cmbMatrixDim2";
            this.cmbMatrixDim2.Size = new System.Drawing.Size(225, 21);
            this.cmbMatrixDim2.TabIndex = 1;
            // 
            // ultraLabel7
            // 
            appearance16.BackColor = System.Drawing.Color.Transparent;
            this.ultraLabel7.Appearance = appearance16;
            this.ultraLabel7.Location = new System.Drawing.Point(10, 9);
            this.ultraLabel7.Name = "ultraLabel7";
            this.ultraLabel7.Size = new System.Drawing.Size(100, 23);
            this.ultraLabel7.TabIndex = 40;
            this.ultraLabel7.Text = AppResource.LBL_NO_OF_COLUMNS + ":";
            // 
            // ultraTab
            // 
            this.ultraTab.Controls.Add(this.ultraTabSharedControlsPage1);
            this.ultraTab.Controls.Add(this.ultraTabPageControl1);
            this.ultraTab.Controls.Add(this.ultraTabPageControl2);
            this.ultraTab.Controls.Add(this.ultraTabPageControl3);
            this.ultraTab.Location = new System.Drawing.Point(13, 155);
            this.ultraTab.Name = "ultraTab";
            this.ultraTab.SharedControlsPage = this.ultraTabSharedControlsPage1;
            this.ultraTab.Size = new System.Drawing.Size(575, 330);
            this.ultraTab.TabIndex = 9;
            // Each tab has a fixed width of 100 pixels regardless of the length of its resource
            // text.
            ultraTab1.FixedWidth = 100;
            ultraTab1.TabPage = this.ultraTabPageControl1;
            ultraTab1.Text = AppResource.TAB_GLOBAL_OPTION;
            ultraTab2.FixedWidth = 100;
            ultraTab2.TabPage = this.ultraTabPageControl2;
            ultraTab2.Text = AppResource.LBL_MASK;
            ultraTab4.FixedWidth = 100;
            ultraTab4.TabPage = this.ultraTabPageControl3;
            ultraTab4.Text = AppResource.LBL_MATRIX;
            this.ultraTab.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
            ultraTab1,
            ultraTab2,
            ultraTab4});
            // 
            // ultraTabSharedControlsPage1
            // 
            this.ultraTabSharedControlsPage1.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabSharedControlsPage1.Name = "ultraTabSharedControlsPage1";
            this.ultraTabSharedControlsPage1.Size = new System.Drawing.Size(548, 247);
            // 
            // _form
            // 

            this._form.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this._form.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this._form.ClientSize = new System.Drawing.Size(600, 500);
            this._form.Controls.Add(this.ultraTab);
            this._form.Name = "Form1";
            this._form.Text = AppResource.LBL_ORDER_SETTING;
            this._form.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this._form.FormBorderStyle = FormBorderStyle.FixedSingle;
            this._form.Icon = Properties.Resources.SETTING_Icon;
            // Hooks form loading so that the combos are filled and the controller initialized only
            // when the window is about to appear, after every control exists.
            this._form.Load += new System.EventHandler(this.OnFormLoadAsync);
            // Moves the tab control to child index 0, which puts it at the front of the form's
            // z-order among controls the card manager may already have added.
            this._form.Controls.SetChildIndex(this.ultraTab, 0);
            ((System.ComponentModel.ISupportInitialize)(this._cardViewManager.ToolBar)).EndInit();
            this.ultraTabPageControl1.ResumeLayout(false);
            this.ultraPanel1.ClientArea.ResumeLayout(false);
            this.ultraPanel1.ClientArea.PerformLayout();
            this.ultraPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.optAscDesc)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkCheckMPQ)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkKitReorder)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkChildReorder)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkBlockShippingTO)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDisableOrderNumberEditing)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbSortEntries)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkBlockPurchaseOrder)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkPlaceOrder)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkHideCostOnPO)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkHideCostOnTO)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkHideCostOnTI)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDoNotAllowChangePOWhenShipped)).EndInit();
            this.ultraTabPageControl2.ResumeLayout(false);
            this.ultraPanel2.ClientArea.ResumeLayout(false);
            this.ultraPanel2.ClientArea.PerformLayout();
            this.ultraPanel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.txtNumebrPO)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtTransferIn1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtTransferOut1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPurchaseOrder1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtExampleCrNo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtNumebrTI)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtInvoice)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtExampleInv)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtNumebrTo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCreditNote1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtExamplePO)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtExampleTO)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtNumebrInv)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtNumebrCredit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtExampleTI)).EndInit();
            this.ultraTabPageControl3.ResumeLayout(false);
            this.ultraPanel3.ClientArea.ResumeLayout(false);
            this.ultraPanel3.ClientArea.PerformLayout();
            this.ultraPanel3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numMtxColumns)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbMatrixDim3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkHideMatrixHeader)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbMatrixDim2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTab)).EndInit();
            this.ultraTab.ResumeLayout(false);
            this._form.ResumeLayout(false);
        }

        /// <summary>
        /// Handles toolbar clicks. SAVE1 asks the controller to save. The navigation keys PREV,
        /// NEXT, FIRST and LAST are forwarded to the matching controller call, and any other key
        /// does nothing. Being async void, it returns to the toolbar at the first await.
        /// </summary>
        private async void OnToolBarToolClick(object sender, Infragistics.Win.UltraWinToolbars.ToolClickEventArgs e)
        {
            
            switch (e.Tool.Key)
            {
                case "SAVE1":
                    // A non-null message means the save failed and holds the text to show; null
                    // means it succeeded.
                    var message = await _controller.TrySaveOrGetErrorMessageAsync();
                    if (message != null)
                    {
                        // On failure the save buttons are refreshed through change tracking before
                        // the error box appears, and the form stays open so the user can correct
                        // the settings.
                        this._cardViewManager.changeTracking.RefreshSaveButtons();
                        MessageBox.Show(message, CentralResource.LBL_CENTRAL_OPR_MANAGER, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    else
                    {
                        // On success the user is told that a restart is needed for the change to
                        // take effect, and the window is closed, so no further edits happen on
                        // this instance.
                        MessageBox.Show("Central Manager must be restarted in order for this change to take effect.", "Central Manager", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        this._form.Close();
                    }
                    break;
                // Each navigation case awaits its controller call; the view is updated only
                // through whatever the controller does with the view model it received on load.
                case "PREV":
                    await _controller.PrevAsync();
                    break;
                case "NEXT":
                    await _controller.NextAsync();
                    break;
                case "FIRST":
                    await _controller.FirstAsync();
                    break;
                case "LAST":
                    await _controller.LastAsync();
                    break;
            }
        }

        /// <summary>
        /// IViewManager members this view does not act on: groups, icons and closing requests are
        /// accepted and ignored.
        /// </summary>
        public void SetGroupVisibility(string groupKey, bool isVisible)
        {
        }

        public void SetIconVisibility(string iconKey, bool isVisible)
        {
        }

        public void SetIconEnable(string iconKey, bool isEnable)
        {
        }

        public void CloseView()
        {
        }
    }
}
