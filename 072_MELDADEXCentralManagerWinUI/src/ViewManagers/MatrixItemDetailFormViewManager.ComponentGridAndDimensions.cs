/*
 * Sets up the component-item grid of the matrix item detail form and wires the form's load
 * sequence and event handlers. On load, the controller is initialised, store groups are set up,
 * dimension titles and attribute tables are fetched into _dimensions, and the controller builds
 * the dimension components; grid, context-menu and dimension-grid handlers are attached only after
 * those awaited steps. SetDesign_grdCompItem needs _dimensions to hold attribute tables already,
 * because it turns each Dimension column into a drop-down fed from them and builds department and
 * per-row category lists. Dimension controls open modal dialogs for searching and saving dimension
 * sets, and deleting a dimension clears its attributes and the controller's components.
 */
using MELDADEX.Central.Manager.UiControllers;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.WinBase;
using MELDADEX.Central.Manager.WinUI.Forms;
using MELDADEX.Central.Manager.WinUI.UserControls;
using MELDADEX.Central.Models;
using MELDADEX.RMSPOP.Common;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinMaskedEdit;
using Infragistics.Win.UltraWinToolbars;
using MELDADEX.APP.Common;
using MELDADEX.APP.Forms;
using MELDADEX.APP.Resources;
using ColumnStyle = Infragistics.Win.UltraWinGrid.ColumnStyle;
namespace MELDADEX.Central.Manager.WinUI.ViewManagers
{
    public sealed partial class MatrixItemDetailFormViewManager : IViewManager<MatrixItemDetailForm>, IMatrixItemDetailViewModel
    {
        /// <summary>
        /// Returns the grid-level value list named after the dimension column, creating it on first
        /// use. On later calls the same list object is emptied and refilled, so columns already
        /// bound to it see the new attributes. Each row's Attribute field is both the stored value
        /// and the display text, so a cell holds the attribute string itself. An empty table gives
        /// an empty list.
        /// </summary>
        private ValueList getValueList(string dimName, DataTable dtAttribute)
        {
            if (!_grdCompItem.DisplayLayout.ValueLists.Exists(dimName))
            {
                ValueList vlist = _grdCompItem.DisplayLayout.ValueLists.Add(dimName);
                foreach (DataRow drAttr in dtAttribute.Rows)
                {
                    vlist.ValueListItems.Add(Convert.ToString(drAttr["Attribute"]), Convert.ToString(drAttr["Attribute"]));
                }
                return vlist;
            }
            else
            {
                ValueList vlist = _grdCompItem.DisplayLayout.ValueLists[dimName];
                int totCnt = vlist.ValueListItems.Count;
                // Removes index 0 once per original item; totCnt is read first because Count
                // shrinks with each removal.
                for (int i = 0; i < totCnt; i++)
                {
                    vlist.ValueListItems.Remove(0);
                }
                foreach (DataRow drAttr in dtAttribute.Rows)
                {
                    vlist.ValueListItems.Add(Convert.ToString(drAttr["Attribute"]), Convert.ToString(drAttr["Attribute"]));
                }
                return vlist;
            }
        }
        /// <summary>
        /// Walks every column of the first band, giving known keys captions, lengths, masks and
        /// editors and hiding any key not listed, then runs columns_Ok and gives each row its own
        /// category list. When all three Dimension columns are present, _dimensions must hold at
        /// least three entries with loaded attribute tables, since indexes 0, 1 and 2 are read
        /// directly.
        /// </summary>
        private async System.Threading.Tasks.Task SetDesign_grdCompItem()
        {
            Color _color = Color.FromArgb(239, 239, 239);

            foreach (UltraGridColumn col in _grdCompItem.DisplayLayout.Bands[0].Columns)
            {
                switch (col.Key)
                {
                    case "Dimension1":
                        col.Header.Caption = CentralResource.LBL_DIMENSION_1;
                        col.Style = ColumnStyle.DropDownList;
                        // Dimension columns index _dimensions by position, so Dimension2 reads the
                        // second entry's first attribute table.
                        col.ValueList = getValueList(col.Key, _dimensions[0].DimensionAttributes.Tables[0]);
                        col.MaxLength = 30;
                        break;
                    case "Dimension2":
                        col.Header.Caption = CentralResource.LBL_DIMENSION_2;
                        col.Style = ColumnStyle.DropDownList;
                        col.ValueList = getValueList(col.Key, _dimensions[1].DimensionAttributes.Tables[0]);
                        col.MaxLength = 30;
                        break;
                    case "Dimension3":
                        col.Header.Caption = CentralResource.LBL_DIMENSION_3;
                        col.Style = ColumnStyle.DropDownList;
                        col.ValueList = getValueList(col.Key, _dimensions[2].DimensionAttributes.Tables[0]);
                        col.MaxLength = 30;
                        break;
                    case "ItemLookupCode":
                        col.MaxLength = 25;
                        col.Header.Caption = AppResource.LBL_LOOKUP_CODE;
                        break;
                    case "Description":
                        col.Header.Caption = AppResource.TENDER_COLUMN_DESC;
                        col.MaxLength = 30;
                        break;
                    // Key and sync identifier columns stay in the bound data but are hidden from
                    // the user.
                    case "ItemID":
                    case "ID":
                    case "ItemSyncGuid":
                    case "ICCSyncGuid":
                        col.Hidden = true;
                        break;
                    case "Cost":
                    case "MSRP":
                    case "PriceA":
                    case "PriceB":
                    case "PriceC":
                        // The mask allows up to fifteen integer digits and two decimals, and "c"
                        // shows the value in the current culture's currency format. These columns
                        // are set up but hidden here.
                        col.MaskInput = "nnnnnnnnnnnnnnn.nn";
                        col.Format = "c";
                        col.MaskDisplayMode = MaskMode.IncludeLiterals;
                        col.PromptChar = ' ';
                        col.Hidden = true;
                        break;
                    case "SalePrice":
                        col.Header.Caption = AppResource.ITEMPRICING_LBL_SALEPRICE;
                        col.Format = "c";
                        col.MaskInput = "nnnnnnnnnnnnnnn.nn";
                        col.Hidden = true;
                        break;
                    case "SaleStartDate":
                        col.Header.Caption = AppResource.LOTMATRIX_PREV_SALE_ST_DATE;
                        col.Format = FormHelper.GetShortDateFormat();
                        col.Style = ColumnStyle.DateTime;
                        // Empty NullText together with Nullable.Null lets a cleared date be stored
                        // as null and shown blank.
                        col.NullText = "";
                        col.Nullable = Infragistics.Win.UltraWinGrid.Nullable.Null;
                        col.CellActivation = Activation.AllowEdit;
                        col.Hidden = true;
                        break;
                    case "SaleEndDate":
                        col.Header.Caption = AppResource.LOTMATRIX_PREV_SALE_END_DATE;
                        col.Format = FormHelper.GetShortDateFormat();
                        col.Style = ColumnStyle.DateTime;
                        col.NullText = "";
                        col.Nullable = Infragistics.Win.UltraWinGrid.Nullable.Null;
                        col.CellActivation = Activation.AllowEdit;
                        col.Hidden = true;
                        break;
                    case "ProfitMargin":
                        col.Header.Caption = AppResource.LBL_PROFITMARGIN;
                        // "p" formats as a percentage, so 0.25 displays as 25%.
                        col.Format = "p";
                        col.Hidden = true;
                        break;
                    // Price is the only one of the money columns left visible by this switch.
                    case "Price":
                        col.MaskInput = "nnnnnnnnnnnnnnn.nn";
                        col.Format = "c";
                        col.MaskDisplayMode = MaskMode.IncludeLiterals;
                        col.PromptChar = ' ';
                        col.Header.Caption = AppResource.Val_ITEM_PRICE;
                        break;
                    case "BarcodeFormat":
                        col.Header.Caption = AppResource.ITEM_BARCODE_CAPTION;
                        col.CellActivation = Activation.AllowEdit;
                        col.Style = ColumnStyle.DropDownList;
                        // The barcode list is built once per grid layout; when it already exists,
                        // the column's ValueList is not reassigned here and the column keeps
                        // whatever list it already holds.
                        if (!_grdCompItem.DisplayLayout.ValueLists.Exists("BarcodeFormat"))
                        {
                            var barcodeVL = _grdCompItem.DisplayLayout.ValueLists.Add("BarcodeFormat");
                            var barcodes = Barcodes;

                            for (var index = 0; index < barcodes.Length; index++)
                            {
                                var barcode = barcodes[index];
                                barcodeVL.ValueListItems.Add(barcode.Id, barcode.Name);
                            }

                            col.ValueList = barcodeVL;
                        }
                        break;
                    case "DepartmentID":
                        col.Header.Caption = AppResource.COL_CAP_DEPT;
                        col.CellActivation = Activation.AllowEdit;
                        col.Style = Infragistics.Win.UltraWinGrid.ColumnStyle.DropDownList;
                        if (!_grdCompItem.DisplayLayout.ValueLists.Exists("Departments"))
                        {
                            var deptVL = _grdCompItem.DisplayLayout.ValueLists.Add("Departments");
                            // Id 0 is used for "<None>", and the other entries come from the
                            // department combo's data source, which must be an IdAndName array or
                            // the cast throws.
                            deptVL.ValueListItems.Add(0, "<None>");
                            var departments = (IdAndName[])_cmbDepartment.DataSource;
                            for (var index = 0; index < departments.Length; index++)
                            {
                                var dep = departments[index];
                                deptVL.ValueListItems.Add(dep.Id, dep.Name);
                            }

                            col.ValueList = deptVL;
                        }
                        break;
                    case "CategoryID":
                        col.Header.Caption = AppResource.FLD_ITEM_CAT;
                        col.CellActivation = Activation.AllowEdit;
                        col.Style = Infragistics.Win.UltraWinGrid.ColumnStyle.DropDownList;
                        if (!_grdCompItem.DisplayLayout.ValueLists.Exists("Categories"))
                        {
                            var CatList = _grdCompItem.DisplayLayout.ValueLists.Add("Categories");
                            CatList.ValueListItems.Add(0, "<None>");
                            // This shared category list is filled for the department of the first
                            // data row only, via getDeptID; the per-row lists assigned after
                            // columns_Ok replace it cell by cell.
                            var _categories = await GetCatagoriesasync(getDeptID());

                            int _dptCnt = _categories.Length;

                            for (int i = 0; i < _dptCnt; i++)
                            {
                                var cat = _categories[i] as IdAndName;
                                CatList.ValueListItems.Add(cat.Id, cat.Name);
                            }
                            col.ValueList = CatList;
                        }
                        break;
                    default:
                        col.Hidden = true;
                        break;
                }
            }
            columns_Ok();

            // Each row gets a new, unnamed value list of categories for its own department, so
            // rows in different departments offer different choices. This makes one awaited
            // controller call per row, one after another.
            foreach (UltraGridRow row in _grdCompItem.Rows)
            {
                // The value goes through a string first; a null or DBNull cell becomes an empty
                // string, which Convert.ToInt32 rejects with a FormatException.
                int dpt = Convert.ToInt32(Convert.ToString(row.Cells["DepartmentID"].Value));
                var CatList = new ValueList();
                CatList.ValueListItems.Add(0, "<None>");
                var _categories = await _controller.OnDepartmentsSelectionChangedAsyncbyGrid(dpt);
                int _dptCnt = _categories.Length;

                for (int i = 0; i < _dptCnt; i++)
                {
                    var cat = _categories[i] as IdAndName;
                    CatList.ValueListItems.Add(cat.Id, cat.Name);
                }
                row.Cells["CategoryID"].ValueList = CatList;
            }
        }

