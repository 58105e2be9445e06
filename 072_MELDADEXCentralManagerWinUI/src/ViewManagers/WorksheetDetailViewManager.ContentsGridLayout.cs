/*
 * Lays out the worksheet contents grid each time a new DataSet is handed to the view model. The
 * DataSet is bound to the grid, and every column of the first band gets a caption, format, editor
 * style, colour and edit permission, chosen by the worksheet's data-source kind and the column's
 * key. The kind is read from the shared context once per assignment. A few branches also consult
 * central configuration options, the multiple-store flag on the context, or a security right.
 * Columns not named for the current kind are hidden, read-only columns are painted grey, and value
 * lists held elsewhere in the class supply drop-down choices. After layout, pending changes in the
 * DataSet are accepted and the contents label shows the row count.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolbars;
using MELDADEX.APP.Common;
using MELDADEX.APP.Core;
using MELDADEX.APP.DB;
using MELDADEX.APP.Forms;
using MELDADEX.APP.Resources;
using MELDADEX.Central.Manager.Services.Data.Sercurity;
using MELDADEX.Central.Manager.WinBase;
using MELDADEX.Central.Manager.WinUI.Forms;
using MELDADEX.Central.Models;
using MELDADEX.Central.WinUI.Shared;
using MELDADEX.RMS.AR.BO;
using Model = MELDADEX.Central.Manager.ViewModels;
using ColumnStyle = Infragistics.Win.UltraWinGrid.ColumnStyle;


namespace MELDADEX.Central.Manager.WinUI.ViewManagers
{
    public sealed partial class WorksheetDetailViewManager : IViewManager<WorksheetDetailForm>, Model.IWorksheetDetailViewModel, Model.IWorksheetItemsSalesTax, Model.IEntityPickerViewModel, Model.IWorksheetPODetailViewModel
    {


        /// <summary>
        /// Explicit interface implementation, so this property is reachable only through an
        /// IWorksheetDetailViewModel reference. The getter returns whatever the grid is bound to.
        /// The setter binds and then reformats every column of the first band, so each assignment
        /// replaces the previous layout rather than adding to it.
        /// </summary>
        System.Data.DataSet Model.IWorksheetDetailViewModel.Contents
        {
            // The grid's DataSource is cast directly to DataSet. A null source returns null, but a
            // source of any other type bound to the grid would throw InvalidCastException here
            // instead of returning null.
            get { return (DataSet)_grdContents.DataSource; }
            set
            {
                // The data-source kind is read once into a local, and that local drives the outer
                // switch for every column below. The same value is also compared inside the margin
                // branch, so the context property is not read again per column.
                var tmpDataSource = _context.DataSource;
                // The band and columns that the loop walks are generated by this binding, so the
                // layout must come after it. The layout then applies to the columns of the new
                // DataSet rather than the previous one.
                _grdContents.DataSource = value;
                // Refresh redraws the grid for the newly bound data before its columns are
                // reformatted one by one below.
                _grdContents.Refresh();
                // Built fresh on each assignment and used only by the BlockSalesType column: a
                // stored 0 displays as None, 1 as Period and 2 as Schedule. A stored value outside
                // 0 to 2 has no matching item in this list.
                var periodScheduleDropdown = new ValueList();
                periodScheduleDropdown.ValueListItems.Add(0, "None");
                periodScheduleDropdown.ValueListItems.Add(1, "Period");
                periodScheduleDropdown.ValueListItems.Add(2, "Schedule");
                // Grey marks read-only columns throughout. Editable columns either keep the grid's
                // default colour or, for the transfer kinds, are set to white explicitly.
                var desiredBackColor = System.Drawing.Color.Gainsboro;

                // Only the first band is configured. Each column is reset to NoEdit on the next
                // line, so a column becomes editable only where a case below sets AllowEdit, and
                // every key not matched by its kind's inner switch reaches a default that hides
                // it.
                foreach (UltraGridColumn col in _grdContents.DisplayLayout.Bands[0].Columns)
                {
                    col.CellActivation = Activation.NoEdit;
                    // Kinds are handled in pairs that share one column layout. Each pair's inner
                    // switch lists the columns it shows, and any kind not listed falls to the
                    // outer default, which hides every column and leaves an empty grid apart from
                    // the row count in the label.
                    switch (tmpDataSource)
                    {
                        // These two kinds show each item's current supplier values in grey
                        // read-only columns beside editable SL_ counterparts. Fixed
                        // VisiblePosition values 0 through 12 place the current block before the
                        // new block, whatever the column order in the DataSet.
                        case Model.DataSourceKind.WorksheetUpdateItemTaxes:
                        case Model.DataSourceKind.ChangeItemDescriptionItemPrice:
                            {
                                switch (col.Key)
                                {
                                    case "ItemLookupCode":
                                        col.Header.Caption = AppResource.LBL_LOOKUP_CODE;
                                        col.CellAppearance.BackColor = desiredBackColor;
                                        col.Header.VisiblePosition = 0;
                                        col.Width = 100;
                                        break;
                                    case "Description":
                                        col.Header.Caption = AppResource.FLD_ITEM_DESC;
                                        col.CellAppearance.BackColor = desiredBackColor;
                                        col.Header.VisiblePosition = 1;
                                        col.Width = 120;
                                        break;
                                    case "SupplierName":
                                        col.Header.Caption = AppResource.COL_CAP_SUPPLIER;
                                        col.CellAppearance.BackColor = desiredBackColor;
                                        col.Header.VisiblePosition = 2;
                                        col.Width = 130;
                                        break;
                                    // The Current columns stay NoEdit from the top of the loop.
                                    // CurrentMinimumOrder and CurrentMasterPackQuantity set no
                                    // Width, so they keep the grid's default width.
                                    case "CurrentMinimumOrder":
                                        col.Header.Caption = AppResource.ITEMPRICE_LBL_MINORDER;
                                        //Do not allow editing
                                        col.CellAppearance.BackColor = desiredBackColor;
                                        col.Header.VisiblePosition = 3;
                                        break;
                                    case "CurrentCost":
                                        col.Header.Caption = AppResource.VAL_ITEM_COST;
                                        col.CellAppearance.BackColor = desiredBackColor;
                                        col.Header.VisiblePosition = 4;
                                        // A space prompt character keeps unfilled mask positions
                                        // blank instead of showing placeholder characters. The "c"
                                        // format shows the value in the current culture's
                                        // currency, for example 12.5 as $12.50 under en-US.
                                        col.PromptChar = ' ';
                                        col.Format = "c";
                                        col.Width = 50;
                                        break;
                                    case "CurrentReorderNumber":
                                        col.Header.Caption = AppResource.ITEMCARD_GRB_REORDER;
                                        //Do not allow editing
                                        col.CellAppearance.BackColor = desiredBackColor;
                                        col.Header.VisiblePosition = 5;
                                        col.Width = 50;
                                        break;
                                    case "CurrentMasterPackQuantity":
                                        col.Header.Caption = AppResource.VAL_ITEM_MPQ;
                                        col.CellAppearance.BackColor = desiredBackColor;
                                        col.Header.VisiblePosition = 6;
                                        break;
                                    case "CurrentTaxRate":
                                        col.Header.Caption = CentralResource.LBL_PURCHASE_TAX;
                                        col.CellAppearance.BackColor = desiredBackColor;
                                        col.Header.VisiblePosition = 7;
                                        // CurrentTaxRate is read-only but still uses
                                        // ItemTaxesValueList, so the stored rate value is shown as
                                        // the matching list text rather than as the raw value.
                                        // IncludeLiterals keeps mask literals in the displayed
                                        // text.
                                        col.MaskDisplayMode = Infragistics.Win.UltraWinMaskedEdit.MaskMode.IncludeLiterals;
                                        col.ValueList = ItemTaxesValueList;
                                        break;
                                    // The SL_ columns are the only editable ones for these two
                                    // kinds. The IntegerWithSpin style gives whole-number entry
                                    // with spin buttons for the new minimum order.
                                    case "SL_MinimumOrder":
                                        col.Header.Caption = AppResource.ITEMPRICE_LBL_MINORDER;
                                        col.Header.VisiblePosition = 8;
                                        //Allow editing
                                        col.CellActivation = Activation.AllowEdit;
                                        col.Style = ColumnStyle.IntegerWithSpin;
                                        col.PromptChar = ' ';
                                        break;
                                    case "SL_Cost":
                                        col.Header.Caption = AppResource.VAL_ITEM_COST;
                                        col.Header.VisiblePosition = 9;
                                        col.PromptChar = ' ';
                                        col.Format = "c";
                                        col.Width = 50;
                                        //Allow editing
                                        col.CellActivation = Activation.AllowEdit;
                                        // The Double style lets the new cost take fractional
                                        // input, unlike the integer spin editors used for the new
                                        // minimum order and master pack quantity.
                                        col.Style = ColumnStyle.Double;
                                        col.PromptChar = ' ';
                                        break;

                                    // No Style is set for the new reorder number, so its editor
                                    // follows the grid's default for the bound column's data type.
                                    case "SL_ReorderNumber":
                                        col.Header.Caption = AppResource.ITEMCARD_GRB_REORDER;
                                        col.Header.VisiblePosition = 10;
                                        col.Width = 50;
                                        //Allow editing
                                        col.CellActivation = Activation.AllowEdit;
                                        break;
                                    case "SL_MasterPackQuantity":
                                        col.Header.Caption = AppResource.VAL_ITEM_MPQ;
                                        col.Header.VisiblePosition = 11;
                                        //Allow editing
                                        col.CellActivation = Activation.AllowEdit;
                                        col.Style = ColumnStyle.IntegerWithSpin;
                                        col.PromptChar = ' ';
                                        break;
                                    // DropDownList restricts the new tax rate to entries in
                                    // ItemTaxesValueList. That is the same list that renders
                                    // CurrentTaxRate, so the old and new rates display their
                                    // values the same way.
                                    case "SL_TaxRate":
                                        col.Header.Caption = CentralResource.LBL_PURCHASE_TAX;
                                        col.Header.VisiblePosition = 12;
                                        col.MaskDisplayMode = Infragistics.Win.UltraWinMaskedEdit.MaskMode.IncludeLiterals;
                                        col.CellActivation = Activation.AllowEdit;
                                        col.Style = ColumnStyle.DropDownList;
                                        col.ValueList = ItemTaxesValueList;
                                        break;
                                    // Any other column, including an ID column if the DataSet has
                                    // one, is hidden for these kinds, since ID has no case of its
                                    // own in this switch.
                                    default:
                                        col.Hidden = true;
                                        break;
                                }
                                break;
                            }
                        // For the pricing kinds, lookup code, description and cost are grey and
                        // read-only, while every price, sale, bound and buydown column is
                        // editable. No VisiblePosition is set, so the columns appear in the
                        // DataSet's own order.
                        case Model.DataSourceKind.ItemPricing351:
                        case Model.DataSourceKind.ItemPricingPrice:
                            {
                                switch (col.Key)
                                {
                                    // ID is hidden explicitly; the default branch would hide it as
                                    // well, so the outcome is the same either way.
                                    case "ID":
                                        col.Hidden = true;
                                        break;
                                    case "ItemLookupCode":
                                        col.Header.Caption = AppResource.LBL_LOOKUP_CODE;
                                        col.CellAppearance.BackColor = desiredBackColor;
                                        break;
                                    case "Description":
                                        col.CellAppearance.BackColor = desiredBackColor;
                                        col.Header.Caption = AppResource.FLD_ITEM_DESC;
                                        break;
                                    case "Price":
                                        col.Header.Caption = AppResource.LBL_PRICE;
                                        col.CellActivation = Activation.AllowEdit;
                                        col.Style = ColumnStyle.Double;
                                        col.PromptChar = ' ';
                                        col.Format = "c";
                                        break;
                                    // Cost keeps the NoEdit set at the top of the loop. The Double
                                    // style governs only how the value is edited and displayed, so
                                    // it does not make the cell editable.
                                    case "Cost":
                                        col.Header.Caption = AppResource.VAL_ITEM_COST;
                                        col.Style = ColumnStyle.Double;
                                        col.CellAppearance.BackColor = desiredBackColor;
                                        col.PromptChar = ' ';
                                        col.Format = "c";
                                        break;
                                    case "PriceLevelA":
                                        col.Header.Caption = AppResource.COL_CAP_PRICEA;
                                        col.CellActivation = Activation.AllowEdit;
                                        col.Style = ColumnStyle.Double;
                                        col.PromptChar = ' ';
                                        col.Format = "c";
                                        break;
                                    case "PriceLevelB":
                                        col.Header.Caption = AppResource.COL_CAP_PRICEB;
                                        col.CellActivation = Activation.AllowEdit;
                                        col.Style = ColumnStyle.Double;
                                        col.PromptChar = ' ';
                                        col.Format = "c";
                                        break;
                                    case "PriceLevelC":
                                        col.Header.Caption = AppResource.COL_CAP_PRICEC;
                                        col.CellActivation = Activation.AllowEdit;
                                        col.Style = ColumnStyle.Double;
                                        col.PromptChar = ' ';
                                        col.Format = "c";
                                        break;
                                    case "MSRP":
                                        col.Header.Caption = AppResource.ITEMPRICING_LBL_MSRP;
                                        col.Format = "c";
                                        col.CellActivation = Activation.AllowEdit;
                                        col.Style = ColumnStyle.Double;
                                        col.PromptChar = ' ';
                                        break;
                                    case "SalePrice":
                                        col.Header.Caption = AppResource.LOTMATRIX_PREV_SALEPRICE;
                                        col.CellActivation = Activation.AllowEdit;
                                        col.Style = ColumnStyle.Double;
                                        col.PromptChar = ' ';
                                        col.Format = "c";
                                        break;
                                    // Sale dates accept an empty value. NullText of an empty
                                    // string shows a cleared cell as blank, Nullable.Null stores
                                    // DBNull when the user clears it, and the {date} input mask
                                    // follows the current culture's date pattern alongside the
                                    // short-date display format from FormHelper.
                                    case "SaleStartDate":
                                        col.Header.Caption = AppResource.LOTMATRIX_PREV_SALE_ST_DATE;
                                        col.Format = FormHelper.GetShortDateFormat();
                                        col.MaskInput = "{date}";
                                        col.Style = ColumnStyle.DateTime;
                                        col.NullText = string.Empty;
                                        col.Nullable = Infragistics.Win.UltraWinGrid.Nullable.Null;
                                        col.CellActivation = Activation.AllowEdit;
                                        break;
                                    case "SaleEndDate":
                                        col.Header.Caption = AppResource.LOTMATRIX_PREV_SALE_END_DATE;
                                        col.Format = FormHelper.GetShortDateFormat();
                                        col.MaskInput = "{date}";
                                        col.Style = ColumnStyle.DateTime;
                                        col.NullText = string.Empty;
                                        col.Nullable = Infragistics.Win.UltraWinGrid.Nullable.Null;
                                        col.CellActivation = Activation.AllowEdit;
                                        break;
                                    case "LowerBound":
                                        col.Header.Caption = AppResource.ITEMPRICING_LBL_LOWERBOUND;
                                        col.CellActivation = Activation.AllowEdit;
                                        col.Style = ColumnStyle.Double;
                                        col.PromptChar = ' ';
                                        col.Format = "c";
                                        break;
                                    case "UpperBound":
                                        col.Header.Caption = AppResource.ITEMPRICING_LBL_UPPERBOUND;
                                        col.CellActivation = Activation.AllowEdit;
                                        col.Style = ColumnStyle.Double;
                                        col.PromptChar = ' ';
                                        col.Format = "c";
                                        break;
                                    case "BuydownPrice":
                                        col.Header.Caption = CentralResource.LBL_BUYDOWNPRICE;
                                        col.CellActivation = Activation.AllowEdit;
                                        col.Style = ColumnStyle.Double;
                                        col.PromptChar = ' ';
                                        col.Format = "c";
                                        break;
                                    // Buydown quantity uses the Double style but no currency
                                    // format, so it shows as a plain number while the buydown
                                    // price beside it shows as currency.
                                    case "BuydownQuantity":
                                        col.Header.Caption = AppResource.ITEMPRICING_OPT_BUYDNQUN;
                                        col.CellActivation = Activation.AllowEdit;
                                        col.Style = ColumnStyle.Double;
                                        col.PromptChar = ' ';
                                        break;
                                    default:
                                        col.Hidden = true;
                                        break;
                                }
                                break;
                            }
                        // The margin kinds share most of the pricing layout but differ on Cost and
                        // ProfitMargin. Unlike the pricing kinds, the bound and buydown columns
                        // here set no Style, so their editors follow the grid defaults for the
                        // bound data types.
                        case Model.DataSourceKind.CostMargin:
                        case Model.DataSourceKind.AddMargin:
                            {
                                switch (col.Key)
                                {
                                    case "ID":
                                        col.Hidden = true;
                                        break;
                                    case "ItemLookupCode":
                                        col.Header.Caption = AppResource.LBL_LOOKUP_CODE;
                                        col.CellAppearance.BackColor = desiredBackColor;
                                        break;
                                    case "Description":
                                        col.Header.Caption = AppResource.FLD_ITEM_DESC;
                                        col.CellAppearance.BackColor = desiredBackColor;
                                        break;
                                    case "Price":
                                        col.Header.Caption = AppResource.LBL_PRICE;
                                        col.CellActivation = Activation.AllowEdit;
                                        col.Format = "c";
                                        col.Style = ColumnStyle.Double;
                                        col.PromptChar = ' ';
                                        break;
                                    case "Cost":
                                        col.Header.Caption = AppResource.VAL_ITEM_COST;
                                        // For AddMargin the cost cell keeps its current appearance
                                        // colour instead of grey. For CostMargin it is greyed like
                                        // the other read-only columns.
                                        col.CellAppearance.BackColor = tmpDataSource == Model.DataSourceKind.AddMargin ? col.CellAppearance.BackColor : desiredBackColor;
                                        // In this nested conditional, CostMargin always gives
                                        // NoEdit. AddMargin gives NoEdit when the central option
                                        // to calculate item cost as a weighted average is on, and
                                        // AllowEdit when it is off. For example, AddMargin with
                                        // the option off makes Cost editable; with the option on,
                                        // Cost is read-only but keeps the non-grey colour chosen
                                        // on the line above.
                                        col.CellActivation = tmpDataSource != Model.DataSourceKind.AddMargin ? Activation.NoEdit : _controller.CentralConfig.Options.CalculateCentralItemCostAsWeightedAverage ? Activation.NoEdit : Activation.AllowEdit;
                                        col.Format = "c";
                                        break;
                                    case "ProfitMargin":
                                        col.Header.Caption = AppResource.LBL_PROFITMARGIN;
                                        col.CellAppearance.BackColor = desiredBackColor;
                                        // The apostrophe marks the percent sign as literal text,
                                        // so the stored value is not multiplied by 100: a margin
                                        // of 12.5 displays as 12.50%.
                                        col.Format = "0.00'%";
                                        // Profit margin is shown, grey and read-only, only for
                                        // CostMargin. AddMargin hides the column entirely.
                                        col.Hidden = tmpDataSource == Model.DataSourceKind.AddMargin;
                                        break;
                                    case "PriceLevelA":
                                        col.Header.Caption = AppResource.COL_CAP_PRICEA;
                                        col.CellActivation = Activation.AllowEdit;
                                        col.Format = "c";
                                        col.Style = ColumnStyle.Double;
                                        col.PromptChar = ' ';
                                        break;
                                    case "PriceLevelB":
                                        col.Header.Caption = AppResource.COL_CAP_PRICEB;
                                        col.CellActivation = Activation.AllowEdit;
                                        col.Format = "c";
                                        col.Style = ColumnStyle.Double;
                                        col.PromptChar = ' ';
                                        break;
                                    case "PriceLevelC":
                                        col.Header.Caption = AppResource.COL_CAP_PRICEC;
                                        col.CellActivation = Activation.AllowEdit;
                                        col.Format = "c";
                                        col.Style = ColumnStyle.Double;
                                        col.PromptChar = ' ';

                                        break;
                                    case "MSRP":
                                        col.Header.Caption = AppResource.ITEMPRICING_LBL_MSRP;
                                        col.CellActivation = Activation.AllowEdit;
                                        col.Format = "c";
                                        col.Style = ColumnStyle.Double;
                                        col.PromptChar = ' ';
                                        break;
                                    case "SalePrice":
                                        col.Header.Caption = AppResource.LOTMATRIX_PREV_SALEPRICE;
                                        col.CellActivation = Activation.AllowEdit;
                                        col.Format = "c";
                                        col.Style = ColumnStyle.Double;
                                        col.PromptChar = ' ';
                                        break;
                                    case "SaleStartDate":
                                        col.Header.Caption = col.Header.Caption = AppResource.LOTMATRIX_PREV_SALE_ST_DATE;
                                        col.Format = FormHelper.GetShortDateFormat();
                                        col.MaskInput = "{date}";
                                        col.Style = ColumnStyle.DateTime;
                                        col.NullText = string.Empty;
                                        col.Nullable = Infragistics.Win.UltraWinGrid.Nullable.Null;
                                        col.CellActivation = Activation.AllowEdit;
                                        break;
                                    case "SaleEndDate":
                                        col.Header.Caption = AppResource.LOTMATRIX_PREV_SALE_END_DATE;
                                        col.Format = FormHelper.GetShortDateFormat();
                                        col.MaskInput = "{date}";
                                        col.Style = ColumnStyle.DateTime;
                                        col.NullText = string.Empty;
                                        col.Nullable = Infragistics.Win.UltraWinGrid.Nullable.Null;
                                        col.CellActivation = Activation.AllowEdit;
                                        break;
                                    case "LowerBound":
                                        col.Header.Caption = AppResource.ITEMPRICING_LBL_LOWERBOUND;
                                        col.CellActivation = Activation.AllowEdit;
                                        col.Format = "c";
                                        break;
                                    case "UpperBound":
                                        col.Header.Caption = AppResource.ITEMPRICING_LBL_UPPERBOUND;
                                        col.CellActivation = Activation.AllowEdit;
                                        col.Format = "c";
                                        break;
                                    case "BuydownPrice":
                                        col.Header.Caption = CentralResource.LBL_BUYDOWNPRICE;
                                        col.CellActivation = Activation.AllowEdit;
                                        col.Format = "c";
                                        break;
                                    case "BuydownQuantity":
                                        col.Header.Caption = AppResource.ITEMPRICING_OPT_BUYDNQUN;
                                        col.CellActivation = Activation.AllowEdit;
                                        break;
                                    default:
                                        col.Hidden = true;
                                        break;
                                }
                                break;
                            }
                        // Regular and stock pricing show old price, cost and MSRP as grey
                        // reference values and make only Price editable. Price is captioned with
                        // the new-price label, so each row reads as an old value beside a new one.
                        case Model.DataSourceKind.ItemPricingRegular:
                        case Model.DataSourceKind.ItemPricingStock:
                            {
                                switch (col.Key)
                                {
                                    case "ID":
                                        col.Hidden = true;
                                        break;
                                    case "ItemLookupCode":
                                        col.Header.Caption = AppResource.LBL_LOOKUP_CODE;
                                        col.CellAppearance.BackColor = desiredBackColor;
                                        break;
                                    case "Description":
                                        col.Header.Caption = AppResource.FLD_ITEM_DESC;
                                        col.CellAppearance.BackColor = desiredBackColor;
                                        break;
                                    case "OldPrice":
                                        col.Header.Caption = AppResource.LBL_PRICE;
                                        col.CellAppearance.BackColor = desiredBackColor;
                                        col.Format = "c";
                                        break;
                                    case "Cost":
                                        col.Header.Caption = AppResource.VAL_ITEM_COST;
                                        col.CellAppearance.BackColor = desiredBackColor;
                                        col.Format = "c";
                                        break;
                                    case "MSRP":
                                        col.Header.Caption = AppResource.ITEMPRICING_LBL_MSRP;
                                        col.CellAppearance.BackColor = desiredBackColor;
                                        col.Format = "c";
                                        break;
                                    case "Price":
                                        col.Header.Caption = CentralResource.LBL_NEWPRICE;
                                        col.CellActivation = Activation.AllowEdit;
                                        col.Format = "c";
                                        col.Style = ColumnStyle.Double;
                                        col.PromptChar = ' ';
                                        break;
                                    default:
                                        col.Hidden = true;
                                        break;
                                }
                                break;
                            }
                        // Reorder rules show old and new reorder point and restock level, governed
                        // by two flags. The WS308UsesCurrentDataInCentralDatabase option hides all
                        // four value columns. The context's multiple-store flag hides only the old
                        // columns and drops the LBL_NEW prefix from the new captions.
                        case Model.DataSourceKind.RestockDetail:
                        case Model.DataSourceKind.ChangeReorderRules:
                            {
                                // Both flags are read inside the loop, once for each column of
                                // this kind, and are used only by the four reorder and restock
                                // cases below.
                                var hide308Cols = _controller.CentralConfig.Options.WS308UsesCurrentDataInCentralDatabase;
                                var editMultipleStoresCol = _context.IsMultipleStoreInOneWorksheet;
                                switch (col.Key)
                                {
                                    case "ID":
                                        col.Hidden = true;
                                        break;
                                    case "ItemLookupCode":
                                        col.Header.Caption = AppResource.LBL_LOOKUP_CODE;
                                        col.CellAppearance.BackColor = desiredBackColor;
                                        break;
                                    case "Description":
                                        col.Header.Caption = AppResource.FLD_ITEM_DESC;
                                        col.CellAppearance.BackColor = desiredBackColor;
                                        break;
                                    // For a single store with the option off, both old columns
                                    // show read-only and both new ones are editable, with LBL_NEW
                                    // and a space before the caption. For multiple stores with the
                                    // option off, only ReorderPoint and RestockLevel show,
                                    // editable, under the plain captions. With the option on, only
                                    // lookup code and description remain.
                                    case "OldReorderPoint":
                                        col.Hidden = hide308Cols || editMultipleStoresCol;
                                        col.Header.Caption = AppResource.LOTMATRIX_PREV_REORDERPOINT;
                                        col.CellActivation = Activation.NoEdit;
                                        // MaxLength 11 limits how many characters can be typed
                                        // into these cells; it is applied to the old columns too,
                                        // even though they are NoEdit.
                                        col.MaxLength = 11;
                                        break;
                                    case "ReorderPoint":
                                        col.Hidden = hide308Cols;
                                        col.Header.Caption = editMultipleStoresCol ? AppResource.LOTMATRIX_PREV_REORDERPOINT : (AppResource.LBL_NEW + " " + AppResource.LOTMATRIX_PREV_REORDERPOINT);
                                        col.CellActivation = Activation.AllowEdit;
                                        col.MaxLength = 11;
                                        break;
                                    case "OldRestockLevel":
                                        col.Hidden = hide308Cols || editMultipleStoresCol;
                                        col.Header.Caption = AppResource.LOTMATRIX_PREV_RESTOCKLEV;
                                        col.CellActivation = Activation.NoEdit;
                                        col.MaxLength = 11;
                                        break;
                                    case "RestockLevel":
                                        col.Hidden = hide308Cols;
                                        col.Header.Caption = editMultipleStoresCol ? AppResource.LOTMATRIX_PREV_RESTOCKLEV : (AppResource.LBL_NEW + " " + AppResource.LOTMATRIX_PREV_RESTOCKLEV);
                                        col.CellActivation = Activation.AllowEdit;
                                        col.MaxLength = 11;
                                        break;
                                    default:
                                        col.Hidden = true;
                                        break;
                                }
                                break;
                            }
                        // Download and item-information transfer show only the grey read-only
                        // lookup code and description. Every other column is hidden, so the grid
                        // lists which items are included and nothing in it is editable.
                        case Model.DataSourceKind.Download:
                        case Model.DataSourceKind.TransferItemInfo:
                            {
                                switch (col.Key)
                                {
                                    case "ID":
                                        col.Hidden = true;
                                        break;
                                    case "ItemLookupCode":
                                        col.Header.Caption = AppResource.LBL_LOOKUP_CODE;
                                        col.CellAppearance.BackColor = desiredBackColor;
                                        break;
                                    case "Description":
                                        col.Header.Caption = AppResource.FLD_ITEM_DESC;
                                        col.CellAppearance.BackColor = desiredBackColor;
                                        break;
                                    default:
                                        col.Hidden = true;
                                        break;
                                }
                                break;
                            }
                        // The sales-tax kinds make TaxID the only editable column. The NoEdit
                        // settings on lookup code and description repeat the loop's default. No
                        // value list or style is attached to TaxID in this layout.
                        case Model.DataSourceKind.WorksheetItemSalesTax:
                        case Model.DataSourceKind.ItemTaxes:
                            {
                                switch (col.Key)
                                {
                                    case "ID":
                                        col.Hidden = true;
                                        break;
                                    case "ItemLookupCode":
                                        col.Header.Caption = AppResource.LBL_LOOKUP_CODE;
                                        col.CellAppearance.BackColor = desiredBackColor;
                                        col.CellActivation = Activation.NoEdit;
                                        break;
                                    case "Description":
                                        col.CellAppearance.BackColor = desiredBackColor;
                                        col.CellActivation = Activation.NoEdit;
                                        col.Header.Caption = AppResource.FLD_ITEM_DESC;
                                        break;
                                    case "TaxID":
                                        col.Header.Caption = AppResource.MERCH_SALES_TAXES;
                                        col.CellActivation = Activation.AllowEdit;
                                        break;
                                    default:
                                        col.Hidden = true;
                                        break;
                                }
                                break;
                            }
                        // The purchase kinds allow editing of description, order number, quantity,
                        // price and tax rate, while Extended is grey and read-only. Price and
                        // Extended are hidden unless the current user holds the SHOWCOSTINFO right
                        // for the purchase order planner.
                        case Model.DataSourceKind.Purchase:
                        case Model.DataSourceKind.PurchaseOrderPlannerItems:
                            {
                                switch (col.Key)
                                {
                                    case "ID":
                                        col.Hidden = true;
                                        break;
                                    case "ItemLookupCode":
                                        col.Header.Caption = AppResource.LBL_LOOKUP_CODE;
                                        col.CellAppearance.BackColor = desiredBackColor;
                                        col.CellActivation = Activation.NoEdit;
                                        break;
                                    case "ItemDescription":
                                        col.Header.Caption = AppResource.LBL_ITEMDESCRIPTION;
                                        col.CellActivation = Activation.AllowEdit;
                                        break;
                                    case "OrderNumber":
                                        col.Header.Caption = AppResource.COL_CAP_ORDERNO;
                                        col.CellActivation = Activation.AllowEdit;
                                        break;
                                    case "Quantity":
                                        col.Header.Caption = AppResource.LBL_QUANTITY;
                                        col.CellActivation = Activation.AllowEdit;
                                        break;
                                    case "Price":
                                        col.Header.Caption = AppResource.LBL_PRICE;
                                        col.CellActivation = Activation.AllowEdit;
                                        col.Format = "c";
                                        // The asynchronous rights check is awaited synchronously
                                        // through GetAwaiter().GetResult(), so layout blocks until
                                        // it completes. It runs once for Price and again for
                                        // Extended on every assignment, and an exception from the
                                        // check propagates out of this setter unwrapped, not as an
                                        // AggregateException.
                                        col.Hidden = !_controller.SecurityManager.HasAccessRightsAsync(CentralAccessTokens.Worksheets.POPlanner.SHOWCOSTINFO).GetAwaiter().GetResult();
                                        break;
                                    case "Extended":
                                        col.Header.Caption = AppResource.LBL_EXTENDED;
                                        col.CellActivation = Activation.NoEdit;
                                        col.CellAppearance.BackColor = desiredBackColor;
                                        col.Format = "c";
                                        col.Hidden = !_controller.SecurityManager.HasAccessRightsAsync(CentralAccessTokens.Worksheets.POPlanner.SHOWCOSTINFO).GetAwaiter().GetResult();
                                        break;
                                    case "TaxRate":
                                        col.Header.Caption = CentralResource.LBL_PURCHASE_TAX;
                                        col.CellActivation = Activation.AllowEdit;
                                        // Tax rate is picked from ItemTaxesValueList, the same
                                        // list used by the update-item-taxes layout. DropDownList
                                        // allows only that list's entries.
                                        col.ValueList = ItemTaxesValueList;
                                        col.Style = ColumnStyle.DropDownList;
                                        break;
                                    default:
                                        col.Hidden = true;
                                        break;
                                }
                                break;
                            }
                        // For transfers, every column, including ones later hidden, is first made
                        // read-only and grey before the key switch, so the captioned source and
                        // destination quantities stay grey. Only Quantity is reopened for editing
                        // and painted white to set it apart.
                        case Model.DataSourceKind.InventoryTransfer:
                        case Model.DataSourceKind.StockTransferPlannerItems:
                            {
                                col.CellActivation = Activation.NoEdit;
                                col.CellAppearance.BackColor = desiredBackColor;
                                switch (col.Key)
                                {
                                    case "ItemLookupCode":
                                        col.Header.Caption = AppResource.LBL_LOOKUP_CODE;
                                        break;
                                    case "ItemDescription":
                                        col.Header.Caption = AppResource.FLD_ITEM_DESC;
                                        break;
                                    case "Quantity":
                                        col.Header.Caption = CentralResource.LBL_QUANTITY_XFER;
                                        col.CellActivation = Activation.AllowEdit;
                                        col.CellAppearance.BackColor = System.Drawing.Color.White;
                                        break;
                                    case "QuantityAtSource":
                                        col.Header.Caption = CentralResource.LBL_QUANTITY_AT_SOURCE;
                                        break;
                                    case "QuantityAtDestination":
                                        col.Header.Caption = CentralResource.LBL_QUANTITY_AT_DEST;
                                        break;
                                    default:
                                        col.Hidden = true;
                                        break;
                                }
                                break;
                            }
                        // The block-sales kinds fix positions 0 to 6 and make type, reason,
                        // schedule and both dates editable. BlockSalesType uses the local
                        // None/Period/Schedule list built above, while the schedule column draws
                        // its choices from BlockSalesScheduleList.
                        case Model.DataSourceKind.ItemBlockSales:
                        case Model.DataSourceKind.BlockItemSalesInfo:
                            {
                                switch (col.Key)
                                {
                                    case "ItemLookupCode":
                                        col.Header.Caption = AppResource.LBL_LOOKUP_CODE;
                                        col.CellAppearance.BackColor = desiredBackColor;
                                        col.Header.VisiblePosition = 0;
                                        break;
                                    case "Description":
                                        col.Header.Caption = AppResource.FLD_ITEM_DESC;
                                        col.CellAppearance.BackColor = desiredBackColor;
                                        col.Header.VisiblePosition = 1;
                                        break;
                                    case "BlockSalesType":
                                        col.Header.Caption = CentralResource.LBL_BLOCK_SALES_TYPE;
                                        col.Header.VisiblePosition = 2;
                                        col.MaskDisplayMode = Infragistics.Win.UltraWinMaskedEdit.MaskMode.IncludeLiterals;
                                        col.CellActivation = Activation.AllowEdit;
                                        col.Style = ColumnStyle.DropDownList;
                                        // For example, a row whose BlockSalesType is 2 shows
                                        // Schedule, and choosing Period in the drop-down stores 1
                                        // in the bound column.
                                        col.ValueList = periodScheduleDropdown;
                                        break;
                                    case "BlockSalesReason":
                                        col.Header.Caption = CentralResource.LBL_BLOCK_SALES_REASON;
                                        col.Header.VisiblePosition = 3;
                                        col.CellActivation = Activation.AllowEdit;
                                        col.Width = 200;
                                        break;
                                    case "BlockSalesScheduleID":
                                        col.Header.Caption = CentralResource.LBL_BLOCK_SALES_SCHEDULE;
                                        col.Header.VisiblePosition = 4;
                                        col.MaskDisplayMode = Infragistics.Win.UltraWinMaskedEdit.MaskMode.IncludeLiterals;
                                        col.CellActivation = Activation.AllowEdit;
                                        col.Style = ColumnStyle.DropDownList;
                                        col.ValueList = BlockSalesScheduleList;
                                        break;
                                    // The before and after dates are nullable like the sale dates,
                                    // so either boundary cell can be cleared to DBNull and then
                                    // shows as blank.
                                    case "BlockSalesBeforeDate":
                                        col.Header.Caption = CentralResource.LBL_BLOCK_SALES_BEFORE_DATE;
                                        col.Header.VisiblePosition = 5;
                                        col.Format = FormHelper.GetShortDateFormat();
                                        col.MaskInput = "{date}";
                                        col.Style = ColumnStyle.DateTime;
                                        col.NullText = string.Empty;
                                        col.Nullable = Infragistics.Win.UltraWinGrid.Nullable.Null;
                                        col.CellActivation = Activation.AllowEdit;
                                        break;
                                    case "BlockSalesAfterDate":
                                        col.Header.Caption = CentralResource.LBL_BLOCK_SALES_AFTER_DATE;
                                        col.Header.VisiblePosition = 6;
                                        col.Format = FormHelper.GetShortDateFormat();
                                        col.MaskInput = "{date}";
                                        col.Style = ColumnStyle.DateTime;
                                        col.NullText = string.Empty;
                                        col.Nullable = Infragistics.Win.UltraWinGrid.Nullable.Null;
                                        col.CellActivation = Activation.AllowEdit;
                                        break;
                                    default:
                                        col.Hidden = true;
                                        break;
                                }
                                break;
                            }
                        // The discount kinds show the existing quantity discount as grey,
                        // read-only text through DiscountTypeValueList, beside an editable
                        // drop-down built from NewDiscountTypeValueList. The two ID columns are
                        // therefore rendered from separate lists.
                        case Model.DataSourceKind.ItemDiscount:
                        case Model.DataSourceKind.ItemWorksheetDiscount:
                            {
                                switch (col.Key)
                                {
                                    case "ItemLookupCode":
                                        col.Header.Caption = AppResource.LBL_LOOKUP_CODE;
                                        col.CellAppearance.BackColor = desiredBackColor;
                                        col.Header.VisiblePosition = 0;
                                        break;
                                    case "Description":
                                        col.Header.Caption = AppResource.FLD_ITEM_DESC;
                                        col.CellAppearance.BackColor = desiredBackColor;
                                        col.Header.VisiblePosition = 1;
                                        break;
                                    case "QuantityDiscountID":
                                        col.Header.Caption = CentralResource.LBL_QUANTITY_DISCOUNT;
                                        col.CellAppearance.BackColor = desiredBackColor;
                                        col.Header.VisiblePosition = 2;
                                        col.MaskDisplayMode = Infragistics.Win.UltraWinMaskedEdit.MaskMode.IncludeLiterals;
                                        col.ValueList = DiscountTypeValueList;
                                        break;
                                    case "NewQuantityDiscountID":
                                        col.Header.Caption = CentralResource.LBL_NEW_QUANTITY_DISCOUNT;
                                        col.Header.VisiblePosition = 3;
                                        col.MaskDisplayMode = Infragistics.Win.UltraWinMaskedEdit.MaskMode.IncludeLiterals;
                                        col.CellActivation = Activation.AllowEdit;
                                        col.Style = ColumnStyle.DropDownList;
                                        col.ValueList = NewDiscountTypeValueList;
                                        break;
                                    default:
                                        col.Hidden = true;
                                        break;
                                }
                                break;
                            }
                        // Any data-source kind without its own case hides every column, whatever
                        // keys the DataSet carries.
                        default:
                            col.Hidden = true;
                            break;
                    }
                }
                // Accepting changes after layout marks every row of the new DataSet Unchanged and
                // clears any pending edits. RowState and HasChanges then reflect only what the
                // user edits in the grid afterwards. A null value skips the call.
                value?.AcceptChanges();
                // The label counts the grid's top-level rows after binding. For example, with 25
                // rows it reads LBL_CONTENTS, then " (25 ", then LBL_ENTRIES and a closing
                // parenthesis.
                _lblContents.Text = CentralResource.LBL_CONTENTS + " (" + _grdContents.Rows.Count.ToString() + " " + CentralResource.LBL_ENTRIES + ")";
            }
        }
    }
}
