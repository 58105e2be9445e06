/*
 * Connects the worksheet detail form's grids, buttons and tabs to the controller, which holds the
 * worksheet and does the loading, validation and saving. When the form is shown, the data source
 * kind decides whether the Charges tab and a Details button appear, and the worksheet status
 * decides whether the approve button reads Approve or Unapprove. Approve and OK both run the same
 * checks, save through the controller, pass the updated model to the caller's OnWorksheetUpdated
 * callback and then close the form. Lookup lists for the grid dropdowns are built once, on first
 * use, and cached in fields, and tab contents are loaded only when their tab is selected.
 */
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinTabControl;
using MELDADEX.APP.Common;
using MELDADEX.APP.Core.Shared;
using MELDADEX.APP.Forms;
using MELDADEX.APP.Resources;
using MELDADEX.Central.Manager.IoC;
using MELDADEX.Central.Manager.Services.Extensions;
using MELDADEX.Central.Manager.UiControllers;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.WinBase;
using MELDADEX.Central.Manager.WinUI.Forms;
using MELDADEX.Central.Models;
using MELDADEX.Central.Models.Enums;
using MELDADEX.Framework.Logger;
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace MELDADEX.Central.Manager.WinUI.ViewManagers
{
    public sealed partial class WorksheetDetailViewManager : IViewManager<WorksheetDetailForm>, IWorksheetDetailViewModel, IWorksheetItemsSalesTax, IEntityPickerViewModel, IWorksheetPODetailViewModel
    {
        DataSet IWorksheetDetailViewModel.History
        {
            get { return (DataSet)_grdHistory.DataSource; }
            // Binds first and configures columns afterwards, because band 0 and its columns come
            // from the bound DataSet; keys that don't match a case below keep the grid's default
            // caption and width.
            set
            {
                _grdHistory.DataSource = value;
                _grdHistory.Refresh();
                foreach (UltraGridColumn column in _grdHistory.DisplayLayout.Bands[0].Columns)
                {
                    switch (column.Key)
                    {
                        case "ID":
                            column.Hidden = true;
                            break;

                        case "Status":
                            column.Header.Caption = AppResource.LBL_STATUS;
                            column.Width = 150;
                            break;

                        case "DateTime":
                            column.Header.Caption = CentralResource.LBL_DATE_TIME;
                            // "G" is the general date and long time pattern of the current
                            // culture, so the column shows both date and time.
                            column.Format = "G";
                            column.Width = 120;
                            column.CellActivation = Activation.Disabled;
                            break;

                        case "Store":
                            column.Header.Caption = CentralResource.MNU_STORE;
                            break;

                        case "Comment":
                            column.Header.Caption = AppResource.LBL_COMMENT;
                            break;
                    }
                }
            }
        }

        string IWorksheetDetailViewModel.ContentsSort
        {
            get
            {
                // Only the first sorted column counts: a grid sorted by Price descending and then
                // by Cost gives "Price DESC", and an unsorted grid gives an empty string.
                if (_grdContents.DisplayLayout.Bands[0].SortedColumns.Count > 0)
                {
                    var sortedColumn = _grdContents.DisplayLayout.Bands[0].SortedColumns[0];
                    string direction = sortedColumn.SortIndicator == SortIndicator.Ascending ? "ASC" : "DESC";

                    return string.Format("{0} {1}", sortedColumn.Key, direction);
                }
                return string.Empty;
            }
        }

        private ValueList ItemTaxesValueList
        {
            get
            {
                // Built once and cached in the field, so items that the controller adds to
                // ItemTaxes after the first access won't appear in this list.
                if (_itemvalueList == null)
                {
                    _itemvalueList = new ValueList();
                    // Id 0 is the "<Not Assigned>" entry, so a row with tax id 0 shows this text
                    // instead of a blank.
                    _itemvalueList.ValueListItems.Add(0, "<Not Assigned>");
                    foreach (var itemTax in _controller.ItemTaxes)
                    {
                        _itemvalueList.ValueListItems.Add(itemTax.Id, itemTax.Name);
                    }
                }

                return _itemvalueList;
            }
        }

        private ValueList ItemTaxValueListCharges
        {
            get
            {
                if (_vlItemTax == null)
                {
                    _vlItemTax = new ValueList();
                    // Copies each entry, including the 0 "<Not Assigned>" entry, into new
                    // ValueListItem objects, so the charges grid gets its own list with the same
                    // values and texts rather than sharing the item objects of ItemTaxesValueList.
                    foreach (var taxRate in ItemTaxesValueList.ValueListItems)
                    {
                        _vlItemTax.ValueListItems.Add(new ValueListItem(taxRate.DataValue, taxRate.DisplayText));
                    }
                }

                return _vlItemTax;
            }
        }

        private ValueList BlockSalesScheduleList
        {
            get
            {
                if (_blockSalesScheduleList == null)
                {
                    _blockSalesScheduleList = new ValueList();
                    // Id 0 shows as "None" for rows that have no block sale schedule; the list is
                    // cached after the first build, like the other lists here.
                    _blockSalesScheduleList.ValueListItems.Add(0, "None");
                    foreach (var schedule in _controller.BlockSaleScheduleList)
                    {
                        _blockSalesScheduleList.ValueListItems.Add(schedule.Id, schedule.Name);
                    }
                }

                return _blockSalesScheduleList;
            }
        }

        private ValueList DiscountTypeValueList
        {
            get
            {
                if (_discountTypeValueList == null)
                {
                    _discountTypeValueList = new ValueList();
                    // Id 0 shows as "<NoDiscount>"; the entries after it come from the
                    // controller's DiscountList as it was on first access.
                    _discountTypeValueList.ValueListItems.Add(0, "<NoDiscount>");
                    foreach (var entry in _controller.DiscountList)
                    {
                        _discountTypeValueList.ValueListItems.Add(entry.Id, entry.Name);
                    }
                }

                return _discountTypeValueList;
            }
        }

        private ValueList NewDiscountTypeValueList
        {
            get
            {
                if (_newDiscountTypeValueList == null)
                {
                    _newDiscountTypeValueList = new ValueList();
                    // Same layout as DiscountTypeValueList, but filled from NewDiscountList and
                    // cached in its own field.
                    _newDiscountTypeValueList.ValueListItems.Add(0, "<NoDiscount>");
                    foreach (var entry in _controller.NewDiscountList)
                    {
                        _newDiscountTypeValueList.ValueListItems.Add(entry.Id, entry.Name);
                    }
                }

                return _newDiscountTypeValueList;
            }
        }

        private void OnAfterChargesGridCellUpdate(object sender, CellEventArgs e)
        {
            // The key is lowercased before the match, so the case of the column key doesn't
            // matter, but the cells below are read with their exact keys "Quantity", "Price" and
            // "Extended".
            switch (e.Cell.Column.Key.ToLower())
            {
                case "quantity":
                case "price":
                    // Empty cells count as zero: Quantity 3 and Price 2.50 give Extended 7.50, and
                    // Quantity 3 with an empty Price gives 0.
                    e.Cell.Row.Cells["Extended"].Value = (e.Cell.Row.Cells["Quantity"].Value == DBNull.Value ? decimal.Zero : Convert.ToDecimal(e.Cell.Row.Cells["Quantity"].Value)) *
                                                         (e.Cell.Row.Cells["Price"].Value == DBNull.Value ? decimal.Zero : Convert.ToDecimal(e.Cell.Row.Cells["Price"].Value));
                    break;

                case "taxrate":
                    OnTaxRateChanged(e);
                    break;
            }
        }

        private async void OnAfterContentsGridCellUpdate(object sender, CellEventArgs e)
        {
            // How a contents edit is handled depends on the data source kind; any other kind has
            // no case here, so its edits change nothing else in the row.
            switch (((PopUpDetailContext)_context).DataSource)
            {
                case DataSourceKind.Worksheet1851:
                    if (e.Cell.Column.Key.ToLower() == "quantity" || e.Cell.Column.Key.ToLower() == "price")
                    {
                        e.Cell.Row.Cells["Extended"].Value = (e.Cell.Row.Cells["Quantity"].Value == DBNull.Value ? decimal.Zero : Convert.ToDecimal(e.Cell.Row.Cells["Quantity"].Value)) *
                                                             (e.Cell.Row.Cells["Price"].Value == DBNull.Value ? decimal.Zero : Convert.ToDecimal(e.Cell.Row.Cells["Price"].Value));
                    }

                    break;

                case DataSourceKind.WorkSheet851:
                    if (e.Cell.Column.Key.ToLower() == "price")
                    {
                        // An empty price counts as zero, and an empty TaxID becomes a null tax id
                        // before the controller works out the margin from price, cost and item
                        // lookup code.
                        decimal price = (e.Cell.Value == DBNull.Value ? decimal.Zero : Convert.ToDecimal(e.Cell.Value));
                        int? taxId = (string.IsNullOrEmpty(e.Cell.Row.Cells["TaxID"].Value.ToString())) ? (int?)null : Convert.ToInt32(e.Cell.Row.Cells["TaxID"].Value);
                        var cell = e.Cell.Row.Cells["ProfitMargin"];
                        // Since the handler is async void, the grid carries on when this await
                        // starts, and ProfitMargin is filled in only when the calculation
                        // finishes.
                        double profit = await _controller.CalculateProfitMarginAsync(taxId, price, Convert.ToDecimal(e.Cell.Row.Cells["Cost"].Value), e.Cell.Row.Cells["ItemLookupCode"].Value.ToString());
                        cell.Value = profit;
                    }
                    break;
            }
        }

        private async void OnButtonApproveClick(object sender, EventArgs e)
        {
            bool isApproved = false;
            using (new WaitCursor(_form))
            {
                // The button stays disabled while the approve or unapprove runs, so repeated
                // clicks can't start a second run; the finally block enables it again.
                _btnApprove.Enabled = false;
                try
                {
                    if (_controller.ContentsLoaded)
                    {
                        // Leaving edit mode commits a cell that is still being edited, so that
                        // value is part of the validation and the save; this happens only once the
                        // contents have been loaded.
                        _grdContents.PerformAction(UltraGridAction.ExitEditMode);
                    }

                    if (await _controller.HasAccessToApproveWorksheet())
                    {
                        if (_context.IsCopy)
                        {
                            // A copy is always treated as an approval, whatever its status, and is
                            // saved with the copy-and-approve flag.
                            isApproved = await ApproveWorkSheet(false, true);
                        }
                        else if (_controller.CurrentWorksheet.Status == SheetStatus.Pending)
                        {
                            isApproved = await ApproveWorkSheet(true);
                        }
                        else if (_controller.CurrentWorksheet.Status == SheetStatus.Approved)
                        {
                            // Set to true so that the form closes after a successful unapprove; a
                            // failed unapprove throws, the catch shows the message, and the form
                            // stays open.
                            isApproved = true;
                            if (!await UnApproveWorksheet())
                            {
                                throw new Exception(CentralResource.MSG_UNAPPROVE_WORKSHEET_FAIL);
                            }
                        }

                        // A worksheet whose status is neither Pending nor Approved leaves
                        // isApproved false, so nothing is saved and the form stays open.
                        if (isApproved)
                        {
                            _form.Close();
                        }
                    }
                    else
                    {
                        _ = MessageBox.Show(CentralResource.LBL_ACCESS_DENIED);
                    }
                }
                catch (Exception ex)
                {
                    Dialog.HandleError(ex.Message);
                }
                finally
                {
                    _btnApprove.Enabled = true;
                }
            }
        }

        private async Task<bool> UnApproveWorksheet()
        {
            return await _controller.UnApproveCurrentWorksheetAsync();
        }


        private async Task<bool> ApproveWorkSheet(bool saveAndApprove = false, bool copyAndApprove = false)
        {
            // Checks run in order and the first one that fails ends the approve with false: the
            // import content check, the row check, which also marks bad rows in the grid, and then
            // the controller's pre-approve validation.
            if (!_controller.ValidateImportWorksheetContent())
            {
                return await Task.FromResult(false);
            }
            if (!ValidateWorksheet308())
            {
                return await Task.FromResult(false);
            }

            string result = await _controller.ValidateWorksheetBeforeApprove();
            // A non-empty result from the pre-approve validation is a warning: Yes goes on with
            // the save, while No or closing the dialog cancels the approve.
            if (!string.IsNullOrEmpty(result))
            {
                var mgsBox = new frmMessageBox();
                mgsBox.SetMessage(result, CentralResource.LBL_CENTRALMANAGER_TITLE, MessageBoxButtons.YesNo);
                var resultConfirm = mgsBox.ShowDialog();
                if (resultConfirm == DialogResult.No || resultConfirm == DialogResult.Cancel)
                {
                    return await Task.FromResult(false);
                }
            }

            // The save returns error text, where an empty string means success; with an error, the
            // caller isn't notified and false is returned.
            result = await _controller.SaveAsync(saveAndApprove, copyAndApprove);

            if (!string.IsNullOrEmpty(result))
            {
                _ = MessageBox.Show(result, CentralResource.LBL_CENTRAL_OPR_MANAGER);
                return await Task.FromResult(false);
            }

            // notify back to the caller
            var context = (PopUpDetailContext)_context;
            var currentWorksheet = _controller.CurrentWorksheet;
            // The caller gets the inventory transfer model for Worksheet1857, the purchase order
            // model for Worksheet1851, and the current worksheet for every other kind.
            switch (context.DataSource)
            {
                case DataSourceKind.Worksheet1857:
                    currentWorksheet = _controller.GetInvTransferModel();
                    break;

                case DataSourceKind.Worksheet1851:
                    currentWorksheet = _controller.GetPOModel();
                    break;
            }
            context.OnWorksheetUpdated?.Invoke(currentWorksheet);

            return await Task.FromResult(true);
        }

        private async void OnFormShownAsync(object sender, EventArgs e)
        {
            // The kind is stored in a field here, before any other work, so that later handlers
            // can use it.
            _dataSourceKind = ((PopUpDetailContext)_context).DataSource;

            ultraTab4Charges.Visible = false;

            // Only purchase order and inventory transfer worksheets get the Charges tab and a
            // "Details..." button, placed 30 pixels to the right of the acknowledge button and the
            // same size as it.
            if (_dataSourceKind.IsKindOfWorksheet(DataSourceKind.Worksheet1851, DataSourceKind.Worksheet1857))
            {
                var btnDetails = new UltraButton
                {
                    Anchor = AnchorStyles.Bottom | AnchorStyles.Left,
                    Location = new Point(_btnAcknoledge.Left + _btnAcknoledge.Width +30, _btnAcknoledge.Top),
                    Size = _btnAcknoledge.Size,
                    Text = "Details..."
                };
                _pnlBottomPanel.ClientArea.Controls.Add(btnDetails);
                btnDetails.Click += new System.EventHandler(OnLoadClickPurchaseOrderDetails);

                ultraTab4Charges.Visible = true;
            }

            // The controller must be initialized before CurrentWorksheet is read below, since it
            // loads the worksheet for this context.
            await _controller.InitializeAsync(this, _context);

            if (_context.IsCopy)
            {
                _btnApprove.Enabled = true;
                _btnApprove.Text = CentralResource.LBL_APPROVE;
                // For a copy, Stores is enabled only when the data source kind allows several
                // stores in one worksheet under the current per-store setting.
                _btnStores.Enabled = _dataSourceKind.IsMultipleStoreInOneWorksheet(_createWorksheet308PerStore);
            }
            else
            {
                if (_controller.CurrentWorksheet.Status == SheetStatus.Pending)
                {
                    _btnApprove.Enabled = true;
                    _btnApprove.Text = CentralResource.LBL_APPROVE;
                }
                else if (_controller.CurrentWorksheet.Status == SheetStatus.Approved)
                {
                    _btnApprove.Enabled = true;
                    _btnApprove.Text = CentralResource.LBL_UNAPPROVE;
                }
                else
                {
                    // Any status other than Pending or Approved leaves the approve button
                    // disabled, so it can be neither approved nor unapproved from this form.
                    _btnApprove.Enabled = false;
                }

                // Stores is enabled only while the status is below Approved and the kind allows
                // several stores in one worksheet.
                _btnStores.Enabled = (_controller.CurrentWorksheet.Status < Convert.ToInt16(WorksheetStatus.Approved)
                                      && _dataSourceKind.IsMultipleStoreInOneWorksheet(_createWorksheet308PerStore));
            }

            _btnShowHideGMROI.Visible = _lblGMROIDetails.Visible = _controller.ShowOrderingGuidancePanel;

            // Once the worksheet is past Pending, the context menu is emptied so its actions are
            // no longer offered.
            if (_controller.CurrentWorksheet.Status > SheetStatus.Pending)
            {
                menu.Items.Clear();
            }
        }

        private void OnLoadClickPurchaseOrderDetails(object sender, EventArgs e)
        {
            // The dialog shares this view manager's controller, so it works on the same worksheet
            // data as the form.
            var frmPODetail = new WorksheetPODetailForm(_controller);
            frmPODetail.ShowDialog();
        }

        private static DateTime? ConvertToNullableDateTime(object value)
        {
            if (value == null || value == DBNull.Value)
            {
                return null;
            }

            // Null and DBNull give null, and so does any date before 1900-01-01, so
            // DateTime.MinValue also maps to null.
            var time = Convert.ToDateTime(value);

            if (time >= new DateTime(1900, 1, 1))
            {
                return time;
            }

            return null;
        }

        private async void OnOkClick(object sender, EventArgs e)
        {
            using (new WaitCursor(_form))
            {
                _btnOk.Enabled = false;
                _btnCancel.Enabled = false;
                try
                {
                    // The finally block enables OK and Cancel again on every way out of the try,
                    // including this early return.
                    if (!_controller.ValidateImportWorksheetContent())
                    {
                        return;
                    }

                    if (!ValidateWorksheet308())
                    {
                        _btnOk.Enabled = true;
                        _btnCancel.Enabled = true;
                        return;
                    }

                    // Commits the cell being edited so that its value is saved.
                    _grdContents.PerformAction(UltraGridAction.ExitEditMode);

                    // An empty result means the save succeeded; otherwise the error is shown and
                    // the form stays open.
                    var result = await _controller.SaveAsync();

                    if (!string.IsNullOrEmpty(result))
                    {
                        Dialog.HandleError(result);
                        _btnOk.Enabled = true;
                        _btnCancel.Enabled = true;
                        return;
                    }

                    // notify back to the caller
                    var context = (PopUpDetailContext)_context;
                    var currentWorksheet = _controller.CurrentWorksheet;
                    // The caller gets the same model as after an approve, chosen by data source
                    // kind.
                    switch (context.DataSource)
                    {
                        case DataSourceKind.Worksheet1857:
                            currentWorksheet = _controller.GetInvTransferModel();
                            break;

                        case DataSourceKind.Worksheet1851:
                            currentWorksheet = _controller.GetPOModel();
                            break;
                    }
                    context.OnWorksheetUpdated?.Invoke(currentWorksheet);

                    _form.Close();
                }
                catch (Exception ex)
                {
                    Dialog.HandleError(ex.Message);
                }
                finally
                {
                    _btnOk.Enabled = true;
                    _btnCancel.Enabled = true;
                }
            }
        }

        private bool ValidateWorksheet308()
        {
            // The controller returns the indexes of the invalid rows. For indexes [2, 5] in a
            // four-row grid, row 2 turns orange, rows 0, 1 and 3 turn light gray, and row 2
            // becomes the active row.
            var invalidRows = _controller.ValidateWorksheet308();
            if (invalidRows.Any())
            {
                for (int indx = 0; indx < _grdContents.Rows.Count; indx++)
                {
                    UltraGridRow row = _grdContents.Rows[indx];
                    if (invalidRows.Contains(indx))
                    {
                        // The mark goes on the ItemLookupCode cell when the grid has that column,
                        // and on the first cell otherwise.
                        if (row.Cells.Exists("ItemLookupCode"))
                        {
                            row.Cells["ItemLookupCode"].Appearance.BackColor = Color.Orange;
                        }
                        else
                        {
                            row.Cells[0].Appearance.BackColor = Color.Orange;
                        }
                    }
                    else
                    {
                        // Valid rows are set back to light gray, which clears an orange mark left
                        // by an earlier failed check.
                        if (row.Cells.Exists("ItemLookupCode"))
                        {
                            row.Cells["ItemLookupCode"].Appearance.BackColor = Color.LightGray;
                        }
                        else
                        {
                            row.Cells[0].Appearance.BackColor = Color.LightGray;
                        }
                    }
                }
                // Only the first index returned is checked against the row count, and it is
                // activated only if it falls inside the grid.
                if (invalidRows[0] < _grdContents.Rows.Count)
                {
                    //  Get invalid row in first loop of invalid rows and setting active row.
                    var row = _grdContents.Rows[invalidRows[0]];
                    _grdContents.ActiveRow = row;
                }
                return false;
            }
            return true;
        }

        private void OnCancelClick(object sender, EventArgs e)
        {
            _form.Close();
        }

        private async void OnSelectedTabChanged(object sender, SelectedTabChangedEventArgs e)
        {
            using (var waitCursor = new WaitCursor())
            {
                // Each tab loads its data through the controller only when it is selected, so
                // unselected tabs cost nothing.
                string key = e.Tab.Key;
                switch (key)
                {
                    case "Contents":
                        await _controller.LoadContentsAsync();
                        // The ordering guidance panel is collapsed whenever the controller says
                        // not to show it, and the GMROI data is built and loaded only when it is
                        // shown.
                        _spcWkshDetails.Panel2Collapsed = !_controller.ShowOrderingGuidancePanel;
                        if (_controller.ShowOrderingGuidancePanel)
                        {
                            await InitGMROIDataAsync();
                            await LoadGMORIDataAsync();
                        }
                        break;

                    case "History":
                        await _controller.HistoryAsync();
                        break;

                    case "Charges":
                        await _controller.LoadChargesAsync();
                        break;
                }
            }
        }

        /// <summary>
        /// Initialize GMROI Data table with required columns.
        /// </summary>
        private async Task InitGMROIDataAsync()
        {
            // Create GMROI data table for item only.
            CreateDataTableItem();
        }
    }
}
