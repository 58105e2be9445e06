/*
 * Builds a WinForms invoice or credit-note detail card from Infragistics controls and exposes its
 * editors to InvoicesAndCreditNotesDetailController through IInvoiceDetailViewModel. Initialize
 * must run first. It sets up the shared card toolbar from BaseCardViewManager and creates every
 * panel, editor and grid in code. It then lays out three tabs (header, items, charges) and a
 * totals strip, registers value lists, and disables the input controls and buttons on the tab
 * pages. SetContext stores the DetailContext that the form's Load handler hands to the controller
 * together with this object. The controller then pushes field values and the item and charge
 * arrays back through the interface properties, whose array setters also reconfigure the grid
 * columns on each assignment. Save tools are switched off, and the events handled are form Load,
 * toolbar navigation clicks and item-grid row activation.
 */
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.Editors;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinMaskedEdit;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.Layout;
using Infragistics.Win.Misc;
using MELDADEX.APP.Common;
using MELDADEX.APP.Forms;
using MELDADEX.Central.Manager.IoC;
using MELDADEX.Central.Manager.UiControllers;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.WinBase;
using MELDADEX.Central.Manager.WinUI.Forms;
using MELDADEX.Central.Manager.WinUI.Properties;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms  ;
using MELDADEX.Central.WinUI.Shared.Extensions;
using ColumnStyle = Infragistics.Win.UltraWinGrid.ColumnStyle;

namespace MELDADEX.Central.Manager.WinUI.ViewManagers
{
    /// <summary>
    /// Serves as both the view builder and the view model for the invoice card. The controller
    /// reads and writes invoice data through the explicitly implemented IInvoiceDetailViewModel
    /// members, so those members are reachable only through an interface reference. Most of them
    /// map directly onto one editor's Value. The rest are plain auto-properties that carry IDs,
    /// timestamps and sync data between controller calls without being shown in any control.
    /// </summary>
    public class InvoicesDetailFormViewManager : IViewManager<InvoicesDetailForm>, IInvoiceDetailViewModel
    {
        /// <summary>
        /// Receives this object as its view model in OnFormLoadAsync and performs record navigation
        /// for ToolBar_ToolClick; assigned once in the constructor.
        /// </summary>
        private InvoicesAndCreditNotesDetailController _controller;
        /// <summary>
        /// Form being populated. It is null until Initialize runs, so FormTitle, the layout code
        /// and every handler depend on Initialize having been called first.
        /// </summary>
        private InvoicesDetailForm _form;
        /// <summary>
        /// Container created in Initialize; it owns the grid-bag layout manager, tying the
        /// manager's lifetime to this container rather than to a control.
        /// </summary>
        private IContainer components;
        /// <summary>
        /// Record context for the card. It must be supplied through SetContext before the form's
        /// Load event fires, because OnFormLoadAsync passes it straight to the controller at that
        /// moment.
        /// </summary>
        private DetailContext _context;
        /// <summary>
        /// Supplies the shared ribbon toolbar. Initialize calls its Initialize before building any
        /// control here, and then reconfigures that toolbar between BeginInit and EndInit.
        /// </summary>
        private readonly BaseCardViewManager _cardViewManager;
        private Panel pnlBody;
        private UltraTabSharedControlsPage ultraTabSharedControlsPage1;
        private UltraButton ultraButton1;
        private UltraTabControl ultraTC;
        private Panel pnlBottom;
        private UltraTabPageControl ultraTPC1;
        private UltraTabPageControl ultraTPC2;
        private UltraTabPageControl ultraTPC3;
        private UltraGridBagLayoutManager ultraGB1;
        private Panel pnlRightTop;
        private Panel pnlLeftTop;
        private Panel pnlRightBot;
        private Panel pnlLeftBot;
        private Panel pnlComment;
        private Panel pnlTotal;
        private UltraComboEditor cmbStatus;
        private Label lblStatus;
        private Label lblOrderNo;
        private UltraTextEditor txtOrderNo;
        private UltraTextEditor txtReference;
        private Label lbltReference;
        private UltraTextEditor txtShipTo;
        private UltraTextEditor txtAddrTo;
        private Label lblPayTerm;
        private Label lblPurchaser;
        private UltraTextEditor txtPurchaser;
        private UltraTextEditor txtPayTerm;
        private UltraTextEditor txtComment;
        private Label lblComment;
        private UltraNumericEditor numExchangeRate;
        private Label lblCurrency;
        private UltraTextEditor txtCurrency;
        private Label lblSupplier;
        private Label lblTotal;
        private UltraCurrencyEditor numTotal;
        private Label lblTax;
        private UltraCurrencyEditor numTax;
        private Label lblSubTotal;
        private UltraCurrencyEditor numSubTotal;
        private UltraTextEditor txtSupplier;
        private Panel pnlItimView;
        private Panel pnlItemGrid;
        private UltraGrid ugItem;
        private UltraButton cmdItemDel;
        private UltraButton cmdItemAdd;
        private UltraButton cmdItemEdit;
        private Panel pnlChargeView;
        private Panel pnlChargeGrid;
        private UltraGrid ugCharge;
        private UltraButton cmdChargeAdd;
        private UltraButton cmdChargeEdit;
        private UltraButton cmdChargeDel;
        private UltraCheckEditor chkLocCurrency;
        private UltraTextEditor txtPurchaser2;
        private UltraTextEditor txtPayTerm2;
        private UltraNumericEditor numInvDiscValue;
        private UltraComboEditor cmbInvDiscMode;
        private Label lblInvDiscMode;
        private UltraCurrencyEditor numSupplierInvAmt;
        private Label lblSupplierInvAmt;
        private Label lblSupplierInvDate;
        private UltraDateTimeEditor txtDatePosted;
        private UltraDateTimeEditor txtSupplierInvDate;
        private Label lblDatePosted;
        private Label lblSupplierInvNo;
        private UltraTextEditor txtSupplierInvNo;
        /// <summary>
        /// Labels ending in 1 are the bordered value displays filled by UgItem_AfterRowActivate;
        /// labels ending in 2 are their fixed captions, placed 16 pixels above.
        /// </summary>
        private Label lblQtyReceived1;
        private Label lblReceiptNo1;
        private Label lblQtyReceived2;
        private Label lblReceiptNo2;
        private UltraButton cmdMatch;
        private Label lblItemCostDel1;
        private Label lblItemCostDel2;
        private Label lblItemCost1;
        private Label lblItemCost2;

        /// <summary>
        /// Only stores the injected collaborators. No control exists until Initialize is called
        /// with the form, so no interface property can be used before then.
        /// </summary>
        public InvoicesDetailFormViewManager(BaseCardViewManager cardViewManager, InvoicesAndCreditNotesDetailController controller)
        {
            _cardViewManager = cardViewManager;
            _controller = controller;
        }

        /// <inheritdoc cref="IInvoiceDetailViewModel"/>
        public Central.Models.Enums.InvoiceType DocType { get; set; }

        /// <inheritdoc cref="IInvoiceDetailViewModel"/>
        public int DocOption { get; set; }

        #region IInvoiceDetailViewModel

        /// <inheritdoc cref="IInvoiceDetailViewModel"/>
        string IInvoiceDetailViewModel.Number
        {
            // Convert.ToString turns a null editor value into an empty string, so an empty
            // invoice-number box reads back as "" rather than null. The same holds for every
            // string property below that reads an editor.
            get => Convert.ToString(txtOrderNo.Value);
            set => txtOrderNo.Value = value;
        }

        /// <inheritdoc cref="IInvoiceDetailViewModel.Status"/>
        Central.Models.Enums.InvoiceStatus IInvoiceDetailViewModel.Status
        {
            // The status combo's value list stores the InvoiceStatus values themselves as data
            // values (see InitialiseComponents), which is why Value can be cast straight back to
            // the enum. Only UnProcessed and PartMatched are listed.
            get => (Central.Models.Enums.InvoiceStatus)this.cmbStatus.Value;
            set => this.cmbStatus.Value = value;
        }

        /// <inheritdoc cref="IInvoiceDetailViewModel.OrderID"/>
        int IInvoiceDetailViewModel.OrderID { get; set; }

        /// <inheritdoc cref="IInvoiceDetailViewModel.OrderNo"/>
        int IInvoiceDetailViewModel.OrderNo { get; set; }

        /// <inheritdoc cref="IInvoiceDetailViewModel.SupplierCode"/>
        string IInvoiceDetailViewModel.SupplierCode
        {
            // The supplier code lives in this editor, capped at 17 characters. SupplierID and
            // SupplierTaxID are separate auto-properties that no control displays.
            get => Convert.ToString(txtSupplier.Value);
            set => txtSupplier.Value = value;
        }

        /// <inheritdoc cref="IInvoiceDetailViewModel.DateCreated"/>
        DateTime IInvoiceDetailViewModel.DateCreated { get; set; }

        /// <inheritdoc cref="IInvoiceDetailViewModel.DatePosted"/>
        DateTime IInvoiceDetailViewModel.DatePosted
        {
            // The cast relies on Initialize making txtDatePosted non-nullable and giving it an
            // initial date, so Value holds a DateTime even before the controller writes one.
            get => (DateTime)this.txtDatePosted.Value;
            set => this.txtDatePosted.Value = value;
        }

        /// <inheritdoc cref="IInvoiceDetailViewModel.Reference"/>
        string IInvoiceDetailViewModel.Reference
        {
            // Reference is limited to 30 characters by the editor's MaxLength; it sits alone in
            // the top-right panel of the header.
            get => Convert.ToString(txtReference.Value);
            set => txtReference.Value = value;
        }

        /// <inheritdoc cref="IInvoiceDetailViewModel.AddrTo"/>
        string IInvoiceDetailViewModel.AddrTo
        {
            // Backed by a multiline editor that accepts Enter, so the address text may contain
            // line breaks. Input is capped at 255 characters.
            get => Convert.ToString(txtAddrTo.Value);
            set => txtAddrTo.Value = value;
        }

        /// <inheritdoc cref="IInvoiceDetailViewModel.ShipTo"/>
        string IInvoiceDetailViewModel.ShipTo
        {
            // Uses the same multiline, 255-character arrangement as AddrTo, placed in the right
            // column of the header's second grid-bag row.
            get => Convert.ToString(txtShipTo.Value);
            set => txtShipTo.Value = value;
        }

        /// <inheritdoc cref="IInvoiceDetailViewModel.PurchaserCode"/>
        string IInvoiceDetailViewModel.PurchaserCode
        {
            // Purchaser data is split across two editors. txtPurchaser takes the 20-character code
            // and carries an editor button keyed FL. txtPurchaser2, read by PurchaserName, is
            // read-only and outside the tab order.
            get => Convert.ToString(txtPurchaser.Value);
            set => txtPurchaser.Value = value;
        }

        /// <inheritdoc cref="IInvoiceDetailViewModel.PurchaserName"/>
        string IInvoiceDetailViewModel.PurchaserName
        {
            get => Convert.ToString(txtPurchaser2.Value);
            set => txtPurchaser2.Value = value;
        }

        /// <inheritdoc cref="IInvoiceDetailViewModel.PayTermCode"/>
        string IInvoiceDetailViewModel.PayTermCode
        {
            // Same code-and-name split as the purchaser. txtPayTerm holds the code with an FL
            // button, and the read-only txtPayTerm2 below holds the name.
            get => Convert.ToString(txtPayTerm.Value);
            set => txtPayTerm.Value = value;
        }

