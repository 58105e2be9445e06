/*
 * Drives the worksheet detail screen's item-contents grid and the side panel beside it, which
 * shows GMROI data for the active item. Clicks and edits in the contents grid open the item editor
 * or refresh the tax percent and description cells. Showing the panel or changing the view combo
 * reloads the active item's data through the controller, binds one of four tables to the GMROI
 * grid and formats it for that view. Each formatter first calls FormatGMROI, which resets the
 * layout and detaches the cell-deactivate handler. Only the ordering-guidance formatter attaches
 * it again, so restock and reorder edits are validated, reloaded and recorded in dtItemReorder
 * only in that view.
 */
namespace MELDADEX.Central.Manager.WinUI.ViewManagers
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Drawing.Printing;
    using System.Globalization;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Windows.Forms;
    using Central.Manager.ViewModels;
    using Central.Manager.WinBase;
    using Central.Manager.WinUI.Forms;
    using Infragistics.Win;
    using Infragistics.Win.FormattedLinkLabel;
    using Infragistics.Win.Misc;
    using Infragistics.Win.UltraWinEditors;
    using Infragistics.Win.UltraWinGrid;
    using Infragistics.Win.UltraWinGrid.ExcelExport;
    using Infragistics.Win.UltraWinMaskedEdit;
    using Infragistics.Win.UltraWinTree;
    using Models.Item;
    using MELDADEX.APP.Common;
    using MELDADEX.APP.Core;
    using MELDADEX.APP.Forms;
    using MELDADEX.APP.Resources;
    using Central.Models.Enums;
    using Infragistics.Win.UltraWinToolbars;
    using MELDADEX.RMSPOP.Common;
    using ColumnStyle = Infragistics.Win.UltraWinGrid.ColumnStyle;

    /// <summary>
    /// The WorksheetDetailViewManager.
    /// </summary>
    public sealed partial class WorksheetDetailViewManager : IViewManager<WorksheetDetailForm>, IWorksheetDetailViewModel, IWorksheetItemsSalesTax, IEntityPickerViewModel, IWorksheetPODetailViewModel
    {
        /// <summary>
        /// Opens the item editor when a cell in the ItemLookupCode column is clicked, using the
        /// row's ItemID. A null or non-numeric ItemID fails TryParse, so nothing opens.
        /// </summary>
        private void _grdContents_ClickCell(object sender, ClickCellEventArgs e)
        {
            if (e.Cell.Column.Key == "ItemLookupCode")
            {
                int itemId;
                if (int.TryParse(Convert.ToString(e.Cell.Row.Cells["ItemID"].Value), out itemId))
                {
                    OpenAddOrEditItemForm(itemId);
                }
            }
        }

        /// <summary>
        /// Routes tax-rate edits by the popup context's data source. Only the SL_TaxRate column for
        /// BF_ITEMS_SL_TPL_XNT and the TaxRate column for BF_ITEMS_TPL_XNT react; every other data
        /// source or column is ignored.
        /// </summary>
        private void _grdContents_AfterCellUpdate(object sender, CellEventArgs e)
        {
            switch (((PopUpDetailContext)_context).DataSource)
            {
                case DataSourceKind.BF_ITEMS_SL_TPL_XNT:
                    if (e.Cell.Column.Key.Equals("SL_TaxRate"))
                    {
                        OnSLTaxRateChanged(e);
                    }

                    break;
                case DataSourceKind.BF_ITEMS_TPL_XNT:
                    if (e.Cell.Column.Key == "TaxRate")
                    {
                        OnTaxRateChanged(e);
                    }

                    break;
            }
        }

        /// <summary>
        /// Treats the cell value as a sales-tax ID and copies that tax's percentage into the row's
        /// TaxPercent cell. DBNull or an ID of zero or less sets TaxPercent to 0. A positive ID
        /// with no matching tax leaves TaxPercent unchanged. The description is refreshed in either
        /// case.
        /// </summary>
        private void OnTaxRateChanged(CellEventArgs e)
        {
            var taxId = e.Cell.Value != DBNull.Value ? Convert.ToInt32(e.Cell.Value) : 0;
            if (taxId > 0)
            {
                var tax = _controller.SalesTaxes.FirstOrDefault(x => x.ID == taxId);
                if (tax != null)
                {
                    e.Cell.Row.Cells["TaxPercent"].Value = tax.Percentage;
                }
            }
            else
            {
                e.Cell.Row.Cells["TaxPercent"].Value = 0;
            }

            UpdateTaxDescription(e.Cell);
        }

        /// <summary>
        /// The SL tax-rate column has no percent cell to fill, so only the description is
        /// refreshed.
        /// </summary>
        private void OnSLTaxRateChanged(CellEventArgs e)
        {
            UpdateTaxDescription(e.Cell);
        }

        /// <summary>
        /// Looks the ID up in ItemTaxes by Id, which is a different list from the SalesTaxes used
        /// for the percent. The description cell is written only if the row has one: the tax name
        /// when found, or an empty string when the ID is missing or not positive. A positive ID
        /// with no match leaves the old description in place.
        /// </summary>
        private void UpdateTaxDescription(UltraGridCell TaxIdCell)
        {
            var taxId = TaxIdCell.Value != DBNull.Value ? Convert.ToInt32(TaxIdCell.Value) : 0;
            if (taxId > 0)
            {
                var tax = _controller.ItemTaxes.FirstOrDefault(x => x.Id == taxId);
                if (tax != null && TaxIdCell.Row.Cells.Exists("TaxDescription"))
                {
                    TaxIdCell.Row.Cells["TaxDescription"].Value = tax.Name;
                }
            }
            else if (TaxIdCell.Row.Cells.Exists("TaxDescription"))
            {
                TaxIdCell.Row.Cells["TaxDescription"].Value = "";
            }
        }

        /// <summary>
        /// Toggles the details panel. The controller flag and the split container's collapsed state
        /// are each inverted separately, so they stay in step only if they start in step.
        /// </summary>
        private async void _btnShowHideGMROI_Click(object sender, EventArgs e)
        {
            _controller.ShowOrderingGuidancePanel = !_controller.ShowOrderingGuidancePanel;
            _spcWkshDetails.Panel2Collapsed = !_spcWkshDetails.Panel2Collapsed;
            _btnShowHideGMROI.Text = _spcWkshDetails.Panel2Collapsed ? "Show Details" : "Hide Details";
            _lblGMROIDetails.Visible = !_spcWkshDetails.Panel2Collapsed;

            // Data is fetched only when the panel has just been shown. Collapsing it leaves the
            // grid as it was.
            if (!_spcWkshDetails.Panel2Collapsed)
            {
                await LoadGMORIDataAsync();
            }
        }

        /// <summary>
        /// Rebinds the GMROI grid to the view chosen in the combo for the contents grid's active
        /// item. The optional reorder point and restock level are passed through to the controller
        /// so the guidance can be recomputed from values the user typed. Called with no arguments,
        /// both go through as null.
        /// </summary>
        private async Task LoadGMORIDataAsync(double? reOrderPoint = null, double? reStockLevel = null)
        {
            //Clean the grid bindings            
            _grdGMROI.DataBindings.Clear();
            // The grid is unbound and the label blanked before the active-row check, so with no
            // active row the panel is left empty rather than showing the previous item.
            _grdGMROI.DataSource = null;

            _lblGMROIDetails.Text = "";
            await Task.FromResult(0);

            if (_grdContents.ActiveRow == null)
            {
                return;
            }

            var itemId = Convert.ToInt32(_grdContents.ActiveRow.Cells["ItemID"].Value);
            var taxSystem = _controller.CentralConfig.Options.UseValueAddedTax
                                ? TaxSystem.ValueAdded
                                : TaxSystem.Sales;

            // A missing current supplier is passed as supplier ID 0. The tax system follows the
            // central configuration's value-added-tax option.
            await _controller.GMROI.LoadGMROIAsync(itemId,
                                             _controller.CurrentSupplier?.ID ?? 0,
                                             _controller.CurrentWorksheet.ID,
                                             (WorksheetStyle)_controller.CurrentWorksheet.Style,
                                             taxSystem,
                                             (GMROIViewOption)_cmbGMROI.Value,
                                             reOrderPoint,
                                             reStockLevel);

            switch ((GMROIViewOption)_cmbGMROI.Value)
            {
                case GMROIViewOption.OrderingGuidance:

                    _lblGMROIDetails.Text = "";
                    _grdGMROI.DataSource = _controller.GMROI.OrderingGuidance;
                    await FormatOrderingGuidanceAsync();

                    break;
                case GMROIViewOption.SalesHistory:
                    //Add the currency symbol to currency values
                    if (_controller.GMROI.SalesHistory.Rows.Count >= 8)
                    {
                        for (int i = 0; i < _controller.GMROI.SalesHistory.Rows.Count; i++)
                        {
                            if (i >= 8 && i != 14)
                            {
                                var value = Convert.ToString(_controller.GMROI.SalesHistory.Rows[i]["Value"]);
                                if (value.Length > 0 && !value.StartsWith(NumberFormatInfo.CurrentInfo.CurrencySymbol))
                                {
                                    _controller.GMROI.SalesHistory.Rows[i]["Value"] = NumberFormatInfo.CurrentInfo.CurrencySymbol + Convert.ToString(_controller.GMROI.SalesHistory.Rows[i]["Value"]);
                                }
                            }
                        }
                    }
                    _grdGMROI.DataSource = _controller.GMROI.SalesHistory;
                    FormatSaleHistory();

                    break;
                case GMROIViewOption.OrderHistory:
                    _lblGMROIDetails.Text = "Last 3 PO/ITI generated";
                    _grdGMROI.DataSource = _controller.GMROI.OrderHistory;
                    formatOrderHistory();

                    break;
                case GMROIViewOption.KPIData:
                    // The label shows a range from three months before now up to now, in
                    // month/day/two-digit-year form.
                    _lblGMROIDetails.Text = "Dates: " + DateTime.Now.AddMonths(-3).ToString("MM/dd/yy") + " - " + DateTime.Now.ToString("MM/dd/yy");
                    _grdGMROI.DataSource = _controller.GMROI.KPIData;
                    FormatKPIData();

                    break;
            }
        }

        /// <summary>
        /// Lays out the ordering-guidance grid. Only the Value column is editable, and only on the
        /// restock-level and reorder-point rows. Price and cost rows get currency masks.
        /// </summary>
        private async Task FormatOrderingGuidanceAsync()
        {
            double dblRestockLevel = 0;
            double dblReorderPoint = 0;

            try
            {
                // FormatGMROI detaches the deactivate handler, so attaching it straight after
                // leaves it subscribed once. It stays attached only while this view is shown,
                // until the next format call removes it.
                FormatGMROI();

                _grdGMROI.BeforeCellDeactivate += this.grdGMROI_BeforeCellDeactivate;//event added here so that grid should not refresh when this event is fired

                if ((DataTable)_grdGMROI.DataSource == null)
                {
                    return;
                }

                var ispoplanner = false;

                // The planner check is asked of the controller only for the MasterPOPPlanner
                // worksheet style. For any other style, ispoplanner stays false.
                if (_controller.CurrentWorksheet.Style == (int)WorksheetStyle.MasterPOPPlanner)
                {
                    ispoplanner = await _controller.IsMasterPOPlannerAsync();
                }

                _grdGMROI.DisplayLayout.Override.RowSelectors = DefaultableBoolean.True;
                _grdGMROI.DisplayLayout.Override.AllowUpdate = DefaultableBoolean.True;
                _grdGMROI.DisplayLayout.MaxRowScrollRegions = 1;
                _grdGMROI.DisplayLayout.Bands[0].Columns["ID"].Hidden = true;
                // The caption column takes 40% of the grid width plus 17 pixels. A 300-pixel grid
                // gives 137.
                _grdGMROI.DisplayLayout.Bands[0].Columns["FieldCaption"].Width = (int)(_grdGMROI.Width * 0.4) + 17;
                _grdGMROI.DisplayLayout.Bands[0].Columns["FieldCaption"].Hidden = false;
                _grdGMROI.DisplayLayout.Bands[0].Columns["FieldName"].Hidden = true;
                _grdGMROI.DisplayLayout.Bands[0].Columns["FieldCaption"].CellActivation = Activation.Disabled;
                _grdGMROI.DisplayLayout.Bands[0].Columns["FieldName"].CellActivation = Activation.Disabled;
                _grdGMROI.DisplayLayout.Bands[0].Columns["Value"].CellActivation = Activation.AllowEdit;
                _grdGMROI.DisplayLayout.Bands[0].Columns["Value"].CellAppearance.TextHAlign = HAlign.Right;
                _grdGMROI.DisplayLayout.Bands[0].Columns["FieldName"].TabStop = false;
                _grdGMROI.DisplayLayout.AutoFitStyle = AutoFitStyle.ExtendLastColumn;

                //-- Format GMROI row display
                foreach (UltraGridRow row in _grdGMROI.DisplayLayout.Bands[0].GetRowEnumerator(GridRowType.DataRow))
                {
                    // Field names are lowercased before matching, so the case labels must be
                    // lowercase.
                    switch (row.Cells["FieldName"].Value.ToString().ToLower())
                    {
                        case "restocklevel":
                            // In a master planner, the restock level is read-only and takes the
                            // caption cell's background color so it does not look editable.
                            // Otherwise it is white and editable.
                            row.Cells["Value"].Appearance.BackColor = ispoplanner ? row.Cells["FieldCaption"].Appearance.BackColor : Color.White;
                            row.Cells["Value"].Activation = ispoplanner ? Activation.Disabled : Activation.AllowEdit;
                            row.Cells["Value"].Column.PromptChar = ' ';
                            row.Cells["Value"].Style = ColumnStyle.Double;
                            if (dblRestockLevel > 0)
                            {
                                row.Cells["Value"].Value = dblRestockLevel;
                            }

                            break;
                        case "reorderpoint":
                            // The reorder point row is hidden altogether in a master planner.
                            row.Hidden = ispoplanner;
                            row.Cells["Value"].Appearance.BackColor = Color.White;
                            row.Cells["Value"].Activation = Activation.AllowEdit;
                            row.Cells["Value"].Column.PromptChar = ' ';
                            row.Cells["Value"].Style = ColumnStyle.Double;
                            if (dblReorderPoint > 0)
                            {
                                row.Cells["Value"].Value = dblReorderPoint;
                            }

                            break;
                        case "supplier":
                            //-- Set Supplier row to Bold
                            row.Cells["FieldCaption"].Appearance.FontData.Bold = DefaultableBoolean.True;
                            row.Cells["Value"].Appearance.FontData.Bold = DefaultableBoolean.True;
                            // ActivateOnly lets the supplier row be selected but not edited.
                            row.Activation = Activation.ActivateOnly;
                            break;
                        case "price":
                            row.Cells["Value"].Activation = Activation.Disabled;
                            UltraMaskedEdit mskPrice = new UltraMaskedEdit();
                            mskPrice.InputMask = FormHelper.GetCurrencyMask(0, true);
                            mskPrice.EditAs = EditAsType.Currency;
                            row.Cells["Value"].EditorComponent = mskPrice;
                            break;
                        case "lastcost":
                        case "cost":
                            row.Cells["Value"].Activation = Activation.Disabled;
                            UltraMaskedEdit mskCost = new UltraMaskedEdit();
                            mskCost.CultureInfo = CultureInfo.CurrentCulture;
                            mskCost.InputMask = FormHelper.GetCurrencyMaskForCost(true);
                            mskCost.EditAs = EditAsType.Currency;
                            row.Cells["Value"].EditorComponent = mskCost;
                            row.Cells["Value"].Column.MaskDisplayMode = MaskMode.IncludeLiterals;
                            break;
                        default:
                            row.Cells["Value"].Activation = Activation.Disabled;
                            if (row.Cells["FieldName"].Value.ToString().Equals("Cost", StringComparison.OrdinalIgnoreCase))
                            {
                                UltraMaskedEdit mskDefaultCost = new UltraMaskedEdit();
                                mskDefaultCost.CultureInfo = CultureInfo.CurrentCulture;
                                mskDefaultCost.InputMask = FormHelper.GetCurrencyMaskForCost(true);
                                mskDefaultCost.EditAs = EditAsType.Currency;
                                row.Cells["Value"].EditorComponent = mskDefaultCost;
                            }

                            break;
                    }
                }
                //-- END Format GMROI row display
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Lays out the sales-history view as read-only rows, with the quantity, sales and profit
        /// rows in bold. Nothing is done if no table is bound.
        /// </summary>
        private void FormatSaleHistory()
        {
            if (_grdGMROI.DataSource == null)
            {
                return;
            }

            FormatGMROI();

            _grdGMROI.DisplayLayout.Bands[0].Columns["FieldCaption"].Width = (int)(_grdGMROI.Width * 0.4);
            _grdGMROI.DisplayLayout.Bands[0].Columns["FieldName"].Hidden = true;
            _grdGMROI.DisplayLayout.Bands[0].Columns["FieldCaption"].CellActivation = Activation.Disabled;
            _grdGMROI.DisplayLayout.Bands[0].Columns["Value"].CellAppearance.TextHAlign = HAlign.Right;

            foreach (UltraGridRow row in _grdGMROI.DisplayLayout.Bands[0].GetRowEnumerator(GridRowType.DataRow))
            {
                // ActivateOnly on every row leaves the history viewable but not editable.
                row.Activation = Activation.ActivateOnly;
                var rowFieldValue = row.Cells["FieldName"].Value.ToString().ToLower();
                //-- Set selected rows font to Bold
                if (rowFieldValue == "quantity" || rowFieldValue == "sales" || rowFieldValue == "profit")
                {
                    row.Appearance.FontData.Bold = DefaultableBoolean.True;
                }
            }
        }

        /// <summary>
        /// Lays out the order-history view. It drops internal rows from the bound table, applies a
        /// currency mask to cost, right-aligns quantities and relabels the last-ordered caption.
        /// </summary>
        private void formatOrderHistory()
        {
            if (_grdGMROI.DataSource == null)
            {
                return;
            }
            FormatGMROI();

            _grdGMROI.DisplayLayout.Bands[0].Columns["FieldCaption"].Width = (int)(_grdGMROI.Width * 0.4) + 17;
            _grdGMROI.DisplayLayout.Bands[0].Columns["FieldName"].Hidden = true;
            _grdGMROI.DisplayLayout.Bands[0].Columns["FieldCaption"].CellActivation = Activation.Disabled;
            _grdGMROI.DisplayLayout.Override.AllowUpdate = DefaultableBoolean.False;
            _grdGMROI.DisplayLayout.Override.RowSelectors = DefaultableBoolean.True;
            _grdGMROI.DisplayLayout.Override.AllowUpdate = DefaultableBoolean.True;

            var datasource = (DataTable)_grdGMROI.DataSource;

            if (datasource == null)
            {
                return;
            }

            //-- Remove rows we do not want to show         
            var rows = datasource.Select("FieldName='POType' OR FieldName='id' OR FIeldName='SupplierId'");
            // Select returns an array, so removing rows while looping over it does not disturb the
            // enumeration.
            foreach (var dr in rows)
            {
                datasource.Rows.Remove(dr);
            }

            //-- Change alignment
            foreach (UltraGridRow row in _grdGMROI.DisplayLayout.Bands[0].GetRowEnumerator(GridRowType.DataRow))
            {
                row.Activation = Activation.ActivateOnly;
                switch (row.Cells["FieldName"].Value.ToString().ToLower())
                {
                    case "cost":
                        UltraMaskedEdit mskcost = new UltraMaskedEdit();
                        mskcost.CultureInfo = CultureInfo.CurrentCulture;
                        mskcost.InputMask = FormHelper.GetCurrencyMaskForCost(true);
                        mskcost.EditAs = EditAsType.Currency;
                        row.Cells["Value"].EditorComponent = mskcost;
                        row.Cells["Value"].Column.MaskDisplayMode = MaskMode.IncludeLiterals;
                        row.Cells["Value"].Appearance.TextHAlign = HAlign.Right;
                        break;
                    case "on order":
                    case "qty. received":
                        row.Cells["Value"].Appearance.TextHAlign = HAlign.Right;
                        break;
                    case "last ordered":
                        // This changes the caption value in the bound data, not only the displayed
                        // text.
                        row.Cells["FieldCaption"].Value = "Date placed";
                        break;
                    case "last received date":
                        //-- Nothign to do
                        break;
                }
            }
        }

        /// <summary>
        /// Lays out the KPI view as read-only with no column headers. ProfitMargin, GMROI and
        /// InvTurnsByCost get a masked editor and right alignment. The other three KPI fields are
        /// only right-aligned, and any other field is left as is.
        /// </summary>
        private void FormatKPIData()
        {
            FormatGMROI();

            _grdGMROI.DisplayLayout.Override.AllowUpdate = DefaultableBoolean.False;
            _grdGMROI.DisplayLayout.Bands[0].ColHeadersVisible = false;
            _grdGMROI.DisplayLayout.Bands[0].Columns["FieldCaption"].Width = (int)(_grdGMROI.Width * 0.4) + 17;
            _grdGMROI.DisplayLayout.Bands[0].Columns["FieldName"].Hidden = true;
            _grdGMROI.DisplayLayout.Bands[0].Columns["FieldCaption"].CellActivation = Activation.Disabled;
            _grdGMROI.DisplayLayout.Bands[0].Columns["Value"].CellActivation = Activation.Disabled;

            foreach (UltraGridRow row in _grdGMROI.DisplayLayout.Bands[0].GetRowEnumerator(GridRowType.DataRow))
            {
                row.Activation = Activation.ActivateOnly;
                switch (row.Cells["FieldName"].Value.ToString())
                {
                    case "ProfitMargin":
                    case "GMROI":
                    case "InvTurnsByCost":
                        var Isperccentage = row.Cells["FieldName"].Value.ToString().EndsWith("Percent");
                        UltraMaskedEdit mskDollar = new UltraMaskedEdit();
                        mskDollar.CultureInfo = CultureInfo.CurrentCulture;
                        mskDollar.InputMask = Isperccentage ? FormHelper.GetWindowSetting_GridPercentMask() : FormHelper.GetCurrencyMask(0, true);
                        mskDollar.EditAs = EditAsType.Currency;
                        row.Cells["Value"].EditorComponent = mskDollar;
                        row.Cells["Value"].Column.MaskDisplayMode = MaskMode.IncludeLiterals;
                        row.Cells["Value"].Appearance.TextHAlign = HAlign.Right;
                        break;
                    case "InvTurnsByQty":
                    case "ProfitMarginPercent":
                    case "GMROIPercent":
                        row.Cells["Value"].Appearance.TextHAlign = HAlign.Right;
                        break;

                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Shared first step for every view. ResetDisplayLayout clears the previous view's column
        /// and row settings before the new view applies its own.
        /// </summary>
        private void FormatGMROI()
        {
            _grdGMROI.ResetDisplayLayout();
            _grdGMROI.DisplayLayout.Override.RowAppearance.BackColor = Color.LightGray;
            _grdGMROI.DisplayLayout.Bands[0].ColHeadersVisible = false;

            if (_grdGMROI.DataSource == null)
            {
                return;
            }

            // Removing a handler that is not attached is a no-op for C# events. After this call,
            // restock and reorder validation is off until the ordering-guidance formatter attaches
            // it again. When no table is bound, the method returns before this line and the
            // handler is left as it was.
            _grdGMROI.BeforeCellDeactivate -= this.grdGMROI_BeforeCellDeactivate;

            _grdGMROI.DisplayLayout.AutoFitStyle = AutoFitStyle.ExtendLastColumn;
        }

        /// <summary>
        /// For Changing the Restock Level.
        /// </summary>
        /// <param name="sender">The object.</param>
        /// <param name="e">The <see cref="CancelEventArgs"/> instance containing the event data.</param>
        private async void grdGMROI_BeforeCellDeactivate(object sender, CancelEventArgs e)
        {
            // Values left empty stay at 0, so an empty restock level with a positive reorder point
            // fails the check below.
            double dblrestocklevel = 0;
            double dblreorderpoint = 0;
            bool boolEdit = false;

            try
            {
                // Only the restock-level and reorder-point rows trigger validation, and only while
                // their Value cell is editable. Leaving any other cell does nothing.
                if ((!_grdGMROI.ActiveRow.Cells["FieldName"].Text.Equals("restocklevel", StringComparison.OrdinalIgnoreCase)) && (!_grdGMROI.ActiveRow.Cells["FieldName"].Text.Equals("reorderpoint", StringComparison.OrdinalIgnoreCase)))
                {
                    return;
                }

                if (_grdGMROI.ActiveRow.Cells["Value"].Activation != Activation.AllowEdit)
                {
                    return;
                }

                // Both values are read from the whole grid, not just the active cell, because the
                // rule compares the two. Spaced and unspaced field names are both accepted. Text
                // that cannot be converted to a double throws and ends up in the error dialog
                // below.
                foreach (UltraGridRow row in _grdGMROI.DisplayLayout.Bands[0].GetRowEnumerator(GridRowType.DataRow))
                {
                    switch (row.Cells["FieldName"].Value.ToString().ToLower())
                    {
                        case "restock level":
                        case "restocklevel":
                            if (Convert.ToString(row.Cells["Value"].Value) != string.Empty)
                            {
                                dblrestocklevel = Convert.ToDouble(row.Cells["Value"].Value);
                            }

                            boolEdit = true;
                            break;
                        case "reorder point":
                        case "reorderpoint":
                            if (Convert.ToString(row.Cells["Value"].Value) != string.Empty)
                            {
                                dblreorderpoint = Convert.ToDouble(row.Cells["Value"].Value);
                            }

                            boolEdit = true;
                            break;
                    }
                }

                if (!boolEdit)
                {
                    return;
                }

                // The restock level may not be below the reorder point. With a reorder point of 10
                // and a restock level of 5, the warning shows and focus stays in the cell. With 10
                // and 20, the check passes and the guidance reloads.
                if (dblrestocklevel < dblreorderpoint)
                {
                    MessageBox.Show(AppResource.VAL_RESTOCK_LEVEL, AppResource.STORE_OPR_MANAGER, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    if (_grdGMROI.ActiveRow.Cells["FieldName"].Value.ToString() == AppResource.LOTMATRIX_PREV_RESTOCKLEV || _grdGMROI.ActiveRow.Cells["FieldName"].Value.ToString() == AppResource.LOTMATRIX_PREV_REORDERPOINT)
                    {
                        // The active cell is put back to its original value only when the field
                        // name equals one of the two resource strings.
                        _grdGMROI.ActiveCell.Value = _grdGMROI.ActiveCell.OriginalValue;
                    }

                    // Cancelling the deactivation and re-entering edit mode keep the user in the
                    // cell being edited.
                    e.Cancel = true;
                    _grdGMROI.PerformAction(UltraGridAction.EnterEditMode);
                    return;
                }
                else
                {
                    // The reload passes the reorder point first and the restock level second,
                    // matching the parameter order of LoadGMORIDataAsync. Reloading rebinds and
                    // reformats the grid, which attaches this handler again.
                    await LoadGMORIDataAsync(dblreorderpoint, dblrestocklevel);

                    // The item ID taken from the contents grid keys dtItemReorder. Existing rows
                    // for that item are overwritten; otherwise one row is added.
                    int intRowIndex = Convert.ToInt32(_grdContents.ActiveRow.Cells["ItemID"].Value);
                    DataRow[] result = dtItemReorder.Select("ItemID=" + intRowIndex.ToString());

                    if (result.Length > 0)
                    {
                        foreach (DataRow row in result)
                        {
                            row["RestockLevel"] = dblrestocklevel;
                            row["ReorderPoint"] = dblreorderpoint;
                        }
                    }
                    else
                    {
                        // The argument order must match the column order set in
                        // CreateDataTableItem: ItemID, RestockLevel, ReorderPoint.
                        dtItemReorder.Rows.Add(intRowIndex, dblrestocklevel, dblreorderpoint);
                    }
                }
            }
            catch (Exception exception)
            {
                // Any exception, including a missing active row or a bad number, is reported
                // through the error dialog with its message only.
                Dialog.HandleError(exception.Message);
            }
        }

        /// <summary>
        /// Created data table for storing Restocklevel values.
        /// </summary>
        private void CreateDataTableItem()
        {
            // Must run before the deactivate handler stores values, since that handler selects
            // from and adds to this table. Each call starts a fresh, empty table.
            dtItemReorder = new DataTable();
            dtItemReorder.Columns.Add("ItemID", typeof(int));
            dtItemReorder.Columns.Add("RestockLevel", typeof(double));
            dtItemReorder.Columns.Add("ReorderPoint", typeof(double));
            // Unbinding the GMROI grid here means it shows nothing until the next load.
            _grdGMROI.DataSource = null;
        }

        /// <summary>
        /// Each change of view reloads the data with no typed reorder or restock values.
        /// </summary>
        private async void cmbGMROI_SelectionChanged(object sender, EventArgs e)
        {
            await LoadGMORIDataAsync();
        }

        private void _grdContents_MouseUp(object sender, MouseEventArgs e)
        {
            //-- right click handling, selects the cell and does not cause the context menu to appear prior to the cell being selected
            if (e.Button == System.Windows.Forms.MouseButtons.Right)
            {
                Point point = new Point(e.X, e.Y);
                // Finds the cell under the pointer through the grid's UI element tree. If the
                // click is not on a cell, such as a header or empty space, the active cell does
                // not change.
                UltraGridCell cell = _grdContents.DisplayLayout.UIElement.ElementFromPoint(point).GetContext(typeof(UltraGridCell)) as UltraGridCell;
                if (cell != null)
                {
                    _grdContents.ActiveCell = cell;
                }
            }
        }
    }
}
