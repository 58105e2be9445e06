/*
 * Builds the purchase order detail window in code and also acts as its view model. Initialize
 * creates the panels, editors, grids and tabs, lays them out with a grid-bag manager and hooks the
 * form's Load event. The explicit interface properties map each header, entry and charge value
 * onto one control, so the controller reads and writes the screen without touching controls
 * directly. The expected order is: construct with the card view manager and controller, call
 * SetContext, then Initialize; on Load, OnFormLoadAsync passes this object and the stored context
 * to the controller. InitializeUIAsync adapts labels, visibility and cost columns to the document
 * type and to whether costs may be shown. Both grids get their columns on the first assignment of
 * OrderEntries or OrderCharges and are bound with unknown fields hidden.
 */
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinToolbars;
using MELDADEX.APP.Resources;
using MELDADEX.Central.Manager.UiControllers;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.WinBase;
using MELDADEX.Central.Manager.WinUI.Forms;
using MELDADEX.Central.Manager.WinUI.Helper;
using MELDADEX.Central.Manager.WinUI.Properties;
using MELDADEX.Central.Models;
using MELDADEX.Central.Models.Enums;
using MELDADEX.Central.Models.TransferOrders;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using ColumnStyle = Infragistics.Win.UltraWinGrid.ColumnStyle;