        /// <inheritdoc cref="IInvoiceDetailViewModel.PayTermName"/>
        string IInvoiceDetailViewModel.PayTermName
        {
            get => Convert.ToString(txtPayTerm2.Value);
            set => txtPayTerm2.Value = value;
        }

        /// <inheritdoc cref="IInvoiceDetailViewModel.InvDiscMode"/>
        Central.Models.Enums.InvoiceDiscountMode IInvoiceDetailViewModel.InvDiscMode
        {
            // The discount-mode combo also stores enum values as data values, so the getter's cast
            // mirrors the setter. The list offers Both, Percentage and Value.
            get => (Central.Models.Enums.InvoiceDiscountMode)cmbInvDiscMode.Value;
            set => cmbInvDiscMode.Value = value;
        }

        /// <inheritdoc cref="IInvoiceDetailViewModel.InvDiscValue"/>
        float IInvoiceDetailViewModel.InvDiscValue
        {
            // numInvDiscValue is configured with NumericType.Double and MinValue 0, so
            // Convert.ToSingle narrows a non-negative double to float. For example, 12.5 reads
            // back as 12.5f.
            get => Convert.ToSingle(numInvDiscValue.Value);
            set => numInvDiscValue.Value = value;
        }

        /// <inheritdoc cref="IInvoiceDetailViewModel.ExternalDocNo"/>
        string IInvoiceDetailViewModel.ExternalDocNo { get; set; }

        /// <inheritdoc cref="IInvoiceDetailViewModel.SupplierInvNo"/>
        string IInvoiceDetailViewModel.SupplierInvNo
        {
            // The supplier's own invoice number, limited to 20 characters and shown left of the
            // invoice date.
            get => Convert.ToString(txtSupplierInvNo.Value);
            set => txtSupplierInvNo.Value = value;
        }

        /// <inheritdoc cref="IInvoiceDetailViewModel.SupplierInvDate"/>
        DateTime IInvoiceDetailViewModel.SupplierInvDate
        {
            // Works like DatePosted: txtSupplierInvDate is non-nullable with an initial date, so
            // the DateTime cast has a value to unwrap.
            get => (DateTime)this.txtSupplierInvDate.Value;
            set => this.txtSupplierInvDate.Value = value;
        }

        /// <inheritdoc cref="IInvoiceDetailViewModel.SupplierInvAmt"/>
        decimal IInvoiceDetailViewModel.SupplierInvAmt
        {
            // UltraCurrencyEditor.Value is already a decimal, so unlike the numeric editors no
            // conversion is needed in either direction.
            get => numSupplierInvAmt.Value;
            set => numSupplierInvAmt.Value = value;
        }

        /// <inheritdoc cref="IInvoiceDetailViewModel.Comment"/>
        string IInvoiceDetailViewModel.Comment
        {
            // The comment strip spans both header columns and accepts up to 255 characters.
            get => Convert.ToString(txtComment.Value);
            set => txtComment.Value = value;
        }

        /// <inheritdoc cref="IInvoiceDetailViewModel.TotalAmount"/>
        decimal IInvoiceDetailViewModel.TotalAmount
        {
            // TotalAmount is displayed in the Subtotal box. Setting it does not recompute
            // numTotal; only the TotalTax setter does. numTotal therefore reflects both values
            // only when TotalAmount is assigned before TotalTax.
            get => numSubTotal.Value;
            set => numSubTotal.Value = value;
        }

        /// <inheritdoc cref="IInvoiceDetailViewModel.TotalTax"/>
        decimal IInvoiceDetailViewModel.TotalTax
        {
            get => numTax.Value;
            set
            {
                // Writing the tax refreshes the grand total from the current subtotal. For
                // example, a subtotal of 100.00 and tax of 8.50 give a total of 108.50.
                numTax.Value = value;
                DisplayTotal();
            }
        }

        /// <inheritdoc cref="IInvoiceDetailViewModel.SyncGuid"/>
        string IInvoiceDetailViewModel.SyncGuid { get; set; }

        /// <inheritdoc cref="IInvoiceDetailViewModel.lstItemEntry"/>
        Central.Models.Invoice_CreditNotes.InvoiceItemChargeEntry[] IInvoiceDetailViewModel.lstItemEntry 
        {
            // Casts DataSource back to the array type, so the getter returns a usable array only
            // while the grid is bound to an InvoiceItemChargeEntry array.
            get => (Central.Models.Invoice_CreditNotes.InvoiceItemChargeEntry[])ugItem.DataSource;
            set {
                // Binding comes first so the band and its columns exist before the loop configures
                // them. Because this runs on every assignment, each new array resets the captions,
                // widths and hidden states.
                ugItem.DataSource = value;
                ugItem.Refresh();
                // With ExtendLastColumn, the last visible column absorbs any leftover width, so
                // the percentage widths below need not add up to the full grid width.
                ugItem.DisplayLayout.AutoFitStyle = AutoFitStyle.ExtendLastColumn;
                ugItem.DisplayLayout.ViewStyleBand = ViewStyleBand.Vertical;
                // Width budget for the proportional columns: the client width minus 20, minus the
                // fixed 40-pixel LineNumber and 35-pixel EntryType columns. For a client width of
                // 1017, wd is 922, so EntryCode at 12% gets Convert.ToInt32(110.64) = 111 pixels
                // and Description at 20% gets 184.
                var wd = ugItem.ClientSize.Width - 20 - 40 - 35;
                foreach (var col in ugItem.DisplayLayout.Bands[0].Columns)
                {
                    // Column keys must match InvoiceItemChargeEntry property names exactly. Any
                    // property without a case falls to default and is hidden, including ID, which
                    // UgItem_AfterRowActivate still reads from its hidden cell.
                    switch (col.Key)
                    {
                        case "LineNumber":                       
                            col.Header.Caption = "Line No.";
                            // The chained assignment runs right to left: Width gets 40, then
                            // MaxWidth and MinWidth, and Tag receives the boxed 40. Equal min and
                            // max widths pin the column so auto-fit cannot resize it.
                            col.Tag = col.MinWidth = col.MaxWidth = col.Width = 40;                               
                            col.CellAppearance.TextHAlign = HAlign.Right;
                            break;
                        case "EntryType":
                            col.Header.Caption = "Type";       
                            col.Tag = col.MinWidth = col.MaxWidth = col.Width = 35;
                            // EntryType cells cannot be edited, and their integer codes are
                            // displayed through the ENTRY value list.
                            col.CellActivation = Activation.NoEdit;   
                            // This lookup relies on InitialiseComponents having added ENTRY to
                            // ugItem.DisplayLayout. Initialize does that before the form loads, so
                            // the list is present before any data can be assigned.
                            col.ValueList = ugItem.DisplayLayout.Bands[0].Layout.ValueLists["ENTRY"]; 
                            break;
                        case "EntryCode":
                            col.Header.Caption = "Code";                      
                            col.Width = Convert.ToInt32(wd*.12);
                            // A Gainsboro background is applied to Code, Item Type, UOM, Extended
                            // and Tax Code, setting them apart from the unshaded columns.
                            col.CellAppearance.BackColor = Color.Gainsboro;
                            break;
                        case "ItemType":
                            col.Header.Caption = "Item Type";     
                            col.Tag = col.MinWidth = col.MaxWidth = col.Width = 35;
                            // The ITEM list uses the DataValue display style, so the cell shows
                            // the stored number rather than the short text paired with it.
                            col.ValueList = ugItem.DisplayLayout.Bands[0].Layout.ValueLists["ITEM"];
                            col.CellAppearance.BackColor = Color.Gainsboro;
                            break;
                        case "OrderNumber":
                            col.Header.Caption = "Order No.";                       
                            col.Width = Convert.ToInt32(wd*.12);
                            break;
                        case "Description":
                            col.Header.Caption = "Description";                         
                            col.Width = Convert.ToInt32(wd*.20);
                            break;
                        case "UOMCode":
                            col.Header.Caption = "UOM";                       
                            col.Width = Convert.ToInt32(wd*.1);
                            col.CellAppearance.BackColor = Color.Gainsboro;
                            break;
                        case "Quantity":
                            col.Header.Caption = "Quantity";                       
                            col.Width = Convert.ToInt32(wd*.08);
                            break;
                        case "UnitCost":
                            col.Header.Caption = "Cost";
                            col.Width = Convert.ToInt32(wd*.11);
                            col.CellAppearance.TextHAlign = HAlign.Right;
                            // Format "c" renders the cost as currency in the current culture. The
                            // blank prompt character keeps mask placeholders from showing while
                            // the cell is edited.
                            col.Format = "c";
                            col.PromptChar =' ';
                            break;
                        case "BIDPrice":
                            col.Header.Caption = "BID";
                            // BIDPrice is drawn as a checkbox and pinned at 30 pixels by equal
                            // minimum, maximum and width.
                            col.Style = ColumnStyle.CheckBox;
                            col.MinWidth = col.MaxWidth = col.Width = 30; 
                            break;
                        case "ExtendedCost":
                            col.Header.Caption = "Extended";                       
                            col.Width = Convert.ToInt32(wd*.1);
                            col.CellAppearance.TextHAlign = HAlign.Right;
                            col.Format = "c";
                            col.CellAppearance.BackColor = Color.Gainsboro;
                            break;
                        case "ItemTaxCode":
                            col.Header.Caption = "Tax Code";                       
                            col.Width = Convert.ToInt32(wd*.09);
                            col.CellAppearance.BackColor = Color.Gainsboro;
                            break;
                        default:
                            // Hiding keeps unlisted properties in each row, so their cell values
                            // stay readable from code, as the ID lookup on row activation needs.
                            col.Hidden = true;
                            break;
                    }
                }
            }
        }

