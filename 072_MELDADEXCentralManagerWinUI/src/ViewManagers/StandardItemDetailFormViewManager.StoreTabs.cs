/*
 * Binds per-store DataSets to UltraGrids for the store quantity, tax, price, sale-price and cost
 * tabs, and wraps the detail form's checkboxes, radio buttons, combos and kit grid as view-model
 * properties. Each store grid setter assigns the data source, then walks the top band's columns:
 * it calls InitializeCommonStoreTabFields first and then applies per-column captions, formats,
 * editability and a light gray background. The quantity, tax, price and sale-price grids then pass
 * through EnableDisableStoreGridRows, which checks each row's StoreID against the card view
 * manager's selected store groups. The rest forwards toolbar requests to the card view manager's
 * ribbon and keeps the block-sale option controls consistent.
 */
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Data.SqlTypes;
using System.Drawing;
using System.Linq;
using System.Security.Policy;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using MELDADEX.APP.BO;
using MELDADEX.APP.Common;
using MELDADEX.APP.Core;
using MELDADEX.APP.DB;
using MELDADEX.APP.Forms;
using MELDADEX.APP.Resources;
using MELDADEX.Central.Manager.Interfaces;
using MELDADEX.Central.Manager.IoC;
using MELDADEX.Central.Manager.Services;
using MELDADEX.Central.Manager.UiControllers;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.WinBase;
using MELDADEX.Central.Manager.WinUI.Extensions;
using MELDADEX.Central.Manager.WinUI.Forms;
using MELDADEX.Central.Models;
using MELDADEX.Central.Models.Enums;
using MELDADEX.Central.WinUI.Shared.Extensions;
using MELDADEX.Entities.ExtendedProperties;
using MELDADEX.Framework;
using MELDADEX.Framework.Logger;
using MELDADEX.RMS.AR.BO;
using MELDADEX.RMS.AR.Forms;
using MELDADEX.RMSPOP.Common;
using MELDADEX.RMSPOP.Forms;
using ColumnStyle = Infragistics.Win.UltraWinGrid.ColumnStyle;
using FormHelper = MELDADEX.APP.Forms.FormHelper;
using Nullable = Infragistics.Win.UltraWinGrid.Nullable;