namespace MELDADEX.Central.Manager.WinUI.ViewManagers
{
    public sealed class PurchaseOrderDetailFormViewManager : IViewManager<PurchaseOrderDetailForm>,
                                                             IPurchaseOrderDetailViewModel,
                                                             IHeaderTabDetailViewModel,
                                                             IPurchaseOrderEntriesViewModel,
                                                             IPurchaseOrderChargesViewModel
    {
        #region Constants
        /// <summary>
        /// Key of the entries-grid column bound to the entry model's UnitAmount.
        /// CreateOrderEntriesColumns builds the column under this key and InitializeUIAsync looks
        /// it up to grey it out, so the single constant keeps the two places matched.
        /// </summary>
        private const string ColumnUnitAmount = "UnitAmount";
        #endregion Constants

        #region Private Fields
        /// <summary>
        /// Shared card frame manager supplied through the constructor. Initialize hands it the form
        /// first and then configures its ToolBar, whose ToolClick event is routed to
        /// OnToolBarToolClick for record navigation.
        /// </summary>
        private readonly BaseCardViewManager _cardViewManager;
        /// <summary>
        /// Context stored by SetContext and handed unchanged to the controller when the form loads.
        /// It stays null if SetContext was not called before the Load event fires, and the
        /// controller then receives null.
        /// </summary>
        private DetailContext _context;
        /// <summary>
        /// Form given to Initialize. FormTitle reads and writes its Text, so that property works
        /// only after Initialize has stored the form here.
        /// </summary>
        private PurchaseOrderDetailForm _form;
        #endregion Private Fields

        #region Controls
        /// <summary>
        /// Caption shown just left of txtCharge in the totals strip. Its text comes from
        /// AppResource.CARD_FORM_CAPTION.
        /// </summary>
        private System.Windows.Forms.Label label1;
        /// <summary>
        /// Totals-strip label that the OrderEntries setter rewrites with the number of item
        /// entries. It is cleared when null is bound.
        /// </summary>
        private System.Windows.Forms.Label lblEntriesdetails;
        /// <summary>
        /// Read-only currency editor in the totals strip that backs the TotalCharges property.
        /// </summary>
        private Infragistics.Win.UltraWinEditors.UltraCurrencyEditor txtCharge;
        /// <summary>
        /// Fill-docked panel that holds the tab control. It is moved to the front of the form's
        /// z-order, so it docks last and takes whatever space pnlBottom leaves.
        /// </summary>
        private System.Windows.Forms.Panel pnlBody;
        /// <summary>
        /// Shared-controls page of ultraTC. It is parked off-screen, and no controls are placed on
        /// it here.
        /// </summary>
        private Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage ultraTabSharedControlsPage1;
        private Infragistics.Win.Misc.UltraButton ultraButton1;
        /// <summary>
        /// Tab control with three tabs: header (key HD), items (IT) and charges (CH).
        /// InitialiseComponents walks its Tabs collection and passes each tab page to
        /// ControlHelper.DisableControls.
        /// </summary>
        private Infragistics.Win.UltraWinTabControl.UltraTabControl ultraTC;
        /// <summary>
        /// Bottom-docked strip, 36 pixels high, that hosts the pnlTotal totals panel.
        /// </summary>
        private System.Windows.Forms.Panel pnlBottom;
        /// <summary>
        /// Header tab page. It is the container for the grid-bag layout of the four field panels,
        /// the two address boxes and the comment row.
        /// </summary>
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTPC1;
        /// <summary>
        /// Items tab page. It holds the item toolbar strip and the entries grid area, and starts
        /// off-screen until its tab is selected.
        /// </summary>
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTPC2;
        /// <summary>
        /// Charges tab page. It holds the charge toolbar strip and the charges grid, and starts
        /// off-screen like the items page.
        /// </summary>
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTPC3;
        /// <summary>
        /// Grid-bag layout manager whose container is set to ultraTPC1. It places its children in a
        /// two-column, four-row grid according to the constraints set in Initialize.
        /// </summary>
        private Infragistics.Win.Misc.UltraGridBagLayoutManager ultraGB1;
        /// <summary>
        /// Header panel in grid cell column 1, row 0. It holds the reference, delivery and invoice
        /// status, date placed, matrix layout, transfer type and ship-to location fields.
        /// </summary>
        private System.Windows.Forms.Panel pnlRightTop;
        /// <summary>
        /// Header panel in grid cell column 0, row 0. It holds the order number, status, source,
        /// supplier document number, order and required dates, and supplier or store codes.
        /// </summary>
        private System.Windows.Forms.Panel pnlLeftTop;
        /// <summary>
        /// Header panel in column 1, row 2. It holds ship-via, FOB point, freight, currency,
        /// exchange rate and minimum order amount.
        /// </summary>
        private System.Windows.Forms.Panel pnlRightBot;
        /// <summary>
        /// Header panel in column 0, row 2. It holds purchaser, requisitioner, pay term and invoice
        /// discount fields.
        /// </summary>
        private System.Windows.Forms.Panel pnlLeftBot;
        /// <summary>
        /// Comment row spanning both grid columns at row 3 of the header layout.
        /// </summary>
        private System.Windows.Forms.Panel pnlComment;
        /// <summary>
        /// Bordered panel inside pnlBottom that holds the local-currency check box, the entry count
        /// and the subtotal, charges, tax and total editors.
        /// </summary>
        private System.Windows.Forms.Panel pnlTotal;
        /// <summary>
        /// Order date editor backing OrderDate. It is non-nullable, so its DateTime always has a
        /// value for the getter to return.
        /// </summary>
        private Infragistics.Win.UltraWinEditors.UltraDateTimeEditor txtOrderDate;
        private System.Windows.Forms.Label lblSupplierDocNo;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtSupplierDocNo;
        /// <summary>
        /// Read-only status combo. InitialiseComponents fills it with the four PurchaseOrderStatus
        /// items, and the Status property casts its Value back to that enum.
        /// </summary>
        private Infragistics.Win.UltraWinEditors.UltraComboEditor cmbStatus;
        private System.Windows.Forms.Label lblStatus;
        private System.Windows.Forms.Label lblOrderNo;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtOrderNo;
        private System.Windows.Forms.Label lblOrderDate;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtReference;
        private System.Windows.Forms.Label lbltReference;
        private System.Windows.Forms.Label lblInvStatus;
        private System.Windows.Forms.Label lblShipStatus;
        /// <summary>
        /// Read-only invoice status combo. It shares its value list instance with cmbDelStatus, so
        /// both offer the same three OrderDelInvStatus items.
        /// </summary>
        private Infragistics.Win.UltraWinEditors.UltraComboEditor cmbInvStatus;
        /// <summary>
        /// Multiline ship-to address box in grid cell column 1, row 1. It accepts Enter as a new
        /// line and has a maximum length of 255.
        /// </summary>
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtShipTo;
        /// <summary>
        /// Multiline address box in grid cell column 0, row 1. It mirrors txtShipTo on the left
        /// side of the header.
        /// </summary>
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtAddrTo;
        /// <summary>
        /// Double editor for the invoice discount value, with a minimum of 0. The InvDiscValue
        /// property casts its Value to double.
        /// </summary>
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor numInvDiscValue;
        /// <summary>
        /// Drop-down list of InvoiceDiscountMode items, filled in InitialiseComponents with None
        /// (shown as a blank), Amount and Percent.
        /// </summary>
        private Infragistics.Win.UltraWinEditors.UltraComboEditor cmbInvDiscMode;
        private System.Windows.Forms.Label lblInvDiscMode;
        private System.Windows.Forms.Label lblPayTerm;
        private System.Windows.Forms.Label lbltRequisitioner;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtRequisitioner;
        private System.Windows.Forms.Label lblPurchaser;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtPurchaser;
        /// <summary>
        /// Pay term code box with an FL lookup button; the matching read-only name is shown in
        /// txtPayTerm2.
        /// </summary>
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtPayTerm;
        /// <summary>
        /// Single-line comment box that backs the Comment property, with a maximum length of 255.
        /// </summary>
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtComment;
        private System.Windows.Forms.Label lblComment;
        /// <summary>
        /// Freight text box. Freight is passed through as plain text, with no numeric parsing in
        /// this class.
        /// </summary>
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtFreight;
        private System.Windows.Forms.Label lblFOBPoint;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtFOBPoint;
        private System.Windows.Forms.Label lblShipVia;
        /// <summary>
        /// Read-only exchange rate editor of numeric type Double. Its mask allows seven integer
        /// digits and five decimal digits.
        /// </summary>
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor numExchangeRate;
        private System.Windows.Forms.Label lblCurrency;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtShipVia;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtCurrency;
        private System.Windows.Forms.Label lblSupplier;
        private System.Windows.Forms.Label lblTotal;
        /// <summary>
        /// Read-only order total in the totals strip. InitializeUIAsync greys it out and disables
        /// it when costs may not be viewed.
        /// </summary>
        private Infragistics.Win.UltraWinEditors.UltraCurrencyEditor numTotal;
        private System.Windows.Forms.Label lblTax;
        /// <summary>
        /// Read-only tax total. It is disabled together with numTotal and numSubTotal when cost
        /// viewing is refused.
        /// </summary>
        private Infragistics.Win.UltraWinEditors.UltraCurrencyEditor numTax;
        private System.Windows.Forms.Label lblSubTotal;
        /// <summary>
        /// Read-only subtotal editor carrying a TOT editor button. It backs the SubTotal property.
        /// </summary>
        private Infragistics.Win.UltraWinEditors.UltraCurrencyEditor numSubTotal;
        /// <summary>
        /// Supplier code box with an FL lookup button. SupplierCode writes to it and reads from it,
        /// and InitializeUIAsync hides it for Store and Customer documents.
        /// </summary>
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtSupplier;
        /// <summary>
        /// Free-text ship-to location code. The LocationType setter hides it whenever the location
        /// type is Store.
        /// </summary>
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtLocation;
        /// <summary>
        /// Image list owned by the container. Each FL lookup button and the TOT button use image
        /// index 0 through the ImageList set on their editor.
        /// </summary>
        private System.Windows.Forms.ImageList imgList;
        /// <summary>
        /// Read-only delivery status combo that shares list3 with cmbInvStatus.
        /// </summary>
        private Infragistics.Win.UltraWinEditors.UltraComboEditor cmbDelStatus;
        /// <summary>
        /// Empty 32-pixel strip docked to the top of the items tab, above pnlItemGrid.
        /// </summary>
        private System.Windows.Forms.Panel pnlItimView;
        /// <summary>
        /// Fill-docked panel on the items tab. It holds the split container with the entries grid,
        /// the item buttons and the quantity labels.
        /// </summary>
        private System.Windows.Forms.Panel pnlItemGrid;
        /// <summary>
        /// Entries grid bound through OrderEntries. Activating a row refreshes the quantity labels
        /// under it through UpdateItemInfoPanel.
        /// </summary>
        private Infragistics.Win.UltraWinGrid.UltraGrid ugItem;
        private Infragistics.Win.Misc.UltraButton cmdItemDel;
        private Infragistics.Win.Misc.UltraButton cmdItemAdd;
        private Infragistics.Win.Misc.UltraButton cmdItemEdit;
        /// <summary>
        /// Bordered figure label for the ITD quantity. UpdateItemInfoPanel clears it together with
        /// the other figure labels when no row is active.
        /// </summary>
        private System.Windows.Forms.Label lblQtyItemITD1;
        /// <summary>
        /// Figure label that shows the active entry's QtyReceived value.
        /// </summary>
        private System.Windows.Forms.Label lblQtyItemRTD1;
        /// <summary>
        /// Figure label that shows the active entry's ItemQtyCommitted value.
        /// </summary>
        private System.Windows.Forms.Label lblQtyCommitted1;
        /// <summary>
        /// Figure label that shows the active entry's ItemQtyOnHand value.
        /// </summary>
        private System.Windows.Forms.Label lblQtyOnHand1;
        /// <summary>
        /// Caption label placed above lblQtyItemITD1.
        /// </summary>
        private System.Windows.Forms.Label lblQtyItemITD2;
        private System.Windows.Forms.Label lblQtyItemRTD2;
        private System.Windows.Forms.Label lblQtyCommitted2;
        private System.Windows.Forms.Label lblQtyOnHand2;
        /// <summary>
        /// Empty 32-pixel strip docked to the top of the charges tab.
        /// </summary>
        private System.Windows.Forms.Panel pnlChargeView;
        private System.Windows.Forms.Panel pnlChargeGrid;
        /// <summary>
        /// Charges grid bound through OrderCharges. Its nine columns are built on first assignment.
        /// </summary>
        private Infragistics.Win.UltraWinGrid.UltraGrid ugCharge;
        /// <summary>
        /// Bordered figure label on the charges tab. It starts at "0" and nothing in this class
        /// changes it.
        /// </summary>
        private System.Windows.Forms.Label lblQtyChargeITD1;
        private System.Windows.Forms.Label lblQtyChargeITD2;
        private Infragistics.Win.Misc.UltraButton cmdChargeAdd;
        private Infragistics.Win.Misc.UltraButton cmdChargeEdit;
        private Infragistics.Win.Misc.UltraButton cmdChargeDel;
        /// <summary>
        /// Required date editor backing RequiredDate. Like txtOrderDate, it is non-nullable.
        /// </summary>
        private Infragistics.Win.UltraWinEditors.UltraDateTimeEditor txtRequiredDate;
        private System.Windows.Forms.Label lblRequiredDate;
        private System.Windows.Forms.Label lblLocation;
        /// <summary>
        /// Ship-to location type combo with the CustomerOrder and Store items. Setting LocationType
        /// also toggles the visibility of txtLocation.
        /// </summary>
        private Infragistics.Win.UltraWinEditors.UltraComboEditor cmbLocation;
        /// <summary>
        /// Local-currency check box in the totals strip. It is created checked and disabled.
        /// </summary>
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkLocCurrency;
        /// <summary>
        /// Date-placed editor. It is left nullable, so DatePlaced can hand back null.
        /// </summary>
        private Infragistics.Win.UltraWinEditors.UltraDateTimeEditor txtDatePlaced;
        private System.Windows.Forms.Label lblDatePlaced;
        /// <summary>
        /// Read-only minimum order amount, exposed through the minOrderAmt property.
        /// </summary>
        private Infragistics.Win.UltraWinEditors.UltraCurrencyEditor numMinOrderAmt;
        private System.Windows.Forms.Label lblMinOrderAmt;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtPurchaser2;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtPayTerm2;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtShipVia2;
        private System.Windows.Forms.Label lblInvDiscMode2;
        private System.Windows.Forms.Label lblLocation2;
        /// <summary>
        /// Read-only source combo holding the three OrderSourceType items, exposed through
        /// DocSource.
        /// </summary>
        private Infragistics.Win.UltraWinEditors.UltraComboEditor cmbSource;
        private System.Windows.Forms.Label lblSource;
        /// <summary>
        /// Check box exposed through MatrixLayout. Its caption comes from
        /// AppResource.COL_MATRIX_LAYOUT.
        /// </summary>
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkMatrixLayout;
        /// <summary>
        /// Store code box with an FL lookup button. InitializeUIAsync hides it for each of the
        /// three document types.
        /// </summary>
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtStore1;
        /// <summary>
        /// Second store code box that backs OtherStoreCode. It is shown for Customer documents when
        /// cmbType's value is 1.
        /// </summary>
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtStore2;
        /// <summary>
        /// Second supplier box that starts hidden. The SupplierCode setter writes to it as well,
        /// and it is shown for Customer documents when cmbType's value is 2.
        /// </summary>
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtSupplier2;
        private Infragistics.Win.Misc.UltraButton cmdformula;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox1;
        private Infragistics.Win.Misc.UltraButton cmdUpdate;
        private Infragistics.Win.Misc.UltraButton cmdRecalculate;
        private Infragistics.Win.Misc.UltraButton cmdGMROI;
        /// <summary>
        /// Grid in the collapsed second panel of spcGMROI. It is added to that panel but is not
        /// configured further here.
        /// </summary>
        private Infragistics.Win.UltraWinGrid.UltraGrid grdGMROI;
        /// <summary>
        /// Split container on the items tab. Panel1 holds ugItem and Panel2 holds the GMROI grid
        /// and combo; Panel2 is collapsed at start.
        /// </summary>
        private System.Windows.Forms.SplitContainer spcGMROI;
        private System.Windows.Forms.Label lblDetails;
        private Infragistics.Win.UltraWinEditors.UltraComboEditor cmbGMROI;
        /// <summary>
        /// Transfer type combo. InitializeUIAsync replaces its value list according to the document
        /// type.
        /// </summary>
        private Infragistics.Win.UltraWinEditors.UltraComboEditor cmbType;
        private System.Windows.Forms.Label lblType;
        private Infragistics.Win.Misc.UltraButton cmdItemScan;
        /// <summary>
        /// Second toolbars manager, created on the container and given the same ribbon and docking
        /// settings as the card toolbar.
        /// </summary>
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsManager ultraTB;
        #endregion Controls

        #region Controller Injection
        /// <summary>
        /// Controller that loads and navigates orders through this view. It is assigned only in the
        /// constructor.
        /// </summary>
        private PurchaseOrderDetailController _controller;
        /// <summary>
        /// Stores both collaborators and creates no controls. Every view-model property reaches a
        /// control field that stays null until Initialize has run, so Initialize must come before
        /// any property is used.
        /// </summary>
        public PurchaseOrderDetailFormViewManager(BaseCardViewManager cardViewManager, PurchaseOrderDetailController controller)
        {
            _cardViewManager = cardViewManager;
            _controller = controller;
        }
        #endregion Controller Injection

        /// <summary>
        /// Other store code, read from and written to txtStore2 as plain text.
        /// </summary>
        string IHeaderTabDetailViewModel.OtherStoreCode
        {
            get { return txtStore2.Text; }
            set { txtStore2.Text = value; }
        }
        /// <summary>
        /// Window caption. It overrides the caption that Initialize sets from
        /// ORDERCARD_FORM_CAPTION.
        /// </summary>
        string IPurchaseOrderDetailViewModel.FormTitle
        {
            get { return _form.Text; }
            set { _form.Text = value; }
        }

        /// <summary>
        /// Order number, kept in txtOrderNo, which accepts up to 14 characters when typed.
        /// </summary>
        string IHeaderTabDetailViewModel.Number
        {
            get { return txtOrderNo.Text; }
            set { txtOrderNo.Text = value; }
        }
        /// <summary>
        /// Writes the same code to both supplier boxes, so whichever one the document type shows
        /// displays it. The getter reads txtSupplier alone.
        /// </summary>
        string IHeaderTabDetailViewModel.SupplierCode
        {
            get { return txtSupplier.Text; }
            set
            {
                txtSupplier.Text = value;
                txtSupplier2.Text = value;
            }
        }
        /// <summary>
        /// The editor is non-nullable, so the getter returns a DateTime rather than needing a null
        /// check.
        /// </summary>
        DateTime IHeaderTabDetailViewModel.OrderDate
        {
            get { return txtOrderDate.DateTime; }
            set { txtOrderDate.DateTime = value; }
        }
        /// <summary>
        /// The getter casts the grid's DataSource, so it returns null before anything is bound or
        /// after null is bound.
        /// </summary>
        IEnumerable<TransferOrderEntryModel> IPurchaseOrderEntriesViewModel.OrderEntries
        {
            get { return (IEnumerable<TransferOrderEntryModel>)ugItem.DataSource; }
            set
            {
                // Columns are built once, on the first assignment, when band 0 still has none.
                // Later assignments reuse that layout and only rebind.
                if (ugItem.DisplayLayout.Bands[0].Columns.Count == 0)
                {
                    CreateOrderEntriesColumns();
                }
                this.ugItem.Refresh();
                // These overrides make the grid view-only, with no cell updates, whole-row
                // selection on click and auto-fitted columns. They are reapplied on every
                // assignment.
                ugItem.DisplayLayout.Override.AllowUpdate = DefaultableBoolean.False;
                ugItem.DisplayLayout.AutoFitStyle = AutoFitStyle.ResizeAllColumns;
                ugItem.DisplayLayout.Override.CellClickAction = CellClickAction.RowSelect;
                ugItem.DisplayLayout.Override.WrapHeaderText = DefaultableBoolean.True;
                // The third argument hides fields that have no column of their own. Those fields
                // stay reachable as cells of a row, and UpdateItemInfoPanel reads ItemQtyCommitted
                // and QtyReceived this way.
                ugItem.SetDataBinding(value, null, true);
                // Binding null clears the count label and returns before any counting, so the LINQ
                // query below never runs on null.
                if (value == null)
                {
                    lblEntriesdetails.Text = string.Empty;
                    return;
                }
                // Counts entries whose EntryType is Item, so five lines with three items shows
                // ":3". The resource text is concatenated into the format string, so any brace in
                // it would be treated as a format item.
                lblEntriesdetails.Text = string.Format(AppResource.ORDERCARD_LBL_ITEMENTRIES + ":{0}",
                    value.Where(e => e.EntryType == OrderEntryType.Item).Count());
            }
        }
        /// <summary>
        /// Required date, passed straight to and from the non-nullable editor.
        /// </summary>
        DateTime IHeaderTabDetailViewModel.RequiredDate
        {
            get { return txtRequiredDate.DateTime; }
            set { txtRequiredDate.DateTime = value; }
        }
        /// <summary>
        /// The "as DateTime?" conversion yields null when the editor is cleared instead of
        /// throwing. Setting null clears the editor.
        /// </summary>
        DateTime? IHeaderTabDetailViewModel.DatePlaced
        {
            get { return txtDatePlaced.Value as DateTime?; }
            set { txtDatePlaced.Value = value; }
        }
        /// <summary>
        /// Location code as free text. The box may be hidden by LocationType but still holds its
        /// value.
        /// </summary>
        string IHeaderTabDetailViewModel.LocationCode
        {
            get { return txtLocation.Text; }
            set { txtLocation.Text = value; }
        }
        /// <summary>
        /// Reference text, up to 30 characters when typed.
        /// </summary>
        string IHeaderTabDetailViewModel.Reference
        {
            get { return txtReference.Text; }
            set { txtReference.Text = value; }
        }
        /// <summary>
        /// Address block. The multiline box keeps line breaks within the text.
        /// </summary>
        string IHeaderTabDetailViewModel.AddrTo
        {
            get { return txtAddrTo.Text; }
            set { txtAddrTo.Text = value; }
        }
        /// <summary>
        /// Ship-to address block, the multiline counterpart of AddrTo.
        /// </summary>
        string IHeaderTabDetailViewModel.ShipTo
        {
            get { return txtShipTo.Text; }
            set { txtShipTo.Text = value; }
        }
        /// <summary>
        /// Purchaser code from the box with the lookup button. The matching name is held separately
        /// in PurchaserName.
        /// </summary>
        string IHeaderTabDetailViewModel.PurchaserCode
        {
            get { return txtPurchaser.Text; }
            set { txtPurchaser.Text = value; }
        }
        /// <summary>
        /// Purchaser name, held in a read-only box that is skipped by Tab.
        /// </summary>
        string IHeaderTabDetailViewModel.PurchaserName
        {
            get { return txtPurchaser2.Text; }
            set { txtPurchaser2.Text = value; }
        }
        /// <summary>
        /// Requisitioner text, up to 20 characters when typed.
        /// </summary>
        string IHeaderTabDetailViewModel.Requisitioner
        {
            get { return txtRequisitioner.Text; }
            set { txtRequisitioner.Text = value; }
        }

        /// <summary>
        /// Ship-via code, edited in the box with the lookup button.
        /// </summary>
        string IHeaderTabDetailViewModel.ShipViaCode
        {
            get { return txtShipVia.Text; }
            set { txtShipVia.Text = value; }
        }

        /// <summary>
        /// Ship-via name, held in a read-only box.
        /// </summary>
        string IHeaderTabDetailViewModel.ShipViaName
        {
            get { return txtShipVia2.Text; }
            set { txtShipVia2.Text = value; }
        }

        /// <summary>
        /// FOB point as free text.
        /// </summary>
        string IHeaderTabDetailViewModel.FOBPoint
        {
            get { return txtFOBPoint.Text; }
            set { txtFOBPoint.Text = value; }
        }
        /// <summary>
        /// Freight is kept as text, so no number format is applied here.
        /// </summary>
        string IHeaderTabDetailViewModel.Freight
        {
            get { return txtFreight.Text; }
            set { txtFreight.Text = value; }
        }
        /// <summary>
        /// Pay term code from the lookup box.
        /// </summary>
        string IHeaderTabDetailViewModel.PayTermCode
        {
            get { return txtPayTerm.Text; }
            set { txtPayTerm.Text = value; }
        }

        /// <summary>
        /// Pay term name, held in a read-only, untabbed box.
        /// </summary>
        string IHeaderTabDetailViewModel.PayTermName
        {
            get { return txtPayTerm2.Text; }
            set { txtPayTerm2.Text = value; }
        }

        /// <summary>
        /// Currency code, held in a read-only box.
        /// </summary>
        string IHeaderTabDetailViewModel.CurrencyCode
        {
            get { return txtCurrency.Text; }
            set { txtCurrency.Text = value; }
        }
        /// <summary>
        /// The editor's NumericType is Double, so Value holds a boxed double and the direct cast
        /// unboxes it. An empty Value would make the cast fail.
        /// </summary>
        double IHeaderTabDetailViewModel.ExchangeRate
        {
            get { return (double)numExchangeRate.Value; }
            set { numExchangeRate.Value = value; }
        }

        /// <summary>
        /// Same Double editor pattern as ExchangeRate. The editor rejects values below 0 when
        /// typed.
        /// </summary>
        double IHeaderTabDetailViewModel.InvDiscValue
        {
            get { return (double)numInvDiscValue.Value; }
            set { numInvDiscValue.Value = value; }
        }

        /// <summary>
        /// Comment line, up to 255 characters when typed.
        /// </summary>
        string IHeaderTabDetailViewModel.Comment
        {
            get { return txtComment.Text; }
            set { txtComment.Text = value; }
        }
        /// <summary>
        /// Supplier's document number. InitializeUIAsync hides it for Store and Customer documents,
        /// but it can still be read and written.
        /// </summary>
        string IHeaderTabDetailViewModel.SupplierDocNo
        {
            get { return txtSupplierDocNo.Text; }
            set { txtSupplierDocNo.Text = value; }
        }

        /// <summary>
        /// Currency editors expose a decimal Value, so no cast is needed.
        /// </summary>
        decimal IHeaderTabDetailViewModel.TotalAmount
        {
            get { return numTotal.Value; }
            set { numTotal.Value = value; }
        }
        /// <summary>
        /// Tax total as a decimal from the read-only tax editor.
        /// </summary>
        decimal IHeaderTabDetailViewModel.TotalTax
        {
            get { return numTax.Value; }
            set { numTax.Value = value; }
        }
        /// <summary>
        /// Checked state of the matrix layout box.
        /// </summary>
        bool IHeaderTabDetailViewModel.MatrixLayout
        {
            get { return chkMatrixLayout.Checked; }
            set { chkMatrixLayout.Checked = value; }
        }
        /// <summary>
        /// The cast unboxes the selected list value, which is one of the three OrderSourceType
        /// items. With nothing selected, Value is null and the unboxing throws, so a value must be
        /// set first.
        /// </summary>
        OrderSourceType IHeaderTabDetailViewModel.DocSource
        {
            get { return (OrderSourceType)cmbSource.Value; }
            set { cmbSource.Value = value; }
        }
        /// <summary>
        /// Same unboxing rule as DocSource; the combo's items are the four PurchaseOrderStatus
        /// values.
        /// </summary>
        PurchaseOrderStatus IHeaderTabDetailViewModel.Status
        {
            get { return (PurchaseOrderStatus)cmbStatus.Value; }
            set { cmbStatus.Value = value; }
        }

        /// <summary>
        /// Delivery status, drawn from the list shared with InvStatus.
        /// </summary>
        OrderDelInvStatus IHeaderTabDetailViewModel.DelStatus
        {
            get { return (OrderDelInvStatus)cmbDelStatus.Value; }
            set { cmbDelStatus.Value = value; }
        }

        /// <summary>
        /// Invoice status, cast from the shared OrderDelInvStatus list.
        /// </summary>
        OrderDelInvStatus IHeaderTabDetailViewModel.InvStatus
        {
            get { return (OrderDelInvStatus)cmbInvStatus.Value; }
            set { cmbInvStatus.Value = value; }
        }

        /// <summary>
        /// The getter unboxes the combo value; its items are CustomerOrder and Store.
        /// </summary>
        OrderLocationType IHeaderTabDetailViewModel.LocationType
        {
            get { return (OrderLocationType)cmbLocation.Value; }
            set
            {
                cmbLocation.Value = value;
                // Store hides the location code box and CustomerOrder shows it, so setting the
                // type back restores the box.
                txtLocation.Visible = value != OrderLocationType.Store;
            }
        }

        /// <summary>
        /// Discount mode, cast from list5 of InitialiseComponents (None, Amount, Percent).
        /// </summary>
        InvoiceDiscountMode IHeaderTabDetailViewModel.InvDiscMode
        {
            get { return (InvoiceDiscountMode)cmbInvDiscMode.Value; }
            set { cmbInvDiscMode.Value = value; }
        }
        /// <summary>
        /// Subtotal as a decimal from the read-only editor with the TOT button.
        /// </summary>
        decimal IHeaderTabDetailViewModel.SubTotal
        {
            get { return numSubTotal.Value; }
            set { numSubTotal.Value = value; }
        }

        /// <summary>
        /// Minimum order amount as a decimal from the read-only editor.
        /// </summary>
        decimal IHeaderTabDetailViewModel.minOrderAmt
        {
            get { return numMinOrderAmt.Value; }
            set { numMinOrderAmt.Value = value; }
        }
        /// <summary>
        /// Charges total, shown in txtCharge in the totals strip.
        /// </summary>
        decimal IHeaderTabDetailViewModel.TotalCharges
        {
            get { return txtCharge.Value; }
            set { txtCharge.Value = value; }
        }

        /// <summary>
        /// Same flow as OrderEntries: build the columns on first use, reapply the view-only
        /// overrides, then bind with unknown fields hidden. There is no count label for charges.
        /// </summary>
        IEnumerable<TransferOrderEntryModel> IPurchaseOrderChargesViewModel.OrderCharges
        {
            get { return (IEnumerable<TransferOrderEntryModel>)ugCharge.DataSource; }
            set
            {
                // The charges band is built once, when band 0 has no columns yet.
                if (ugCharge.DisplayLayout.Bands[0].Columns.Count == 0)
                {
                    CreateOrderChargesColumns();
                }
                ugCharge.Refresh();
                ugCharge.DisplayLayout.Override.AllowUpdate = DefaultableBoolean.False;
                ugCharge.DisplayLayout.AutoFitStyle = AutoFitStyle.ResizeAllColumns;
                ugCharge.DisplayLayout.Override.CellClickAction = CellClickAction.RowSelect;
                ugCharge.DisplayLayout.Override.WrapHeaderText = DefaultableBoolean.True;
                // The getter above returns this same value back from DataSource.
                ugCharge.SetDataBinding(value, null, true);
            }
        }

        /// <summary>
        /// Builds a fresh value list for the ItemType column that maps each ItemType member, stored
        /// as a 16-bit integer key, to the short code shown in the cell. Each call creates a new
        /// list.
        /// </summary>
        private Infragistics.Win.ValueList FillItemType()
        {
            var list = new Infragistics.Win.ValueList();

            // ItemType.None is shown as a single blank, so plain items carry no marker.
            list.ValueListItems.Add(Convert.ToInt16(ItemType.None), " ");
            list.ValueListItems.Add(Convert.ToInt16(ItemType.SerialNumber), "S/N");
            list.ValueListItems.Add(Convert.ToInt16(ItemType.Matrix), "M");
            list.ValueListItems.Add(Convert.ToInt16(ItemType.Kit), "K");
            list.ValueListItems.Add(Convert.ToInt16(ItemType.Labour), "LM");
            list.ValueListItems.Add(Convert.ToInt16(ItemType.VoucherValue), "G");
            list.ValueListItems.Add(Convert.ToInt16(ItemType.Weighted), "W");
            list.ValueListItems.Add(Convert.ToInt16(ItemType.NonItem), "NI");
            list.ValueListItems.Add(Convert.ToInt16(ItemType.Assembly), "A");
            list.ValueListItems.Add(Convert.ToInt16(ItemType.VoucherFixedValue), "V");

            return list;
        }
        /// <summary>
        /// Defines the entries band before binding: eighteen columns keyed by entry-model property
        /// names, with captions from AppResource. UnitCost and UnitAmount share VisiblePosition 11,
        /// and UnitCost is hidden at the end, so UnitAmount is the cost column the user sees.
        /// </summary>
        private void CreateOrderEntriesColumns()
        {

            // The band is registered through BandsSerializer so the predefined columns are in
            // place when SetDataBinding runs. The setter's count check on band 0 then stops a
            // second build.
            UltraGridBand band = new UltraGridBand("NewBand", -1);
            ugItem.DisplayLayout.BandsSerializer.Add(band);
            // Setting MaxWidth, MinWidth and Width to 30 pins the line number column, so auto-fit
            // resizing cannot widen or shrink it.
            UltraGridColumn lineNoCol = new UltraGridColumn("LineNumber") { Header = { VisiblePosition = 0, Caption = AppResource.COL_LINE_NO } }
                                                        .With(c => c.MaxWidth = c.MinWidth = c.Width = 30)
                                                        .With(c => c.Header.Appearance.TextVAlign = VAlign.Middle);
            // Department and category have no width limits, so the ResizeAllColumns auto-fit
            // shares the free width among them.
            UltraGridColumn dept = new UltraGridColumn("Department") { Header = { VisiblePosition = 1, Caption = AppResource.COL_CAP_DEPT } };
            UltraGridColumn category = new UltraGridColumn("Category") { Header = { VisiblePosition = 2, Caption = AppResource.FLD_ITEM_CAT } };
            UltraGridColumn entryTypeCol = new UltraGridColumn("EntryType") { Header = { VisiblePosition = 3, Caption = AppResource.COL_CAPTION_TYPE } };
            UltraGridColumn itemCodeCol = new UltraGridColumn("Code") { Header = { VisiblePosition = 4, Caption = AppResource.CTL_LOC_GRID0 } };
            // Pinned at 40 pixels. Its value list turns the stored item type into a short code
            // such as S/N, M or K.
            UltraGridColumn ItemType = new UltraGridColumn("ItemType") {
                Header = { VisiblePosition = 5, Caption = AppResource.ITEM_COLCAP_ITEMTY },
            }.With(c => c.MaxWidth = c.MinWidth = c.Width = 40)
                .With(c => c.Header.Appearance.TextVAlign = VAlign.Middle)
                .With(c =>c.ValueList=FillItemType()
                );
            UltraGridColumn OrderNumber = new UltraGridColumn("OrderNumber") { Header = { VisiblePosition = 6, Caption = AppResource.LBL_ORDER_NO } };
            UltraGridColumn descCol = new UltraGridColumn("Description") { Header = { VisiblePosition = 7, Caption = AppResource.FLD_ITEM_DESC } };
            // Unit of measure name, pinned at 40 pixels.
            UltraGridColumn uomCol = new UltraGridColumn("UOMName") { Header = { VisiblePosition = 8, Caption = AppResource.SUPPLIERDIS_LBL_UOM } }
                                                            .With(c => c.MaxWidth = c.MinWidth = c.Width = 40);
            // Quantity column, pinned at 60 pixels and right-aligned. Its summary type follows the
            // column's data type.
            UltraGridColumn qtyCol = new UltraGridColumn("Quantity") { Header = { VisiblePosition = 9, Caption = AppResource.LBL_QTYONORD } }
                                                            .With(c => c.Header.Appearance.TextVAlign = VAlign.Middle)
                                                            .With(c => c.AllowRowSummaries = AllowRowSummaries.SingleSummaryBasedOnDataType)
                                                            .With(c => c.MaxWidth = c.MinWidth = c.Width = 60)
                                                            .With(c => c.CellAppearance.TextHAlign = HAlign.Right);

            // On-hand quantity is set to NoEdit, so the cell cannot be entered even outside the
            // grid-wide AllowUpdate setting.
            UltraGridColumn QtyOnHand = new UltraGridColumn("ItemQtyOnHand") { Header = { VisiblePosition = 10, Caption = AppResource.ORDERCARD_LBL_QTYONHAND } }
                                                            .With(c => c.Header.Appearance.TextVAlign = VAlign.Middle).
                                                            With(c => c.CellActivation = Activation.NoEdit)
                                                            .With(c => c.AllowRowSummaries = AllowRowSummaries.SingleSummaryBasedOnDataType)
                                                            .With(c => c.MaxWidth = c.MinWidth = c.Width = 60);
            // Unit cost, formatted with the "c" currency format of the current culture. It is
            // hidden at the end of this method but stays in the band, where InitializeUIAsync
            // looks it up by key.
            UltraGridColumn unitCostCol = new UltraGridColumn("UnitCost") { Header = { VisiblePosition = 11, Caption = AppResource.COL_CAPTION_COST }, Format = "c" }
                                                        .With(c => c.AllowRowSummaries = AllowRowSummaries.SingleSummaryBasedOnDataType)
                                                        .With(c => c.CellAppearance.TextHAlign = HAlign.Right);
            // Visible cost column, built under the shared constant so InitializeUIAsync can
            // disable it by the same key.
            UltraGridColumn unitAmountCol = new UltraGridColumn(ColumnUnitAmount) { Header = { VisiblePosition = 11, Caption = AppResource.COL_CAPTION_COST }, Format = "c" }
                                                        .With(c => c.AllowRowSummaries = AllowRowSummaries.SingleSummaryBasedOnDataType)
                                                        .With(c => c.CellAppearance.TextHAlign = HAlign.Right);
            // Line discount rate, right-aligned and with summaries.
            UltraGridColumn discPerc = new UltraGridColumn("LineDiscRate") { Header = { VisiblePosition = 12, Caption = AppResource.LBL_DISCOUNT } }
                                                        .With(c => c.AllowRowSummaries = AllowRowSummaries.SingleSummaryBasedOnDataType)
                                                        .With(c => c.CellAppearance.TextHAlign = HAlign.Right);
            // Bid flag shown as a check box, pinned at 30 pixels.
            UltraGridColumn bidCol = new UltraGridColumn("BIDPrice") { Header = { VisiblePosition = 13, Caption = AppResource.ORDERITEMCARD_CHK_BID }, Style = ColumnStyle.CheckBox }
                                                        .With(c => c.MaxWidth = c.MinWidth = c.Width = 30);
            // Extended line cost in currency format. It is disabled with UnitCost when costs are
            // hidden.
            UltraGridColumn lineCost = new UltraGridColumn("Extended") { Header = { VisiblePosition = 14, Caption = AppResource.INVOICEITEMCARD_LBL_EXTCOST }, Format = "c" }
                                                        .With(c => c.AllowRowSummaries = AllowRowSummaries.SingleSummaryBasedOnDataType)
                                                        .With(c => c.CellAppearance.TextHAlign = HAlign.Right);
            UltraGridColumn strtaxcode = new UltraGridColumn("TaxCode") { Header = { VisiblePosition = 15, Caption = AppResource.COL_TAX_CODE } };
            // Price column, set to NoEdit and right-aligned.
            UltraGridColumn price = new UltraGridColumn("Price") { Header = { VisiblePosition = 16, Caption = AppResource.LBL_PRICE } }.
                                                         With(c => c.CellActivation = Activation.NoEdit)
                                                        .With(c => c.AllowRowSummaries = AllowRowSummaries.SingleSummaryBasedOnDataType)
                                                        .With(c => c.CellAppearance.TextHAlign = HAlign.Right);

            // AddRange only puts the columns into the band; the displayed order comes from each
            // header's VisiblePosition.
            band.Columns.AddRange(new object[] { lineNoCol, dept, category, entryTypeCol, itemCodeCol, ItemType, OrderNumber, descCol, uomCol, qtyCol, QtyOnHand, unitCostCol, unitAmountCol, discPerc, bidCol, lineCost, strtaxcode, price });
            // Hidden rather than left out, so its data stays bound and the key lookup in
            // InitializeUIAsync still finds it.
            band.Columns["UnitCost"].Hidden = true;
        }
        /// <summary>
        /// Builds the nine charge columns in the same way as the entries band, with no row
        /// summaries and no hidden column.
        /// </summary>
        private void CreateOrderChargesColumns()
        {
            UltraGridBand band = new UltraGridBand("NewBand", -1);
            ugCharge.DisplayLayout.BandsSerializer.Add(band);
            UltraGridColumn lineNoCol = new UltraGridColumn("LineNumber") { Header = { VisiblePosition = 0, Caption = AppResource.COL_LINE_NO } }
                                                        .With(c => c.MaxWidth = c.MinWidth = c.Width = 30)
                                                        .With(c => c.Header.Appearance.TextVAlign = VAlign.Middle);
            UltraGridColumn lineTypeCol = new UltraGridColumn("LineType") { Header = { VisiblePosition = 1, Caption = AppResource.COL_CAPTION_TYPE } };
            UltraGridColumn itemCodeCol = new UltraGridColumn("Code") { Header = { VisiblePosition = 2, Caption = AppResource.CTL_LOC_GRID0 } };
            UltraGridColumn orderCodeCol = new UltraGridColumn("OrderNumber") { Header = { VisiblePosition = 3, Caption = AppResource.LBL_ORDER_NO } };
            UltraGridColumn descCol = new UltraGridColumn("Description") { Header = { VisiblePosition = 4, Caption = AppResource.FLD_ITEM_DESC } };
            // Charge quantity, pinned at 60 pixels and right-aligned.
            UltraGridColumn qtyCol = new UltraGridColumn("Quantity") { Header = { VisiblePosition = 5, Caption = AppResource.LBL_QUANTITY } }
                                                            .With(c => c.Header.Appearance.TextVAlign = VAlign.Middle)
                                                            .With(c => c.MaxWidth = c.MinWidth = c.Width = 60)
                                                            .With(c => c.CellAppearance.TextHAlign = HAlign.Right);
            // Charge unit cost in currency format. Unlike the entries grid, it is not disabled
            // when cost viewing is refused.
            UltraGridColumn unitCostCol = new UltraGridColumn("UnitCost") { Header = { VisiblePosition = 6, Caption = AppResource.COL_CAPTION_COST }, Format = "c" }
                                                        .With(c => c.CellAppearance.TextHAlign = HAlign.Right);
            UltraGridColumn lineCost = new UltraGridColumn("Extended") { Header = { VisiblePosition = 7, Caption = AppResource.LBL_EXTENDED }, Format = "c" }
                                                        .With(c => c.CellAppearance.TextHAlign = HAlign.Right);
            UltraGridColumn strtaxcode = new UltraGridColumn("TaxCode") { Header = { VisiblePosition = 8, Caption = AppResource.COL_TAX_CODE } };

            band.Columns.AddRange(new object[] { lineNoCol, lineTypeCol, itemCodeCol, orderCodeCol, descCol, qtyCol, unitCostCol, lineCost, strtaxcode });
        }
        /// <summary>
        /// Creates and configures the controls of the form. It suspends layout first, sets each
        /// control's properties, attaches panels to their parents and the form, wires the Load
        /// event, then ends initialisation in the same grouping. Properties and event handlers here
        /// read the control fields, so this must run before them.
        /// </summary>
        public void Initialize(PurchaseOrderDetailForm form, IContainer container)
        {
            _form = form;
            // Runs before the toolbar setup below, which reads _cardViewManager.ToolBar.
            _cardViewManager.Initialize(form, container);

            // The toolbars manager is created on the container, so its lifetime follows the
            // container passed in.
            ultraTB = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(container);
            // Appearances, grid-bag constraints, editor buttons and tabs are created up front as
            // locals and attached to their controls further down.
            Infragistics.Win.Appearance appMenuContentAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appMenuHeaderAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.Layout.GridBagConstraint commentConstraint = new Infragistics.Win.Layout.GridBagConstraint();
            Infragistics.Win.Layout.GridBagConstraint leftBotConstraint = new Infragistics.Win.Layout.GridBagConstraint();
            // Each lookup editor gets its own EditorButton with key FL, and each button has its
            // own appearance object.
            Infragistics.Win.UltraWinEditors.EditorButton payTermButton = new Infragistics.Win.UltraWinEditors.EditorButton("FL");
            Infragistics.Win.Appearance payTermButtonAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinEditors.EditorButton purchaserButton = new Infragistics.Win.UltraWinEditors.EditorButton("FL");
            Infragistics.Win.Appearance purchaserButtonAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.Layout.GridBagConstraint rightBotConstraint = new Infragistics.Win.Layout.GridBagConstraint();
            Infragistics.Win.UltraWinEditors.EditorButton shipViaButton = new Infragistics.Win.UltraWinEditors.EditorButton("FL");
            Infragistics.Win.Appearance shipViaButtonAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.Layout.GridBagConstraint shipToConstraint = new Infragistics.Win.Layout.GridBagConstraint();
            Infragistics.Win.Layout.GridBagConstraint addrToConstraint = new Infragistics.Win.Layout.GridBagConstraint();
            Infragistics.Win.Layout.GridBagConstraint leftTopConstraint = new Infragistics.Win.Layout.GridBagConstraint();
            Infragistics.Win.UltraWinEditors.EditorButton store1Button = new Infragistics.Win.UltraWinEditors.EditorButton("FL");
            Infragistics.Win.Appearance store1ButtonAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinEditors.EditorButton supplierButton = new Infragistics.Win.UltraWinEditors.EditorButton("FL");
            Infragistics.Win.Appearance supplierButtonAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.Layout.GridBagConstraint rightTopConstraint = new Infragistics.Win.Layout.GridBagConstraint();
            Infragistics.Win.UltraWinEditors.EditorButton supplier2Button = new Infragistics.Win.UltraWinEditors.EditorButton("FL");
            Infragistics.Win.Appearance supplier2ButtonAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinEditors.EditorButton store2Button = new Infragistics.Win.UltraWinEditors.EditorButton("FL");
            Infragistics.Win.Appearance store2ButtonAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinEditors.EditorButton locationButton = new Infragistics.Win.UltraWinEditors.EditorButton("FL");
            Infragistics.Win.Appearance locationButtonAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance itemGridAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance itemCardAreaAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance itemHeaderAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance itemRowAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance itemSelectedRowAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance chargeGridAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance chargeCardAreaAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance chargeHeaderAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance chargeRowAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance chargeSelectedRowAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinTabControl.UltraTab headerTab = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab itemTab = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab chargeTab = new Infragistics.Win.UltraWinTabControl.UltraTab();
            // The subtotal editor's button uses key TOT instead of FL.
            Infragistics.Win.UltraWinEditors.EditorButton totalButton = new Infragistics.Win.UltraWinEditors.EditorButton("TOT");
            Infragistics.Win.Appearance totalButtonAppearance = new Infragistics.Win.Appearance();
            // The control fields are created before any property is set, because the containers
            // below add them as children by reference.
            this.ultraTPC1 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.pnlComment = new System.Windows.Forms.Panel();
            this.txtComment = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.lblComment = new System.Windows.Forms.Label();
            this.pnlLeftBot = new System.Windows.Forms.Panel();
            this.txtPayTerm2 = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtPurchaser2 = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtPayTerm = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            // Passing the container makes the image list one of its components.
            this.imgList = new System.Windows.Forms.ImageList(container);
            this.txtPurchaser = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.numInvDiscValue = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.cmbInvDiscMode = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.lblInvDiscMode = new System.Windows.Forms.Label();
            this.lblPayTerm = new System.Windows.Forms.Label();
            this.lbltRequisitioner = new System.Windows.Forms.Label();
            this.txtRequisitioner = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.lblPurchaser = new System.Windows.Forms.Label();
            this.lblInvDiscMode2 = new System.Windows.Forms.Label();
            this.pnlRightBot = new System.Windows.Forms.Panel();
            this.txtShipVia2 = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.numMinOrderAmt = new Infragistics.Win.UltraWinEditors.UltraCurrencyEditor();
            this.lblMinOrderAmt = new System.Windows.Forms.Label();
            this.txtCurrency = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtShipVia = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtFreight = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.lblFOBPoint = new System.Windows.Forms.Label();
            this.txtFOBPoint = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.lblShipVia = new System.Windows.Forms.Label();
            this.numExchangeRate = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.lblCurrency = new System.Windows.Forms.Label();
            this.txtShipTo = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtAddrTo = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.pnlLeftTop = new System.Windows.Forms.Panel();
            this.txtStore1 = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.cmbSource = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.lblSource = new System.Windows.Forms.Label();
            this.txtSupplier = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.lblOrderDate = new System.Windows.Forms.Label();
            this.lblSupplier = new System.Windows.Forms.Label();
            this.txtRequiredDate = new Infragistics.Win.UltraWinEditors.UltraDateTimeEditor();
            this.txtOrderDate = new Infragistics.Win.UltraWinEditors.UltraDateTimeEditor();
            this.lblRequiredDate = new System.Windows.Forms.Label();
            this.lblSupplierDocNo = new System.Windows.Forms.Label();
            this.txtSupplierDocNo = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.cmbStatus = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.lblStatus = new System.Windows.Forms.Label();
            this.lblOrderNo = new System.Windows.Forms.Label();
            this.txtOrderNo = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.pnlRightTop = new System.Windows.Forms.Panel();
            this.txtSupplier2 = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtStore2 = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.cmbType = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.lblType = new System.Windows.Forms.Label();
            this.chkMatrixLayout = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.lblLocation2 = new System.Windows.Forms.Label();
            this.txtDatePlaced = new Infragistics.Win.UltraWinEditors.UltraDateTimeEditor();
            this.lblDatePlaced = new System.Windows.Forms.Label();
            this.cmbLocation = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.lblLocation = new System.Windows.Forms.Label();
            this.txtLocation = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.cmbInvStatus = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.cmbDelStatus = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.txtReference = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.lbltReference = new System.Windows.Forms.Label();
            this.lblInvStatus = new System.Windows.Forms.Label();
            this.lblShipStatus = new System.Windows.Forms.Label();
            this.ultraTPC2 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.pnlItemGrid = new System.Windows.Forms.Panel();
            this.lblDetails = new System.Windows.Forms.Label();
            this.spcGMROI = new System.Windows.Forms.SplitContainer();
            this.ugItem = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.grdGMROI = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.cmbGMROI = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.cmdGMROI = new Infragistics.Win.Misc.UltraButton();
            this.cmdformula = new Infragistics.Win.Misc.UltraButton();
            this.cmdItemScan = new Infragistics.Win.Misc.UltraButton();
            this.lblQtyItemITD1 = new System.Windows.Forms.Label();
            this.lblQtyItemRTD1 = new System.Windows.Forms.Label();
            this.lblQtyCommitted1 = new System.Windows.Forms.Label();
            this.lblQtyOnHand1 = new System.Windows.Forms.Label();
            this.lblQtyItemITD2 = new System.Windows.Forms.Label();
            this.lblQtyItemRTD2 = new System.Windows.Forms.Label();
            this.lblQtyCommitted2 = new System.Windows.Forms.Label();
            this.lblQtyOnHand2 = new System.Windows.Forms.Label();
            this.cmdItemDel = new Infragistics.Win.Misc.UltraButton();
            this.cmdItemAdd = new Infragistics.Win.Misc.UltraButton();
            this.cmdItemEdit = new Infragistics.Win.Misc.UltraButton();
            this.pnlItimView = new System.Windows.Forms.Panel();
            this.ultraTPC3 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.pnlChargeGrid = new System.Windows.Forms.Panel();
            this.ultraGroupBox1 = new Infragistics.Win.Misc.UltraGroupBox();
            this.cmdUpdate = new Infragistics.Win.Misc.UltraButton();
            this.cmdRecalculate = new Infragistics.Win.Misc.UltraButton();
            this.lblQtyChargeITD1 = new System.Windows.Forms.Label();
            this.lblQtyChargeITD2 = new System.Windows.Forms.Label();
            this.cmdChargeDel = new Infragistics.Win.Misc.UltraButton();
            this.cmdChargeAdd = new Infragistics.Win.Misc.UltraButton();
            this.cmdChargeEdit = new Infragistics.Win.Misc.UltraButton();
            this.ugCharge = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.pnlChargeView = new System.Windows.Forms.Panel();
            this.ultraButton1 = new Infragistics.Win.Misc.UltraButton();
            this.pnlBody = new System.Windows.Forms.Panel();
            this.ultraTC = new Infragistics.Win.UltraWinTabControl.UltraTabControl();
            this.ultraTabSharedControlsPage1 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
            this.pnlBottom = new System.Windows.Forms.Panel();
            this.pnlTotal = new System.Windows.Forms.Panel();
            this.txtCharge = new Infragistics.Win.UltraWinEditors.UltraCurrencyEditor();
            this.label1 = new System.Windows.Forms.Label();
            this.lblEntriesdetails = new System.Windows.Forms.Label();
            this.chkLocCurrency = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.lblTotal = new System.Windows.Forms.Label();
            this.numTotal = new Infragistics.Win.UltraWinEditors.UltraCurrencyEditor();
            this.lblTax = new System.Windows.Forms.Label();
            this.numTax = new Infragistics.Win.UltraWinEditors.UltraCurrencyEditor();
            this.lblSubTotal = new System.Windows.Forms.Label();
            this.numSubTotal = new Infragistics.Win.UltraWinEditors.UltraCurrencyEditor();
            // The layout manager is also created on the container; its ContainerControl is
            // assigned near the end of this method.
            this.ultraGB1 = new Infragistics.Win.Misc.UltraGridBagLayoutManager(container);
            ((System.ComponentModel.ISupportInitialize)(this.ultraTB)).BeginInit();
            this.ultraTPC1.SuspendLayout();
            this.pnlComment.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtComment)).BeginInit();
            this.pnlLeftBot.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtPayTerm2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPurchaser2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPayTerm)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPurchaser)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numInvDiscValue)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbInvDiscMode)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtRequisitioner)).BeginInit();
            this.pnlRightBot.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtShipVia2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMinOrderAmt)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCurrency)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtShipVia)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFreight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFOBPoint)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numExchangeRate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtShipTo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtAddrTo)).BeginInit();
            this.pnlLeftTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtStore1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSupplier)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtRequiredDate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtOrderDate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSupplierDocNo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbStatus)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtOrderNo)).BeginInit();
            this.pnlRightTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtSupplier2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtStore2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbType)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkMatrixLayout)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDatePlaced)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbLocation)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtLocation)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbInvStatus)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbDelStatus)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtReference)).BeginInit();
            this.ultraTPC2.SuspendLayout();
            this.pnlItemGrid.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.spcGMROI)).BeginInit();
            this.spcGMROI.Panel1.SuspendLayout();
            this.spcGMROI.Panel2.SuspendLayout();
            this.spcGMROI.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ugItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdGMROI)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbGMROI)).BeginInit();
            this.ultraTPC3.SuspendLayout();
            this.pnlChargeGrid.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).BeginInit();
            this.ultraGroupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ugCharge)).BeginInit();
            this.pnlBody.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTC)).BeginInit();
            this.ultraTC.SuspendLayout();
            this.pnlBottom.SuspendLayout();
            this.pnlTotal.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtCharge)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkLocCurrency)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numTotal)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numTax)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numSubTotal)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGB1)).BeginInit();
            (form as Form).SuspendLayout();
            //
            // ToolBar
            //
            _cardViewManager.ToolBar.MenuSettings.ForceSerialization = true;
            // The application-menu image is given as a string key, not as an image object.
            appMenuContentAppearance.Image = "SelneRia_Large 32.ico";
            _cardViewManager.ToolBar.Ribbon.ApplicationMenu2010.ContentArea.Settings.Appearance = appMenuContentAppearance;
            appMenuHeaderAppearance.Image = "SelneRia_Large 32.ico";
            _cardViewManager.ToolBar.Ribbon.ApplicationMenu2010.HeaderAppearance = appMenuHeaderAppearance;
            _cardViewManager.ToolBar.Ribbon.Visible = true;
            _cardViewManager.ToolBar.ToolbarSettings.AllowCustomize = Infragistics.Win.DefaultableBoolean.False;
            _cardViewManager.ToolBar.ToolbarSettings.AllowDockBottom = Infragistics.Win.DefaultableBoolean.False;
            _cardViewManager.ToolBar.ToolbarSettings.AllowDockLeft = Infragistics.Win.DefaultableBoolean.False;
            _cardViewManager.ToolBar.ToolbarSettings.AllowDockRight = Infragistics.Win.DefaultableBoolean.False;
            _cardViewManager.ToolBar.ToolbarSettings.AllowFloating = Infragistics.Win.DefaultableBoolean.False;
            _cardViewManager.ToolBar.ToolbarSettings.AllowHiding = Infragistics.Win.DefaultableBoolean.False;
            // Routes the card toolbar's clicks to OnToolBarToolClick, which handles the PREV,
            // NEXT, FIRST and LAST keys.
            _cardViewManager.ToolBar.ToolClick += OnToolBarToolClick;
            //
            // ultraTB
            //
            this.ultraTB.MenuSettings.ForceSerialization = true;
            appMenuContentAppearance.Image = "SelneRia_Large 32.ico";
            this.ultraTB.Ribbon.ApplicationMenu2010.ContentArea.Settings.Appearance = appMenuContentAppearance;
            appMenuHeaderAppearance.Image = "SelneRia_Large 32.ico";
            this.ultraTB.Ribbon.ApplicationMenu2010.HeaderAppearance = appMenuHeaderAppearance;
            this.ultraTB.Ribbon.Visible = true;
            this.ultraTB.ToolbarSettings.AllowCustomize = Infragistics.Win.DefaultableBoolean.False;
            this.ultraTB.ToolbarSettings.AllowDockBottom = Infragistics.Win.DefaultableBoolean.False;
            this.ultraTB.ToolbarSettings.AllowDockLeft = Infragistics.Win.DefaultableBoolean.False;
            this.ultraTB.ToolbarSettings.AllowDockRight = Infragistics.Win.DefaultableBoolean.False;
            this.ultraTB.ToolbarSettings.AllowFloating = Infragistics.Win.DefaultableBoolean.False;
            this.ultraTB.ToolbarSettings.AllowHiding = Infragistics.Win.DefaultableBoolean.False;
            //
            // ultraTPC1
            //
            this.ultraTPC1.Controls.Add(this.pnlComment);
            this.ultraTPC1.Controls.Add(this.pnlLeftBot);
            this.ultraTPC1.Controls.Add(this.pnlRightBot);
            this.ultraTPC1.Controls.Add(this.txtShipTo);
            this.ultraTPC1.Controls.Add(this.txtAddrTo);
            this.ultraTPC1.Controls.Add(this.pnlLeftTop);
            this.ultraTPC1.Controls.Add(this.pnlRightTop);
            // Offset 20 pixels down, below the tab strip. The other pages are parked off-screen.
            this.ultraTPC1.Location = new System.Drawing.Point(1, 20);
            this.ultraTPC1.Name = "ultraTPC1";
            this.ultraTPC1.Size = new System.Drawing.Size(1266, 484);
            //
            // pnlComment
            //
            this.pnlComment.Controls.Add(this.txtComment);
            this.pnlComment.Controls.Add(this.lblComment);
            // Comment row: column 0, row 3, spanning two columns and anchored to the bottom,
            // stretched only horizontally, with a 2-pixel bottom inset.
            commentConstraint.Anchor = Infragistics.Win.Layout.AnchorType.Bottom;
            commentConstraint.Fill = Infragistics.Win.Layout.FillType.Horizontal;
            commentConstraint.Insets.Bottom = 2;
            commentConstraint.OriginX = 0;
            commentConstraint.OriginY = 3;
            commentConstraint.SpanX = 2;
            this.ultraGB1.SetGridBagConstraint(this.pnlComment, commentConstraint);
            this.pnlComment.Location = new System.Drawing.Point(0, 454);
            this.pnlComment.Name = "pnlComment";
            // The preferred height of 28 fixes the row height; the width of 200 is a minimum that
            // horizontal fill stretches.
            this.ultraGB1.SetPreferredSize(this.pnlComment, new System.Drawing.Size(200, 28));
            this.pnlComment.Size = new System.Drawing.Size(1266, 28);
            this.pnlComment.TabIndex = 6;
            //
            // txtComment
            //
            this.txtComment.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            // The comment box starts at x 120, after the 104-pixel label, and its anchor lets it
            // widen with the panel.
            this.txtComment.Location = new System.Drawing.Point(120, 4);
            this.txtComment.MaxLength = 255;
            this.txtComment.Name = "txtComment";
            this.txtComment.Size = new System.Drawing.Size(1140, 21);
            this.txtComment.TabIndex = 0;
            //
            // lblComment
            //
            this.lblComment.Location = new System.Drawing.Point(8, 8);
            this.lblComment.Name = "lblComment";
            this.lblComment.Size = new System.Drawing.Size(104, 16);
            this.lblComment.TabIndex = 36;
            this.lblComment.Text = AppResource.LBL_COMMENT + ":";
            //
            // pnlLeftBot
            //
            this.pnlLeftBot.Controls.Add(this.txtPayTerm2);
            this.pnlLeftBot.Controls.Add(this.txtPurchaser2);
            this.pnlLeftBot.Controls.Add(this.txtPayTerm);
            this.pnlLeftBot.Controls.Add(this.txtPurchaser);
            this.pnlLeftBot.Controls.Add(this.numInvDiscValue);
            this.pnlLeftBot.Controls.Add(this.cmbInvDiscMode);
            this.pnlLeftBot.Controls.Add(this.lblInvDiscMode);
            this.pnlLeftBot.Controls.Add(this.lblPayTerm);
            this.pnlLeftBot.Controls.Add(this.lbltRequisitioner);
            this.pnlLeftBot.Controls.Add(this.txtRequisitioner);
            this.pnlLeftBot.Controls.Add(this.lblPurchaser);
            this.pnlLeftBot.Controls.Add(this.lblInvDiscMode2);
            // Bottom-left panel: column 0, row 2, filling horizontally, with a 2-pixel gap on its
            // right next to pnlRightBot.
            leftBotConstraint.Anchor = Infragistics.Win.Layout.AnchorType.Left;
            leftBotConstraint.Fill = Infragistics.Win.Layout.FillType.Horizontal;
            leftBotConstraint.Insets.Right = 2;
            leftBotConstraint.OriginX = 0;
            leftBotConstraint.OriginY = 2;
            this.ultraGB1.SetGridBagConstraint(this.pnlLeftBot, leftBotConstraint);
            this.pnlLeftBot.Location = new System.Drawing.Point(0, 356);
            this.pnlLeftBot.Name = "pnlLeftBot";
            this.ultraGB1.SetPreferredSize(this.pnlLeftBot, new System.Drawing.Size(200, 98));
            this.pnlLeftBot.Size = new System.Drawing.Size(625, 98);
            this.pnlLeftBot.TabIndex = 4;
            //
            // txtPayTerm2
            //
            this.txtPayTerm2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            // Pay term name box: read-only and removed from the tab order, so Tab moves from the
            // code box straight on.
            this.txtPayTerm2.Location = new System.Drawing.Point(232, 52);
            this.txtPayTerm2.MaxLength = 50;
            this.txtPayTerm2.Name = "txtPayTerm2";
            this.txtPayTerm2.ReadOnly = true;
            this.txtPayTerm2.Size = new System.Drawing.Size(388, 21);
            this.txtPayTerm2.TabIndex = 4;
            this.txtPayTerm2.TabStop = false;
            //
            // txtPurchaser2
            //
            this.txtPurchaser2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtPurchaser2.Location = new System.Drawing.Point(232, 4);
            this.txtPurchaser2.MaxLength = 50;
            this.txtPurchaser2.Name = "txtPurchaser2";
            this.txtPurchaser2.ReadOnly = true;
            this.txtPurchaser2.Size = new System.Drawing.Size(388, 21);
            this.txtPurchaser2.TabIndex = 1;
            this.txtPurchaser2.TabStop = false;
            //
            // txtPayTerm
            //
            payTermButtonAppearance.Image = 0;
            payTermButton.Appearance = payTermButtonAppearance;
            payTermButton.Key = "FL";
            this.txtPayTerm.ButtonsRight.Add(payTermButton);
            this.txtPayTerm.ImageList = this.imgList;
            this.txtPayTerm.Location = new System.Drawing.Point(120, 52);
            this.txtPayTerm.MaxLength = 20;
            this.txtPayTerm.Name = "txtPayTerm";
            this.txtPayTerm.Size = new System.Drawing.Size(104, 21);
            this.txtPayTerm.TabIndex = 2;
            //
            // txtPurchaser
            //
            purchaserButtonAppearance.Image = 0;
            purchaserButton.Appearance = purchaserButtonAppearance;
            purchaserButton.Key = "FL";
            this.txtPurchaser.ButtonsRight.Add(purchaserButton);
            this.txtPurchaser.ImageList = this.imgList;
            this.txtPurchaser.Location = new System.Drawing.Point(120, 4);
            this.txtPurchaser.MaxLength = 20;
            this.txtPurchaser.Name = "txtPurchaser";
            this.txtPurchaser.Size = new System.Drawing.Size(104, 21);
            this.txtPurchaser.TabIndex = 0;
            //
            // numInvDiscValue
            //
            this.numInvDiscValue.FormatString = "";
            this.numInvDiscValue.Location = new System.Drawing.Point(232, 76);
            this.numInvDiscValue.MaskDisplayMode = Infragistics.Win.UltraWinMaskedEdit.MaskMode.IncludeLiterals;
            // A lower bound of 0 stops negative discounts from being typed.
            this.numInvDiscValue.MinValue = 0;
            this.numInvDiscValue.Name = "numInvDiscValue";
            this.numInvDiscValue.NumericType = Infragistics.Win.UltraWinEditors.NumericType.Double;
            this.numInvDiscValue.Size = new System.Drawing.Size(88, 21);
            this.numInvDiscValue.TabIndex = 4;
            this.numInvDiscValue.TabNavigation = Infragistics.Win.UltraWinMaskedEdit.MaskedEditTabNavigation.NextSection;
            //
            // cmbInvDiscMode
            //
            this.cmbInvDiscMode.DropDownListAlignment = Infragistics.Win.DropDownListAlignment.Left;
            this.cmbInvDiscMode.DropDownListWidth = -1;
            // DropDownList style allows a choice only from the value list, so Value holds one of
            // the list's enum items.
            this.cmbInvDiscMode.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            this.cmbInvDiscMode.Location = new System.Drawing.Point(120, 76);
            this.cmbInvDiscMode.Name = "cmbInvDiscMode";
            this.cmbInvDiscMode.Size = new System.Drawing.Size(104, 21);
            this.cmbInvDiscMode.TabIndex = 3;
            //
            // lblInvDiscMode
            //
            this.lblInvDiscMode.Location = new System.Drawing.Point(8, 78);
            this.lblInvDiscMode.Name = "lblInvDiscMode";
            this.lblInvDiscMode.Size = new System.Drawing.Size(104, 16);
            this.lblInvDiscMode.TabIndex = 52;
            this.lblInvDiscMode.Text = AppResource.ORDERCARD_LBL_INVOICEDIS;
            //
            // lblPayTerm
            //
            this.lblPayTerm.Location = new System.Drawing.Point(8, 54);
            this.lblPayTerm.Name = "lblPayTerm";
            this.lblPayTerm.Size = new System.Drawing.Size(104, 16);
            this.lblPayTerm.TabIndex = 50;
            this.lblPayTerm.Text = AppResource.INVOICE_LBL_TERMS + ":";
            //
            // lbltRequisitioner
            //
            this.lbltRequisitioner.Location = new System.Drawing.Point(8, 30);
            this.lbltRequisitioner.Name = "lbltRequisitioner";
            this.lbltRequisitioner.Size = new System.Drawing.Size(104, 16);
            this.lbltRequisitioner.TabIndex = 49;
            this.lbltRequisitioner.Text = AppResource.ORDERCARD_LBL_REQUISITIONER + ":";
            //
            // txtRequisitioner
            //
            this.txtRequisitioner.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtRequisitioner.Location = new System.Drawing.Point(120, 28);
            this.txtRequisitioner.MaxLength = 20;
            this.txtRequisitioner.Name = "txtRequisitioner";
            this.txtRequisitioner.Size = new System.Drawing.Size(500, 21);
            this.txtRequisitioner.TabIndex = 1;
            //
            // lblPurchaser
            //
            this.lblPurchaser.Location = new System.Drawing.Point(8, 6);
            this.lblPurchaser.Name = "lblPurchaser";
            this.lblPurchaser.Size = new System.Drawing.Size(104, 16);
            this.lblPurchaser.TabIndex = 46;
            this.lblPurchaser.Text = AppResource.PURCHASER_CARD + ":";
            //
            // lblInvDiscMode2
            //
            this.lblInvDiscMode2.Location = new System.Drawing.Point(228, 80);
            this.lblInvDiscMode2.Name = "lblInvDiscMode2";
            this.lblInvDiscMode2.Size = new System.Drawing.Size(4, 16);
            this.lblInvDiscMode2.TabIndex = 6;
            //
            // pnlRightBot
            //
            this.pnlRightBot.Controls.Add(this.txtShipVia2);
            this.pnlRightBot.Controls.Add(this.numMinOrderAmt);
            this.pnlRightBot.Controls.Add(this.lblMinOrderAmt);
            this.pnlRightBot.Controls.Add(this.txtCurrency);
            this.pnlRightBot.Controls.Add(this.txtShipVia);
            this.pnlRightBot.Controls.Add(this.txtFreight);
            this.pnlRightBot.Controls.Add(this.lblFOBPoint);
            this.pnlRightBot.Controls.Add(this.txtFOBPoint);
            this.pnlRightBot.Controls.Add(this.lblShipVia);
            this.pnlRightBot.Controls.Add(this.numExchangeRate);
            this.pnlRightBot.Controls.Add(this.lblCurrency);
            // Bottom-right panel: column 1, row 2, with a 2-pixel left inset mirroring
            // pnlLeftBot's right inset.
            rightBotConstraint.Anchor = Infragistics.Win.Layout.AnchorType.Right;
            rightBotConstraint.Fill = Infragistics.Win.Layout.FillType.Horizontal;
            rightBotConstraint.Insets.Left = 2;
            rightBotConstraint.OriginX = 1;
            rightBotConstraint.OriginY = 2;
            this.ultraGB1.SetGridBagConstraint(this.pnlRightBot, rightBotConstraint);
            this.pnlRightBot.Location = new System.Drawing.Point(629, 356);
            this.pnlRightBot.Name = "pnlRightBot";
            this.ultraGB1.SetPreferredSize(this.pnlRightBot, new System.Drawing.Size(200, 98));
            this.pnlRightBot.Size = new System.Drawing.Size(637, 98);
            this.pnlRightBot.TabIndex = 4;
            //
            // txtShipVia2
            //
            this.txtShipVia2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtShipVia2.Location = new System.Drawing.Point(232, 4);
            this.txtShipVia2.MaxLength = 50;
            this.txtShipVia2.Name = "txtShipVia2";
            this.txtShipVia2.ReadOnly = true;
            this.txtShipVia2.Size = new System.Drawing.Size(400, 21);
            this.txtShipVia2.TabIndex = 1;
            this.txtShipVia2.TabStop = false;
            //
            // numMinOrderAmt
            //
            this.numMinOrderAmt.Location = new System.Drawing.Point(120, 76);
            this.numMinOrderAmt.MaskDisplayMode = Infragistics.Win.UltraWinMaskedEdit.MaskMode.IncludeLiterals;
            this.numMinOrderAmt.Name = "numMinOrderAmt";
            this.numMinOrderAmt.PromptChar = ' ';
            this.numMinOrderAmt.ReadOnly = true;
            this.numMinOrderAmt.Size = new System.Drawing.Size(104, 21);
            this.numMinOrderAmt.TabIndex = 6;
            this.numMinOrderAmt.TabStop = false;
            //
            // lblMinOrderAmt
            //
            this.lblMinOrderAmt.Location = new System.Drawing.Point(8, 78);
            this.lblMinOrderAmt.Name = "lblMinOrderAmt";
            this.lblMinOrderAmt.Size = new System.Drawing.Size(104, 16);
            this.lblMinOrderAmt.TabIndex = 52;
            this.lblMinOrderAmt.Text = AppResource.ORDERCARD_LBL_MINORDERVALUE;
            //
            // txtCurrency
            //
            this.txtCurrency.Location = new System.Drawing.Point(120, 52);
            this.txtCurrency.MaxLength = 20;
            this.txtCurrency.Name = "txtCurrency";
            this.txtCurrency.ReadOnly = true;
            this.txtCurrency.Size = new System.Drawing.Size(104, 21);
            this.txtCurrency.TabIndex = 3;
            this.txtCurrency.TabStop = false;
            //
            // txtShipVia
            //
            shipViaButtonAppearance.Image = 0;
            shipViaButton.Appearance = shipViaButtonAppearance;
            shipViaButton.Key = "FL";
            this.txtShipVia.ButtonsRight.Add(shipViaButton);
            this.txtShipVia.ImageList = this.imgList;
            this.txtShipVia.Location = new System.Drawing.Point(120, 4);
            this.txtShipVia.MaxLength = 20;
            this.txtShipVia.Name = "txtShipVia";
            this.txtShipVia.Size = new System.Drawing.Size(104, 21);
            this.txtShipVia.TabIndex = 0;
            //
            // txtFreight
            //
            this.txtFreight.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtFreight.Location = new System.Drawing.Point(232, 28);
            this.txtFreight.MaxLength = 20;
            this.txtFreight.Name = "txtFreight";
            this.txtFreight.Size = new System.Drawing.Size(399, 21);
            this.txtFreight.TabIndex = 2;
            //
            // lblFOBPoint
            //
            this.lblFOBPoint.Location = new System.Drawing.Point(8, 30);
            this.lblFOBPoint.Name = "lblFOBPoint";
            this.lblFOBPoint.Size = new System.Drawing.Size(104, 16);
            this.lblFOBPoint.TabIndex = 49;
            this.lblFOBPoint.Text = AppResource.ORDERCARD_LBL_FOB + ":";
            //
            // txtFOBPoint
            //
            this.txtFOBPoint.Location = new System.Drawing.Point(120, 28);
            this.txtFOBPoint.MaxLength = 20;
            this.txtFOBPoint.Name = "txtFOBPoint";
            this.txtFOBPoint.Size = new System.Drawing.Size(104, 21);
            this.txtFOBPoint.TabIndex = 1;
            //
            // lblShipVia
            //
            this.lblShipVia.Location = new System.Drawing.Point(8, 6);
            this.lblShipVia.Name = "lblShipVia";
            this.lblShipVia.Size = new System.Drawing.Size(104, 16);
            this.lblShipVia.TabIndex = 46;
            this.lblShipVia.Text = AppResource.LBL_SHIP_VIA + ":";
            //
            // numExchangeRate
            //
            this.numExchangeRate.Location = new System.Drawing.Point(232, 52);
            this.numExchangeRate.MaskDisplayMode = Infragistics.Win.UltraWinMaskedEdit.MaskMode.IncludeLiterals;
            // The mask allows up to seven integer digits and five decimal digits.
            this.numExchangeRate.MaskInput = "nnnnnnn.nnnnn";
            this.numExchangeRate.Name = "numExchangeRate";
            this.numExchangeRate.NumericType = Infragistics.Win.UltraWinEditors.NumericType.Double;
            this.numExchangeRate.PromptChar = ' ';
            this.numExchangeRate.ReadOnly = true;
            this.numExchangeRate.Size = new System.Drawing.Size(88, 21);
            this.numExchangeRate.TabIndex = 5;
            this.numExchangeRate.TabStop = false;
            //
            // lblCurrency
            //
            this.lblCurrency.Location = new System.Drawing.Point(8, 54);
            this.lblCurrency.Name = "lblCurrency";
            this.lblCurrency.Size = new System.Drawing.Size(104, 16);
            this.lblCurrency.TabIndex = 42;
            this.lblCurrency.Text = AppResource.ORDERCARD_LBL_CURRENCY + ":";
            //
            // txtShipTo
            //
            this.txtShipTo.AcceptsReturn = true;
            // Ship-to box: column 1, row 1, filling both ways. WeightY 1 makes it and txtAddrTo
            // take the extra height when the page grows.
            shipToConstraint.Anchor = Infragistics.Win.Layout.AnchorType.Right;
            shipToConstraint.Fill = Infragistics.Win.Layout.FillType.Both;
            shipToConstraint.Insets.Bottom = 4;
            shipToConstraint.Insets.Left = 10;
            shipToConstraint.Insets.Right = 6;
            shipToConstraint.Insets.Top = 4;
            shipToConstraint.OriginX = 1;
            shipToConstraint.OriginY = 1;
            shipToConstraint.WeightY = 1F;
            this.ultraGB1.SetGridBagConstraint(this.txtShipTo, shipToConstraint);
            this.txtShipTo.Location = new System.Drawing.Point(637, 120);
            this.txtShipTo.MaxLength = 255;
            this.txtShipTo.Multiline = true;
            this.txtShipTo.Name = "txtShipTo";
            this.ultraGB1.SetPreferredSize(this.txtShipTo, new System.Drawing.Size(348, 80));
            this.txtShipTo.Size = new System.Drawing.Size(623, 232);
            this.txtShipTo.TabIndex = 3;
            //
            // txtAddrTo
            //
            this.txtAddrTo.AcceptsReturn = true;
            // Address box: column 0, row 1, with the same vertical weight, so both address boxes
            // grow together.
            addrToConstraint.Anchor = Infragistics.Win.Layout.AnchorType.Left;
            addrToConstraint.Fill = Infragistics.Win.Layout.FillType.Both;
            addrToConstraint.Insets.Bottom = 4;
            addrToConstraint.Insets.Left = 8;
            addrToConstraint.Insets.Right = 4;
            addrToConstraint.Insets.Top = 4;
            addrToConstraint.OriginX = 0;
            addrToConstraint.OriginY = 1;
            addrToConstraint.WeightY = 1F;
            this.ultraGB1.SetGridBagConstraint(this.txtAddrTo, addrToConstraint);
            this.txtAddrTo.Location = new System.Drawing.Point(8, 120);
            this.txtAddrTo.MaxLength = 255;
            this.txtAddrTo.Multiline = true;
            this.txtAddrTo.Name = "txtAddrTo";
            this.ultraGB1.SetPreferredSize(this.txtAddrTo, new System.Drawing.Size(340, 80));
            this.txtAddrTo.Size = new System.Drawing.Size(615, 232);
            this.txtAddrTo.TabIndex = 1;
            //
            // pnlLeftTop
            //
            this.pnlLeftTop.Controls.Add(this.txtStore1);
            this.pnlLeftTop.Controls.Add(this.cmbSource);
            this.pnlLeftTop.Controls.Add(this.lblSource);
            this.pnlLeftTop.Controls.Add(this.txtSupplier);
            this.pnlLeftTop.Controls.Add(this.lblOrderDate);
            this.pnlLeftTop.Controls.Add(this.lblSupplier);
            this.pnlLeftTop.Controls.Add(this.txtRequiredDate);
            this.pnlLeftTop.Controls.Add(this.txtOrderDate);
            this.pnlLeftTop.Controls.Add(this.lblRequiredDate);
            this.pnlLeftTop.Controls.Add(this.lblSupplierDocNo);
            this.pnlLeftTop.Controls.Add(this.txtSupplierDocNo);
            this.pnlLeftTop.Controls.Add(this.cmbStatus);
            this.pnlLeftTop.Controls.Add(this.lblStatus);
            this.pnlLeftTop.Controls.Add(this.lblOrderNo);
            this.pnlLeftTop.Controls.Add(this.txtOrderNo);
            // Top-left panel: column 0, row 0. WeightX 1 on both top panels splits extra width
            // evenly between the two columns.
            leftTopConstraint.Anchor = Infragistics.Win.Layout.AnchorType.TopLeft;
            leftTopConstraint.Fill = Infragistics.Win.Layout.FillType.Horizontal;
            leftTopConstraint.Insets.Right = 2;
            leftTopConstraint.Insets.Top = 2;
            leftTopConstraint.OriginX = 0;
            leftTopConstraint.OriginY = 0;
            leftTopConstraint.WeightX = 1F;
            this.ultraGB1.SetGridBagConstraint(this.pnlLeftTop, leftTopConstraint);
            this.pnlLeftTop.Location = new System.Drawing.Point(0, 2);
            this.pnlLeftTop.Name = "pnlLeftTop";
            this.ultraGB1.SetPreferredSize(this.pnlLeftTop, new System.Drawing.Size(200, 114));
            this.pnlLeftTop.Size = new System.Drawing.Size(625, 114);
            this.pnlLeftTop.TabIndex = 0;
            //
            // txtStore1
            //
            this.txtStore1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            // Store lookup button, using the same image index 0 as the other lookups.
            store1ButtonAppearance.Image = 0;
            store1Button.Appearance = store1ButtonAppearance;
            store1Button.Key = "FL";
            this.txtStore1.ButtonsRight.Add(store1Button);
            this.txtStore1.ImageList = this.imgList;
            this.txtStore1.Location = new System.Drawing.Point(493, 93);
            // Store and supplier codes accept up to 17 characters, against 20 for other codes.
            this.txtStore1.MaxLength = 17;
            this.txtStore1.Name = "txtStore1";
            this.txtStore1.Size = new System.Drawing.Size(129, 21);
            this.txtStore1.TabIndex = 7;
            //
            // cmbSource
            //
            this.cmbSource.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbSource.DropDownListAlignment = Infragistics.Win.DropDownListAlignment.Left;
            this.cmbSource.DropDownListWidth = -1;
            this.cmbSource.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            this.cmbSource.Location = new System.Drawing.Point(520, 20);
            this.cmbSource.Name = "cmbSource";
            // The source is display-only: read-only and out of the tab order.
            this.cmbSource.ReadOnly = true;
            this.cmbSource.Size = new System.Drawing.Size(104, 21);
            this.cmbSource.TabIndex = 2;
            this.cmbSource.TabStop = false;
            //
            // lblSource
            //
            this.lblSource.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblSource.Location = new System.Drawing.Point(520, 4);
            this.lblSource.Name = "lblSource";
            this.lblSource.Size = new System.Drawing.Size(104, 16);
            this.lblSource.TabIndex = 29;
            this.lblSource.Text = AppResource.ORDERCARD_LBL_SOURCE + ":";
            //
            // txtSupplier
            //
            this.txtSupplier.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            supplierButtonAppearance.Image = 0;
            supplierButton.Appearance = supplierButtonAppearance;
            supplierButton.Key = "FL";
            this.txtSupplier.ButtonsRight.Add(supplierButton);
            this.txtSupplier.ImageList = this.imgList;
            this.txtSupplier.Location = new System.Drawing.Point(266, 90);
            this.txtSupplier.MaxLength = 17;
            this.txtSupplier.Name = "txtSupplier";
            this.txtSupplier.Size = new System.Drawing.Size(135, 21);
            this.txtSupplier.TabIndex = 6;
            //
            // lblOrderDate
            //
            this.lblOrderDate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblOrderDate.Location = new System.Drawing.Point(409, 48);
            this.lblOrderDate.Name = "lblOrderDate";
            this.lblOrderDate.Size = new System.Drawing.Size(104, 16);
            this.lblOrderDate.TabIndex = 27;
            this.lblOrderDate.Text = AppResource.ORDERCARD_LBL_ORDERDATE + ":";
            //
            // lblSupplier
            //
            this.lblSupplier.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.lblSupplier.Location = new System.Drawing.Point(8, 94);
            this.lblSupplier.Name = "lblSupplier";
            this.lblSupplier.Size = new System.Drawing.Size(325, 18);
            this.lblSupplier.TabIndex = 25;
            this.lblSupplier.Text = AppResource.LBL_SUPPLIER + ":";
            //
            // txtRequiredDate
            //
            this.txtRequiredDate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            // Both date editors start with a fixed value; the OrderDate and RequiredDate setters
            // replace it when the controller loads an order.
            this.txtRequiredDate.DateTime = new System.DateTime(2016, 6, 9, 0, 0, 0, 0);
            this.txtRequiredDate.Location = new System.Drawing.Point(521, 64);
            this.txtRequiredDate.Name = "txtRequiredDate";
            // Non-nullable, so the editor cannot be cleared and the DateTime getter always has a
            // value.
            this.txtRequiredDate.Nullable = false;
            this.txtRequiredDate.Size = new System.Drawing.Size(104, 21);
            this.txtRequiredDate.TabIndex = 5;
            this.txtRequiredDate.Value = new System.DateTime(2016, 6, 9, 0, 0, 0, 0);
            //
            // txtOrderDate
            //
            this.txtOrderDate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txtOrderDate.DateTime = new System.DateTime(2016, 6, 9, 0, 0, 0, 0);
            this.txtOrderDate.Location = new System.Drawing.Point(409, 64);
            this.txtOrderDate.Name = "txtOrderDate";
            this.txtOrderDate.Nullable = false;
            this.txtOrderDate.Size = new System.Drawing.Size(104, 21);
            this.txtOrderDate.TabIndex = 4;
            this.txtOrderDate.Value = new System.DateTime(2016, 6, 9, 0, 0, 0, 0);
            //
            // lblRequiredDate
            //
            this.lblRequiredDate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblRequiredDate.Location = new System.Drawing.Point(521, 48);
            this.lblRequiredDate.Name = "lblRequiredDate";
            this.lblRequiredDate.Size = new System.Drawing.Size(100, 16);
            this.lblRequiredDate.TabIndex = 22;
            this.lblRequiredDate.Text = AppResource.ORDERCARD_LBL_DATEREQUIRED + ":";
            //
            // lblSupplierDocNo
            //
            this.lblSupplierDocNo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.lblSupplierDocNo.Location = new System.Drawing.Point(8, 48);
            this.lblSupplierDocNo.Name = "lblSupplierDocNo";
            this.lblSupplierDocNo.Size = new System.Drawing.Size(393, 16);
            this.lblSupplierDocNo.TabIndex = 21;
            this.lblSupplierDocNo.Text = AppResource.ORDERCARD_LBL_SUPPLIERORDERNO + ":";
            //
            // txtSupplierDocNo
            //
            this.txtSupplierDocNo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtSupplierDocNo.Location = new System.Drawing.Point(8, 64);
            this.txtSupplierDocNo.MaxLength = 20;
            this.txtSupplierDocNo.Name = "txtSupplierDocNo";
            this.txtSupplierDocNo.Size = new System.Drawing.Size(393, 21);
            this.txtSupplierDocNo.TabIndex = 3;
            //
            // cmbStatus
            //
            this.cmbStatus.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbStatus.DropDownListAlignment = Infragistics.Win.DropDownListAlignment.Left;
            this.cmbStatus.DropDownListWidth = -1;
            this.cmbStatus.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            this.cmbStatus.Location = new System.Drawing.Point(409, 20);
            this.cmbStatus.Name = "cmbStatus";
            // The status combo is read-only; the screen shows the status but offers no way to
            // change it.
            this.cmbStatus.ReadOnly = true;
            this.cmbStatus.Size = new System.Drawing.Size(104, 21);
            this.cmbStatus.TabIndex = 1;
            this.cmbStatus.TabStop = false;
            //
            // lblStatus
            //
            this.lblStatus.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblStatus.Location = new System.Drawing.Point(409, 4);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(104, 16);
            this.lblStatus.TabIndex = 18;
            this.lblStatus.Text = AppResource.ORDERCARD_LBL_STATUS + ":";
            //
            // lblOrderNo
            //
            this.lblOrderNo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.lblOrderNo.Location = new System.Drawing.Point(8, 4);
            this.lblOrderNo.Name = "lblOrderNo";
            this.lblOrderNo.Size = new System.Drawing.Size(393, 16);
            this.lblOrderNo.TabIndex = 17;
            this.lblOrderNo.Text = AppResource.LBL_ORDER_NO + ":";
            //
            // txtOrderNo
            //
            this.txtOrderNo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtOrderNo.Location = new System.Drawing.Point(8, 20);
            // Order numbers accept up to 14 characters when typed.
            this.txtOrderNo.MaxLength = 14;
            this.txtOrderNo.Name = "txtOrderNo";
            this.txtOrderNo.Size = new System.Drawing.Size(393, 21);
            this.txtOrderNo.TabIndex = 0;
            //
            // pnlRightTop
            //
            this.pnlRightTop.Controls.Add(this.txtSupplier2);
            this.pnlRightTop.Controls.Add(this.txtStore2);
            this.pnlRightTop.Controls.Add(this.cmbType);
            this.pnlRightTop.Controls.Add(this.lblType);
            this.pnlRightTop.Controls.Add(this.chkMatrixLayout);
            this.pnlRightTop.Controls.Add(this.lblLocation2);
            this.pnlRightTop.Controls.Add(this.txtDatePlaced);
            this.pnlRightTop.Controls.Add(this.lblDatePlaced);
            this.pnlRightTop.Controls.Add(this.cmbLocation);
            this.pnlRightTop.Controls.Add(this.lblLocation);
            this.pnlRightTop.Controls.Add(this.txtLocation);
            this.pnlRightTop.Controls.Add(this.cmbInvStatus);
            this.pnlRightTop.Controls.Add(this.cmbDelStatus);
            this.pnlRightTop.Controls.Add(this.txtReference);
            this.pnlRightTop.Controls.Add(this.lbltReference);
            this.pnlRightTop.Controls.Add(this.lblInvStatus);
            this.pnlRightTop.Controls.Add(this.lblShipStatus);
            // Top-right panel: column 1, row 0, with WeightX 1 like pnlLeftTop and a 2-pixel left
            // inset.
            rightTopConstraint.Anchor = Infragistics.Win.Layout.AnchorType.TopRight;
            rightTopConstraint.Fill = Infragistics.Win.Layout.FillType.Horizontal;
            rightTopConstraint.Insets.Left = 2;
            rightTopConstraint.Insets.Top = 2;
            rightTopConstraint.OriginX = 1;
            rightTopConstraint.OriginY = 0;
            rightTopConstraint.WeightX = 1F;
            this.ultraGB1.SetGridBagConstraint(this.pnlRightTop, rightTopConstraint);
            this.pnlRightTop.Location = new System.Drawing.Point(629, 2);
            this.pnlRightTop.Name = "pnlRightTop";
            this.ultraGB1.SetPreferredSize(this.pnlRightTop, new System.Drawing.Size(200, 114));
            this.pnlRightTop.Size = new System.Drawing.Size(637, 114);
            this.pnlRightTop.TabIndex = 2;
            //
            // txtSupplier2
            //
            this.txtSupplier2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            supplier2ButtonAppearance.Image = 0;
            supplier2Button.Appearance = supplier2ButtonAppearance;
            supplier2Button.Key = "FL";
            this.txtSupplier2.ButtonsRight.Add(supplier2Button);
            this.txtSupplier2.ImageList = this.imgList;
            this.txtSupplier2.Location = new System.Drawing.Point(363, 92);
            this.txtSupplier2.MaxLength = 17;
            this.txtSupplier2.Name = "txtSupplier2";
            this.txtSupplier2.Size = new System.Drawing.Size(135, 21);
            this.txtSupplier2.TabIndex = 7;
            // Starts hidden; InitializeUIAsync shows it for Customer documents when cmbType's
            // value is 2.
            this.txtSupplier2.Visible = false;
            //
            // txtStore2
            //
            this.txtStore2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            store2ButtonAppearance.Image = 0;
            store2Button.Appearance = store2ButtonAppearance;
            store2Button.Key = "FL";
            this.txtStore2.ButtonsRight.Add(store2Button);
            this.txtStore2.ImageList = this.imgList;
            this.txtStore2.Location = new System.Drawing.Point(369, 92);
            this.txtStore2.MaxLength = 17;
            this.txtStore2.Name = "txtStore2";
            this.txtStore2.Size = new System.Drawing.Size(129, 21);
            // Shares its location with txtSupplier2 within a few pixels; the two are never made
            // visible together by InitializeUIAsync.
            this.txtStore2.TabIndex = 61;
            //
            // cmbType
            //
            this.cmbType.DropDownListAlignment = Infragistics.Win.DropDownListAlignment.Left;
            this.cmbType.DropDownListWidth = -1;
            this.cmbType.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            this.cmbType.Location = new System.Drawing.Point(233, 63);
            this.cmbType.Name = "cmbType";
            this.cmbType.Size = new System.Drawing.Size(125, 21);
            this.cmbType.TabIndex = 5;
            //
            // lblType
            //
            this.lblType.Location = new System.Drawing.Point(230, 48);
            this.lblType.Name = "lblType";
            this.lblType.Size = new System.Drawing.Size(104, 16);
            this.lblType.TabIndex = 57;
            this.lblType.Text = AppResource.ORDERCARD_LBL_TRANSFERTYPE;
            //
            // chkMatrixLayout
            //
            this.chkMatrixLayout.Location = new System.Drawing.Point(120, 64);
            this.chkMatrixLayout.Name = "chkMatrixLayout";
            this.chkMatrixLayout.Size = new System.Drawing.Size(104, 20);
            this.chkMatrixLayout.TabIndex = 4;
            this.chkMatrixLayout.Text = AppResource.COL_MATRIX_LAYOUT;
            //
            // lblLocation2
            //
            this.lblLocation2.Location = new System.Drawing.Point(228, 92);
            this.lblLocation2.Name = "lblLocation2";
            this.lblLocation2.Size = new System.Drawing.Size(4, 16);
            this.lblLocation2.TabIndex = 8;
            //
            // txtDatePlaced
            //
            this.txtDatePlaced.DateTime = new System.DateTime(2016, 6, 9, 0, 0, 0, 0);
            this.txtDatePlaced.Location = new System.Drawing.Point(8, 64);
            this.txtDatePlaced.Name = "txtDatePlaced";
            this.txtDatePlaced.Size = new System.Drawing.Size(104, 21);
            this.txtDatePlaced.TabIndex = 3;
            this.txtDatePlaced.Value = new System.DateTime(2016, 6, 9, 0, 0, 0, 0);
            //
            // lblDatePlaced
            //
            this.lblDatePlaced.Location = new System.Drawing.Point(8, 48);
            this.lblDatePlaced.Name = "lblDatePlaced";
            this.lblDatePlaced.Size = new System.Drawing.Size(104, 16);
            this.lblDatePlaced.TabIndex = 55;
            this.lblDatePlaced.Text = AppResource.ORDERCARD_LBL_DATEPLACED + ":";
            //
            // cmbLocation
            //
            this.cmbLocation.DropDownListAlignment = Infragistics.Win.DropDownListAlignment.Left;
            this.cmbLocation.DropDownListWidth = -1;
            this.cmbLocation.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            this.cmbLocation.Location = new System.Drawing.Point(120, 92);
            this.cmbLocation.Name = "cmbLocation";
            this.cmbLocation.Size = new System.Drawing.Size(104, 21);
            this.cmbLocation.TabIndex = 5;
            //
            // lblLocation
            //
            this.lblLocation.Location = new System.Drawing.Point(8, 94);
            this.lblLocation.Name = "lblLocation";
            this.lblLocation.Size = new System.Drawing.Size(104, 16);
            this.lblLocation.TabIndex = 6;
            this.lblLocation.Text = AppResource.ORDERCARD_LBL_SHIPTO + ":";
            //
            // txtLocation
            //
            this.txtLocation.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            locationButtonAppearance.Image = 0;
            locationButton.Appearance = locationButtonAppearance;
            locationButton.Key = "FL";
            this.txtLocation.ButtonsRight.Add(locationButton);
            this.txtLocation.ImageList = this.imgList;
            this.txtLocation.Location = new System.Drawing.Point(232, 92);
            this.txtLocation.MaxLength = 20;
            this.txtLocation.Name = "txtLocation";
            this.txtLocation.Size = new System.Drawing.Size(399, 21);
            this.txtLocation.TabIndex = 16;
            //
            // cmbInvStatus
            //
            this.cmbInvStatus.DropDownListAlignment = Infragistics.Win.DropDownListAlignment.Left;
            this.cmbInvStatus.DropDownListWidth = -1;
            this.cmbInvStatus.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            this.cmbInvStatus.Location = new System.Drawing.Point(120, 20);
            this.cmbInvStatus.Name = "cmbInvStatus";
            this.cmbInvStatus.ReadOnly = true;
            this.cmbInvStatus.Size = new System.Drawing.Size(104, 21);
            this.cmbInvStatus.TabIndex = 1;
            this.cmbInvStatus.TabStop = false;
            //
            // cmbDelStatus
            //
            this.cmbDelStatus.DropDownListAlignment = Infragistics.Win.DropDownListAlignment.Left;
            this.cmbDelStatus.DropDownListWidth = -1;
            this.cmbDelStatus.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            this.cmbDelStatus.Location = new System.Drawing.Point(8, 20);
            this.cmbDelStatus.Name = "cmbDelStatus";
            this.cmbDelStatus.ReadOnly = true;
            this.cmbDelStatus.Size = new System.Drawing.Size(104, 21);
            this.cmbDelStatus.TabIndex = 0;
            this.cmbDelStatus.TabStop = false;
            //
            // txtReference
            //
            this.txtReference.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtReference.Location = new System.Drawing.Point(232, 20);
            this.txtReference.MaxLength = 30;
            this.txtReference.Name = "txtReference";
            this.txtReference.Size = new System.Drawing.Size(399, 21);
            this.txtReference.TabIndex = 2;
            //
            // lbltReference
            //
            this.lbltReference.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.lbltReference.Location = new System.Drawing.Point(232, 4);
            this.lbltReference.Name = "lbltReference";
            this.lbltReference.Size = new System.Drawing.Size(399, 16);
            this.lbltReference.TabIndex = 28;
            this.lbltReference.Text = AppResource.COL_REF + ":";
            //
            // lblInvStatus
            //
            this.lblInvStatus.Location = new System.Drawing.Point(120, 4);
            this.lblInvStatus.Name = "lblInvStatus";
            this.lblInvStatus.Size = new System.Drawing.Size(104, 16);
            this.lblInvStatus.TabIndex = 24;
            this.lblInvStatus.Text = AppResource.LBL_INVOICE_STATUS + ":";
            //
            // lblShipStatus
            //
            this.lblShipStatus.Location = new System.Drawing.Point(8, 4);
            this.lblShipStatus.Name = "lblShipStatus";
            this.lblShipStatus.Size = new System.Drawing.Size(104, 16);
            this.lblShipStatus.TabIndex = 23;
            this.lblShipStatus.Text = AppResource.ORDERCARD_LBL_DELIVERYSTATUS + ":";
            //
            // ultraTPC2
            //
            this.ultraTPC2.Controls.Add(this.pnlItemGrid);
            this.ultraTPC2.Controls.Add(this.pnlItimView);
            // The items page starts off-screen; the tab control moves it into view when its tab is
            // selected.
            this.ultraTPC2.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTPC2.Name = "ultraTPC2";
            this.ultraTPC2.Size = new System.Drawing.Size(1266, 484);
            //
            // pnlItemGrid
            //
            this.pnlItemGrid.Controls.Add(this.lblDetails);
            this.pnlItemGrid.Controls.Add(this.spcGMROI);
            this.pnlItemGrid.Controls.Add(this.cmdGMROI);
            this.pnlItemGrid.Controls.Add(this.cmdformula);
            this.pnlItemGrid.Controls.Add(this.cmdItemScan);
            this.pnlItemGrid.Controls.Add(this.lblQtyItemITD1);
            this.pnlItemGrid.Controls.Add(this.lblQtyItemRTD1);
            this.pnlItemGrid.Controls.Add(this.lblQtyCommitted1);
            this.pnlItemGrid.Controls.Add(this.lblQtyOnHand1);
            this.pnlItemGrid.Controls.Add(this.lblQtyItemITD2);
            this.pnlItemGrid.Controls.Add(this.lblQtyItemRTD2);
            this.pnlItemGrid.Controls.Add(this.lblQtyCommitted2);
            this.pnlItemGrid.Controls.Add(this.lblQtyOnHand2);
            this.pnlItemGrid.Controls.Add(this.cmdItemDel);
            this.pnlItemGrid.Controls.Add(this.cmdItemAdd);
            this.pnlItemGrid.Controls.Add(this.cmdItemEdit);
            this.pnlItemGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlItemGrid.Location = new System.Drawing.Point(0, 32);
            this.pnlItemGrid.Name = "pnlItemGrid";
            this.pnlItemGrid.Size = new System.Drawing.Size(1266, 452);
            this.pnlItemGrid.TabIndex = 0;
            //
            // lblDetails
            //
            this.lblDetails.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.lblDetails.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDetails.Location = new System.Drawing.Point(1048, 383);
            this.lblDetails.Name = "lblDetails";
            this.lblDetails.Size = new System.Drawing.Size(212, 21);
            this.lblDetails.TabIndex = 40;
            //
            // spcGMROI
            //
            this.spcGMROI.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.spcGMROI.Location = new System.Drawing.Point(2, 3);
            this.spcGMROI.Name = "spcGMROI";
            this.spcGMROI.Panel1.Controls.Add(this.ugItem);
            // The second panel starts collapsed, so the entries grid fills the whole split area;
            // InitialiseComponents collapses it again.
            this.spcGMROI.Panel2Collapsed = true;
            this.spcGMROI.Panel2.Controls.Add(this.grdGMROI);
            this.spcGMROI.Panel2.Controls.Add(this.cmbGMROI);
            this.spcGMROI.Size = new System.Drawing.Size(1261, 374);
            // The splitter position of 892 takes effect when Panel2 is expanded.
            this.spcGMROI.SplitterDistance = 892;
            this.spcGMROI.TabIndex = 39;
            //
            // ugItem
            //
            this.ugItem.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ugItem.Cursor = System.Windows.Forms.Cursors.Hand;
            // White grid background with borderless cells, 3-pixel padding and light grey row
            // borders; selected rows show black text on light steel blue.
            itemGridAppearance.BackColor = System.Drawing.Color.White;
            this.ugItem.DisplayLayout.Appearance = itemGridAppearance;
            this.ugItem.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.None;
            itemCardAreaAppearance.BackColor = System.Drawing.Color.Transparent;
            this.ugItem.DisplayLayout.Override.CardAreaAppearance = itemCardAreaAppearance;
            this.ugItem.DisplayLayout.Override.CellPadding = 3;
            itemHeaderAppearance.TextHAlignAsString = "Left";
            this.ugItem.DisplayLayout.Override.HeaderAppearance = itemHeaderAppearance;
            itemRowAppearance.BorderColor = System.Drawing.Color.LightGray;
            itemRowAppearance.TextVAlignAsString = "Middle";
            this.ugItem.DisplayLayout.Override.RowAppearance = itemRowAppearance;
            itemSelectedRowAppearance.BackColor = System.Drawing.Color.LightSteelBlue;
            itemSelectedRowAppearance.BorderColor = System.Drawing.Color.Black;
            itemSelectedRowAppearance.ForeColor = System.Drawing.Color.Black;
            this.ugItem.DisplayLayout.Override.SelectedRowAppearance = itemSelectedRowAppearance;
            this.ugItem.DisplayLayout.RowConnectorStyle = Infragistics.Win.UltraWinGrid.RowConnectorStyle.None;
            // Clicking a header sorts by that single column, replacing any earlier sort.
            this.ugItem.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortSingle;
            this.ugItem.Location = new System.Drawing.Point(0, 0);
            this.ugItem.Name = "ugItem";
            this.ugItem.Size = new System.Drawing.Size(889, 413);
            this.ugItem.TabIndex = 0;
            // Each row activation refreshes the quantity labels through UpdateItemInfoPanel.
            this.ugItem.AfterRowActivate += UgItem_AfterRowActivate;
            //
            // cmdformula
            //
            this.cmdformula.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cmdformula.Location = new System.Drawing.Point(334, 383);
            this.cmdformula.Name = "cmdformula";
            this.cmdformula.Size = new System.Drawing.Size(75, 23);
            this.cmdformula.TabIndex = 4;
            this.cmdformula.Text = AppResource.ITEMFORMULA_FORM_CAPTION;
            //
            // cmdItemScan
            //
            this.cmdItemScan.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cmdItemScan.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Office2007RibbonButton;
            this.cmdItemScan.Location = new System.Drawing.Point(252, 383);
            this.cmdItemScan.Name = "cmdItemScan";
            this.cmdItemScan.Size = new System.Drawing.Size(75, 23);
            this.cmdItemScan.TabIndex = 3;
            this.cmdItemScan.Text = AppResource.CMD_QUICK_SCAN;
            //
            // lblQtyItemITD1
            //
            this.lblQtyItemITD1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            // The four bordered figure labels sit on one bottom row, right-aligned, each under a
            // caption label 16 pixels above.
            this.lblQtyItemITD1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblQtyItemITD1.Location = new System.Drawing.Point(1176, 429);
            this.lblQtyItemITD1.Name = "lblQtyItemITD1";
            this.lblQtyItemITD1.Size = new System.Drawing.Size(84, 16);
            this.lblQtyItemITD1.TabIndex = 8;
            // Figure labels start at "0"; UpdateItemInfoPanel replaces the text when a row
            // activates or when none is active.
            this.lblQtyItemITD1.Text = "0";
            this.lblQtyItemITD1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // lblQtyItemRTD1
            //
            this.lblQtyItemRTD1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.lblQtyItemRTD1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblQtyItemRTD1.Location = new System.Drawing.Point(1088, 429);
            this.lblQtyItemRTD1.Name = "lblQtyItemRTD1";
            this.lblQtyItemRTD1.Size = new System.Drawing.Size(84, 16);
            this.lblQtyItemRTD1.TabIndex = 7;
            this.lblQtyItemRTD1.Text = "0";
            this.lblQtyItemRTD1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // lblQtyCommitted1
            //
            this.lblQtyCommitted1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.lblQtyCommitted1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblQtyCommitted1.Location = new System.Drawing.Point(992, 429);
            this.lblQtyCommitted1.Name = "lblQtyCommitted1";
            this.lblQtyCommitted1.Size = new System.Drawing.Size(84, 16);
            this.lblQtyCommitted1.TabIndex = 6;
            this.lblQtyCommitted1.Text = "0";
            this.lblQtyCommitted1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // lblQtyOnHand1
            //
            this.lblQtyOnHand1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.lblQtyOnHand1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblQtyOnHand1.Location = new System.Drawing.Point(904, 429);
            this.lblQtyOnHand1.Name = "lblQtyOnHand1";
            this.lblQtyOnHand1.Size = new System.Drawing.Size(84, 16);
            this.lblQtyOnHand1.TabIndex = 5;
            this.lblQtyOnHand1.Text = "0";
            this.lblQtyOnHand1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // lblQtyItemITD2
            //
            this.lblQtyItemITD2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            // The caption row sits at y 413, directly above the figure row at y 429.
            this.lblQtyItemITD2.Location = new System.Drawing.Point(1176, 413);
            this.lblQtyItemITD2.Name = "lblQtyItemITD2";
            this.lblQtyItemITD2.Size = new System.Drawing.Size(84, 16);
            this.lblQtyItemITD2.TabIndex = 36;
            this.lblQtyItemITD2.Text = AppResource.LBL_QTY_ITD;
            //
            // lblQtyItemRTD2
            //
            this.lblQtyItemRTD2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.lblQtyItemRTD2.Location = new System.Drawing.Point(1088, 413);
            this.lblQtyItemRTD2.Name = "lblQtyItemRTD2";
            this.lblQtyItemRTD2.Size = new System.Drawing.Size(84, 16);
            this.lblQtyItemRTD2.TabIndex = 35;
            this.lblQtyItemRTD2.Text = AppResource.ORDERCARD_LBL_QTYRTD + ":";
            //
            // lblQtyCommitted2
            //
            this.lblQtyCommitted2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.lblQtyCommitted2.Location = new System.Drawing.Point(992, 413);
            this.lblQtyCommitted2.Name = "lblQtyCommitted2";
            this.lblQtyCommitted2.Size = new System.Drawing.Size(84, 16);
            this.lblQtyCommitted2.TabIndex = 34;
            this.lblQtyCommitted2.Text = AppResource.MSG_QTYCOMM + ":";
            //
            // lblQtyOnHand2
            //
            this.lblQtyOnHand2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.lblQtyOnHand2.Location = new System.Drawing.Point(904, 413);
            this.lblQtyOnHand2.Name = "lblQtyOnHand2";
            this.lblQtyOnHand2.Size = new System.Drawing.Size(84, 16);
            this.lblQtyOnHand2.TabIndex = 33;
            this.lblQtyOnHand2.Text = AppResource.ORDERCARD_LBL_QTYONHAND + ":";
            //
            // cmdItemDel
            //
            this.cmdItemDel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            // Item buttons use the ribbon button style and are anchored bottom-left at y 383.
            this.cmdItemDel.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Office2007RibbonButton;
            this.cmdItemDel.Location = new System.Drawing.Point(170, 383);
            this.cmdItemDel.Name = "cmdItemDel";
            this.cmdItemDel.Size = new System.Drawing.Size(75, 23);
            this.cmdItemDel.TabIndex = 2;
            this.cmdItemDel.Text = AppResource.MSG_ASK_DELETE;
            //
            // cmdItemAdd
            //
            this.cmdItemAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cmdItemAdd.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Office2007RibbonButton;
            this.cmdItemAdd.Location = new System.Drawing.Point(6, 383);
            this.cmdItemAdd.Name = "cmdItemAdd";
            this.cmdItemAdd.Size = new System.Drawing.Size(75, 23);
            this.cmdItemAdd.TabIndex = 0;
            this.cmdItemAdd.Text = AppResource.BTN_ADD;
            //
            // cmdItemEdit
            //
            this.cmdItemEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cmdItemEdit.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Office2007RibbonButton;
            this.cmdItemEdit.Location = new System.Drawing.Point(88, 383);
            this.cmdItemEdit.Name = "cmdItemEdit";
            this.cmdItemEdit.Size = new System.Drawing.Size(75, 23);
            this.cmdItemEdit.TabIndex = 1;
            this.cmdItemEdit.Text = AppResource.ATN_Edit;
            //
            // pnlItimView
            //
            this.pnlItimView.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlItimView.Location = new System.Drawing.Point(0, 0);
            this.pnlItimView.Name = "pnlItimView";
            this.pnlItimView.Size = new System.Drawing.Size(1266, 32);
            this.pnlItimView.TabIndex = 1;
            //
            // ultraTPC3
            //
            this.ultraTPC3.Controls.Add(this.pnlChargeGrid);
            this.ultraTPC3.Controls.Add(this.pnlChargeView);
            // The charges page is parked off-screen like the items page.
            this.ultraTPC3.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTPC3.Name = "ultraTPC3";
            this.ultraTPC3.Size = new System.Drawing.Size(1266, 484);
            //
            // pnlChargeGrid
            //
            this.pnlChargeGrid.Controls.Add(this.ultraGroupBox1);
            this.pnlChargeGrid.Controls.Add(this.lblQtyChargeITD1);
            this.pnlChargeGrid.Controls.Add(this.lblQtyChargeITD2);
            this.pnlChargeGrid.Controls.Add(this.cmdChargeDel);
            this.pnlChargeGrid.Controls.Add(this.cmdChargeAdd);
            this.pnlChargeGrid.Controls.Add(this.cmdChargeEdit);
            this.pnlChargeGrid.Controls.Add(this.ugCharge);
            this.pnlChargeGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlChargeGrid.Location = new System.Drawing.Point(0, 32);
            this.pnlChargeGrid.Name = "pnlChargeGrid";
            this.pnlChargeGrid.Size = new System.Drawing.Size(1266, 452);
            this.pnlChargeGrid.TabIndex = 0;
            //
            // ultraGroupBox1
            //
            this.ultraGroupBox1.Controls.Add(this.cmdUpdate);
            this.ultraGroupBox1.Controls.Add(this.cmdRecalculate);
            this.ultraGroupBox1.Location = new System.Drawing.Point(266, 261);
            this.ultraGroupBox1.Name = "ultraGroupBox1";
            this.ultraGroupBox1.Size = new System.Drawing.Size(297, 55);
            this.ultraGroupBox1.TabIndex = 46;
            this.ultraGroupBox1.Text = "ultraGroupBox1";
            this.ultraGroupBox1.Visible = false;
            //
            // cmdUpdate
            //
            this.cmdUpdate.Location = new System.Drawing.Point(146, 22);
            this.cmdUpdate.Name = "cmdUpdate";
            this.cmdUpdate.Size = new System.Drawing.Size(94, 27);
            this.cmdUpdate.TabIndex = 1;
            this.cmdUpdate.Text = AppResource.LBL_UPDATE1;
            //
            // cmdRecalculate
            //
            this.cmdRecalculate.Location = new System.Drawing.Point(20, 23);
            this.cmdRecalculate.Name = "cmdRecalculate";
            this.cmdRecalculate.Size = new System.Drawing.Size(96, 27);
            this.cmdRecalculate.TabIndex = 0;
            this.cmdRecalculate.Text = AppResource.MNU_BATCH_RECALC1;
            //
            // lblQtyChargeITD1
            //
            this.lblQtyChargeITD1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.lblQtyChargeITD1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            // The charges ITD labels sit at the same coordinates as the item ITD labels, on their
            // own page.
            this.lblQtyChargeITD1.Location = new System.Drawing.Point(1176, 429);
            this.lblQtyChargeITD1.Name = "lblQtyChargeITD1";
            this.lblQtyChargeITD1.Size = new System.Drawing.Size(84, 16);
            this.lblQtyChargeITD1.TabIndex = 45;
            this.lblQtyChargeITD1.Text = "0";
            this.lblQtyChargeITD1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // lblQtyChargeITD2
            //
            this.lblQtyChargeITD2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.lblQtyChargeITD2.Location = new System.Drawing.Point(1176, 413);
            this.lblQtyChargeITD2.Name = "lblQtyChargeITD2";
            this.lblQtyChargeITD2.Size = new System.Drawing.Size(84, 16);
            this.lblQtyChargeITD2.TabIndex = 44;
            this.lblQtyChargeITD2.Text = AppResource.LBL_QTY_ITD;
            //
            // cmdChargeDel
            //
            this.cmdChargeDel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cmdChargeDel.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Office2007RibbonButton;
            this.cmdChargeDel.Location = new System.Drawing.Point(172, 417);
            this.cmdChargeDel.Name = "cmdChargeDel";
            this.cmdChargeDel.Size = new System.Drawing.Size(72, 23);
            this.cmdChargeDel.TabIndex = 3;
            this.cmdChargeDel.Text = AppResource.ATN_Delete;
            //
            // cmdChargeAdd
            //
            this.cmdChargeAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cmdChargeAdd.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Office2007RibbonButton;
            this.cmdChargeAdd.Location = new System.Drawing.Point(8, 417);
            this.cmdChargeAdd.Name = "cmdChargeAdd";
            this.cmdChargeAdd.Size = new System.Drawing.Size(75, 23);
            this.cmdChargeAdd.TabIndex = 1;
            this.cmdChargeAdd.Text = AppResource.BTN_ADD;
            //
            // cmdChargeEdit
            //
            this.cmdChargeEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cmdChargeEdit.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Office2007RibbonButton;
            this.cmdChargeEdit.Location = new System.Drawing.Point(92, 417);
            this.cmdChargeEdit.Name = "cmdChargeEdit";
            this.cmdChargeEdit.Size = new System.Drawing.Size(72, 23);
            this.cmdChargeEdit.TabIndex = 2;
            this.cmdChargeEdit.Text = AppResource.ATN_Edit;
            //
            // ugCharge
            //
            this.ugCharge.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            // The default cursor, whereas the entries grid shows a hand cursor.
            this.ugCharge.Cursor = System.Windows.Forms.Cursors.Default;
            chargeGridAppearance.BackColor = System.Drawing.Color.White;
            this.ugCharge.DisplayLayout.Appearance = chargeGridAppearance;
            this.ugCharge.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.None;
            chargeCardAreaAppearance.BackColor = System.Drawing.Color.Transparent;
            this.ugCharge.DisplayLayout.Override.CardAreaAppearance = chargeCardAreaAppearance;
            this.ugCharge.DisplayLayout.Override.CellPadding = 3;
            chargeHeaderAppearance.TextHAlignAsString = "Left";
            this.ugCharge.DisplayLayout.Override.HeaderAppearance = chargeHeaderAppearance;
            chargeRowAppearance.BorderColor = System.Drawing.Color.LightGray;
            chargeRowAppearance.TextVAlignAsString = "Middle";
            this.ugCharge.DisplayLayout.Override.RowAppearance = chargeRowAppearance;
            chargeSelectedRowAppearance.BackColor = System.Drawing.Color.LightSteelBlue;
            chargeSelectedRowAppearance.BorderColor = System.Drawing.Color.Black;
            chargeSelectedRowAppearance.ForeColor = System.Drawing.Color.Black;
            this.ugCharge.DisplayLayout.Override.SelectedRowAppearance = chargeSelectedRowAppearance;
            this.ugCharge.DisplayLayout.RowConnectorStyle = Infragistics.Win.UltraWinGrid.RowConnectorStyle.None;
            this.ugCharge.Location = new System.Drawing.Point(7, 8);
            this.ugCharge.Name = "ugCharge";
            this.ugCharge.Size = new System.Drawing.Size(1252, 397);
            this.ugCharge.TabIndex = 0;
            //
            // pnlChargeView
            //
            this.pnlChargeView.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlChargeView.Location = new System.Drawing.Point(0, 0);
            this.pnlChargeView.Name = "pnlChargeView";
            this.pnlChargeView.Size = new System.Drawing.Size(1266, 32);
            this.pnlChargeView.TabIndex = 1;
            //
            // ultraButton1
            //
            this.ultraButton1.Location = new System.Drawing.Point(0, 0);
            this.ultraButton1.Name = "ultraButton1";
            this.ultraButton1.Size = new System.Drawing.Size(75, 23);
            this.ultraButton1.TabIndex = 0;
            //
            // pnlBody
            //
            this.pnlBody.Controls.Add(this.ultraTC);
            this.pnlBody.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlBody.Location = new System.Drawing.Point(8, 151);
            this.pnlBody.Name = "pnlBody";
            this.pnlBody.Size = new System.Drawing.Size(1268, 505);
            this.pnlBody.TabIndex = 6;
            //
            // ultraTC
            //
            this.ultraTC.Controls.Add(this.ultraTabSharedControlsPage1);
            this.ultraTC.Controls.Add(this.ultraTPC1);
            this.ultraTC.Controls.Add(this.ultraTPC2);
            this.ultraTC.Controls.Add(this.ultraTPC3);
            this.ultraTC.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ultraTC.Location = new System.Drawing.Point(0, 0);
            this.ultraTC.Name = "ultraTC";
            this.ultraTC.SharedControlsPage = this.ultraTabSharedControlsPage1;
            this.ultraTC.Size = new System.Drawing.Size(1268, 505);
            this.ultraTC.Style = Infragistics.Win.UltraWinTabControl.UltraTabControlStyle.Office2007Ribbon;
            this.ultraTC.TabIndex = 0;
            // Tab keys HD, IT and CH identify the tabs; each tab shows the page assigned to it.
            headerTab.Key = "HD";
            headerTab.TabPage = this.ultraTPC1;
            headerTab.Text = AppResource.INVOICES_TAB_CAPTION1;
            itemTab.Key = "IT";
            itemTab.TabPage = this.ultraTPC2;
            itemTab.Text = AppResource.MERCH_ITEM;
            chargeTab.Key = "CH";
            chargeTab.TabPage = this.ultraTPC3;
            chargeTab.Text = AppResource.MERCH_CHARGES;
            // The order of this array is the left-to-right order of the tabs: header, items,
            // charges.
            this.ultraTC.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] { headerTab, itemTab, chargeTab });
            this.ultraTC.TabStop = false;
            //
            // ultraTabSharedControlsPage1
            //
            this.ultraTabSharedControlsPage1.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabSharedControlsPage1.Name = "ultraTabSharedControlsPage1";
            this.ultraTabSharedControlsPage1.Size = new System.Drawing.Size(1266, 484);
            //
            // pnlBottom
            //
            this.pnlBottom.Controls.Add(this.pnlTotal);
            this.pnlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlBottom.Location = new System.Drawing.Point(8, 656);
            this.pnlBottom.Name = "pnlBottom";
            this.pnlBottom.Size = new System.Drawing.Size(1268, 36);
            this.pnlBottom.TabIndex = 7;
            //
            // pnlTotal
            //
            this.pnlTotal.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlTotal.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlTotal.Controls.Add(this.txtCharge);
            this.pnlTotal.Controls.Add(this.label1);
            this.pnlTotal.Controls.Add(this.lblEntriesdetails);
            this.pnlTotal.Controls.Add(this.chkLocCurrency);
            this.pnlTotal.Controls.Add(this.lblTotal);
            this.pnlTotal.Controls.Add(this.numTotal);
            this.pnlTotal.Controls.Add(this.lblTax);
            this.pnlTotal.Controls.Add(this.numTax);
            this.pnlTotal.Controls.Add(this.lblSubTotal);
            this.pnlTotal.Controls.Add(this.numSubTotal);
            this.pnlTotal.Location = new System.Drawing.Point(4, 2);
            this.pnlTotal.Name = "pnlTotal";
            this.pnlTotal.Size = new System.Drawing.Size(1260, 32);
            this.pnlTotal.TabIndex = 7;

            //
            // txtCharge
            //
            this.txtCharge.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            // Charges total: read-only, blank prompt, outside the tab order.
            this.txtCharge.Location = new System.Drawing.Point(816, 5);
            this.txtCharge.MaskDisplayMode = Infragistics.Win.UltraWinMaskedEdit.MaskMode.IncludeLiterals;
            this.txtCharge.MaskInput = "";
            this.txtCharge.Name = "txtCharge";
            this.txtCharge.PromptChar = ' ';
            this.txtCharge.ReadOnly = true;
            this.txtCharge.Size = new System.Drawing.Size(100, 21);
            this.txtCharge.TabIndex = 61;
            this.txtCharge.TabStop = false;

            //
            // label1
            //
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.Location = new System.Drawing.Point(765, 7);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(47, 16);
            this.label1.TabIndex = 60;
            this.label1.Text = AppResource.CARD_FORM_CAPTION;
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;

            //
            // lblEntriesdetails
            //
            this.lblEntriesdetails.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblEntriesdetails.Location = new System.Drawing.Point(485, 8);
            this.lblEntriesdetails.Name = "lblEntriesdetails";
            this.lblEntriesdetails.Size = new System.Drawing.Size(104, 16);
            this.lblEntriesdetails.TabIndex = 59;
            // This text is replaced by the OrderEntries setter as soon as entries, or null, are
            // bound.
            this.lblEntriesdetails.Text = AppResource.ORDERCARD_LBL_ITEMENTRIES + " : 100";

            //
            // chkLocCurrency
            //
            this.chkLocCurrency.Location = new System.Drawing.Point(8, 4);
            this.chkLocCurrency.Name = "chkLocCurrency";
            this.chkLocCurrency.Size = new System.Drawing.Size(110, 20);
            this.chkLocCurrency.TabIndex = 0;
            this.chkLocCurrency.TabStop = false;
            this.chkLocCurrency.Text = AppResource.CHK_LOCAL_CURRENCY + ":";
            // The local-currency box is checked and disabled, so the user cannot toggle it.
            this.chkLocCurrency.Enabled = false;
            this.chkLocCurrency.Checked = true;
            
            //
            // lblTotal
            //
            this.lblTotal.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblTotal.Location = new System.Drawing.Point(1098, 6);
            this.lblTotal.Name = "lblTotal";
            this.lblTotal.Size = new System.Drawing.Size(50, 16);
            this.lblTotal.TabIndex = 58;
            this.lblTotal.Text = AppResource.LBL_TOTAL + ":";
            this.lblTotal.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // numTotal
            //
            this.numTotal.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.numTotal.Location = new System.Drawing.Point(1152, 4);
            this.numTotal.MaskDisplayMode = Infragistics.Win.UltraWinMaskedEdit.MaskMode.IncludeLiterals;
            this.numTotal.MaskInput = "";
            this.numTotal.Name = "numTotal";
            this.numTotal.PromptChar = ' ';
            this.numTotal.ReadOnly = true;
            this.numTotal.Size = new System.Drawing.Size(100, 21);
            this.numTotal.TabIndex = 3;
            this.numTotal.TabStop = false;
            //
            // lblTax
            //
            this.lblTax.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblTax.Location = new System.Drawing.Point(920, 6);
            this.lblTax.Name = "lblTax";
            this.lblTax.Size = new System.Drawing.Size(68, 16);
            this.lblTax.TabIndex = 56;
            this.lblTax.Text = AppResource.MERCH_SALES_TAXES + ":";
            this.lblTax.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // numTax
            //
            this.numTax.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.numTax.Location = new System.Drawing.Point(992, 4);
            this.numTax.MaskDisplayMode = Infragistics.Win.UltraWinMaskedEdit.MaskMode.IncludeLiterals;
            this.numTax.MaskInput = "";
            this.numTax.Name = "numTax";
            this.numTax.PromptChar = ' ';
            this.numTax.ReadOnly = true;
            this.numTax.Size = new System.Drawing.Size(100, 21);
            this.numTax.TabIndex = 2;
            this.numTax.TabStop = false;
            //
            // lblSubTotal
            //
            this.lblSubTotal.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblSubTotal.Location = new System.Drawing.Point(583, 6);
            this.lblSubTotal.Name = "lblSubTotal";
            this.lblSubTotal.Size = new System.Drawing.Size(68, 16);
            this.lblSubTotal.TabIndex = 54;
            this.lblSubTotal.Text = AppResource.LBL_SUB_TOT + ":";
            this.lblSubTotal.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // numSubTotal
            //
            this.numSubTotal.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            // The TOT button on the subtotal uses image index 0, but numSubTotal is given no
            // ImageList here.
            totalButtonAppearance.Image = 0;
            totalButton.Appearance = totalButtonAppearance;
            totalButton.Key = "TOT";
            this.numSubTotal.ButtonsRight.Add(totalButton);
            this.numSubTotal.Location = new System.Drawing.Point(655, 4);
            this.numSubTotal.MaskDisplayMode = Infragistics.Win.UltraWinMaskedEdit.MaskMode.IncludeLiterals;
            this.numSubTotal.MaskInput = "";
            this.numSubTotal.Name = "numSubTotal";
            this.numSubTotal.PromptChar = ' ';
            this.numSubTotal.ReadOnly = true;
            this.numSubTotal.Size = new System.Drawing.Size(100, 21);
            this.numSubTotal.TabIndex = 1;
            this.numSubTotal.TabStop = false;
            
            //
            // ultraGB1
            //
            ultraGB1.ContainerControl = this.ultraTPC1;
            // Runs after the tab pages are filled and before the form receives its panels and the
            // EndInit block. It fills the combos, collapses the GMROI panel, passes each tab page
            // to ControlHelper.DisableControls and hides the ribbon's SAVE group.
            InitialiseComponents();

            (form as Form).AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);

            (form as Form).ClientSize = new System.Drawing.Size(1284, 700);
            (form as Form).Controls.Add(this.pnlBody);
            (form as Form).Controls.Add(this.pnlBottom);
            (form as Form).Icon = Resources.Purchase_4_16;
            (form as Form).MaximizeBox = true;
            (form as Form).MinimizeBox = true;
            (form as Form).MinimumSize = new System.Drawing.Size(740, 460);
            (form as Form).Name = "frmOrderCard";
            (form as Form).Text = MELDADEX.APP.Resources.AppResource.ORDERCARD_FORM_CAPTION;
            // Hooking Load here means the controller initialises when the form is first shown,
            // after these controls exist.
            form.Load += OnFormLoadAsync;
            // Moving pnlBottom and then pnlBody to index 0 leaves pnlBody frontmost. WinForms
            // docks from the back of the z-order, so pnlBottom takes the bottom first and pnlBody
            // fills the rest.
            form.Controls.SetChildIndex(this.pnlBottom, 0);
            form.Controls.SetChildIndex(this.pnlBody, 0);

            ((System.ComponentModel.ISupportInitialize)(this.ultraTB)).EndInit();
            this.ultraTPC1.ResumeLayout(false);
            this.ultraTPC1.PerformLayout();
            this.pnlComment.ResumeLayout(false);
            this.pnlComment.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtComment)).EndInit();
            this.pnlLeftBot.ResumeLayout(false);
            this.pnlLeftBot.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtPayTerm2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPurchaser2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPayTerm)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPurchaser)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numInvDiscValue)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbInvDiscMode)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtRequisitioner)).EndInit();
            this.pnlRightBot.ResumeLayout(false);
            this.pnlRightBot.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtShipVia2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMinOrderAmt)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCurrency)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtShipVia)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFreight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFOBPoint)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numExchangeRate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtShipTo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtAddrTo)).EndInit();
            this.pnlLeftTop.ResumeLayout(false);
            this.pnlLeftTop.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtStore1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSupplier)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtRequiredDate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtOrderDate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSupplierDocNo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbStatus)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtOrderNo)).EndInit();
            this.pnlRightTop.ResumeLayout(false);
            this.pnlRightTop.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtSupplier2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtStore2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbType)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkMatrixLayout)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDatePlaced)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbLocation)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtLocation)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbInvStatus)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbDelStatus)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtReference)).EndInit();
            this.ultraTPC2.ResumeLayout(false);
            this.pnlItemGrid.ResumeLayout(false);
            this.spcGMROI.Panel1.ResumeLayout(false);
            this.spcGMROI.Panel2.ResumeLayout(false);
            this.spcGMROI.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.spcGMROI)).EndInit();
            this.spcGMROI.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ugItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdGMROI)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbGMROI)).EndInit();
            this.ultraTPC3.ResumeLayout(false);
            this.pnlChargeGrid.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).EndInit();
            this.ultraGroupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ugCharge)).EndInit();
            this.pnlBody.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraTC)).EndInit();
            this.ultraTC.ResumeLayout(false);
            this.pnlBottom.ResumeLayout(false);
            this.pnlTotal.ResumeLayout(false);
            this.pnlTotal.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtCharge)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkLocCurrency)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numTotal)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numTax)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numSubTotal)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGB1)).EndInit();
            (form as Form).ResumeLayout(false);

        }
        /// <summary>
        /// Copies three quantities of the active entry row into the figure labels, or blanks all
        /// four figure labels when no row is active. Each cell read must hold a non-null value,
        /// because ToString is called on it directly.
        /// </summary>
        private void UpdateItemInfoPanel()
        {
            UltraGridRow activeRow = ugItem.ActiveRow;
            if (activeRow != null)
            {
                // These three fields are read by key from the bound row. ItemQtyCommitted and
                // QtyReceived have no column of their own, so the bound entry model has to expose
                // them.
                lblQtyOnHand1.Text = activeRow.Cells["ItemQtyOnHand"].Value.ToString();
                lblQtyCommitted1.Text = activeRow.Cells["ItemQtyCommitted"].Value.ToString();
                lblQtyItemRTD1.Text = activeRow.Cells["QtyReceived"].Value.ToString();
            }
            else
            {
                // With no active row, the ITD label is blanked too, although it is never filled in
                // the branch above.
                lblQtyItemRTD1.Text = lblQtyItemITD1.Text = lblQtyCommitted1.Text = lblQtyOnHand1.Text = string.Empty;
            }
        }

        /// <summary>
        /// Row activation handler for ugItem; it only forwards to UpdateItemInfoPanel.
        /// </summary>
        private void UgItem_AfterRowActivate(object sender, EventArgs e)
        {
            UpdateItemInfoPanel();
        }

        /// <summary>
        /// One-time setup run from Initialize once the tab pages exist. It hides the ribbon's save
        /// group, collapses the GMROI panel, passes every tab page to ControlHelper.DisableControls
        /// and gives the status, source, delivery, invoice, location and discount combos their
        /// value lists.
        /// </summary>
        private void InitialiseComponents()
        {
            //Remove save button on toolbar
            _cardViewManager.ToolBar.Ribbon.NonInheritedRibbonTabs[0].Groups["SAVE"].Visible = false;
            // Panel2 is collapsed again here, matching the value set during construction.
            spcGMROI.Panel2Collapsed = true;

            // Every tab of ultraTC is visited, so all three pages go through
            // ControlHelper.DisableControls.
            foreach (var tab in ultraTC.Tabs)
            {
                ControlHelper.DisableControls(tab.TabPage);
            }

            // The list values are the enum members themselves, so the property getters can unbox
            // Value straight back to the enum. The display text is the member name.
            ValueList list1 = new ValueList();
            list1.ValueListItems.AddRange(new ValueListItem[] {
            new ValueListItem(PurchaseOrderStatus.Undefined, PurchaseOrderStatus.Undefined.ToString()),
            new ValueListItem(PurchaseOrderStatus.Held, PurchaseOrderStatus.Held.ToString()),
            new ValueListItem(PurchaseOrderStatus.PartiallyPlaced, PurchaseOrderStatus.PartiallyPlaced.ToString()),
            new ValueListItem(PurchaseOrderStatus.Placed, PurchaseOrderStatus.Placed.ToString())
            });
            cmbStatus.ValueList = list1;

            // Source list with Other, RMS and Reorder, shown by member name.
            ValueList list2 = new ValueList();
            list2.ValueListItems.AddRange(new ValueListItem[] {
            new ValueListItem(OrderSourceType.Other, OrderSourceType.Other.ToString()),
            new ValueListItem(OrderSourceType.RMS, OrderSourceType.RMS.ToString()),
            new ValueListItem(OrderSourceType.Reorder,OrderSourceType.Reorder.ToString())
            });
            cmbSource.ValueList = list2;

            // One list instance serves both status combos, so an item added to it later would
            // appear in both.
            ValueList list3 = new ValueList();
            list3.ValueListItems.AddRange(new ValueListItem[] {
            new ValueListItem(OrderDelInvStatus.NotAvailable, OrderDelInvStatus.NotAvailable.ToString()),
            new ValueListItem(OrderDelInvStatus.NotReceived, OrderDelInvStatus.NotReceived.ToString()),
            new ValueListItem(OrderDelInvStatus.Received, OrderDelInvStatus.Received.ToString())
            });
            cmbInvStatus.ValueList = cmbDelStatus.ValueList = list3;

            // Location types show localised captions from AppResource instead of enum names.
            ValueList list4 = new ValueList();
            list4.ValueListItems.AddRange(new ValueListItem[] {
            new ValueListItem(OrderLocationType.CustomerOrder, AppResource.LBL_CUSTOMER),
            new ValueListItem(OrderLocationType.Store, AppResource.COL_STOREID)
            });
            cmbLocation.ValueList = list4;

            // Discount modes: None is shown as a blank, and Amount and Percent use localised
            // captions.
            ValueList list5 = new ValueList();
            list5.ValueListItems.AddRange(new ValueListItem[] {
            new ValueListItem(InvoiceDiscountMode.None, " "),
            new ValueListItem(InvoiceDiscountMode.Amount, AppResource.COL_AMOUNT),
            new ValueListItem(InvoiceDiscountMode.Percent, AppResource.LBL_PERCENT)
            });
            cmbInvDiscMode.ValueList = list5;
        }
        /// <summary>
        /// Adapts the header to the document type and to cost rights. It builds the transfer type
        /// list, hides or relabels supplier, purchaser and store fields per type, and then asks the
        /// controller whether costs may be viewed. It reads entries-grid columns by key, so those
        /// columns must already exist when the cost check hides them.
        /// </summary>
        public async Task InitializeUIAsync(PurchaseOrderType docType)
        {
            cmbType.SelectedIndex = 0;
            // Every document type gets key 0 with the FLD_ITEM_TYPE0 caption; Store adds key 1,
            // and Customer adds keys 1 and 2.
            ValueList list5 = new ValueList();
            list5.ValueListItems.Add(0, AppResource.FLD_ITEM_TYPE0);
            switch (docType)
            {
                // Supplier documents keep the supplier fields and lock the type combo, hiding both
                // store boxes.
                case PurchaseOrderType.Supplier:
                    cmbType.Enabled = false;
                    txtStore1.Visible = false;
                    txtStore2.Visible = false;
                    break;
                // Store documents relabel the supplier caption to the transfer-from text, lock the
                // location type, and hide the supplier, supplier document and purchaser fields
                // along with both store boxes.
                case PurchaseOrderType.Store:
                    lblSupplier.Text = AppResource.COL_CAP_TRANSFER_FROM;
                    cmbLocation.Enabled = false;
                    txtSupplier.Visible = false;
                    lblSupplierDocNo.Visible = false;
                    txtSupplierDocNo.Visible = false;
                    lblPurchaser.Visible = false;
                    txtPurchaser.Visible = false;
                    txtPurchaser2.Visible = false;
                    txtStore2.Visible = false;
                    list5.ValueListItems.Add(1, AppResource.LBL_INTER_STORE);
                    txtStore1.Visible = false;
                    txtSupplier.Visible = false;
                    break;
                // Customer documents hide the same fields as Store, also hide the location type
                // combo, and offer both inter-store and supplier transfer types.
                case PurchaseOrderType.Customer:
                    lblSupplier.Text = AppResource.COL_CAP_TRANSFER_FROM;
                    cmbLocation.Enabled = false;
                    txtSupplier.Visible = false;
                    lblSupplierDocNo.Visible = false;
                    txtSupplierDocNo.Visible = false;
                    lblPurchaser.Visible = false;
                    txtPurchaser.Visible = false;
                    txtPurchaser2.Visible = false;
                    txtStore2.Visible = false;
                    txtStore1.Visible = false;
                    cmbLocation.Visible = false;
                    list5.ValueListItems.Add(1, AppResource.LBL_INTER_STORE);
                    txtSupplier.Visible = false;
                    list5.ValueListItems.Add(2, AppResource.ITEMPRICE_LBL_SUPPLIER);
                    txtSupplier2.Visible = false;
                    // The second store or supplier box is chosen from cmbType's value at this
                    // moment: 1 shows txtStore2 and 2 shows txtSupplier2. The choice is not
                    // re-evaluated later in this class.
                    txtStore2.Visible = (Convert.ToInt16(cmbType.Value) == 1);
                    txtSupplier2.Visible = (Convert.ToInt16(cmbType.Value) == 2);
                    break;
            }
            // The transfer type list is assigned only after the switch, so it contains the items
            // added for the current type.
            cmbType.ValueList = list5;


            // When cost viewing is refused, cell tooltips are hidden and the cost columns and
            // totals are greyed and disabled, so cost figures cannot be read from tips or cells.
            if (!await _controller.CanViewCostAsync())
            {
                //hide cost info
                ugItem.DisplayLayout.Override.TipStyleCell = TipStyle.Hide;
                // A single appearance with grey back and fore colours for the disabled state; the
                // cost columns and the three total editors all share it.
                Infragistics.Win.Appearance appDisabled = new Infragistics.Win.Appearance { BackColorDisabled = System.Drawing.Color.Gray,
                                                                                            ForeColorDisabled = System.Drawing.Color.Gray};
                UltraGridColumn columnUnitCost = ugItem.DisplayLayout.Bands[0].Columns["UnitCost"];
                UltraGridColumn columnLineCost = ugItem.DisplayLayout.Bands[0].Columns["Extended"];
                // UnitCost and Extended get the same appearance object and become Disabled, which
                // stops their cells from being activated.
                columnUnitCost.CellAppearance = columnLineCost.CellAppearance = appDisabled;
                columnUnitCost.CellActivation = columnLineCost.CellActivation = Activation.Disabled;
                // The visible cost column is looked up through the shared constant, so it is
                // disabled in the same way as UnitCost.
                ugItem.DisplayLayout.Bands[0].Columns[ColumnUnitAmount].CellAppearance = appDisabled;
                ugItem.DisplayLayout.Bands[0].Columns[ColumnUnitAmount].CellActivation = Activation.Disabled;
                // The subtotal, tax and total editors share the grey appearance and are disabled
                // together.
                numSubTotal.Appearance = numTotal.Appearance = numTax.Appearance = appDisabled;
                numTax.Enabled = numTotal.Enabled = numSubTotal.Enabled = false;
            }
        }

        /// <summary>
        /// Sends the toolbar's navigation keys PREV, NEXT, FIRST and LAST to the matching
        /// controller call; keys without a case, such as Refresh, do nothing. Being async void, an
        /// exception from the controller is raised on the UI synchronisation context rather than
        /// returned to the toolbar.
        /// </summary>
        private async void OnToolBarToolClick(object sender, ToolClickEventArgs e)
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
                case "Refresh":

                    break;
            }
        }

        /// <summary>
        /// Load handler wired in Initialize. It passes this view and the context stored by
        /// SetContext to the controller. Being async void, its failures surface on the UI
        /// synchronisation context.
        /// </summary>
        private async void OnFormLoadAsync(object sender, EventArgs e)
        {
            await _controller.InitializeAsync(this,_context);
        }

        /// <summary>
        /// Stores the context for OnFormLoadAsync and returns this instance so the call can be
        /// chained. It has to run before the form's Load event to have any effect.
        /// </summary>
        public PurchaseOrderDetailFormViewManager SetContext(DetailContext context)
        {
            this._context = context;
            return this;
        }

    }
}