        /// <summary>
        /// Passes the department id straight to the controller's category lookup and returns its
        /// array.
        /// </summary>
        private async Task<IdAndName[]> GetCatagoriesasync(int DeptID)
        {
            return await _controller.GetCatagory(DeptID);
        }

        /// <summary>
        /// Reads DepartmentID from the first row of the grid's first data table, returning 0 when
        /// there are no rows or the value cannot be converted. The cast of DataSource to DataSet
        /// and the Tables[0] lookup run outside the try, so a different source type or an empty
        /// DataSet throws.
        /// </summary>
        private int getDeptID()
        {
            int deptid = 0;
            DataTable dt = ((DataSet)_grdCompItem.DataSource).Tables[0];
            try
            {

                if (dt != null & dt.Rows.Count > 0)
                    deptid = Convert.ToInt32(Convert.ToString(dt.Rows[0]["DepartmentID"]));
            }
            catch (Exception)
            { deptid = 0; }
            return deptid;
        }
        #region IMatrixItemDetailViewModel Members

        /// <summary>
        /// Setting the view rebinds the quantity grid, refreshes it and then re-evaluates whether
        /// it is enabled, in that order.
        /// </summary>
        DataSet IMatrixItemDetailViewModel.QuantitView
        {
            get { return (DataSet)_grdQuantity.DataSource; }
            set
            {
                _grdQuantity.DataSource = value;
                _grdQuantity.Refresh();
                EnableQuantityGrid();
            }

        }
        /// <summary>
        /// Exposes the same array that GetDimensionAsync fills and SetDesign_grdCompItem indexes;
        /// the setter replaces that reference.
        /// </summary>
        IDimensionData[] IMatrixItemDetailViewModel.Dimensions
        {
            get { return _dimensions; }
            set { _dimensions = value; }
        }

