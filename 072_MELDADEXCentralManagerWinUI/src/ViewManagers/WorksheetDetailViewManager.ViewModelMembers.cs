/*
 * Implements the worksheet detail view-model interfaces on the contents grid, its label and the
 * details split panel. The tax member binds the dataset and turns the TaxID column into a
 * drop-down. After a row is added, the newest row is styled by store availability and item ID, and
 * the entry count is refreshed. For the four plan-style worksheet styles, GMROI data is also
 * reloaded when the lower panel is open. The purchase order members add a read-only master
 * reference box, refresh ordering guidance, and switch the price columns to the supplier's locale
 * culture. The data source kind used for row activation is read from the popup context once and
 * then cached.
 */
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using MELDADEX.Central.Manager.UiControllers;
using MELDADEX.Central.Manager.UiControllers.Helper;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.WinBase;
using MELDADEX.Central.Manager.WinUI.Forms;
using MELDADEX.Central.Models;
using MELDADEX.Central.Models.Enums;
using MELDADEX.APP.Resources;
using System;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using MELDADEX.Central.Manager.Services.Extensions;
using System.ComponentModel;

namespace MELDADEX.Central.Manager.WinUI.ViewManagers {
    public sealed partial class WorksheetDetailViewManager
        : IViewManager<WorksheetDetailForm>,