namespace MELDADEX.Central.Manager.WinUI.ViewManagers
{
    public sealed partial class StandardItemDetailFormViewManager : IViewManager<StandardItemDetailForm>, IStandardItemDetailViewModel,
        IGeneralTabStandardItemDetailViewModel, IBaseToolbarViewModel, IBaseViewModel, IPricingTabStandardItemDetailViewModel,
        ICommissionTabStandardItemDetailViewModel, IInventoryTabStandardItemDetailViewModel, IDiscountTabStandardItemDetailViewModel,
        IAliasesTabStandardItemDetailViewModel, ISubstitutesTabStandardItemDetailViewModel, ISpecialTabStandardItemDetailViewModel,
        IOptionsTabStandardItemDetailViewModel, IStoreQuantityTabStandardItemDetailViewModel, IStoreTaxTabStandardItemDetailViewModel,
        IStorePricesTabStandardItemDetailViewModel, IStoreSalePricesTabStandardItemDetailViewModel, IStoreCostTabStandardItemDetailViewModel,
        IVoucherTabStandardItemDetailViewModel, ISerialTabStandardItemDetailViewModel, IKitTabStandardItemDetailViewModel,
        IPurchaseTabStandardItemDetailViewModel, IEntityPickerViewModel
    {
        #region IStoreQuantityTabStandardItemDetailViewModel Members

        DataSet IStoreQuantityTabStandardItemDetailViewModel.StoreQuantity
        {
            // A direct cast, so a data source that is not a DataSet throws InvalidCastException
            // here; the tax getter below uses as and returns null instead.
            get { return (DataSet)_listStoreQuantityGrid.DataSource; }
            set
            {
                _listStoreQuantityGrid.DataSource = value;
                _listStoreQuantityGrid.Refresh();
                // Light gray (239, 239, 239) marks columns that show values rather than take
                // input; the same shade is built in each store setter.
                Color sale_background = Color.FromArgb(239, 239, 239);

                // Keys are the DataSet column names. The switch runs after
                // InitializeCommonStoreTabFields, so a caption, activation or color set here is
                // the one that stays. Columns not named in the switch keep whatever that call
                // left.
                foreach (var col in _listStoreQuantityGrid.DisplayLayout.Bands[0].Columns)
                {
                    InitializeCommonStoreTabFields(col,sale_background);
                    switch (col.Key)
                    {
                        case "LastReceived":
                            col.Header.Caption = CentralResource.LBL_RECEIVED;
                            col.Format = FormHelper.GetShortDateFormat();
                            col.CellAppearance.BackColor = sale_background;
                            break;
                        case "LastSold":
                            col.Header.Caption = CentralResource.LBL_SOLD;
                            col.Format = FormHelper.GetShortDateFormat();
                            col.CellAppearance.BackColor = sale_background;
                            break;
                        case "Quantity":
                            col.Header.Caption = AppResource.FLD_ITEM_QTY;
                            // Quantity on hand and committed quantity are read-only, while reorder
                            // point and restock level below stay editable.
                            col.CellActivation = Activation.NoEdit;
                            col.CellAppearance.BackColor = sale_background;
                            break;
                        case "QuantityCommitted":
                            col.Header.Caption = AppResource.VAL_ITEM_COMMITTED;
                            col.CellActivation = Activation.NoEdit;
                            col.CellAppearance.BackColor = sale_background;
                            break;
                        case "ReorderPoint":
                            col.Header.Caption = AppResource.COL_CAPTION_REORDER_POINT;
                            col.CellActivation = Activation.AllowEdit;
                            break;
                        case "RestockLevel":
                            col.Header.Caption = AppResource.COL_CAPTION_RESTOCK_LEVEL;
                            col.CellActivation = Activation.AllowEdit;
                            break;
                    }
                }
                // Runs after the columns are configured, because row activation is applied on top
                // of the cell activation set above.
                EnableDisableStoreGridRows(_listStoreQuantityGrid);
            }
        }

        #endregion

        #region IStoreTaxTabStandardItemDetailViewModel Members

        DataSet IStoreTaxTabStandardItemDetailViewModel.StoreTaxes
        {
            get { return _listStoreTaxGrid.DataSource as DataSet; }
        }

        void IStoreTaxTabStandardItemDetailViewModel.SetStoreTax(DataSet itemTaxes, IdAndName[] allItemTaxes)
        {
            try
            {
                // Returns without touching a grid that is being torn down, for example when data
                // arrives while the form is closing.
                if (_listStoreTaxGrid.IsDisposed || _listStoreTaxGrid.Disposing) return;
                _listStoreTaxGrid.DataSource = itemTaxes;
                _listStoreTaxGrid.Refresh();
                Color sale_background = Color.FromArgb(239, 239, 239);
                foreach (var col in _listStoreTaxGrid.DisplayLayout.Bands[0].Columns)
                {
                    InitializeCommonStoreTabFields(col,sale_background);
                    // Only the TaxID column is turned into a drop-down. Its cell stores the tax id
                    // and shows the matching name from the value list.
                    if (col.Key == "TaxID")
                    {
                        col.Header.Caption = AppResource.MERCH_SALES_TAXES;
                        col.CellActivation = Activation.AllowEdit;
                        col.Style = ColumnStyle.DropDownList;
                        // The SalesTaxes value list is built only on the first call for this grid
                        // layout. Later calls reuse it, so allItemTaxes passed then is ignored. If
                        // the list does not exist yet and allItemTaxes is null, the foreach
                        // throws.
                        if (!_listStoreTaxGrid.DisplayLayout.ValueLists.Exists("SalesTaxes"))
                        {
                            var list = _listStoreTaxGrid.DisplayLayout.ValueLists.Add("SalesTaxes");
                            // Id 0 stands for no tax. For example, allItemTaxes [{3, "State"}]
                            // gives the list 0 → "<not assigned>", 3 → "State", so a row with
                            // TaxID 0 shows "<not assigned>".
                            list.ValueListItems.Add(0, "<not assigned>");
                            foreach (var kvp in allItemTaxes)
                            {
                                list.ValueListItems.Add(kvp.Id, kvp.Name);
                            }
                            col.ValueList = list;
                        }
                        else
                        {
                            col.ValueList = _listStoreTaxGrid.DisplayLayout.ValueLists["SalesTaxes"];
                        }
                    }
                }
                EnableDisableStoreGridRows(_listStoreTaxGrid);
            }
            catch (Exception ex)
            {
                // Every failure reaches the caller; nothing is swallowed or logged here.
                throw ex;
            }
        }

        #endregion

        #region IStorePricesTabStandardItemDetailViewModel Members

        DataSet IStorePricesTabStandardItemDetailViewModel.StorePrices
        {
            get { return (DataSet)_listStorePricesGrid.DataSource; }
            set
            {
                // Same early return as the tax grid; the quantity, sale-price and cost setters do
                // not make this check.
                if (_listStorePricesGrid.IsDisposed || _listStorePricesGrid.Disposing) return;
                _listStorePricesGrid.DataSource = value;
                _listStorePricesGrid.Refresh();
                Color sale_background = Color.FromArgb(239, 239, 239);
                // Gasoline items show the main Price with three decimals ("c3"), so 2.999 stays
                // 2.999 instead of rounding to two places. The price levels and MSRP below always
                // use "c", the culture's default currency digits.
                var crncy = _isGasolineItem ? "c3" : "c";

                foreach (var col in _listStorePricesGrid.DisplayLayout.Bands[0].Columns)
                {
                    InitializeCommonStoreTabFields(col,sale_background);
                    switch (col.Key)
                    {
                        case "Price":
                            col.Header.Caption = AppResource.Val_ITEM_PRICE;
                            col.Format = crncy;
                            col.CellActivation = Activation.AllowEdit;
                            break;
                        case "Cost":
                            col.Header.Caption = AppResource.COL_CAPTION_COST;
                            // Cost and profit margin are only shaded gray; their activation is
                            // left as InitializeCommonStoreTabFields set it.
                            col.CellAppearance.BackColor = sale_background;
                            break;
                        case "ProfitMargin":
                            col.Header.Caption = AppResource.LBL_PROFITMARGIN;
                            col.CellAppearance.BackColor = sale_background;
                            break;
                        case "PriceLevelA":
                            col.Header.Caption = AppResource.COL_CAP_PRICEA;
                            col.Format = "c";
                            col.CellActivation = Activation.AllowEdit;
                            break;
                        case "PriceLevelB":
                            col.Header.Caption = AppResource.COL_CAP_PRICEB;
                            col.Format = "c";
                            col.CellActivation = Activation.AllowEdit;
                            break;
                        case "PriceLevelC":
                            col.Header.Caption = AppResource.COL_CAP_PRICEC;
                            col.Format = "c";
                            col.CellActivation = Activation.AllowEdit;
                            break;
                        case "MSRP":
                            col.Header.Caption = AppResource.ITEMPRICING_LBL_MSRP;
                            col.Format = "c";
                            col.CellActivation = Activation.AllowEdit;
                            break;
                        case "ItemTaxID":
                            // ItemTaxID stays in the DataSet but is not shown in this grid.
                            col.Hidden = true;
                            break;
                    }
                }
                EnableDisableStoreGridRows(_listStorePricesGrid);
            }
        }
        #endregion

        #region IStoreSalePricesTabStandardItemDetailViewModel Members

        DataSet IStoreSalePricesTabStandardItemDetailViewModel.StoreSalePrices
        {
            get { return (DataSet)_listStoreSalePricesGrid.DataSource; }
            set
            {
                _listStoreSalePricesGrid.DataSource = value;
                _listStoreSalePricesGrid.Refresh();
                Color sale_background = Color.FromArgb(239, 239, 239);
                foreach (var col in _listStoreSalePricesGrid.DisplayLayout.Bands[0].Columns)
                {
                    InitializeCommonStoreTabFields(col,sale_background);
                    switch (col.Key)
                    {
                        case "SalePrice":
                            col.Header.Caption = AppResource.ITEMPRICING_LBL_SALEPRICE;
                            col.Format = "c";
                            col.CellActivation = Activation.AllowEdit;
                            break;
                        case "SaleStartDate":
                            col.Header.Caption = AppResource.LOTMATRIX_PREV_SALE_ST_DATE;
                            col.Format = FormHelper.GetShortDateFormat();
                            col.Style = ColumnStyle.DateTime;
                            // With empty NullText and Nullable.Null, a cleared date cell shows
                            // blank and is stored as a null value, so a sale can have no start or
                            // end date.
                            col.NullText = "";
                            col.Nullable = Nullable.Null;
                            col.CellActivation = Activation.AllowEdit;
                            break;
                        case "SaleEndDate":
                            col.Header.Caption = AppResource.LOTMATRIX_PREV_SALE_END_DATE;
                            col.Format = FormHelper.GetShortDateFormat();
                            col.Style = ColumnStyle.DateTime;
                            col.NullText = "";
                            col.Nullable = Nullable.Null;
                            col.CellActivation = Activation.AllowEdit;
                            break;
                        case "LowerBound":
                            col.Header.Caption = AppResource.ITEMPRICING_LBL_LOWERBOUND;
                            col.Format = "c";
                            col.CellActivation = Activation.AllowEdit;
                            break;
                        case "UpperBound":
                            col.Header.Caption = AppResource.ITEMPRICING_LBL_UPPERBOUND;
                            col.Format = "c";
                            col.CellActivation = Activation.AllowEdit;
                            break;
                        case "BuydownPrice":
                            col.Header.Caption = CentralResource.LBL_BUYDOWNPRICE;
                            col.Format = "c";
                            col.CellActivation = Activation.AllowEdit;
                            break;
                        // Buydown quantity is a count, so unlike the price columns it gets no
                        // currency format.
                        case "BuydownQuantity":
                            col.Header.Caption = AppResource.ITEMPRICING_OPT_BUYDNQUN;
                            col.CellActivation = Activation.AllowEdit;
                            break;
                    }
                }
                EnableDisableStoreGridRows(_listStoreSalePricesGrid);
            }
        }

        #endregion


        #region IStoreCostTabStandardItemDetailViewModel Members

        DataSet IStoreCostTabStandardItemDetailViewModel.StoreCost
        {
            get { return (DataSet)_listStoreCostGrid.DataSource; }
            set
            {
                // Only Cost and Quantity get captions and gray shading here; row activation by
                // store group is not applied in this setter.
                _listStoreCostGrid.DataSource = value;
                _listStoreCostGrid.Refresh();
                Color sale_background = Color.FromArgb(239, 239, 239);
                foreach (var col in _listStoreCostGrid.DisplayLayout.Bands[0].Columns)
                {
                    InitializeCommonStoreTabFields(col,sale_background);
                    switch (col.Key)
                    {
                        case "Cost":
                            col.Header.Caption = AppResource.COL_CAPTION_COST;
                            col.CellAppearance.BackColor = sale_background;
                            break;
                        case "Quantity":
                            col.Header.Caption = AppResource.FLD_ITEM_QTY;
                            col.CellAppearance.BackColor = sale_background;
                            break;
                    }
                }
            }
        }

        #endregion

        #region IDiscountTabStandardItemDetailViewModel Members

        /// <summary>
        /// Exposes the checkbox as bool?. The getter never returns null, and setting null unchecks
        /// the box, so null reads back as false.
        /// </summary>
        public bool? ItemCannotBeRet
        {
            get { return _chkItem_canntreturn.Checked; }
            set { _chkItem_canntreturn.Checked = value.HasValue ? value.Value : false; }
        }

        public bool? ItemCannotBeSold
        {
            get { return _chkItem_cnntsold.Checked; }
            set { _chkItem_cnntsold.Checked = value.HasValue ? value.Value : false; }
        }
        #endregion

        #region IVoucherTabStandardItemDetailViewModel Members

        public bool? DeleteZeroBalanceEntry
        {
            get { return _chkVoucher_canreuse.Checked; }
            set { _chkVoucher_canreuse.Checked = value.HasValue ? value.Value : false; }
        }

        /// <summary>
        /// The getter reads only _chkGlobal.
        /// </summary>
        public bool IsGlobalvoucher
        {
            get { return _chkGlobal.Checked; }
            set
            {
                // The chained assignment gives both properties the same value: the reuse checkbox
                // is enabled only for global vouchers. Setting false disables it but leaves its
                // Checked state unchanged.
                _chkVoucher_canreuse.Enabled =
                    _chkGlobal.Checked = value;
            }
        }

        /// <summary>
        /// The selected tender's id. 0 is the "&lt;None&gt;" entry that the Tenders setter adds.
        /// </summary>
        public int TenderID
        {
            get { return _cmbVoucherTender.GetValue<int>(); }
            set { _cmbVoucherTender.SetValue(value); }
        }
        #endregion

        #region IOptionsTabStandardItemDetailViewModel Members

        public bool? IsAutogenerated
        {
            get { return _rbAutoGenerated.Checked; }
            set
            {
                _rbAutoGenerated.Checked = value == true;
                _rbCashierEntered.Checked = value == false;

                // Called after both radios are set, so it sees their final state.
                EnableFormatText();
            }
        }

        public string NumberFormat
        {
            get { return _txtNumberFormat.Text; }
            set { _txtNumberFormat.Text = value; }
        }

        public IdAndName[] Tenders
        {
            // Returns the array as bound, including the added "<None>" entry, so assigning it back
            // to Tenders would add a second "<None>".
            get { return (IdAndName[])_cmbVoucherTender.DataSource; }
            set
            {
                // Puts a "<None>" entry with id 0 in front of the given tenders. For example, [{5,
                // "Cash"}] becomes [{0, "<None>"}, {5, "Cash"}]. A null value makes Concat throw
                // ArgumentNullException.
                _cmbVoucherTender.DataSource =
                    new IdAndName[]
                    {
                        new IdAndName(0, "<None>")
                    }
                        .Concat(value).ToArray();
                // Always starts on "<None>", so any earlier TenderID must be set again after
                // replacing the list.
                _cmbVoucherTender.SelectedIndex = 0;
            }
        }
        #endregion

        #region IKitTabStandardItemDetailViewModel Members

        void IKitTabStandardItemDetailViewModel.RefreshData()
        {
            // Re-reads the bound collection, for use after kit items are changed in place.
            _grdKit.DataBind();
        }

        ObservableCollection<KitTabViewModel> IKitTabStandardItemDetailViewModel.KitItems
        {
            get { return (ObservableCollection<KitTabViewModel>)_grdKit.DataSource; }
            set
            {
                // An empty data member binds the grid to the collection itself. Each column is
                // then configured by its lower-cased key, so "ItemLookupCode" matches
                // "itemlookupcode".
                _grdKit.SetDataBinding(value, "");
                foreach (var col in _grdKit.DisplayLayout.Bands[0].Columns)
                {
                    // By default a cell can be activated but not edited; only quantity below is
                    // switched to AllowEdit.
                    col.CellActivation = Activation.ActivateOnly;
                    switch (col.Key.ToLower())
                    {
                        case "itemlookupcode":
                            col.Width = 200;
                            col.Header.Caption = AppResource.LBL_LOOKUP_CODE;
                            col.CellAppearance.BackColor = readOnlyColor;
                            break;
                        case "description":
                            col.Width = 300;
                            col.Header.Caption = AppResource.DESCRIPTION_CAPTION;
                            col.CellAppearance.BackColor = readOnlyColor;
                            break;
                        case "price":
                            col.Width = 200;
                            col.Format = "c";
                            col.Header.Caption = AppResource.LBL_PRICE;
                            col.CellAppearance.BackColor = readOnlyColor;
                            break;
                        case "quantity":
                            col.CellActivation = Activation.AllowEdit;
                            col.Header.Caption = AppResource.FLD_ITEM_QTY;
                            break;
                        default:
                            // Any property of KitTabViewModel not listed above is hidden from the
                            // kit grid.
                            col.Hidden = true;
                            break;
                    }
                }
            }
        }
        #endregion

        #region ISerialTabStandardItemDetailViewModel Members

        public enumSerialNumberCount serialNumberCount
        {
            get { return _serialNumberCount; }
            // Zero is stored as One, so the getter never returns Zero after a set.
            // The option control takes the enum's integer value.
            set
            {
                _serialNumberCount = value;
                if (_serialNumberCount == enumSerialNumberCount.Zero)
                {
                    _serialNumberCount = enumSerialNumberCount.One;
                }
                _optSerialCount.Value = Convert.ToInt32(_serialNumberCount);
            }
        }
        #endregion

        /// <summary>
        /// Enables a row only when its StoreID belongs to one of the card view manager's selected
        /// store groups, and disables it otherwise. Disabled rows are then moved to the bottom. The
        /// grid must have a StoreID column, and a null StoreID makes Convert.ToInt32 throw.
        /// </summary>
        private void EnableDisableStoreGridRows(UltraGrid grid)
        {
            foreach (var row in grid.Rows)
            {
                bool areStoreGroupsSelected = Convert.ToInt32(row.Cells["StoreID"].Value).IsAssociatedStoreInSelectedStoreGroups(_cardViewManager.StoreGroups);
                row.Activation = areStoreGroupsSelected ? Activation.AllowEdit : Activation.Disabled;
            }
            // The disabled rows are copied to an array first, so moving rows does not change the
            // set being walked.
            var disabledRows = grid.Rows.Where(rw => rw.Activation == Activation.Disabled).ToArray();
            for (int n = 0; n < disabledRows.Length; n++)
            {
                // Each move sends a row to the last index, so disabled rows end up last in their
                // original order. For example, [A(disabled), B, C(disabled), D] becomes [B, C, D,
                // A] and then [B, D, A, C].
                grid.Rows.Move(disabledRows[n], grid.Rows.Count-1);
            }
        }

        bool IStandardItemDetailViewModel.IsValidStoreFromCurrentStoreGroups(int storeid)
        {
            // Uses the same store-group test as EnableDisableStoreGridRows, so a store that can be
            // edited in the grids also passes here.
            return storeid.IsAssociatedStoreInSelectedStoreGroups(_cardViewManager.StoreGroups);
        }

        void IBaseViewModel.CloseView()
        {
            // Set before Close(), so the flag is already true when the form's closing events run
            // during that call.
            _allowToClose = true;
            _form.Close();
        }

        void IBaseToolbarViewModel.SetGroupVisibility(string groupKey, bool isVisible)
        {
            // Looks up the group by key in the first non-inherited tab of the card view manager's
            // ribbon, so groupKey must name a group in that tab.
            _cardViewManager.ToolBar.Ribbon.NonInheritedRibbonTabs[0].Groups[groupKey].Visible = isVisible;
        }

        void IBaseToolbarViewModel.SetIconVisibility(string iconKey, bool isVisible)
        {
            // Visibility is set on the tool's shared properties, which are looked up by key in the
            // card view manager's toolbar.
            _cardViewManager.ToolBar.Tools[iconKey].SharedPropsInternal.Visible = isVisible;
        }

        void IBaseToolbarViewModel.SetIconEnable(string iconKey, bool isEnable)
        {
            // Forwards to the private method so that code inside this class can use the same logic
            // without casting to the interface.
            SetIconEnable(iconKey, isEnable);
        }

        private void SetIconEnable(string iconKey, bool isEnable)
        {
            _cardViewManager.ToolBar.Tools[iconKey].SharedPropsInternal.Enabled = isEnable;
        }

        private void UpdateOptionsControls()
        {
            // The flag stays true while the controls change, because setting
            // _optBlockPeriod.Checked below can raise change events during this method.
            _isUpdatingOptions = true;
            // When blocking is off, the reason field, both option buttons, both date pickers and
            // the schedule combo are all disabled.
            if (!_chkBlockSale.Checked)
            {
                _txtReason.Enabled =
                    _optBlockSchedule.Enabled =
                    _optBlockPeriod.Enabled =
                    _dtpBlockBefore.Enabled =
                    _dtpBlockAfter.Enabled =
                    _cmbBlockSchedule.Enabled = false;
            }
            else
            {
                _txtReason.Enabled =
                    _optBlockSchedule.Enabled =
                    _optBlockPeriod.Enabled = true;
                // When neither blocking mode is chosen, period is chosen by default, so one of the
                // two branches below always runs.
                if (!_optBlockSchedule.Checked && !_optBlockPeriod.Checked)
                {
                    _optBlockPeriod.Checked = true;
                }
                // Period mode enables the before and after date pickers and disables the schedule
                // combo; schedule mode does the reverse.
                if (_optBlockPeriod.Checked)
                {
                    _cmbBlockSchedule.Enabled = false;
                    _dtpBlockBefore.Enabled =
                        _dtpBlockAfter.Enabled = true;
                }
                else if (_optBlockSchedule.Checked)
                {
                    _cmbBlockSchedule.Enabled = true;
                    _dtpBlockBefore.Enabled =
                        _dtpBlockAfter.Enabled = false;
                }
            }

            _isUpdatingOptions = false;
        }
    }
}