        UltraComboEditor IMatrixItemDetailViewModel.cmbDisplayQty
        {
            get { return _cmbDisplayQty; }
        }

        #endregion

        #region Event Handlers

        private void OnButtonCreateComponentsClick(object sender, EventArgs e)
        {
            CreateComponents();
        }


        /// <summary>
        /// Stores the context that OnformLoad reads and returns this instance so the call can be
        /// chained; it has to run before the form's Load event.
        /// </summary>
        public MatrixItemDetailFormViewManager SetContext(ItemDetailContext context)
        {
            _context = context;
            return this;
        }

        private async void OnDepartmentsSelectionChanged(object sender, EventArgs e)
        {

            await _controller.OnDepartmentsSelectionChangedAsync();
        }

        /// <summary>
        /// Order matters: the controller is initialised with _context first, dimension attributes
        /// are loaded before dimension components, and handlers are attached only after those
        /// awaits complete.
        /// </summary>
        private async void OnformLoad(object sender, EventArgs e)
        {
            await _controller.InitializeAsync(this, _context);
            #region Set default detail
            // The DetailContext instance only supplies the property name "ID" through nameof.
            var context = new DetailContext();
            await _cardViewManager.InitialiseStoreGroupsAsync(this._controller, _context.ID, null, nameof(context.ID), null);
            #endregion
            await GetDimensionAsync();
            await GetDimensionComponentAsync();
            _cardViewManager.ToolBar.Tools["REFRESH"].SharedProps.Visible = false;
            _grdCompItem.AfterCellListCloseUp += _grdCompItem_AfterCellListCloseUp;
            _grdCompItem.CellDataError += _grdCompItem_CellDataError;
            _grdCompItem.KeyUp += _grdCompItem_KeyUp;
            _grdCompItem.MouseUp += _grdCompItem_MouseUp;
            _cmItemComponent.ItemClicked += CmItemComponent_ItemClicked;
            _cmItemComponent.Items.Add(_CopyContextMenuItem);
            _cmItemComponent.Items.Add(_PasteAllContextMenuItem);

            _ctlDimension1.Grid.AfterCellUpdate += Grid_AfterCellUpdate1;
            _ctlDimension2.Grid.AfterCellUpdate += Grid_AfterCellUpdate2;
            _ctlDimension3.Grid.AfterCellUpdate += Grid_AfterCellUpdate3;
            _ctlDimension1.Grid.BeforeEnterEditMode += Grid_BeforeEnterEditMode;
            _ctlDimension2.Grid.BeforeEnterEditMode += Grid_BeforeEnterEditMode;
            _ctlDimension3.Grid.BeforeEnterEditMode += Grid_BeforeEnterEditMode;
            _ctlDimension1.Grid.BeforeCellDeactivate += GrdDimension_BeforeCellDeactivate;
            _ctlDimension2.Grid.BeforeCellDeactivate += GrdDimension_BeforeCellDeactivate;
            _ctlDimension3.Grid.BeforeCellDeactivate += GrdDimension_BeforeCellDeactivate;

            // Freshly loaded dimensions are marked unchanged; search and delete set the first
            // control's flag again.
            if (_dimensions.Length > 0)
            {
                this._ctlDimension1.DimensionChanged = false;
                this._ctlDimension2.DimensionChanged = false;
                this._ctlDimension3.DimensionChanged = false;

            }
            // For an existing item, _PromptForSavetoViewQty is cleared before FillQuantityView
            // runs.
            if (!_context.IsNew)
            {
                _PromptForSavetoViewQty = false;
                await FillQuantityView();
            }
            // The caption gets ": NEW" for new or copied items, otherwise ":- " followed by the
            // lookup code, for example ":- ABC123".
            if (_context.IsNew || _context.IsCopy)
            {
                _form.Text += ":" + " NEW";
            }
            else
            {
                _form.Text += ":" + "- " + _txtLookupCode.Text;
            }

            this._controller.InitSyncStores();

        }

