/*
 * Connects the item detail form's cost, price, serial and purchase controls to their view-model
 * interfaces. Supplier costs are loaded into the ugCost grid through LoadSupplierCostList. That
 * method attaches edit, error and layout handlers and binds the rows that are not deleted. Later
 * edits to the date cells are copied onto the row's view model before they are committed, and
 * edits to either cost cell are passed to the controller. Purchase-tab properties convert between
 * combo, check and numeric controls and plain values, using 0 or -1 to mean "none". The refresh
 * methods rebind a grid and set the card's change-tracking flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinListView;
using Infragistics.Win.UltraWinMaskedEdit;
using MELDADEX.Central.Manager.UiControllers;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.WinBase;
using MELDADEX.Central.Manager.WinUI.Forms;
using MELDADEX.Central.Manager.WinUI.Helper;
using MELDADEX.Central.Models;
using MELDADEX.Central.Models.Enums;
using MELDADEX.APP.Resources;
using MELDADEX.Central.WinUI.Shared.Extensions;
using MELDADEX.APP.Core;
using MELDADEX.APP.Forms;
using MELDADEX.APP.Common;
using MELDADEX.RMSPOP.Common;
using ColumnStyle = Infragistics.Win.UltraWinGrid.ColumnStyle;

namespace MELDADEX.Central.Manager.WinUI.ViewManagers
{
    public sealed partial class StandardItemDetailFormViewManager
        : IViewManager<StandardItemDetailForm>,
          IStandardItemDetailViewModel,
          IGeneralTabStandardItemDetailViewModel,
          IPricingTabStandardItemDetailViewModel,
          ICommissionTabStandardItemDetailViewModel,
          IInventoryTabStandardItemDetailViewModel,
          IDiscountTabStandardItemDetailViewModel,
          IAliasesTabStandardItemDetailViewModel,
          ISubstitutesTabStandardItemDetailViewModel,
          ISpecialTabStandardItemDetailViewModel,
          IOptionsTabStandardItemDetailViewModel,
          IStoreQuantityTabStandardItemDetailViewModel,
          IStoreTaxTabStandardItemDetailViewModel,
          IStorePricesTabStandardItemDetailViewModel,
          IStoreSalePricesTabStandardItemDetailViewModel,
          IStoreCostTabStandardItemDetailViewModel,
          IVoucherTabStandardItemDetailViewModel,
          ISerialTabStandardItemDetailViewModel,
          IKitTabStandardItemDetailViewModel,
          IPurchaseTabStandardItemDetailViewModel,
          IEntityPickerViewModel
    {
        /// <summary>
        /// Runs before an edited supplier cost cell is committed. For the two date columns it
        /// writes the new value onto the row's SupplierCostViewModel, and a cleared cell becomes
        /// null. Other columns are left to normal data binding.
        /// </summary>
        private void UgCost_BeforeCellUpdate(object sender, BeforeCellUpdateEventArgs e)
        {
            try
            {
                // Nothing is written when the grid has no active row.
                if (ugCost.ActiveRow == null) return;
                // Rows whose bound object is not a SupplierCostViewModel are ignored.
                var supplierCostVM = e.Cell.Row.ListObject as SupplierCostViewModel;
                if (supplierCostVM == null) return;

                switch (e.Cell.Column.Key)
                {
                    case "StartingDate":
                        // A cleared date cell arrives as DBNull rather than null, so it is tested
                        // first; Convert.ToDateTime on DBNull throws InvalidCastException.
                        if (Convert.IsDBNull(e.NewValue))
                        {
                            supplierCostVM.StartingDate = null;
                        }
                        else
                        {
                            supplierCostVM.StartingDate = Convert.ToDateTime(e.NewValue);
                        }

                        break;

                    case "EndingDate":
                        if (Convert.IsDBNull(e.NewValue))
                        {
                            supplierCostVM.EndingDate = null;
                        }
                        else
                        {
                            supplierCostVM.EndingDate = Convert.ToDateTime(e.NewValue);
                        }

                        break;
                }
            }
            catch (ValidationException ex)
            {
                // A ValidationException thrown while setting the date is shown through
                // Global.HandleValidation and not rethrown, so the grid edit goes on.
                Global.HandleValidation(ex.Message);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Layout hook for the store cost grid. It gives only the Cost column the company cost
        /// currency mask, and IncludeLiterals shows the mask's literal characters along with the
        /// digits.
        /// </summary>
        private void ListStoreCostGrid_InitializeLayout(object sender, InitializeLayoutEventArgs e)
        {
            #region Get the Company Setting for Cost
            foreach (var item in e.Layout.Bands[0].Columns)
            {
                switch (item.Key)
                {                    
                    case "Cost":
                        item.MaskInput = WinUtils.GetCurrencyMaskForCost();
                        item.MaskDisplayMode = MaskMode.IncludeLiterals;
                        break;
                    default:
                        break;
                }
            }
            #endregion
        }

        private void ListStorePricesGrid_InitializeLayout(object sender, InitializeLayoutEventArgs e)
        {
            // Gasoline items show three decimal places, so 2.999 stays 2.999 with "c3", while "c"
            // uses the culture's default of two decimals and shows 3.00.
            var priceFormat = _isGasolineItem ? "c3" : "c";
            #region Get the Company Setting for Cost
            foreach (var item in e.Layout.Bands[0].Columns)
            {
                switch (item.Key)
                {
                    case "Price":
                        item.Format = priceFormat;
                        break;
                    case "Cost":
                        item.MaskInput = WinUtils.GetCurrencyMaskForCost();
                        item.MaskDisplayMode = MaskMode.IncludeLiterals;
                        break;
                    // The profit margin uses the window setting's percent mask, unlike the two
                    // currency columns.
                    case "ProfitMargin":
                        item.MaskInput = WinUtils.GetWindowSetting_PercentMask();
                        item.MaskDisplayMode = MaskMode.IncludeLiterals;
                        break;
                    default:
                        break;
                }
            }
            #endregion
        }

        /// <summary>
        /// Sets the format of the price column according to whether the Item is a Gasoline item
        /// </summary>
        private void ApplyStorePricesGasolineFormat()
        {
            // With no bound data or no bands there are no columns to format yet, so the method
            // returns without changing anything.
            if (_listStorePricesGrid.DataSource == null) return;
            var bands = _listStorePricesGrid.DisplayLayout.Bands;
            if (bands.Count == 0) return;

            string priceFormat = _isGasolineItem ? "c3" : "c";
            foreach (var item in bands[0].Columns)
            {
                if (item.Key == "Price")
                {
                    item.Format = priceFormat;
                    // Stops after the first column keyed "Price", so only that one column is
                    // reformatted.
                    break;
                }
            }
            // Redraws the grid so cells already on screen take the new format.
            _listStorePricesGrid.Refresh();
        }
        void ISerialTabStandardItemDetailViewModel.SetSerialList( IEnumerable<SerialViewModel> serials)
        {
            // The layout handler is attached before DataSource is assigned below, so it runs when
            // binding builds the columns. Each call to SetSerialList adds another handler.
            _grdSerialNumber.InitializeLayout += delegate(object s, InitializeLayoutEventArgs e)
            {
                foreach (var column in e.Layout.Bands[0].Columns)
                {
                    // Every column is disabled, so the serial list is view-only.
                    column.CellActivation = Activation.Disabled;
                    switch (column.Key.ToLower())
                    {
                        case "serialnumber":
                            column.Header.Caption = AppResource.OFFLINEINV_SERIALNO_1;
                            break;
                        case "serialnumber2":
                            column.Header.Caption = AppResource.OFFLINEINV_SERIALNO_2;
                            column.Hidden = true;
                            break;
                        case "serialnumber3":
                            column.Header.Caption = AppResource.OFFLINEINV_SERIALNO_3;
                            column.Hidden = true;
                            break;
                        case "status":
                            // Maps the stored status integers 0 to 3 to display text.
                            ValueList v1 = new ValueList();
                            v1.ValueListItems.AddRange(new[]
                            {
                                new ValueListItem(0, "Available"),
                                new ValueListItem(1, "Sold"),
                                new ValueListItem(2, "Offline"),
                                new ValueListItem(3, "Transferred")
                            });
                            column.ValueList = v1;
                            break;
                        // Customer and store stay visible with default settings. The two extra
                        // serial numbers and every unlisted column are hidden.
                        case "customer":
                            break;
                        case "store":
                            break;
                        default:
                            column.Hidden = true;
                            break;
                    }
                }
            };

            _grdSerialNumber.DataSource = serials;
            // _serialNumberCount is converted to int for the option control before
            // ManageSerialNumberCount runs.
            _optSerialCount.Value = Convert.ToInt32(_serialNumberCount);

            ManageSerialNumberCount();
        }


        #region IPurchaseTabStandardItemDetailViewModel Members

        int IPurchaseTabStandardItemDetailViewModel.ChildKitReOrder
        {
            get { return Convert.ToInt32(cmbChildReorder.Value); }
            set { cmbChildReorder.Value = value; }
        }

        bool IPurchaseTabStandardItemDetailViewModel.DoNotOrder
        {
            get { return chkDoNotOrder.Checked; }
            set { chkDoNotOrder.Checked = value; }
        }

        string IPurchaseTabStandardItemDetailViewModel.TaxCode
        {
            get { return txtItemTax.Text; }
            set { txtItemTax.Text = value; }
        }

        int IPurchaseTabStandardItemDetailViewModel.PurchaseTax
        {
            // An empty combo reads back as 0. A value of -1 written through the setter clears the
            // combo, so it reads back as 0, not -1.
            get { return string.IsNullOrEmpty(cmbItemPurchaseTax.Value.ToString()) ? 0 : Convert.ToInt32(cmbItemPurchaseTax.Value); }
            set
            {
                // -1 unchecks the "RMS" button, locks the combo and blanks its value. Any other
                // value checks the button and leaves the combo editable.
                cmbItemPurchaseTax.Value = value;
                cmbItemPurchaseTax.ButtonsRight["RMS"].Checked = value != -1;
                cmbItemPurchaseTax.ReadOnly = value == -1;
                if (value == -1) cmbItemPurchaseTax.Value = string.Empty;
            }
        }

        int IPurchaseTabStandardItemDetailViewModel.UnitOfMeasure
        {
            get { return cmbUnitOfMeasure.GetValue<int>(); 
            }
            set 
            {
                // 0 means no unit and clears the combo. Any other id is written as a string to
                // select the matching list item, and that item's name is copied into
                // txtUnitOfMeasure. The name is copied only when the id matched an item, and
                // txtUnitOfMeasure is not cleared for 0.
                cmbUnitOfMeasure.Value = value == 0 ? string.Empty : Convert.ToString(value);
                if (value != 0 && cmbUnitOfMeasure.SelectedItem != null)
                {
                    txtUnitOfMeasure.Text = ((IdAndName)cmbUnitOfMeasure.SelectedItem.ListObject).Name;
                }
            }
        }

        /// <summary>
        /// Unlike UnitOfMeasure and the three numbered purchase units, this property uses -1, not
        /// 0, to mean "none".
        /// </summary>
        int IPurchaseTabStandardItemDetailViewModel.PurchaseUOM
        {
            get { return Convert.ToInt32(cmbPurchaseUOM.Value); }
            set
            {
                cmbPurchaseUOM.Value = value == -1 ? string.Empty : Convert.ToString(value);
                if (value != -1 && cmbPurchaseUOM.SelectedItem != null)
                {
                    txtPurchaseUOM.Text = ((IdAndName)cmbPurchaseUOM.SelectedItem.ListObject).Name;
                }
            }
        }

        int IPurchaseTabStandardItemDetailViewModel.PurchUOMID1
        {
            get { return cmbPurchUOM1.GetValue<int>(); }
            set
            {
                // 0 clears the first purchase-unit combo. EnableUomQty(1) runs after the new combo
                // value is set, whichever value it is. A non-zero id then copies the selected
                // item's name into txtPurchUOM1.
                cmbPurchUOM1.Value = value == 0 ? string.Empty : Convert.ToString(value);
                EnableUomQty(1);
                if (value != 0)
                { 
                    txtPurchUOM1.Text = ((IdAndName)cmbPurchUOM1.SelectedItem.ListObject).Name;
                }
            }
        }

        double IPurchaseTabStandardItemDetailViewModel.PurchQtyUOM1
        {
            // The quantity that goes with purchase unit 1. The control value is converted to
            // double on read and written as is.
            get { return Convert.ToDouble(numPurchUOM1.Value); }
            set { numPurchUOM1.Value = value; }
        }

        int IPurchaseTabStandardItemDetailViewModel.PurchUOMID2
        {
            get { return cmbPurchUOM2.GetValue<int>(); ; }
            set
            {
                // Same steps as purchase unit 1, for slot 2 with EnableUomQty(2).
                cmbPurchUOM2.Value = value == 0 ? string.Empty : Convert.ToString(value);
                EnableUomQty(2);
                if (value != 0) {
                    txtPurchUOM2.Text = ((IdAndName)cmbPurchUOM2.SelectedItem.ListObject).Name;
                }
            }
        }

        double IPurchaseTabStandardItemDetailViewModel.PurchQtyUOM2
        {
            get { return Convert.ToDouble(numPurchUOM2.Value); }
            set { numPurchUOM2.Value = value; }
        }

        int IPurchaseTabStandardItemDetailViewModel.PurchUOMID3
        {
            get { return cmbPurchUOM3.GetValue<int>(); ; }
            set
            {
                // Same steps as purchase unit 1, for slot 3 with EnableUomQty(3).
                cmbPurchUOM3.Value = value == 0 ? string.Empty : Convert.ToString(value);
                EnableUomQty(3);
                if (value != 0) {
                    txtPurchUOM3.Text = ((IdAndName)cmbPurchUOM3.SelectedItem.ListObject).Name;
                }
            }
        }

        double IPurchaseTabStandardItemDetailViewModel.PurchQtyUOM3
        {
            get { return Convert.ToDouble(numPurchUOM3.Value); }
            set { numPurchUOM3.Value = value; }
        }

        /// <summary>
        /// Committed, OnOrder and TransferOut are plain stored values; no control in this code
        /// reads or writes them.
        /// </summary>
        public double Committed { get; set; }
        public double OnOrder { get; set; }
        public double TransferOut { get; set; }

        void IPurchaseTabStandardItemDetailViewModel.SetPurchaseTax(IEnumerable<IdAndName> taxes)
        {
            // The taxes are copied to an array, so the sequence is enumerated once and the combo
            // binds to a fixed list.
            cmbItemPurchaseTax.DataSource = taxes.ToArray();
        }

        void IPurchaseTabStandardItemDetailViewModel.RefreshSupplierList()
        {
            // Rebinding makes the grid re-read its source, so suppliers added or removed in the
            // list appear. The card is then marked changed so it is treated as modified.
            ugSupl.DataBind();      // Refresh the list
            _cardViewManager.changeTracking.HasChanges = true;
        }

        void IPurchaseTabStandardItemDetailViewModel.RefreshSupplierCostList()
        {
            // Same as RefreshSupplierList, for the supplier cost grid.
            ugCost.DataBind();
            _cardViewManager.changeTracking.HasChanges = true;
        }

        void IPurchaseTabStandardItemDetailViewModel.LoadSupplierCostList(IEnumerable<SupplierCostViewModel> supplierCosts)
        {
            #region Event Handlers

            // Each call to LoadSupplierCostList attaches these handlers again. An edit to UnitCost
            // passes the row to SetSupplierCostLocalCost, and an edit to LocalCost passes it to
            // SetCostFromSupplierCostLocalCost. The two cost columns are kept related through the
            // controller, not in this class.
            ugCost.AfterCellUpdate += delegate(object s, CellEventArgs e)
            {
                var viewModel = e.Cell.Row.ListObject as SupplierCostViewModel;
                if (viewModel == null) return;

                switch (e.Cell.Column.Key)
                {
                    case "UnitCost":
                        _controller.SetSupplierCostLocalCost(viewModel);
                        break;
                    case "LocalCost":
                        _controller.SetCostFromSupplierCostLocalCost(viewModel);
                        break;
                }
            };

            ugCost.CellDataError += delegate(object s, CellDataErrorEventArgs e)
            {
                // Stops the grid from raising its own error event for cell input it cannot
                // convert.
                e.RaiseErrorEvent = false;
            };

            // The handler is async, so InitializeLayout returns at the first await. The value
            // lists, captions and widths are applied only after the controller has returned
            // currencies and units.
            ugCost.InitializeLayout += async delegate(object s, InitializeLayoutEventArgs e)
            {
                #region Basic grid settings

                // Rows can be added in the grid but not deleted there. Deletion goes through the
                // "DeleteCost" toolbar icon toggled at the end of this method.
                e.Layout.Override.AllowDelete = DefaultableBoolean.False;
                e.Layout.Override.AllowAddNew = AllowAddNew.Yes;
                e.Layout.Override.SelectTypeCol = SelectType.None;
                e.Layout.Override.SelectTypeRow = SelectType.Default;
                e.Layout.Override.HeaderClickAction = HeaderClickAction.Default;

                #endregion

                #region Display Layout

                #region Value List for Currency & UOM

                // Currency
                var vlCurrency = new ValueList();
                // CurrencyID cells show the currency code, not the numeric id.
                var currencies = await _controller.GetIdAndNameOfCurrency();
                foreach (var currency in currencies)
                    vlCurrency.ValueListItems.Add(new ValueListItem(currency.ID, currency.Code));

                // UOM
                var vlUOM = new ValueList();
                // An entry for 0 with blank text makes a row with no unit show an empty cell
                // instead of 0.
                vlUOM.ValueListItems.Add(0, " ");
                var uoms = await _controller.GetIdAndNameOfUOM();
                foreach (var uom in uoms)
                    vlUOM.ValueListItems.Add(new ValueListItem(uom.Id, uom.Name));

                #endregion

                var backcolor = System.Drawing.Color.Gainsboro;
                // The width budget leaves out 20 pixels plus the fixed 60-pixel currency column.
                // The percentages below add up to 100% of it. For example, a client width of 1000
                // gives 920: supplier 230, UOM and each date 138, minimum quantity and each cost
                // 92.
                var gridWidth = ugCost.ClientSize.Width - 20 - 60; /* Column Total Width*/
                foreach (var col in e.Layout.Bands[0].Columns)
                {
                    var key = col.Key;

                    switch (key)
                    {
                        case "SupplierCode":
                            col.Header.Caption = AppResource.ORDERCARD_LBL_SUPPLIER;
                            // ActivateOnly lets the cell be focused and its button clicked, but
                            // not edited. The gray background marks it, and the currency and UOM
                            // columns below, as read-only.
                            col.CellActivation = Activation.ActivateOnly;
                            col.CellAppearance.BackColor = backcolor;
                            col.Width = Convert.ToInt32(gridWidth * 0.25);
                            col.CellButtonAppearance.BorderAlpha = Alpha.Transparent;
                            col.Style = ColumnStyle.Button;
                            col.Header.VisiblePosition = 0;
                            break;
                        case "CurrencyID":
                            col.Header.Caption = AppResource.COL_CAP_CURR;
                            col.CellActivation = Activation.ActivateOnly;
                            col.CellAppearance.BackColor = backcolor;
                            // The chained assignment sets Width, MaxWidth, MinWidth and Tag to 60,
                            // which fixes the currency column's width.
                            col.Tag = col.MinWidth = col.MaxWidth = col.Width = 60;
                            col.ValueList = vlCurrency;
                            col.Header.VisiblePosition = 1;
                            break;
                        case "UOMID":
                            col.Header.Caption = AppResource.SUPPLIERDIS_LBL_UOM;
                            col.CellActivation = Activation.ActivateOnly;
                            col.CellAppearance.BackColor = backcolor;
                            col.Width = Convert.ToInt32(gridWidth * 0.15);
                            col.ValueList = vlUOM;
                            col.Header.VisiblePosition = 2;
                            break;
                        case "MinQuantity":
                            col.Header.Caption = AppResource.COL_CAP_MIN_QTY;
                            col.CellAppearance.TextHAlign = HAlign.Right;
                            col.Width = Convert.ToInt32(gridWidth*0.1);
                            col.Header.VisiblePosition = 3;
                            break;
                        case "StartingDate":
                            col.Header.Caption = AppResource.COL_CAP_STARTING_DATE;
                            col.Width = Convert.ToInt32(gridWidth * 0.15);
                            col.Header.VisiblePosition = 4;
                            break;
                        case "EndingDate":
                            col.Header.Caption = AppResource.COL_CAP_ENDING_DATE;
                            col.Width = Convert.ToInt32(gridWidth * 0.15);
                            col.Header.VisiblePosition = 5;
                            break;
                        case "UnitCost":
                            col.Header.Caption = AppResource.COL_CAPTION_COST;
                            col.CellAppearance.TextHAlign = HAlign.Right;
                            // Cost columns use the company cost currency format and a blank prompt
                            // character, so unfilled mask positions show as spaces.
                            col.Format = FormHelper.GetCurrrencyFormatForCost();
                            col.MaskDisplayMode = MaskMode.IncludeLiterals;
                            col.PromptChar = ' ';
                            col.Width = Convert.ToInt32(gridWidth * 0.1);
                            // Visible positions 6 and 7 are not given to any column here; the cost
                            // columns follow the dates.
                            col.Header.VisiblePosition = 8;
                            break;
                        case "LocalCost":
                            col.Header.Caption = AppResource.ITEMPRICE_LBL_LOCALCOST;
                            col.CellAppearance.TextHAlign = HAlign.Right;
                            col.Format = FormHelper.GetCurrrencyFormatForCost();
                            col.PromptChar = ' ';
                            col.Width = Convert.ToInt32(gridWidth * 0.1);
                            col.Header.VisiblePosition = 9;
                            break;
                        default:
                            // Any column not named above is hidden, so only these eight show.
                            col.Hidden = true;
                            break;
                    }
                }

                #endregion

                // All columns are scaled to fill the grid, so the computed widths act as
                // proportions. The currency column stays at 60 because its minimum and maximum are
                // fixed.
                e.Layout.AutoFitStyle = AutoFitStyle.ResizeAllColumns;
            };

            #endregion

            // Soft-deleted rows are filtered out. The ObservableCollection is a new list holding
            // the same view-model objects, so edits to existing rows reach the originals, but rows
            // added in the grid go only into vmList.
            var vmList = new ObservableCollection<SupplierCostViewModel>(supplierCosts.Where(x => !x.IsDeleted));
            ugCost.SetDataBinding(vmList, string.Empty);

            // The delete icon is enabled only when at least one cost row is shown.
            SetIconEnable("DeleteCost", vmList.Any());  //Enable/Disable delete icon on toolbar
        }

        #endregion
    }
}