        IWorksheetDetailViewModel,
        IWorksheetItemsSalesTax,
        IEntityPickerViewModel,
        IWorksheetPODetailViewModel {

        #region IWorksheetItemsSalesTax
        /// <summary>
        /// Binds the dataset and turns the TaxID column into a drop-down of sales taxes. The
        /// "ItemTaxes" list is reused when the layout has one, and its entries are rebuilt from
        /// the taxes of the latest call.
        /// </summary>
        void IWorksheetItemsSalesTax.SetStoreTax(System.Data.DataSet ds, IdAndName[] allItemTaxes) {
            this._allItemTaxes = allItemTaxes;
            _grdContents.DataSource = ds;
            _grdContents.Refresh();

            // Only the first band is scanned; if it has no TaxID column, the dataset is bound and
            // refreshed but no drop-down is set up.
            foreach (UltraGridColumn col in _grdContents.DisplayLayout.Bands[0].Columns) {
                if (col.Key == "TaxID") {
                    col.Header.Caption = AppResource.MERCH_SALES_TAXES;
                    col.CellActivation = Activation.AllowEdit;
                    col.Style = Infragistics.Win.UltraWinGrid.ColumnStyle.DropDownList;
                    col.CellDisplayStyle = CellDisplayStyle.PlainText;

                    ValueList valList;
                    if (!_grdContents.DisplayLayout.ValueLists.Exists("ItemTaxes")) {
                        valList = _grdContents.DisplayLayout.ValueLists.Add("ItemTaxes");
                    }
                    else {
                        valList = _grdContents.DisplayLayout.ValueLists["ItemTaxes"];
                        valList.ValueListItems.Clear();
                    }
                    // Value 0 is the entry for a row with no tax, and it is listed before the
                    // taxes passed in.
                    valList.ValueListItems.Add(0, "<Not Assigned>");
                    foreach (var item in allItemTaxes) {
                        valList.ValueListItems.Add(item.Id, item.Name);
                    }
                    col.ValueList = valList;
                }
            }
        }



        #endregion

        #region IWorksheetDetailViewModel
        /// <summary>
        /// Assumes the added row is the last one in the bound list. On an empty grid there is no
        /// such row and the lookup throws.
        /// </summary>
        async Task IWorksheetDetailViewModel.RefreshAfterAddNewRowAsync() {
            // The new row is taken as the one with the highest ListIndex, for example index 11 in
            // a grid of 12 rows.
            UltraGridRow newRow = _grdContents.Rows.Cast<UltraGridRow>().OrderByDescending(r => r.ListIndex).First();

            await SetStoreAvailabilityIndicator(newRow);
            // Only the sort indicator is changed here; no sort is triggered by this line.
            _grdContents.DisplayLayout.Bands[0].Columns["StoreAvailability"].SortIndicator = SortIndicator.Ascending;

            // With 12 rows the label reads LBL_CONTENTS followed by " (12 " + LBL_ENTRIES + ")".
            _lblContents.Text = CentralResource.LBL_CONTENTS + " (" + _grdContents.Rows.Count.ToString() + " " + CentralResource.LBL_ENTRIES + ")";

            if (_controller.CurrentWorksheet.Style == Convert.ToInt16(WorksheetStyle.BuyPlan) ||
                _controller.CurrentWorksheet.Style == Convert.ToInt16(WorksheetStyle.OrderingGuide) ||
                _controller.CurrentWorksheet.Style == Convert.ToInt16(WorksheetStyle.DiscountBuyPlan) ||
                _controller.CurrentWorksheet.Style == Convert.ToInt16(WorksheetStyle.PromoPlan)) {

                // When the lower panel is collapsed, the GMROI data is not loaded, which avoids
                // work for a hidden panel.
                if (!_spcWkshDetails.Panel2Collapsed) {
                    await LoadGMORIDataAsync();
                }
            }
        }

        private async Task SetStoreAvailabilityIndicator(UltraGridRow row) {
            // A row stays editable when StoreAvailability is 1, or when the data source kind
            // passes the planning-worksheet check for SalesPlanning or PurchaseOrderPlanning;
            // otherwise it is disabled.
            row.Activation = (Convert.ToInt16(row.Cells["StoreAvailability"].Value) == 1) ?
                Activation.AllowEdit : (currentDataSourceKind.IsKindOfWorksheet(DataSourceKind.SalesPlanning, DataSourceKind.PurchaseOrderPlanning)) ?
                Activation.AllowEdit :
                Activation.Disabled;                                                                        //  Don't disable if non-requisition

            if (Convert.ToInt16(row.Cells["StoreAvailability"].Value) == 0) {
                if (row.Cells.Exists("ItemLookupCode")) {
                    row.Cells["ItemLookupCode"].Appearance.BackColor = Color.Red;
                }
                else {
                    row.Cells[0].Appearance.BackColor = Color.Red;    //  if Lookup code not found, item code might not be loaded
                }
            }
            // This runs after the availability check, so a row with StoreAvailability 0 and ItemID
            // 0 ends up orange, not red. The cast needs ItemID to hold a boxed int.
            if ((int)row.Cells["ItemID"].Value == 0) {
                if (row.Cells.Exists("ItemLookupCode")) {
                    row.Cells["ItemLookupCode"].Appearance.BackColor = Color.Orange;
                }
                else {
                    row.Cells[0].Appearance.BackColor = Color.Orange;  //  if Lookup code not found, item code might not be loaded
                }
            }

            // This overrides the activation set above, so a row whose source store is unavailable
            // is disabled even for planning worksheets.
            if (row.Cells.Exists("SourceStoreAvailability") && Convert.ToInt16(row.Cells["SourceStoreAvailability"].Value) == 0) {
                row.Appearance.FontData.Strikeout = DefaultableBoolean.True;
                row.Activation = Activation.Disabled;
            }
            // Awaits a task that has already completed; none of the work above is asynchronous.
            await Task.FromResult(0);
        }


        private DataSourceKind currentDataSourceKind {
            get {
                // Only the first read looks at _context; later reads return the cached value, even
                // if the context is replaced.
                if (!_dsk.HasValue) {
                    // Throws an InvalidCastException if _context is not a PopUpDetailContext.
                    _dsk = ((PopUpDetailContext)(object)(_context)).DataSource;
                }
                return (DataSourceKind)_dsk;
            }
        }
        #endregion

        #region IWorksheetPODetailViewModel
        void IWorksheetPODetailViewModel.SetMasterReference(string masterRef) {
            // A null or empty reference adds nothing. Each non-empty call adds another label and
            // text box at the same fixed positions on the first tab page.
            if (!string.IsNullOrEmpty(masterRef)) {

                UltraLabel ultraLabel1 = new UltraLabel();
                ultraLabel1.Location = new Point(455, 80);
                ultraLabel1.Text = CentralResource.LBL_MASTER_REFERENCE;
                _ultraTabPageControl1.Controls.Add(ultraLabel1);

                UltraTextEditor txtMasterRef = new UltraTextEditor();
                txtMasterRef.Name = "txtMasterRef";
                txtMasterRef.ReadOnly = true;
                txtMasterRef.Location = new Point(568, 80);
                txtMasterRef.Width = 160;
                _ultraTabPageControl1.Controls.Add(txtMasterRef);

                txtMasterRef.Text = masterRef;
            }
        }

        async Task IWorksheetPODetailViewModel.RefreshOrderingGuidanceAsync() {
            if (_spcWkshDetails.Panel2Collapsed) {
                return;
            }
            // Guidance is reloaded only when the combo's selected index equals the numeric value
            // of GMROIViewOption.GMROI and the lower panel is open.
            if (_cmbGMROI.SelectedIndex != Convert.ToInt32(GMROIViewOption.GMROI)) {
                return;
            }
            await LoadGMORIDataAsync();
        }

        void IWorksheetPODetailViewModel.RefreshCultureForSelectedSupplier(int localeId) {
            // Only the Price and Extended columns take the new culture; the other grid columns
            // keep their current formatting.
            CultureInfo info = GlobalUtils.GetCultureInfo(localeId);
            _grdContents.DisplayLayout.Bands[0].Columns["Price"].FormatInfo = info;
            _grdContents.DisplayLayout.Bands[0].Columns["Extended"].FormatInfo = info;
        }

        public async Task FormatGridData(GMROIViewOption viewOption) {
            // Other view options return without changing the grid.
            if (viewOption == GMROIViewOption.GMROI) {
                await FormatOrderingGuidanceAsync();
            }
        }
        #endregion
    }
}