        /// <summary>
        /// On a right click, finds the cell under the pointer. Only a Description cell records its
        /// raw text and opens the copy/paste menu at that point; clicks on headers or empty space
        /// yield no cell and do nothing.
        /// </summary>
        private void _grdCompItem_MouseUp(object sender, MouseEventArgs e)
        {
            Point _mousePosition = new Point(e.X, e.Y);
            if (e.Button == MouseButtons.Right)
            {
                Point point = new Point(e.X, e.Y);
                UIElement _uiElement = (sender as UltraGrid).DisplayLayout.UIElement;
                UltraGridCell _currentCell = _uiElement.ElementFromPoint(point).GetContext(typeof(UltraGridCell)) as UltraGridCell;
                if (_currentCell != null)
                {
                    if (_currentCell.Column.Key == "Description")
                    {
                        _selectedDescription = _currentCell.GetText(MaskMode.Raw);
                        _cmItemComponent.Show(_grdCompItem, _mousePosition);
                    }
                    //Issue 7215: For Copying description to other items in the matrix
                }
            }
        }
        /// <summary>
        /// Dispatches on the clicked item's text compared with the menu constants. Copy keeps the
        /// last right-clicked description, and Paste All hands the copied text to the controller to
        /// apply across the matrix. Paste All before any Copy passes whatever _copiedDescription
        /// holds at that moment.
        /// </summary>
        private void CmItemComponent_ItemClicked(object sender, EventArgs e)
        {
            var item = e as ToolStripItemClickedEventArgs;
            if (item != null)
            {
                switch (item.ClickedItem.Text)
                {
                    case _CopyContextMenuItem:
                        _copiedDescription = _selectedDescription;
                        break;
                    case _PasteAllContextMenuItem:
                        _controller.CopyDescriptionToAll(_copiedDescription);
                        break;
                    default:
                        break;
                }

            }
        }
        /// <summary>
        /// Up and Down move one row and then step to the next element through grid actions. Marking
        /// the key handled and suppressed keeps it from further default processing.
        /// </summary>
        private void _grdCompItem_KeyUp(object sender, KeyEventArgs e)
        {
            UltraGrid grd = sender as UltraGrid;

            switch (e.KeyCode)
            {
                case Keys.Up: //On press of UP Arrow key
                    e.Handled = true;
                    e.SuppressKeyPress = true;
                    grd.PerformAction(UltraGridAction.AboveCell);
                    grd.PerformAction(UltraGridAction.NextElement);
                    break;
                case Keys.Down: //On press of Down Arrow key
                    e.Handled = true;
                    e.SuppressKeyPress = true;
                    grd.PerformAction(UltraGridAction.BelowCell);
                    grd.PerformAction(UltraGridAction.NextElement);
                    break;
            }
        }
        /// <summary>
        /// For Dimension columns a data error is swallowed: no error event is raised, the edited
        /// value is not restored, and the cell leaves edit mode. Other columns keep the grid's
        /// default handling. This reads ActiveCell, so an active cell must exist when the error
        /// fires.
        /// </summary>
        private void _grdCompItem_CellDataError(object sender, CellDataErrorEventArgs e)
        {
            if (_grdCompItem.ActiveCell.Column.Key.Contains("Dimension"))
            {
                e.RaiseErrorEvent = false;
                e.RestoreOriginalValue = false;
                e.StayInEditMode = false;
            }
        }
        #endregion