        /// <inheritdoc cref="IInvoiceDetailViewModel.lstChargeEntry"/>
        Central.Models.Invoice_CreditNotes.InvoiceItemChargeEntry[] IInvoiceDetailViewModel.lstChargeEntry
        {
            get => (Central.Models.Invoice_CreditNotes.InvoiceItemChargeEntry[])ugCharge.DataSource;
            set
            {
                // Follows the same bind-then-configure sequence as lstItemEntry for the charge
                // grid. The ENTRY list here comes from ugCharge's own layout.
                ugCharge.DataSource = value;
                ugCharge.Refresh();
                ugCharge.DisplayLayout.AutoFitStyle = AutoFitStyle.ExtendLastColumn;
                ugCharge.DisplayLayout.ViewStyleBand = ViewStyleBand.Vertical;
                var wd = ugItem.ClientSize.Width - 20 - 40 - 35;
                foreach (var col in ugCharge.DisplayLayout.Bands[0].Columns)
                {
                    switch (col.Key)
                    {
                        case "LineNumber":
                            col.Header.Caption = "Line No.";
                            col.Tag = col.MinWidth = col.MaxWidth = col.Width = 40;
                            col.CellAppearance.TextHAlign = HAlign.Right;
                            // Format "#;;#" prints positive numbers as plain digits, and its zero
                            // section "#" formats 0 as an empty string. A charge line numbered 0
                            // therefore shows a blank cell.
                            col.Format = "#;;#";
                            break;
                        case "EntryType":
                            col.Header.Caption = "Type";
                            col.Tag = col.MinWidth = col.MaxWidth = col.Width = 35;
                            // No CellActivation is set here, so this column keeps the grid's
                            // default activation, unlike the NoEdit EntryType column on the items
                            // grid.
                            col.ValueList = ugCharge.DisplayLayout.Bands[0].Layout.ValueLists["ENTRY"];
                            break;
                        case "EntryCode":
                            col.Header.Caption = "Code";
                            // Charge columns use their own shares of wd: Code 15%, Order No. 9%,
                            // Description 25%, Quantity 6%, Cost 15%, Extended 10% and Tax Code
                            // 9%.
                            col.Width = Convert.ToInt32(wd * .15);
                            break;
                        case "OrderNumber":
                            col.Header.Caption = "Order No.";
                            col.Width = Convert.ToInt32(wd * .09);
                            break;
                        case "Description":
                            col.Header.Caption = "Description";
                            col.Width = Convert.ToInt32(wd * .25);
                            break;
                        case "Quantity":
                            col.Header.Caption = "Quantity";
                            col.Width = Convert.ToInt32(wd * .06);
                            col.CellAppearance.TextHAlign = HAlign.Right;
                            break;
                        case "UnitCost":
                            col.Header.Caption = "Cost";
                            col.Width = Convert.ToInt32(wd * .15);
                            col.CellAppearance.TextHAlign = HAlign.Right;
                            col.Format = "c";
                            // Mask "nnnnnnn.nn" limits cost entry to at most seven integer digits
                            // and two decimals, for example 1234567.89.
                            col.MaskInput = "nnnnnnn.nn";
                            col.PromptChar = ' ';
                            break;
                        case "ExtendedCost":
                            col.Header.Caption = "Extended";
                            col.Width = Convert.ToInt32(wd * .1);
                            col.CellAppearance.TextHAlign = HAlign.Right;
                            col.Format = "c";
                            break;
                        case "ItemTaxCode":
                            col.Header.Caption = "TaxCode";
                            col.Width = Convert.ToInt32(wd * .09);
                            break;
                        default:
                            col.Hidden = true;
                            break;
                    }
                }
            }
        }

        /// <inheritdoc cref="IInvoiceDetailViewModel.StoreID"/>
        int IInvoiceDetailViewModel.StoreID { get; set; }

        /// <inheritdoc cref="IInvoiceDetailViewModel.LastUpdated"/>
        DateTime IInvoiceDetailViewModel.LastUpdated { get; set; }

        /// <inheritdoc cref="IInvoiceDetailViewModel.SupplierID"/>
        int IInvoiceDetailViewModel.SupplierID { get; set; }

        /// <inheritdoc cref="IInvoiceDetailViewModel.SupplierTaxID"/>
        int IInvoiceDetailViewModel.SupplierTaxID { get; set; }

        /// <inheritdoc cref="IInvoiceDetailViewModel.UserID"/>
        int IInvoiceDetailViewModel.UserID { get; set; }

        /// <inheritdoc cref="IInvoiceDetailViewModel.PurchaserID"/>
        int IInvoiceDetailViewModel.PurchaserID { get; set; }

        /// <inheritdoc cref="IInvoiceDetailViewModel.PayTermID"/>
        int IInvoiceDetailViewModel.PayTermID { get; set; }

        /// <inheritdoc cref="IInvoiceDetailViewModel.CurrencyID"/>
        int IInvoiceDetailViewModel.CurrencyID { get; set; }

        /// <inheritdoc cref="IInvoiceDetailViewModel.CurrencyCode"/>
        string IInvoiceDetailViewModel.CurrencyCode
        {
            // Currency code and exchange rate are read-only displays in the bottom-right header
            // panel; the shown code changes them only through these setters.
            get => Convert.ToString(txtCurrency.Value);
            set => txtCurrency.Value = value;
        }

        /// <inheritdoc cref="IInvoiceDetailViewModel.ExchangeRate"/>
        float IInvoiceDetailViewModel.ExchangeRate
        {
            // The rate editor is a Double with a mask of seven integer and five decimal digits.
            // Convert.ToSingle narrows it to float when read.
            get => Convert.ToSingle(numExchangeRate.Value);
            set => numExchangeRate.Value = value;
        }

        #endregion

        /// <inheritdoc cref="IViewManager{T}"/>
        public string FormTitle { get => _form.Text; set => _form.Text = value; }

        /// <summary>
        /// Recomputes the grand total from the two read-only boxes; in this class, only the
        /// TotalTax setter calls it.
        /// </summary>
        private void DisplayTotal()
        {
            // The two decimals are added as they stand, with no rounding or currency conversion.
            numTotal.Value = numSubTotal.Value + numTax.Value;
        }

        /// <summary>
        /// Fluent setter: it stores the context and returns this so the call can be chained onto
        /// construction. It has to run before the form loads, because OnFormLoadAsync reads
        /// _context at that point.
        /// </summary>
        public InvoicesDetailFormViewManager SetContext(DetailContext context)
        {
            _context = context;
            return this;
        }

        /// <summary>
        /// Load handler wired in Initialize. As an async void event handler, it hands this view
        /// model and the stored context to the controller, which then fills the controls through
        /// the interface properties.
        /// </summary>
        private async void OnFormLoadAsync(object sender, EventArgs e)
        {
            await _controller.InitializeAsync(this, _context);
        }

        /// <summary>
        /// Maps ribbon tool keys to record navigation on the controller. Any other key, including
        /// the disabled SAVE tools, matches no case and does nothing in this handler.
        /// </summary>
        private async void ToolBar_ToolClick(object sender, ToolClickEventArgs e)
        {
            switch (e.Tool.Key)
            {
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
        /// Finishes the control setup that needs the controls to already exist. It builds value
        /// lists for the two combos and for the coded grid columns, then disables input controls on
        /// every tab page. Initialize calls it only after the three tabs are added to ultraTC,
        /// which the final loop depends on.
        /// </summary>
        private void InitialiseComponents()
        {
            var lEdtStatus = new ValueList();
            // Each ValueListItem pairs the enum value, as data value, with its name as display
            // text. This pairing lets the Status getter cast cmbStatus.Value straight back to
            // InvoiceStatus.
            lEdtStatus.ValueListItems.AddRange(new ValueListItem[] {
                new ValueListItem(Central.Models.Enums.InvoiceStatus.UnProcessed, Central.Models.Enums.InvoiceStatus.UnProcessed.ToString()) ,
                new ValueListItem(Central.Models.Enums.InvoiceStatus.PartMatched, Central.Models.Enums.InvoiceStatus.PartMatched.ToString()),
            });
            cmbStatus.ValueList = lEdtStatus;

            var lEdtInvDiscMode = new ValueList();
            lEdtInvDiscMode.ValueListItems.AddRange(new ValueListItem[]
            {
                new ValueListItem(Central.Models.Enums.InvoiceDiscountMode.Both, Central.Models.Enums.InvoiceDiscountMode.Both.ToString()),
                new ValueListItem(Central.Models.Enums.InvoiceDiscountMode.Percentage, Central.Models.Enums.InvoiceDiscountMode.Percentage.ToString()),
                new ValueListItem(Central.Models.Enums.InvoiceDiscountMode.Value, Central.Models.Enums.InvoiceDiscountMode.Value.ToString()),
            });
            cmbInvDiscMode.ValueList = lEdtInvDiscMode;

            // ENTRY maps the integer codes 0 to 3 to short display texts, with 0 shown as an empty
            // string. The array setters look this list up by key, so the key string must stay
            // identical in both places.
            ugItem.DisplayLayout.ValueLists.Add("ENTRY");
            ugItem.DisplayLayout.ValueLists["ENTRY"].ValueListItems.AddRange (new ValueListItem[]
            {
                new ValueListItem(0, ""),
                new ValueListItem(1, "M"),
                new ValueListItem(2, "I"),
                new ValueListItem(3, "C")
            });

            // ITEM covers codes 0 to 9 and is attached only to the items grid's ItemType column.
            ugItem.DisplayLayout.ValueLists.Add("ITEM");
            ugItem.DisplayLayout.ValueLists["ITEM"].DisplayStyle = ValueListDisplayStyle.DataValue;
            ugItem.DisplayLayout.ValueLists["ITEM"].ValueListItems.AddRange(new ValueListItem[]
            {
                new ValueListItem(0, ""),
                new ValueListItem(1, "S/N"),
                new ValueListItem(2, "M"),
                new ValueListItem(3, "K"),
                new ValueListItem(4, "LM"),
                new ValueListItem(5, "G"),
                new ValueListItem(6, "W"),
                new ValueListItem(7, "NI"),
                new ValueListItem(8, "A"),
                new ValueListItem(9, "V")
            });

            // The charge grid gets its own ENTRY list because each grid's layout holds its own
            // ValueLists collection, which its column lookup reads.
            ugCharge.DisplayLayout.ValueLists.Add("ENTRY");
            ugCharge.DisplayLayout.ValueLists["ENTRY"].ValueListItems.AddRange(new ValueListItem[]
            {
                new ValueListItem(0, ""),
                new ValueListItem(1, "M"),
                new ValueListItem(2, "I"),
                new ValueListItem(3, "C")
            });

            // Runs last so every control is already parented under its tab page. The header, items
            // and charges pages are all walked.
            foreach (var item in ultraTC.Tabs)
            {
                DisableControls(item.TabPage);
            }
        }

        /// <summary>
        /// Walks a control tree depth-first, children before the control itself. Each control whose
        /// type IsOneOf the listed editor, combo, date, button, currency and numeric types gets
        /// Enabled false; every other control gets true. Panels, labels, grids and check editors
        /// therefore stay enabled, so the grids remain usable for row activation while the header
        /// editors and the Add, Edit, Delete and Match buttons are greyed out.
        /// </summary>
        static void DisableControls(Control parentControl)
        {
            foreach (Control c in parentControl.Controls)
            {
                if (c.Controls != null)
                    DisableControls(c);
                var isOne = c.IsOneOf(new Type[]
                {
                    typeof(UltraTextEditor),
                    typeof(UltraCombo),
                    typeof(UltraComboEditor),
                    typeof(UltraDateTimeEditor),
                    typeof(Button),
                    typeof(UltraButton),
                    typeof(UltraCurrencyEditor),
                    typeof(UltraNumericEditor)
                });
                // Assigning the negation sets every visited control explicitly, so a control
                // outside the list is switched on here even if it was disabled earlier.
                c.Enabled = !isOne;
            }
        }

        /// <summary>
        /// Fills the four bordered labels below the items grid with delivery details for the newly
        /// activated row, but only when its EntryType is Inventory.
        /// </summary>
        private void UgItem_AfterRowActivate(object sender, EventArgs e)
        {
            // Clearing first means a non-inventory row never shows the previous row's receipt,
            // quantity and cost values.
            lblReceiptNo1.Text = lblQtyReceived1.Text = lblItemCostDel1.Text = lblItemCost1.Text = string.Empty;
            var lLst = (Central.Models.Invoice_CreditNotes.InvoiceItemChargeEntry[])ugItem.DataSource;
            // The EntryType cell holds the integer code that the ENTRY list displays; casting it
            // to OrderEntryType selects the inventory case.
            if ((Central.Models.Enums.OrderEntryType)ugItem.ActiveRow.Cells["EntryType"].Value == Central.Models.Enums.OrderEntryType.Inventory ) 
            {
                // Finds the bound entry whose ID matches the hidden ID cell. SingleOrDefault
                // throws if two entries share that ID, so IDs must be unique within the items
                // array.
                var lRow = lLst.SingleOrDefault(d => d.ID == Convert.ToInt32(ugItem.ActiveRow.Cells["ID"].Value));
                lblReceiptNo1.Text = lRow.ReceiptNumberCode;
                lblQtyReceived1.Text = lRow.QtyRecNotInv.ToString();
                // The receipt quantity and both costs are rendered with plain ToString in the
                // current culture, without the currency format used by the grid's cost columns.
                lblItemCostDel1.Text = lRow.UnitCostRMSRec.ToString();
                lblItemCost1.Text = lRow.calcUnitCostRMS.ToString();
            }
        }

        /// <summary>
        /// Builds the whole form in code. It sets up the base card, creates every control, and
        /// begins initialisation and suspends layout on each. Then it configures the toolbar, tabs,
        /// panels, editors and grids, runs InitialiseComponents, and attaches everything to the
        /// form before ending initialisation and resuming layout in matching order. Each call
        /// creates fresh controls and adds the Load, ToolClick and AfterRowActivate handlers again.
        /// </summary>
        public void Initialize(InvoicesDetailForm form, IContainer container)
        {
            _form = form;
            // The card view manager is initialised first so its toolbar exists before this method
            // configures and subscribes to it.
            _cardViewManager.Initialize(form, container);
            // A new container owns the grid-bag layout manager created at the end of the
            // construction block.
            components = new Container();

            // Appearances, grid-bag constraints, editor buttons and tabs are locals because they
            // only need to live until they are attached to their controls below.
            var appMenuContentAppearance = new Infragistics.Win.Appearance();
            var appMenuHeaderAppearance = new Infragistics.Win.Appearance();
            var commentConstraint = new GridBagConstraint();
            var leftBotConstraint = new GridBagConstraint();
            // Editor buttons keyed FL go on the pay-term, purchaser and supplier code editors; TOT
            // buttons go on the tax and subtotal boxes.
            var payTermButton = new EditorButton("FL");
            var payTermButtonAppearance = new Infragistics.Win.Appearance();
            var purchaserButton = new EditorButton("FL");
            var purchaserButtonAppearance = new Infragistics.Win.Appearance();
            var rightBotConstraint = new GridBagConstraint();
            var shipToConstraint = new GridBagConstraint();
            var addrToConstraint = new GridBagConstraint();
            var leftTopConstraint = new GridBagConstraint();
            var supplierButton = new EditorButton("FL");
            var supplierButtonAppearance = new Infragistics.Win.Appearance();
            var rightTopConstraint = new GridBagConstraint();
            var itemLayoutAppearance = new Infragistics.Win.Appearance();
            var itemCardAreaAppearance = new Infragistics.Win.Appearance();
            var itemHeaderAppearance = new Infragistics.Win.Appearance();
            var itemRowAppearance = new Infragistics.Win.Appearance();
            var itemSelectedRowAppearance = new Infragistics.Win.Appearance();
            var chargeLayoutAppearance = new Infragistics.Win.Appearance();
            var chargeCardAreaAppearance = new Infragistics.Win.Appearance();
            var chargeHeaderAppearance = new Infragistics.Win.Appearance();
            var chargeRowAppearance = new Infragistics.Win.Appearance();
            var chargeSelectedRowAppearance = new Infragistics.Win.Appearance();
            var headerTab = new UltraTab();
            var itemsTab = new UltraTab();
            var chargesTab = new UltraTab();
            var taxButton = new EditorButton("TOT");
            var subTotalButton = new EditorButton("TOT");

            // All controls are created before any is configured, so the Controls.Add calls below
            // can reference any child regardless of the order in which sections appear.
            ultraTPC1 = new UltraTabPageControl();
            pnlComment = new Panel();
            txtComment = new UltraTextEditor();
            lblComment = new Label();
            pnlLeftBot = new Panel();
            txtPayTerm2 = new UltraTextEditor();
            txtPurchaser2 = new UltraTextEditor();
            txtPayTerm = new UltraTextEditor();
            txtPurchaser = new UltraTextEditor();
            lblPayTerm = new Label();
            lblPurchaser = new Label();
            pnlRightBot = new Panel();
            numInvDiscValue = new UltraNumericEditor();
            cmbInvDiscMode = new UltraComboEditor();
            lblInvDiscMode = new Label();
            txtCurrency = new UltraTextEditor();
            numExchangeRate = new UltraNumericEditor();
            lblCurrency = new Label();
            txtShipTo = new UltraTextEditor();
            txtAddrTo = new UltraTextEditor();
            pnlLeftTop = new Panel();
            numSupplierInvAmt = new UltraCurrencyEditor();
            lblSupplierInvAmt = new Label();
            txtSupplier = new UltraTextEditor();
            lblSupplierInvDate = new Label();
            lblSupplier = new Label();
            txtDatePosted = new UltraDateTimeEditor();
            txtSupplierInvDate = new UltraDateTimeEditor();
            lblDatePosted = new Label();
            lblSupplierInvNo = new Label();
            txtSupplierInvNo = new UltraTextEditor();
            cmbStatus = new UltraComboEditor();
            lblStatus = new Label();
            lblOrderNo = new Label();
            txtOrderNo = new UltraTextEditor();
            pnlRightTop = new Panel();
            txtReference = new UltraTextEditor();
            lbltReference = new Label();
            ultraTPC2 = new UltraTabPageControl();
            pnlItemGrid = new Panel();
            lblItemCost1 = new Label();
            lblItemCost2 = new Label();
            lblItemCostDel1 = new Label();
            lblItemCostDel2 = new Label();
            cmdMatch = new UltraButton();
            lblQtyReceived1 = new Label();
            lblReceiptNo1 = new Label();
            lblQtyReceived2 = new Label();
            lblReceiptNo2 = new Label();
            cmdItemDel = new UltraButton();
            cmdItemAdd = new UltraButton();
            cmdItemEdit = new UltraButton();
            ugItem = new UltraGrid();
            pnlItimView = new Panel();
            ultraTPC3 = new UltraTabPageControl();
            pnlChargeGrid = new Panel();
            cmdChargeDel = new UltraButton();
            cmdChargeAdd = new UltraButton();
            cmdChargeEdit = new UltraButton();
            ugCharge = new UltraGrid();
            pnlChargeView = new Panel();
            ultraButton1 = new UltraButton();
            pnlBody = new Panel();
            ultraTC = new UltraTabControl();
            ultraTabSharedControlsPage1 = new UltraTabSharedControlsPage();
            pnlBottom = new Panel();
            pnlTotal = new Panel();
            chkLocCurrency = new UltraCheckEditor();
            lblTotal = new Label();
            numTotal = new UltraCurrencyEditor();
            lblTax = new Label();
            numTax = new UltraCurrencyEditor();
            lblSubTotal = new Label();
            numSubTotal = new UltraCurrencyEditor();
            ultraGB1 = new UltraGridBagLayoutManager(components);

            ((ISupportInitialize)_cardViewManager.ToolBar).BeginInit();
            // Each BeginInit or SuspendLayout here has a matching EndInit or ResumeLayout at the
            // end of the method. Property changes are thus batched, and layout and initialisation
            // logic run after everything is set.
            ultraTPC1.SuspendLayout();
            pnlComment.SuspendLayout();
            ((ISupportInitialize)txtComment).BeginInit();
            pnlLeftBot.SuspendLayout();
            ((ISupportInitialize)txtPayTerm2).BeginInit();
            ((ISupportInitialize)txtPurchaser2).BeginInit();
            ((ISupportInitialize)txtPayTerm).BeginInit();
            ((ISupportInitialize)txtPurchaser).BeginInit();
            pnlRightBot.SuspendLayout();
            ((ISupportInitialize)numInvDiscValue).BeginInit();
            ((ISupportInitialize)cmbInvDiscMode).BeginInit();
            ((ISupportInitialize)txtCurrency).BeginInit();
            ((ISupportInitialize)numExchangeRate).BeginInit();
            ((ISupportInitialize)txtShipTo).BeginInit();
            ((ISupportInitialize)txtAddrTo).BeginInit();
            pnlLeftTop.SuspendLayout();
            ((ISupportInitialize)numSupplierInvAmt).BeginInit();
            ((ISupportInitialize)txtSupplier).BeginInit();
            ((ISupportInitialize)txtDatePosted).BeginInit();
            ((ISupportInitialize)txtSupplierInvDate).BeginInit();
            ((ISupportInitialize)txtSupplierInvNo).BeginInit();
            ((ISupportInitialize)cmbStatus).BeginInit();
            ((ISupportInitialize)txtOrderNo).BeginInit();
            pnlRightTop.SuspendLayout();
            ((ISupportInitialize)txtReference).BeginInit();
            ultraTPC2.SuspendLayout();
            pnlItemGrid.SuspendLayout();
            ((ISupportInitialize)ugItem).BeginInit();
            ultraTPC3.SuspendLayout();
            pnlChargeGrid.SuspendLayout();
            ((ISupportInitialize)ugCharge).BeginInit();
            pnlBody.SuspendLayout();
            ((ISupportInitialize)ultraTC).BeginInit();
            ultraTC.SuspendLayout();
            pnlBottom.SuspendLayout();
            pnlTotal.SuspendLayout();
            ((ISupportInitialize)chkLocCurrency).BeginInit();
            ((ISupportInitialize)numTotal).BeginInit();
            ((ISupportInitialize)numTax).BeginInit();
            ((ISupportInitialize)numSubTotal).BeginInit();
            ((ISupportInitialize)ultraGB1).BeginInit();
            // The form is suspended last and resumed last, so its docked panels are laid out only
            // after all children are complete.
            _form.SuspendLayout();

            // toolbar
            _cardViewManager.ToolBar.MenuSettings.ForceSerialization = true;
            // The application menu's content area and header both use the same named image.
            appMenuContentAppearance.Image = "SelneRia_Large 32.ico";
            _cardViewManager.ToolBar.Ribbon.ApplicationMenu2010.ContentArea.Settings.Appearance = appMenuContentAppearance;
            appMenuHeaderAppearance.Image = "SelneRia_Large 32.ico";
            _cardViewManager.ToolBar.Ribbon.ApplicationMenu2010.HeaderAppearance = appMenuHeaderAppearance;
            // The ribbon is shown and the toolbar is pinned in place: customising, docking to
            // other edges, floating and hiding are all turned off.
            _cardViewManager.ToolBar.Ribbon.Visible = true;
            _cardViewManager.ToolBar.ToolbarSettings.AllowCustomize = DefaultableBoolean.False;
            _cardViewManager.ToolBar.ToolbarSettings.AllowDockBottom = DefaultableBoolean.False;
            _cardViewManager.ToolBar.ToolbarSettings.AllowDockLeft = DefaultableBoolean.False;
            _cardViewManager.ToolBar.ToolbarSettings.AllowDockRight = DefaultableBoolean.False;
            _cardViewManager.ToolBar.ToolbarSettings.AllowFloating = DefaultableBoolean.False;
            _cardViewManager.ToolBar.ToolbarSettings.AllowHiding = DefaultableBoolean.False;
            // All three save tools are disabled, and ToolBar_ToolClick has no case for them, so
            // the card offers navigation but no saving.
            _cardViewManager.ToolBar.Tools["SAVE1"].SharedProps.Enabled = false;
            _cardViewManager.ToolBar.Tools["SAVE2"].SharedProps.Enabled = false;
            _cardViewManager.ToolBar.Tools["SAVE3"].SharedProps.Enabled = false;
            // This subscription routes PREV, NEXT, FIRST and LAST clicks to the controller.
            _cardViewManager.ToolBar.ToolClick += ToolBar_ToolClick;

            // ultraTPC1
            ultraTPC1.Controls.Add(pnlComment);
            // The header page holds four grid-bag rows: the two top panels, the two address boxes,
            // the two bottom panels, and the comment strip spanning both columns.
            ultraTPC1.Controls.Add(pnlLeftBot);
            ultraTPC1.Controls.Add(pnlRightBot);
            ultraTPC1.Controls.Add(txtShipTo);
            ultraTPC1.Controls.Add(txtAddrTo);
            ultraTPC1.Controls.Add(pnlLeftTop);
            ultraTPC1.Controls.Add(pnlRightTop);
            // Explicit locations and sizes here and below are starting values. Once
            // ultraGB1.ContainerControl is set to this page, the grid-bag manager positions its
            // constrained children itself.
            ultraTPC1.Location = new Point(1, 20);
            ultraTPC1.Name = "ultraTPC1";
            ultraTPC1.Size = new Size(1031, 467);

            // pnlComment
            pnlComment.Controls.Add(txtComment);
            pnlComment.Controls.Add(lblComment);
            // The comment strip sits in row 3 across both columns (SpanX 2) and stretches
            // horizontally, with a 2-pixel bottom inset.
            commentConstraint.Anchor = AnchorType.Bottom;
            commentConstraint.Fill = FillType.Horizontal;
            commentConstraint.Insets.Bottom = 2;
            commentConstraint.OriginX = 0;
            commentConstraint.OriginY = 3;
            commentConstraint.SpanX = 2;
            ultraGB1.SetGridBagConstraint(pnlComment, commentConstraint);
            pnlComment.Location = new Point(0, 437);
            pnlComment.Name = "pnlComment";
            ultraGB1.SetPreferredSize(pnlComment, new Size(200, 28));
            pnlComment.Size = new Size(1031, 28);
            pnlComment.TabIndex = 6;

            // txtComment
            txtComment.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            // Anchored left and right so the editor widens with pnlComment as the grid-bag layout
            // stretches the panel.
            txtComment.Location = new Point(120, 4);
            txtComment.MaxLength = 255;
            txtComment.Name = "txtComment";
            txtComment.Size = new Size(905, 21);
            txtComment.TabIndex = 25;

            // lblComment
            lblComment.Location = new Point(8, 8);
            lblComment.Name = "lblComment";
            lblComment.Size = new Size(104, 16);
            lblComment.TabIndex = 24;
            // The & makes N an Alt shortcut. A label passes mnemonic focus to the next control in
            // tab order, which is why lblComment has TabIndex 24 and txtComment 25.
            lblComment.Text = "Comme&nt:";

            // pnlLeftBot
            pnlLeftBot.Controls.Add(txtPayTerm2);
            pnlLeftBot.Controls.Add(txtPurchaser2);
            pnlLeftBot.Controls.Add(txtPayTerm);
            pnlLeftBot.Controls.Add(txtPurchaser);
            pnlLeftBot.Controls.Add(lblPayTerm);
            pnlLeftBot.Controls.Add(lblPurchaser);
            // Row 2, column 0; grows horizontally with a 2-pixel gap toward the right column.
            leftBotConstraint.Anchor = AnchorType.Left;
            leftBotConstraint.Fill = FillType.Horizontal;
            leftBotConstraint.Insets.Right = 2;
            leftBotConstraint.OriginX = 0;
            leftBotConstraint.OriginY = 2;
            ultraGB1.SetGridBagConstraint(pnlLeftBot, leftBotConstraint);
            pnlLeftBot.Location = new Point(0, 385);
            pnlLeftBot.Name = "pnlLeftBot";
            ultraGB1.SetPreferredSize(pnlLeftBot, new Size(200, 52));
            pnlLeftBot.Size = new Size(507, 52);
            pnlLeftBot.TabIndex = 4;

            // txtPayTerm2
            txtPayTerm2.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            txtPayTerm2.Location = new Point(232, 28);
            txtPayTerm2.MaxLength = 50;
            txtPayTerm2.Name = "txtPayTerm2";
            // The name boxes are read-only and skipped by Tab, sitting at x 232 beside the code
            // editors at x 120.
            txtPayTerm2.ReadOnly = true;
            txtPayTerm2.Size = new Size(270, 21);
            txtPayTerm2.TabIndex = 3;
            txtPayTerm2.TabStop = false;

            // txtPurchaser2
            txtPurchaser2.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            txtPurchaser2.Location = new Point(232, 4);
            txtPurchaser2.MaxLength = 50;
            txtPurchaser2.Name = "txtPurchaser2";
            txtPurchaser2.ReadOnly = true;
            txtPurchaser2.Size = new Size(270, 21);
            txtPurchaser2.TabIndex = 1;
            txtPurchaser2.TabStop = false;

            // txtPayTerm
            payTermButtonAppearance.Image = 0;
            payTermButton.Appearance = payTermButtonAppearance;
            payTermButton.Key = "FL";
            txtPayTerm.ButtonsRight.Add(payTermButton);
            txtPayTerm.Location = new Point(120, 28);
            txtPayTerm.MaxLength = 20;
            txtPayTerm.Name = "txtPayTerm";
            txtPayTerm.Size = new Size(104, 21);
            txtPayTerm.TabIndex = 19;

            // txtPurchaser
            purchaserButtonAppearance.Image = 0;
            purchaserButton.Appearance = purchaserButtonAppearance;
            purchaserButton.Key = "FL";
            txtPurchaser.ButtonsRight.Add(purchaserButton);
            txtPurchaser.Location = new Point(120, 4);
            txtPurchaser.MaxLength = 20;
            txtPurchaser.Name = "txtPurchaser";
            txtPurchaser.Size = new Size(104, 21);
            txtPurchaser.TabIndex = 17;

            // lblPayTerm
            lblPayTerm.Location = new Point(8, 30);
            lblPayTerm.Name = "lblPayTerm";
            lblPayTerm.Size = new Size(104, 16);
            lblPayTerm.TabIndex = 18;
            // lblPayTerm has TabIndex 18 and txtPayTerm 19, so Alt+M moves focus to the pay-term
            // code. The purchaser pair (16 and 17) works the same way with Alt+P.
            lblPayTerm.Text = "Ter&ms:";

            // lblPurchaser
            lblPurchaser.Location = new Point(8, 6);
            lblPurchaser.Name = "lblPurchaser";
            lblPurchaser.Size = new Size(104, 16);
            lblPurchaser.TabIndex = 16;
            lblPurchaser.Text = "&Purchaser:";

            // pnlRightBot
            pnlRightBot.Controls.Add(numInvDiscValue);
            pnlRightBot.Controls.Add(cmbInvDiscMode);
            pnlRightBot.Controls.Add(lblInvDiscMode);
            pnlRightBot.Controls.Add(txtCurrency);
            pnlRightBot.Controls.Add(numExchangeRate);
            pnlRightBot.Controls.Add(lblCurrency);
            // Row 2, column 1; mirrors pnlLeftBot, with a 2-pixel gap on its left.
            rightBotConstraint.Anchor = AnchorType.Right;
            rightBotConstraint.Fill = FillType.Horizontal;
            rightBotConstraint.Insets.Left = 2;
            rightBotConstraint.OriginX = 1;
            rightBotConstraint.OriginY = 2;
            ultraGB1.SetGridBagConstraint(pnlRightBot, rightBotConstraint);
            pnlRightBot.Location = new Point(511, 385);
            pnlRightBot.Name = "pnlRightBot";
            ultraGB1.SetPreferredSize(pnlRightBot, new Size(200, 52));
            pnlRightBot.Size = new Size(520, 52);
            pnlRightBot.TabIndex = 5;

            // numInvDiscValue
            numInvDiscValue.FormatString = "";
            numInvDiscValue.Location = new Point(232, 4);
            numInvDiscValue.MaskDisplayMode = MaskMode.IncludeLiterals;
            // The discount value cannot drop below zero, and NumericType.Double lets it take
            // fractional values.
            numInvDiscValue.MinValue = 0;
            numInvDiscValue.Name = "numInvDiscValue";
            numInvDiscValue.NumericType = NumericType.Double;
            numInvDiscValue.PromptChar = ' ';
            numInvDiscValue.Size = new Size(88, 21);
            numInvDiscValue.TabIndex = 12;
            numInvDiscValue.TabNavigation = MaskedEditTabNavigation.NextControl;

            // cmbInvDiscMode
            cmbInvDiscMode.DropDownListAlignment = DropDownListAlignment.Left;
            cmbInvDiscMode.DropDownListWidth = -1;
            // DropDownList style restricts the combo to its value-list entries, so typed text
            // cannot become its value.
            cmbInvDiscMode.DropDownStyle = DropDownStyle.DropDownList;
            cmbInvDiscMode.Location = new Point(120, 4);
            cmbInvDiscMode.Name = "cmbInvDiscMode";
            cmbInvDiscMode.Size = new Size(104, 21);
            cmbInvDiscMode.TabIndex = 21;

            // lblInvDiscMode
            lblInvDiscMode.Location = new Point(8, 6);
            lblInvDiscMode.Name = "lblInvDiscMode";
            lblInvDiscMode.Size = new Size(104, 16);
            lblInvDiscMode.TabIndex = 20;
            lblInvDiscMode.Text = "Invoice Dis&count:";

            // txtCurrency
            txtCurrency.Location = new Point(120, 28);
            txtCurrency.MaxLength = 20;
            txtCurrency.Name = "txtCurrency";
            txtCurrency.ReadOnly = true;
            txtCurrency.Size = new Size(104, 21);
            txtCurrency.TabIndex = 23;
            txtCurrency.TabStop = false;

            // numExchangeRate
            numExchangeRate.Location = new Point(232, 28);
            numExchangeRate.MaskDisplayMode = MaskMode.IncludeLiterals;
            // The mask allows seven integer and five decimal digits, for example 1234567.12345;
            // the editor is read-only and out of the tab order.
            numExchangeRate.MaskInput = "nnnnnnn.nnnnn";
            numExchangeRate.Name = "numExchangeRate";
            numExchangeRate.NumericType = NumericType.Double;
            numExchangeRate.PromptChar = ' ';
            numExchangeRate.ReadOnly = true;
            numExchangeRate.Size = new Size(88, 21);
            numExchangeRate.TabIndex = 3;
            numExchangeRate.TabStop = false;

            // lblCurrency
            lblCurrency.Location = new Point(8, 30);
            lblCurrency.Name = "lblCurrency";
            lblCurrency.Size = new Size(104, 16);
            lblCurrency.TabIndex = 22;
            lblCurrency.Text = "Cu&rrency/Rate:";

            // txtShipTo
            txtShipTo.AcceptsReturn = true;
            // Ship-to box: row 1, column 1, filling in both directions. Only row 1 carries WeightY
            // 1, so all spare height goes to the two address boxes when the form grows vertically.
            shipToConstraint.Anchor = AnchorType.Right;
            shipToConstraint.Fill = FillType.Both;
            shipToConstraint.Insets.Bottom = 4;
            shipToConstraint.Insets.Left = 10;
            shipToConstraint.Insets.Right = 6;
            shipToConstraint.Insets.Top = 4;
            shipToConstraint.OriginX = 1;
            shipToConstraint.OriginY = 1;
            shipToConstraint.WeightY = 1f;
            ultraGB1.SetGridBagConstraint(txtShipTo, shipToConstraint);
            txtShipTo.Location = new Point(519, 120);
            txtShipTo.MaxLength = 255;
            txtShipTo.Multiline = true;
            txtShipTo.Name = "txtShipTo";
            ultraGB1.SetPreferredSize(txtShipTo, new Size(348, 80));
            txtShipTo.Size = new Size(506, 261);
            txtShipTo.TabIndex = 9;

            // txtAddrTo
            txtAddrTo.AcceptsReturn = true;
            // Address box: row 1, column 0. It mirrors the ship-to box, with slightly smaller left
            // and right insets.
            addrToConstraint.Anchor = AnchorType.Left;
            addrToConstraint.Fill = FillType.Both;
            addrToConstraint.Insets.Bottom = 4;
            addrToConstraint.Insets.Left = 8;
            addrToConstraint.Insets.Right = 4;
            addrToConstraint.Insets.Top = 4;
            addrToConstraint.OriginX = 0;
            addrToConstraint.OriginY = 1;
            addrToConstraint.WeightY = 1f;
            ultraGB1.SetGridBagConstraint(txtAddrTo, addrToConstraint);
            txtAddrTo.Location = new Point(8, 120);
            txtAddrTo.MaxLength = 255;
            txtAddrTo.Multiline = true;
            txtAddrTo.Name = "txtAddrTo";
            ultraGB1.SetPreferredSize(txtAddrTo, new Size(340, 80));
            txtAddrTo.Size = new Size(497, 261);
            txtAddrTo.TabIndex = 7;

            // pnlLeftTop
            pnlLeftTop.Controls.Add(numSupplierInvAmt);
            pnlLeftTop.Controls.Add(lblSupplierInvAmt);
            pnlLeftTop.Controls.Add(txtSupplier);
            pnlLeftTop.Controls.Add(lblSupplierInvDate);
            pnlLeftTop.Controls.Add(lblSupplier);
            pnlLeftTop.Controls.Add(txtDatePosted);
            pnlLeftTop.Controls.Add(txtSupplierInvDate);
            pnlLeftTop.Controls.Add(lblDatePosted);
            pnlLeftTop.Controls.Add(lblSupplierInvNo);
            pnlLeftTop.Controls.Add(txtSupplierInvNo);
            pnlLeftTop.Controls.Add(cmbStatus);
            pnlLeftTop.Controls.Add(lblStatus);
            pnlLeftTop.Controls.Add(lblOrderNo);
            pnlLeftTop.Controls.Add(txtOrderNo);
            // Row 0, column 0. WeightX 1 on both top panels splits extra width evenly between the
            // two columns, and the lower rows share those columns.
            leftTopConstraint.Anchor = AnchorType.TopLeft;
            leftTopConstraint.Fill = FillType.Horizontal;
            leftTopConstraint.Insets.Right = 2;
            leftTopConstraint.Insets.Top = 2;
            leftTopConstraint.OriginX = 0;
            leftTopConstraint.OriginY = 0;
            leftTopConstraint.WeightX = 1f;
            ultraGB1.SetGridBagConstraint(pnlLeftTop, leftTopConstraint);
            pnlLeftTop.Location = new Point(0, 2);
            pnlLeftTop.Name = "pnlLeftTop";
            ultraGB1.SetPreferredSize(pnlLeftTop, new Size(200, 114));
            pnlLeftTop.Size = new Size(507, 114);
            pnlLeftTop.TabIndex = 0;

            // numSupplierInvAmt
            numSupplierInvAmt.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            numSupplierInvAmt.Location = new Point(402, 64);
            numSupplierInvAmt.MaskDisplayMode = MaskMode.IncludeLiterals;
            numSupplierInvAmt.Name = "numSupplierInvAmt";
            numSupplierInvAmt.PromptChar = ' ';
            numSupplierInvAmt.Size = new Size(104, 21);
            numSupplierInvAmt.TabIndex = 13;
            numSupplierInvAmt.TabNavigation = MaskedEditTabNavigation.NextControl;

            // lblSupplierInvAmt
            lblSupplierInvAmt.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            lblSupplierInvAmt.Location = new Point(402, 48);
            lblSupplierInvAmt.Name = "lblSupplierInvAmt";
            lblSupplierInvAmt.Size = new Size(104, 16);
            lblSupplierInvAmt.TabIndex = 12;
            lblSupplierInvAmt.Text = "Invoice &Amount:";

            // txtSupplier
            txtSupplier.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            supplierButtonAppearance.Image = 0;
            supplierButton.Appearance = supplierButtonAppearance;
            supplierButton.Key = "FL";
            txtSupplier.ButtonsRight.Add(supplierButton);
            txtSupplier.Location = new Point(290, 92);
            txtSupplier.MaxLength = 17;
            txtSupplier.Name = "txtSupplier";
            txtSupplier.Size = new Size(216, 21);
            txtSupplier.TabIndex = 15;

            // lblSupplierInvDate
            lblSupplierInvDate.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            lblSupplierInvDate.Location = new Point(291, 48);
            lblSupplierInvDate.Name = "lblSupplierInvDate";
            lblSupplierInvDate.Size = new Size(104, 16);
            lblSupplierInvDate.TabIndex = 10;
            lblSupplierInvDate.Text = "Invoice Dat&e:";

            // lblSupplier
            lblSupplier.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            lblSupplier.Location = new Point(8, 96);
            lblSupplier.Name = "lblSupplier";
            lblSupplier.Size = new Size(275, 16);
            lblSupplier.TabIndex = 14;
            lblSupplier.Text = "S&upplier:";

            // txtDatePosted
            txtDatePosted.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            txtDatePosted.DateTime = new DateTime(2005, 7, 9, 0, 0, 0, 0);
            txtDatePosted.Location = new Point(402, 20);
            txtDatePosted.Name = "txtDatePosted";
            // Non-nullable date editors are what allow the DatePosted and SupplierInvDate getters
            // to cast Value to DateTime.
            txtDatePosted.Nullable = false;
            txtDatePosted.Size = new Size(104, 21);
            txtDatePosted.TabIndex = 5;
            txtDatePosted.Value = new DateTime(2005, 7, 9, 0, 0, 0, 0);

            // txtSupplierInvDate
            txtSupplierInvDate.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            txtSupplierInvDate.DateTime = new DateTime(2005, 7, 9, 0, 0, 0, 0);
            txtSupplierInvDate.Location = new Point(291, 64);
            txtSupplierInvDate.Name = "txtSupplierInvDate";
            txtSupplierInvDate.Nullable = false;
            txtSupplierInvDate.Size = new Size(104, 21);
            txtSupplierInvDate.TabIndex = 11;
            txtSupplierInvDate.Value = new DateTime(2005, 7, 9, 0, 0, 0, 0);

            // lblDatePosted
            lblDatePosted.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            lblDatePosted.Location = new Point(403, 4);
            lblDatePosted.Name = "lblDatePosted";
            lblDatePosted.Size = new Size(100, 16);
            lblDatePosted.TabIndex = 4;
            lblDatePosted.Text = "Posting &Date:";

            // lblSupplierInvNo
            lblSupplierInvNo.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            lblSupplierInvNo.Location = new Point(8, 48);
            lblSupplierInvNo.Name = "lblSupplierInvNo";
            lblSupplierInvNo.Size = new Size(275, 16);
            lblSupplierInvNo.TabIndex = 8;
            lblSupplierInvNo.Text = "Supplier Invoice &No.";

            // txtSupplierInvNo
            txtSupplierInvNo.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            txtSupplierInvNo.Location = new Point(8, 64);
            txtSupplierInvNo.MaxLength = 20;
            txtSupplierInvNo.Name = "txtSupplierInvNo";
            txtSupplierInvNo.Size = new Size(275, 21);
            txtSupplierInvNo.TabIndex = 9;

            // cmbStatus
            cmbStatus.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            cmbStatus.DropDownListAlignment = DropDownListAlignment.Left;
            cmbStatus.DropDownListWidth = -1;
            cmbStatus.DropDownStyle = DropDownStyle.DropDownList;
            cmbStatus.Location = new Point(291, 20);
            cmbStatus.Name = "cmbStatus";
            // Status is read-only and out of the tab order; the shown code sets it only through
            // the Status property.
            cmbStatus.ReadOnly = true;
            cmbStatus.Size = new Size(104, 21);
            cmbStatus.TabIndex = 3;
            cmbStatus.TabStop = false;

            // lblStatus
            lblStatus.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            lblStatus.Location = new Point(291, 4);
            lblStatus.Name = "lblStatus";
            lblStatus.Size = new Size(104, 16);
            lblStatus.TabIndex = 2;
            lblStatus.Text = "Invoice &Status:";

            // lblOrderNo
            lblOrderNo.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            lblOrderNo.Location = new Point(8, 4);
            lblOrderNo.Name = "lblOrderNo";
            lblOrderNo.Size = new Size(275, 16);
            lblOrderNo.TabIndex = 0;
            // This editor backs the Number property, while OrderNo on the interface is a plain
            // auto-property.
            lblOrderNo.Text = "&Invoice No.:";

            // txtOrderNo
            txtOrderNo.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            txtOrderNo.Location = new Point(8, 20);
            txtOrderNo.MaxLength = 17;
            txtOrderNo.Name = "txtOrderNo";
            txtOrderNo.Size = new Size(275, 21);
            txtOrderNo.TabIndex = 1;

            // pnlRightTop
            pnlRightTop.Controls.Add(txtReference);
            pnlRightTop.Controls.Add(lbltReference);
            // Row 0, column 1, with WeightX 1 like pnlLeftTop, so the two top panels share extra
            // width equally.
            rightTopConstraint.Anchor = AnchorType.TopRight;
            rightTopConstraint.Fill = FillType.Horizontal;
            rightTopConstraint.Insets.Left = 2;
            rightTopConstraint.Insets.Top = 2;
            rightTopConstraint.OriginX = 1;
            rightTopConstraint.OriginY = 0;
            rightTopConstraint.WeightX = 1f;
            ultraGB1.SetGridBagConstraint(pnlRightTop, rightTopConstraint);
            pnlRightTop.Location = new Point(511, 2);
            pnlRightTop.Name = "pnlRightTop";
            ultraGB1.SetPreferredSize(pnlRightTop, new Size(200, 114));
            pnlRightTop.Size = new Size(520, 114);
            pnlRightTop.TabIndex = 1;

            // txtReference
            txtReference.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            txtReference.Location = new Point(8, 20);
            txtReference.MaxLength = 30;
            txtReference.Name = "txtReference";
            txtReference.Size = new Size(363, 21);
            txtReference.TabIndex = 7;

            // lbltReference
            lbltReference.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            lbltReference.Location = new Point(8, 4);
            lbltReference.Name = "lbltReference";
            lbltReference.Size = new Size(363, 16);
            lbltReference.TabIndex = 6;
            lbltReference.Text = "&Reference:";

            // ultraTPC2
            ultraTPC2.Controls.Add(pnlItemGrid);
            ultraTPC2.Controls.Add(pnlItimView);
            // A non-selected tab page is parked far off-screen, and the tab control moves it into
            // view when its tab is selected.
            ultraTPC2.Location = new Point(-10000, -10000);
            ultraTPC2.Name = "ultraTPC2";
            ultraTPC2.Size = new Size(1031, 467);

            // pnlItemGrid
            pnlItemGrid.Controls.Add(lblItemCost1);
            pnlItemGrid.Controls.Add(lblItemCost2);
            pnlItemGrid.Controls.Add(lblItemCostDel1);
            pnlItemGrid.Controls.Add(lblItemCostDel2);
            pnlItemGrid.Controls.Add(cmdMatch);
            pnlItemGrid.Controls.Add(lblQtyReceived1);
            pnlItemGrid.Controls.Add(lblReceiptNo1);
            pnlItemGrid.Controls.Add(lblQtyReceived2);
            pnlItemGrid.Controls.Add(lblReceiptNo2);
            pnlItemGrid.Controls.Add(cmdItemDel);
            pnlItemGrid.Controls.Add(cmdItemAdd);
            pnlItemGrid.Controls.Add(cmdItemEdit);
            pnlItemGrid.Controls.Add(ugItem);
            pnlItemGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            pnlItemGrid.Location = new Point(0, 32);
            pnlItemGrid.Name = "pnlItemGrid";
            pnlItemGrid.Size = new Size(1031, 435);
            pnlItemGrid.TabIndex = 0;

            // lblItemCost1
            lblItemCost1.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            // Fixed3D borders mark the four value labels that UgItem_AfterRowActivate fills; their
            // captions sit above at y 396.
            lblItemCost1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            lblItemCost1.Location = new Point(645, 412);
            lblItemCost1.Name = "lblItemCost1";
            lblItemCost1.Size = new Size(84, 16);
            lblItemCost1.TabIndex = 43;
            lblItemCost1.TextAlign = ContentAlignment.MiddleRight;

            // lblItemCost2
            lblItemCost2.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            lblItemCost2.Location = new Point(645, 396);
            lblItemCost2.Name = "lblItemCost2";
            lblItemCost2.Size = new Size(84, 16);
            lblItemCost2.TabIndex = 42;
            lblItemCost2.Text = "Item Cost:";

            // lblItemCostDel1
            lblItemCostDel1.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            lblItemCostDel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            lblItemCostDel1.Location = new Point(733, 412);
            lblItemCostDel1.Name = "lblItemCostDel1";
            lblItemCostDel1.Size = new Size(84, 16);
            lblItemCostDel1.TabIndex = 41;
            lblItemCostDel1.TextAlign = ContentAlignment.MiddleRight;

            // lblItemCostDel2
            lblItemCostDel2.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            lblItemCostDel2.Location = new Point(733, 396);
            lblItemCostDel2.Name = "lblItemCostDel2";
            lblItemCostDel2.Size = new Size(84, 16);
            lblItemCostDel2.TabIndex = 40;
            lblItemCostDel2.Text = "Del. Item Cost :";

            // cmdMatch
            cmdMatch.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            cmdMatch.ButtonStyle = UIElementButtonStyle.Office2007RibbonButton;
            cmdMatch.Location = new Point(8, 400);
            cmdMatch.Name = "cmdMatch";
            cmdMatch.Size = new Size(75, 23);
            cmdMatch.TabIndex = 1;
            cmdMatch.Text = "Match";

            // lblQtyReceived1
            lblQtyReceived1.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            lblQtyReceived1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            lblQtyReceived1.Location = new Point(821, 412);
            lblQtyReceived1.Name = "lblQtyReceived1";
            lblQtyReceived1.Size = new Size(72, 16);
            lblQtyReceived1.TabIndex = 39;
            lblQtyReceived1.TextAlign = ContentAlignment.MiddleRight;

            // lblReceiptNo1
            lblReceiptNo1.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            lblReceiptNo1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            lblReceiptNo1.Location = new Point(897, 412);
            lblReceiptNo1.Name = "lblReceiptNo1";
            lblReceiptNo1.Size = new Size(128, 16);
            lblReceiptNo1.TabIndex = 38;
            lblReceiptNo1.TextAlign = ContentAlignment.MiddleLeft;

            // lblQtyReceived2
            lblQtyReceived2.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            lblQtyReceived2.Location = new Point(821, 396);
            lblQtyReceived2.Name = "lblQtyReceived2";
            lblQtyReceived2.Size = new Size(72, 16);
            lblQtyReceived2.TabIndex = 35;
            lblQtyReceived2.Text = "Qty.  Del. NI:";

            // lblReceiptNo2
            lblReceiptNo2.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            lblReceiptNo2.Location = new Point(897, 396);
            lblReceiptNo2.Name = "lblReceiptNo2";
            lblReceiptNo2.Size = new Size(128, 16);
            lblReceiptNo2.TabIndex = 34;
            lblReceiptNo2.Text = "Order/Delivery No.:";

            // cmdItemDel
            cmdItemDel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            cmdItemDel.ButtonStyle = UIElementButtonStyle.Office2007RibbonButton;
            cmdItemDel.Location = new Point(256, 400);
            cmdItemDel.Name = "cmdItemDel";
            cmdItemDel.Size = new Size(72, 23);
            cmdItemDel.TabIndex = 4;
            cmdItemDel.Text = "Delete";

            // cmdItemAdd
            cmdItemAdd.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            cmdItemAdd.ButtonStyle = UIElementButtonStyle.Office2007RibbonButton;
            cmdItemAdd.Location = new Point(92, 400);
            cmdItemAdd.Name = "cmdItemAdd";
            cmdItemAdd.Size = new Size(75, 23);
            cmdItemAdd.TabIndex = 2;
            cmdItemAdd.Text = "Add";

            // cmdItemEdit
            cmdItemEdit.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            cmdItemEdit.ButtonStyle = UIElementButtonStyle.Office2007RibbonButton;
            cmdItemEdit.Location = new Point(176, 400);
            cmdItemEdit.Name = "cmdItemEdit";
            cmdItemEdit.Size = new Size(72, 23);
            cmdItemEdit.TabIndex = 3;
            cmdItemEdit.Text = "Edit";

            // ugItem
            ugItem.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            ugItem.Cursor = Cursors.Default;
            // These appearances give a white grid, borderless cells with 3-pixel padding,
            // left-aligned headers, light-gray row borders and a light steel blue selected row;
            // ugCharge receives an identical set.
            itemLayoutAppearance.BackColor = Color.White;
            ugItem.DisplayLayout.Appearance = itemLayoutAppearance;
            ugItem.DisplayLayout.Override.BorderStyleCell = UIElementBorderStyle.None;
            itemCardAreaAppearance.BackColor = Color.Transparent;
            ugItem.DisplayLayout.Override.CardAreaAppearance = itemCardAreaAppearance;
            ugItem.DisplayLayout.Override.CellPadding = 3;
            itemHeaderAppearance.TextHAlignAsString = "Left";
            ugItem.DisplayLayout.Override.HeaderAppearance = itemHeaderAppearance;
            itemRowAppearance.BorderColor = Color.LightGray;
            itemRowAppearance.TextVAlignAsString = "Middle";
            ugItem.DisplayLayout.Override.RowAppearance = itemRowAppearance;
            itemSelectedRowAppearance.BackColor = Color.LightSteelBlue;
            itemSelectedRowAppearance.BorderColor = Color.Black;
            itemSelectedRowAppearance.ForeColor = Color.Black;
            ugItem.DisplayLayout.Override.SelectedRowAppearance = itemSelectedRowAppearance;
            ugItem.DisplayLayout.RowConnectorStyle = RowConnectorStyle.None;
            ugItem.Location = new Point(7, 8);
            ugItem.Name = "ugItem";
            ugItem.Size = new Size(1017, 380);
            ugItem.TabIndex = 0;
            // Row activation drives the delivery-detail labels; no such handler is wired on the
            // charge grid.
            ugItem.AfterRowActivate += UgItem_AfterRowActivate;

            // pnlItimView
            pnlItimView.Dock = System.Windows.Forms.DockStyle.Top;
            pnlItimView.Location = new Point(0, 0);
            pnlItimView.Name = "pnlItimView";
            pnlItimView.Size = new Size(1031, 32);
            pnlItimView.TabIndex = 1;

            // ultraTPC3
            ultraTPC3.Controls.Add(pnlChargeGrid);
            ultraTPC3.Controls.Add(pnlChargeView);
            ultraTPC3.Location = new Point(-10000, -10000);
            ultraTPC3.Name = "ultraTPC3";
            ultraTPC3.Size = new Size(1031, 467);

            // pnlChargeGrid
            pnlChargeGrid.Controls.Add(cmdChargeDel);
            pnlChargeGrid.Controls.Add(cmdChargeAdd);
            pnlChargeGrid.Controls.Add(cmdChargeEdit);
            pnlChargeGrid.Controls.Add(ugCharge);
            pnlChargeGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            pnlChargeGrid.Location = new Point(0, 32);
            pnlChargeGrid.Name = "pnlChargeGrid";
            pnlChargeGrid.Size = new Size(1031, 435);
            pnlChargeGrid.TabIndex = 0;

            // cmdChargeDel
            cmdChargeDel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            cmdChargeDel.ButtonStyle = UIElementButtonStyle.Office2007RibbonButton;
            cmdChargeDel.Location = new Point(172, 400);
            cmdChargeDel.Name = "cmdChargeDel";
            cmdChargeDel.Size = new Size(72, 23);
            cmdChargeDel.TabIndex = 3;
            cmdChargeDel.Text = "Delete";

            // cmdChargeAdd
            cmdChargeAdd.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            cmdChargeAdd.ButtonStyle = UIElementButtonStyle.Office2007RibbonButton;
            cmdChargeAdd.Location = new Point(8, 400);
            cmdChargeAdd.Name = "cmdChargeAdd";
            cmdChargeAdd.Size = new Size(75, 23);
            cmdChargeAdd.TabIndex = 1;
            cmdChargeAdd.Text = "Add";

            // cmdChargeEdit
            cmdChargeEdit.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            cmdChargeEdit.ButtonStyle = UIElementButtonStyle.Office2007RibbonButton;
            cmdChargeEdit.Location = new Point(92, 400);
            cmdChargeEdit.Name = "cmdChargeEdit";
            cmdChargeEdit.Size = new Size(72, 23);
            cmdChargeEdit.TabIndex = 2;
            cmdChargeEdit.Text = "Edit";

            // ugCharge
            ugCharge.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            ugCharge.Cursor = Cursors.Default;
            chargeLayoutAppearance.BackColor = Color.White;
            ugCharge.DisplayLayout.Appearance = chargeLayoutAppearance;
            ugCharge.DisplayLayout.Override.BorderStyleCell = UIElementBorderStyle.None;
            chargeCardAreaAppearance.BackColor = Color.Transparent;
            ugCharge.DisplayLayout.Override.CardAreaAppearance = chargeCardAreaAppearance;
            ugCharge.DisplayLayout.Override.CellPadding = 3;
            chargeHeaderAppearance.TextHAlignAsString = "Left";
            ugCharge.DisplayLayout.Override.HeaderAppearance = chargeHeaderAppearance;
            chargeRowAppearance.BorderColor = Color.LightGray;
            chargeRowAppearance.TextVAlignAsString = "Middle";
            ugCharge.DisplayLayout.Override.RowAppearance = chargeRowAppearance;
            chargeSelectedRowAppearance.BackColor = Color.LightSteelBlue;
            chargeSelectedRowAppearance.BorderColor = Color.Black;
            chargeSelectedRowAppearance.ForeColor = Color.Black;
            ugCharge.DisplayLayout.Override.SelectedRowAppearance = chargeSelectedRowAppearance;
            ugCharge.DisplayLayout.RowConnectorStyle = RowConnectorStyle.None;
            ugCharge.Location = new Point(7, 8);
            ugCharge.Name = "ugCharge";
            ugCharge.Size = new Size(1017, 380);
            ugCharge.TabIndex = 0;

            // pnlChargeView
            pnlChargeView.Dock = System.Windows.Forms.DockStyle.Top;
            pnlChargeView.Location = new Point(0, 0);
            pnlChargeView.Name = "pnlChargeView";
            pnlChargeView.Size = new Size(1031, 32);
            pnlChargeView.TabIndex = 1;

            // ultraButton1
            ultraButton1.Location = new Point(0, 0);
            ultraButton1.Name = "ultraButton1";
            ultraButton1.Size = new Size(75, 23);
            ultraButton1.TabIndex = 0;

            // pnlBody
            pnlBody.Controls.Add(ultraTC);
            pnlBody.Dock = System.Windows.Forms.DockStyle.Fill;
            pnlBody.Location = new Point(8, 151);
            pnlBody.Name = "pnlBody";
            pnlBody.Size = new Size(1041, 519);
            pnlBody.TabIndex = 6;

            // ultraTC
            ultraTC.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            ultraTC.Controls.Add(ultraTabSharedControlsPage1);
            ultraTC.Controls.Add(ultraTPC1);
            ultraTC.Controls.Add(ultraTPC2);
            ultraTC.Controls.Add(ultraTPC3);
            ultraTC.Location = new Point(4, 3);
            ultraTC.Name = "ultraTC";
            ultraTC.SharedControlsPage = ultraTabSharedControlsPage1;
            ultraTC.Size = new Size(1033, 488);
            ultraTC.Style = UltraTabControlStyle.Office2007Ribbon;
            ultraTC.TabIndex = 0;
            // Tab keys HD, IT and CH identify the header, items and charges tabs.
            headerTab.Key = "HD";
            headerTab.TabPage = ultraTPC1;
            headerTab.Text = "Header";
            headerTab.Enabled = true;
            itemsTab.Key = "IT";
            itemsTab.TabPage = ultraTPC2;
            itemsTab.Text = "Items";
            chargesTab.Key = "CH";
            chargesTab.TabPage = ultraTPC3;
            chargesTab.Text = "Charges";
            // Adding the tabs here, before InitialiseComponents runs, is what lets DisableControls
            // reach each page through ultraTC.Tabs.
            ultraTC.Tabs.AddRange(new UltraTab[] { headerTab, itemsTab, chargesTab });
            ultraTC.TabStop = false;

            // ultraTabSharedControlsPage1
            ultraTabSharedControlsPage1.Location = new Point(-10000, -10000);
            ultraTabSharedControlsPage1.Name = "ultraTabSharedControlsPage1";
            ultraTabSharedControlsPage1.Size = new Size(1031, 467);

            // pnlBottom
            pnlBottom.Controls.Add(pnlTotal);
            // Docked to the bottom, 36 pixels high, holding the totals panel.
            pnlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            pnlBottom.Location = new Point(8, 670);
            pnlBottom.Name = "pnlBottom";
            pnlBottom.Size = new Size(1041, 36);
            pnlBottom.TabIndex = 7;

            // pnlTotal
            pnlTotal.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            pnlTotal.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            pnlTotal.Controls.Add(chkLocCurrency);
            pnlTotal.Controls.Add(lblTotal);
            pnlTotal.Controls.Add(numTotal);
            pnlTotal.Controls.Add(lblTax);
            pnlTotal.Controls.Add(numTax);
            pnlTotal.Controls.Add(lblSubTotal);
            pnlTotal.Controls.Add(numSubTotal);
            pnlTotal.Location = new Point(4, 2);
            pnlTotal.Name = "pnlTotal";
            pnlTotal.Size = new Size(1033, 32);
            pnlTotal.TabIndex = 7;

            // chkLocCurrency
            chkLocCurrency.Location = new Point(8, 4);
            chkLocCurrency.Name = "chkLocCurrency";
            chkLocCurrency.Size = new Size(164, 20);
            chkLocCurrency.TabIndex = 13;
            chkLocCurrency.TabStop = false;
            chkLocCurrency.Text = "Local Currency";
            // The Local Currency option is created but kept invisible.
            chkLocCurrency.Visible = false;

            // lblTotal
            lblTotal.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            lblTotal.Location = new Point(853, 6);
            lblTotal.Name = "lblTotal";
            lblTotal.Size = new Size(68, 16);
            lblTotal.TabIndex = 58;
            lblTotal.Text = "Total:";
            lblTotal.TextAlign = ContentAlignment.MiddleRight;

            // numTotal
            numTotal.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            numTotal.Location = new Point(925, 4);
            numTotal.MaskDisplayMode = MaskMode.IncludeLiterals;
            // All three total boxes take their mask from FormHelper.GetCurrencyMask and are
            // read-only with no tab stop. Their values come from the TotalAmount and TotalTax
            // setters and from DisplayTotal.
            numTotal.MaskInput = FormHelper.GetCurrencyMask(0, true);
            numTotal.Name = "numTotal";
            numTotal.PromptChar = ' ';
            numTotal.ReadOnly = true;
            numTotal.Size = new Size(100, 21);
            numTotal.TabIndex = 4;
            numTotal.TabStop = false;

            // lblTax
            lblTax.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            lblTax.Location = new Point(673, 6);
            lblTax.Name = "lblTax";
            lblTax.Size = new Size(68, 16);
            lblTax.TabIndex = 28;
            lblTax.Text = "Sales Ta&x:";
            lblTax.TextAlign = ContentAlignment.MiddleRight;

            // numTax
            numTax.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            taxButton.Key = "TOT";
            numTax.ButtonsRight.Add(taxButton);
            numTax.Location = new Point(745, 4);
            numTax.MaskDisplayMode = MaskMode.IncludeLiterals;
            numTax.MaskInput = FormHelper.GetCurrencyMask(0, true);
            numTax.Name = "numTax";
            numTax.PromptChar = ' ';
            numTax.ReadOnly = true;
            numTax.Size = new Size(100, 21);
            numTax.TabIndex = 29;
            numTax.TabStop = false;

            // lblSubTotal
            lblSubTotal.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            lblSubTotal.Location = new Point(493, 6);
            lblSubTotal.Name = "lblSubTotal";
            lblSubTotal.Size = new Size(68, 16);
            lblSubTotal.TabIndex = 26;
            lblSubTotal.Text = "S&ubtotal:";
            lblSubTotal.TextAlign = ContentAlignment.MiddleRight;

            // numSubTotal
            numSubTotal.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            subTotalButton.Key = "TOT";
            numSubTotal.ButtonsRight.Add(subTotalButton);
            numSubTotal.Location = new Point(565, 4);
            numSubTotal.MaskDisplayMode = MaskMode.IncludeLiterals;
            numSubTotal.MaskInput = FormHelper.GetCurrencyMask(0, true);
            numSubTotal.Name = "numSubTotal";
            numSubTotal.ReadOnly = true;
            numSubTotal.Size = new Size(100, 21);
            numSubTotal.TabIndex = 27;
            numSubTotal.TabStop = false;

            // ultraGB1
            ultraGB1.ContainerControl = ultraTPC1;

            // Runs after every control is created and parented and the tabs are added, but while
            // layout is still suspended. Value lists and disabled states are therefore in place
            // before the form first draws.
            InitialiseComponents();

            // form
            _form.AutoScaleDimensions = new SizeF(6f, 13f);
            // ClientSize sets the opening size, and MinimumSize keeps the form from shrinking
            // below 740 by 460 pixels.
            _form.ClientSize = new Size(1057, 714);
            _form.Controls.Add(pnlBody);
            _form.Controls.Add(pnlBottom);
            _form.Icon = Resources.Invoice;
            _form.MaximizeBox = true;
            _form.MinimumSize = new Size(740, 460);
            _form.Name = "frmInvoiceCard";
            _form.Text = "Invoice Card";
            // Load is the trigger for data: nothing is fetched until the form is shown and
            // OnFormLoadAsync calls the controller.
            _form.Load += OnFormLoadAsync;
            // After these two calls, pnlBody is at child index 0 and pnlBottom at 1. WinForms
            // docks from the highest index down, so the bottom panel takes its 36-pixel strip
            // first and the Fill-docked body gets the space that remains.
            _form.Controls.SetChildIndex(pnlBottom, 0);
            _form.Controls.SetChildIndex(pnlBody, 0);

            ((ISupportInitialize)_cardViewManager.ToolBar).EndInit();
            // ResumeLayout(false) skips an immediate pass, and the explicit PerformLayout then
            // lays out the page once with all its children in place.
            ultraTPC1.ResumeLayout(false);
            ultraTPC1.PerformLayout();
            pnlComment.ResumeLayout(false);
            pnlComment.PerformLayout();
            ((ISupportInitialize)txtComment).EndInit();
            pnlLeftBot.ResumeLayout(false);
            pnlLeftBot.PerformLayout();
            ((ISupportInitialize)txtPayTerm2).EndInit();
            ((ISupportInitialize)txtPurchaser2).EndInit();
            ((ISupportInitialize)txtPayTerm).EndInit();
            ((ISupportInitialize)txtPurchaser).EndInit();
            pnlRightBot.ResumeLayout(false);
            pnlRightBot.PerformLayout();
            ((ISupportInitialize)numInvDiscValue).EndInit();
            ((ISupportInitialize)cmbInvDiscMode).EndInit();
            ((ISupportInitialize)txtCurrency).EndInit();
            ((ISupportInitialize)numExchangeRate).EndInit();
            ((ISupportInitialize)txtShipTo).EndInit();
            ((ISupportInitialize)txtAddrTo).EndInit();
            pnlLeftTop.ResumeLayout(false);
            pnlLeftTop.PerformLayout();
            ((ISupportInitialize)numSupplierInvAmt).EndInit();
            ((ISupportInitialize)txtSupplier).EndInit();
            ((ISupportInitialize)txtDatePosted).EndInit();
            ((ISupportInitialize)txtSupplierInvDate).EndInit();
            ((ISupportInitialize)txtSupplierInvNo).EndInit();
            ((ISupportInitialize)cmbStatus).EndInit();
            ((ISupportInitialize)txtOrderNo).EndInit();
            pnlRightTop.ResumeLayout(false);
            pnlRightTop.PerformLayout();
            ((ISupportInitialize)txtReference).EndInit();
            ultraTPC2.ResumeLayout(false);
            pnlItemGrid.ResumeLayout(false);
            ((ISupportInitialize)ugItem).EndInit();
            ultraTPC3.ResumeLayout(false);
            pnlChargeGrid.ResumeLayout(false);
            ((ISupportInitialize)ugCharge).EndInit();
            pnlBody.ResumeLayout(false);
            ((ISupportInitialize)ultraTC).EndInit();
            ultraTC.ResumeLayout(false);
            pnlBottom.ResumeLayout(false);
            pnlTotal.ResumeLayout(false);
            pnlTotal.PerformLayout();
            ((ISupportInitialize)chkLocCurrency).EndInit();
            ((ISupportInitialize)numTotal).EndInit();
            ((ISupportInitialize)numTax).EndInit();
            ((ISupportInitialize)numSubTotal).EndInit();
            ((ISupportInitialize)ultraGB1).EndInit();
            // ResumeLayout(false) does not force a layout pass on the form here; the form lays out
            // when it is next shown or resized.
            _form.ResumeLayout(false);
        }
    }
}