        /// <summary>
        /// Gets the dimensions
        /// </summary>
        private async System.Threading.Tasks.Task GetDimensionAsync()
        {
            // The dimension count is computed once and cached in DCount. Up to three dimensions
            // are filled, each with its title and attribute set from the controller, mapping
            // dimension numbers 1 to 3 onto array slots 0 to 2.
            if (DCount == 0)
                DCount = getDimensionCount();

            if (DCount >= 1)
            {
                _dimensions[0].DimensionText = _controller.GetTitle(1);
                _dimensions[0].DimensionAttributes = await _controller.GetDimensionAtrributes(1);
            }
            if (DCount >= 2)
            {
                _dimensions[1].DimensionText = _controller.GetTitle(2);
                _dimensions[1].DimensionAttributes = await _controller.GetDimensionAtrributes(2);
            }
            if (DCount >= 3)
            {
                _dimensions[2].DimensionText = _controller.GetTitle(3);
                _dimensions[2].DimensionAttributes = await _controller.GetDimensionAtrributes(3);
            }
        }

        private async System.Threading.Tasks.Task GetDimensionComponentAsync()
        {
            await _controller.GetDimensionComponent();
        }

        /// <summary>
        /// Clears the sending control's title and empties the rows of its attribute table in place,
        /// then assigns the table back and clears the controller's dimension components. It sets
        /// _PromptForSavetoViewQty and the first control's DimensionChanged flag whichever control
        /// sent the event.
        /// </summary>
        private void OnDimensionDelete(object sender, DimensionEventArgs e)
        {
            _PromptForSavetoViewQty = true;
            this._ctlDimension1.DimensionChanged = true;
            (sender as DimensionControl).DimensionText = null;
            DataSet _dsDim = new DataSet();
            _dsDim = (sender as DimensionControl).DimensionAttributes;
            _dsDim.Tables[0].Rows.Clear();
            (sender as DimensionControl).DimensionAttributes = _dsDim;
            _controller.ClearDimensionComponent();
        }
        private void OnDimensionSearch(object sender, DimensionEventArgs e)
        {
            try
            {
                _PromptForSavetoViewQty = true;
                this._ctlDimension1.DimensionChanged = true;
                // The control's Tag holds the dimension number, converted to int so the dialog
                // knows which dimension it works on; the dialog is modal and owned by the form.
                DimensionSetListForm frm = new DimensionSetListForm(new DimensionDetailContext() { DimensionsController = this._controller, ID = Convert.ToInt32((sender as DimensionControl).Tag) });
                frm.Owner = _form;
                frm.ShowDialog();

            }
            catch (Exception ex) { throw ex; }
        }
        private void OnDimensionSave(object sender, DimensionEventArgs e)
        {
            try
            {
                // Passes the control's current title and attribute set, with its dimension number
                // from Tag, to a modal naming dialog owned by the form.
                int _dim = Convert.ToInt32((sender as DimensionControl).Tag);
                var form = new DimensionSetNameForm(new DimensionDetailContext() { DimensionsController = this._controller, ID = _dim, DimensionText = (sender as DimensionControl).DimensionText, DimensionAttributes = (sender as DimensionControl).DimensionAttributes });
                form.Owner = _form;
                form.ShowDialog();
            }
            catch (Exception ex) { throw ex; }
        }

    }
}
