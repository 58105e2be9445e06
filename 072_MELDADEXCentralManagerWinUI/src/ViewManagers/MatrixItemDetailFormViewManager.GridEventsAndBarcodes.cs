/*
 * Handles the matrix item detail form's grid events. It styles the component grid and builds the
 * quantity-view choices. It reorders the quantity grid's store tables when the display store
 * changes, and it adds and removes component items. Quantity edits are written back onto component
 * objects found through _controller. An attribute rename in a dimension grid is carried into the
 * component grid in three steps that share strOldAttribute: the old text is captured on entering
 * edit mode, applied on cell update, and cleared on deactivate. A static barcode id and name table
 * closes the file.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinMaskedEdit;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.WinUI.Extensions;
using MELDADEX.Central.Manager.WinUI.Forms;
using MELDADEX.Central.Models;
using MELDADEX.Central.Models.Enums;
using MELDADEX.Central.Models.Item;
using MELDADEX.APP.Resources;
using MELDADEX.Central.Manager.WinBase;
using MELDADEX.APP.Forms;
using ColumnStyle = Infragistics.Win.UltraWinGrid.ColumnStyle;

namespace MELDADEX.Central.Manager.WinUI.ViewManagers
{
    public sealed partial class MatrixItemDetailFormViewManager : IViewManager<MatrixItemDetailForm>, IMatrixItemDetailViewModel
    {
        /// <summary>
        /// The three dimension columns become drop-down lists only when the component grid already
        /// has rows; with an empty grid nothing is changed.
        /// </summary>
        private void FormatCompItemGrid()
        {
            //Format Component Items grid 
            if (_grdCompItem.Rows.Count > 0)
            {
                _grdCompItem.DisplayLayout.Bands[0].Columns["Dimension1"].Style = ColumnStyle.DropDownList;
                _grdCompItem.DisplayLayout.Bands[0].Columns["Dimension2"].Style = ColumnStyle.DropDownList;
                _grdCompItem.DisplayLayout.Bands[0].Columns["Dimension3"].Style = ColumnStyle.DropDownList;
            }
        }

        

        #region Quantity-View

        #region Data for the quantity view as per selection from the instance
        /// <summary>
        /// Creates the data for the quantity view according to the enum selection from the combo control
        /// </summary>
        public static DataTable QuantityView
        {
            // Builds a new table on every get, so separate callers never share rows. Each row
            // pairs the integer value of an enumQuantityView member with its name, in the order
            // OnHand, Committed, Available_Committed, Available, OnHand_Committed.
            get
            {
                // Both columns are added by name only, so they take the default string type and
                // the integer ID is stored as its text.
                DataTable _dtQuantityView = new DataTable() { Columns = { "ID", "Description" } };

                DataRow OnHand = _dtQuantityView.NewRow();
                OnHand["ID"] = Convert.ToInt32(enumQuantityView.OnHand);
                // Convert.ToString on an enum value gives the member name, so this row's
                // description is OnHand.
                OnHand["Description"] = Convert.ToString(enumQuantityView.OnHand);
                _dtQuantityView.Rows.Add(OnHand);

                DataRow Committed = _dtQuantityView.NewRow();
                Committed["ID"] = Convert.ToInt32(enumQuantityView.Committed);
                Committed["Description"] = Convert.ToString(enumQuantityView.Committed);
                _dtQuantityView.Rows.Add(Committed);

                DataRow AvailableCommitted = _dtQuantityView.NewRow();
                AvailableCommitted["ID"] = Convert.ToInt32(enumQuantityView.Available_Committed);
                AvailableCommitted["Description"] = Convert.ToString(enumQuantityView.Available_Committed);
                _dtQuantityView.Rows.Add(AvailableCommitted);

                DataRow Available = _dtQuantityView.NewRow();
                Available["ID"] = Convert.ToInt32(enumQuantityView.Available);
                Available["Description"] = Convert.ToString(enumQuantityView.Available);
                _dtQuantityView.Rows.Add(Available);

                DataRow OnHand_Committed = _dtQuantityView.NewRow();
                OnHand_Committed["ID"] = Convert.ToInt32(enumQuantityView.OnHand_Committed);
                OnHand_Committed["Description"] = Convert.ToString(enumQuantityView.OnHand_Committed);
                _dtQuantityView.Rows.Add(OnHand_Committed);

                return _dtQuantityView;
            }

        }
        #endregion
        #region Events

        #region On Selection of Display store
        /// <summary>
        /// Puts the table named after the selected store first in a new DataSet and appends the
        /// rest in their existing order, then rebinds the grid. For example, tables A, B, C with B
        /// selected become B, A, C.
        /// </summary>
        private async void OnStoresSelectionChanged(object sender, EventArgs e)
        {
            // Nothing has been bound yet, so there are no store tables to reorder.
            if (_grdQuantity.DataSource == null)
            {
                return;
            }

            string CurStore = Convert.ToString(_cmbDisplayStore.SelectedItem.DataValue);

            if (CurStore == null)
            {
                return;
            }
            DataSet objdataset = ((DataSet)_grdQuantity.DataSource);
            DataSet objdataset1 = new DataSet();
            DataTable objdatatable = objdataset.Tables[CurStore];
            // A DataTable can belong to only one DataSet at a time, so each table is removed from
            // the old set before it is added to the new one. Adding it first would throw.
            objdataset.Tables.Remove(CurStore);
            objdataset1.Tables.Add(objdatatable);
            // The count is read once, after the selected table is gone. Each pass takes index 0
            // because every removal shifts the remaining tables down.
            int iCount = objdataset.Tables.Count;
            for (int i = 0; i < iCount; i++)
            {
                DataTable objdatatable1 = objdataset.Tables[0];
                objdataset.Tables.RemoveAt(0);
                objdataset1.Tables.Add(objdatatable1);
            }
            _grdQuantity.DataSource = objdataset1;
            EnableQuantityGrid();
            // Runs after EnableQuantityGrid, so the store-group test is the last thing to set
            // _grdQuantity.Enabled.
            SetEnabelDisabelQuntityViewAsPerStoreGroup();

        }
        #endregion
        #region Enable Disable the quntitiy Grid as per store group
        /// <summary>
        /// The quantity grid is editable only when the selected store's data value, converted with
        /// ToInt, is found in the card view manager's StoreGroups.
        /// </summary>
        private void SetEnabelDisabelQuntityViewAsPerStoreGroup()
        {
            if (_cmbDisplayStore.SelectedItem.DataValue.ToInt().IsAssociatedStoreInSelectedStoreGroups(_cardViewManager.StoreGroups))
            {
                _grdQuantity.Enabled = true;
            }
            else
            {
                _grdQuantity.Enabled = false;
            }

        }
        #endregion

        #region Add Item Click
        /// <summary>
        /// Opens the component-selection dialog, owned by the form. On OK, each chosen item is
        /// handed to the controller, and every item it rejects shows its own message asking for a
        /// different item.
        /// </summary>
        private void btnAddItems_Click(object sender, EventArgs e)
        {
            LMAssCompItemSelectionForm frm = new LMAssCompItemSelectionForm(_context);
           
            frm.Owner = _form;
            if (frm.ShowDialog() == DialogResult.OK)
            {
                if (frm.ComponentItems != null)
                {
                    // Set before any item is added, so the flag is raised even if the controller
                    // rejects every item.
                    _PromptForSavetoViewQty = true;
                    foreach (ItemModel item in frm.ComponentItems)
                    {
                        if (!_controller.AddComponent(item))
                        {
                            MessageBox.Show(CentralResource.LBL_SELECT_DIFFITEM,
                                             CentralResource.LBL_CENTRAL_OPR_MANAGER,
                                             MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                        }

                    }

                }
            }

        }
        #endregion

        #region Remove Item Component Click

        /// <summary>
        /// Confirmation comes first. The active row is checked only after OK, so confirming with no
        /// active row does nothing.
        /// </summary>
        private void btnRemove_Click(object sender, EventArgs e)
        {

            DialogResult Result = MessageBox.Show(CentralResource.MSG_MATRIX_COMPONENT_REMOVE,
                                                  CentralResource.LBL_CENTRAL_OPR_MANAGER,
                                                  MessageBoxButtons.OKCancel,
                                                  MessageBoxIcon.Question
                                                 );
            if (Result == DialogResult.OK)
            {
                if (_grdCompItem.ActiveRow != null)
                {
                    Guid _rowSyncGuid;
                    // Only rows whose ICCSyncGuid parses as a Guid are logged with the controller
                    // as deleted. Rows without one are removed from the grid without logging.
                    if (Guid.TryParse(Convert.ToString(_grdCompItem.ActiveRow.Cells["ICCSyncGuid"].Value),out _rowSyncGuid))
                    {
                        _controller.LogDeletedComponent(_rowSyncGuid);
                    }
                    _grdCompItem.ActiveRow.Delete(true);
                    // Marking the card as changed and refreshing its save buttons lets this
                    // removal be saved with the card.
                    _cardViewManager.changeTracking.HasChanges = true;
                    _cardViewManager.changeTracking.RefreshSaveButtons();
                }
            }
        }
        #endregion

        #region Choose Column Click

        /// <summary>
        /// Opens the column chooser for the current context's ID. The component grid's column
        /// visibility is reapplied only on OK.
        /// </summary>
        private void btnChooseColms_Click(object sender, EventArgs e)
        {
            ChooseColumnsDetailContext objContext = new ChooseColumnsDetailContext();
            objContext.ID =_context.ID;
            ChooseColumnsForm frm = new ChooseColumnsForm(objContext);
                       
            
            if (frm.ShowDialog() == DialogResult.OK)
            {
                columns_Ok();
            }
        }

        /// <summary>
        /// Hides every column whose key matches a Description in extn.AvailableFields, then unhides
        /// the keys returned by ShowFieldsAsync. A column named in both lists therefore ends up
        /// visible. Names with no matching column key are ignored in both passes.
        /// </summary>
        private async void columns_Ok()
        {
            ArrayList aryShow = await ShowFieldsAsync();

            ArrayList aryAvail = extn.AvailableFields;
            // Keys are collected once so each name can be checked before indexing, and a name with
            // no column is never used as an index.
            List<string> scolumns = _grdCompItem.DisplayLayout.Bands[0].Columns.Cast<UltraGridColumn>().Select(col => col.Key).ToList();
            // The foreach casts each ArrayList element to DataRow, and its Description field is
            // taken as the column key.
            foreach (DataRow row in aryAvail)
            {

                if (scolumns.Contains(row["Description"].ToString()))
                    _grdCompItem.DisplayLayout.Bands[0].Columns[row["Description"].ToString()].Hidden = true;

            }

            foreach (string sItem in aryShow)
            {
                if (scolumns.Contains(sItem))
                {
                    _grdCompItem.DisplayLayout.Bands[0].Columns[sItem.ToString()].Hidden = false;
                }

            }
        }

        /// <summary>
        /// Wraps the string array from GetAppData in an ArrayList and keeps its order.
        /// </summary>
        public async Task<ArrayList> ShowFieldsAsync()
        {

            ArrayList aryShow = new ArrayList();
            string[] data = await _Column_controller.GetAppData();
            aryShow.AddRange(data);
            return aryShow;

        }


        #endregion


        #endregion
        /// <summary>
        /// The same store-group test that decides whether the quantity grid is enabled, exposed
        /// through the view-model interface for any store id.
        /// </summary>
        bool IMatrixItemDetailViewModel.IsValidStoreFromCurrentStoreGroups(int storeid)
        {
            return storeid.IsAssociatedStoreInSelectedStoreGroups(_cardViewManager.StoreGroups);
        }


        #endregion



        #region Events
        private void btnFilter_Click(object sender, EventArgs e)
        {

        }

        private void grdCompItem_CellListSelect(object sender, CellEventArgs e)
        {

        }

        /// <summary>
        /// Runs after a drop-down closes in the component grid. A department choice resets the
        /// row's category and loads a new category list for that row. A dimension choice copies the
        /// cell's displayed text into its value. Either way the save prompt flag is raised.
        /// </summary>
        private async void _grdCompItem_AfterCellListCloseUp(object sender, CellEventArgs e)
        {
            if (_grdCompItem.ActiveCell.Column.Key == "DepartmentID")
            {
                // Reads the DataValue of the item selected in the column's value list, which is
                // the chosen department id.
                var deptid = Convert.ToInt32(((ValueList)e.Cell.Column.ValueList).ValueListItems[e.Cell.Column.ValueList.SelectedItemIndex].DataValue);
                // The category is reset before the new list is loaded, so a category from the
                // previous department is not left on the row.
                _grdCompItem.Rows[_grdCompItem.ActiveRow.Index].Cells["CategoryID"].Value = 0;
                var CatList = new ValueList();
                // Entry 0 shown as <None> matches the reset value set just above, so the cell has
                // a valid entry before the controller's categories arrive.
                CatList.ValueListItems.Add(0, "<None>");
                foreach (var department in await _controller.OnDepartmentsSelectionChangedAsyncbyGrid(deptid))
                {
                    CatList.ValueListItems.Add(department.Id, department.Name);
                }

                // The list is attached to this one cell, not to the column, so other rows keep
                // their own category lists.
                _grdCompItem.Rows[_grdCompItem.ActiveRow.Index].Cells["CategoryID"].ValueList = CatList;

            }

            if (_grdCompItem.ActiveCell.Column.Key.Contains("Dimension"))
            {
                _grdCompItem.Rows[_grdCompItem.ActiveRow.Index].Cells[_grdCompItem.ActiveCell.Column.Key].Value = e.Cell.Text;
            }

            _PromptForSavetoViewQty = true;
        }

        /// <summary>
        /// Commits the edited row, then fetches the components that match the row's dimension
        /// values and the edited column. Each one gets the new quantity through
        /// AssignQtytoComponent. SubTotal is then adjusted by subtracting the cell's original
        /// value, when positive, and adding the new value.
        /// </summary>
        private void grdQuantity_AfterCellUpdate(object sender, CellEventArgs e)
        {
            _grdQuantity.PerformAction(UltraGridAction.CommitRow);
            UltraGridRow AddedRow = e.Cell.Row;
            // The edited column's header caption serves as the second or third dimension value,
            // depending on the dimension mode.
            var dimensionColumnName = e.Cell.Column.Header.Caption;
            IEnumerable<ItemClassComponenView> CompItem=null;
            // The store is taken by the combo's list index, the same index used into
            // _controller._ClassComponents when rows are initialised.
            var storeId = _cmbDisplayStore.SelectedItem.ListIndex;

            switch (_controller._dimensionMode)
            {
                case enumDimensionCount.One:
                    // With one dimension the row alone identifies the component, so the quantity
                    // is read from the Quantity column.
                    CompItem = _controller.GetComponentItem(storeId, Convert.ToString(AddedRow.Cells["Dimension1"].Value), "", "");
                   
                    if (CompItem != null)
                    {
                        foreach (ItemClassComponenView compItem in CompItem)
                        {
                            AssignQtytoComponent(compItem, Convert.ToDouble(AddedRow.Cells["Quantity"].Value));
                            // The handler is detached while SubTotal is written so that this
                            // update does not re-enter the method. It is attached again after each
                            // component.
                            _grdQuantity.AfterCellUpdate -= grdQuantity_AfterCellUpdate;
                            // DBNull counts as 0, and an original value of 0 or less is not
                            // subtracted.
                            if (Convert.ToDouble(_grdQuantity.ActiveCell.OriginalValue == DBNull.Value ? 0 : _grdQuantity.ActiveCell.OriginalValue) > 0)
                            {
                                // For example, SubTotal 10 with original 3 becomes 7 here, and
                                // adding a new quantity of 5 below gives 12.
                                AddedRow.Cells["SubTotal"].Value = Convert.ToDouble(AddedRow.Cells["SubTotal"].Value == DBNull.Value ? 0 : AddedRow.Cells["SubTotal"].Value) - Convert.ToDouble(_grdQuantity.ActiveCell.OriginalValue == DBNull.Value ? 0 : _grdQuantity.ActiveCell.OriginalValue);
                            }
                            AddedRow.Cells["SubTotal"].Value = Convert.ToDouble(AddedRow.Cells["SubTotal"].Value == DBNull.Value ? 0 : AddedRow.Cells["SubTotal"].Value) + Convert.ToDouble(AddedRow.Cells["Quantity"].Value);
                            _grdQuantity.AfterCellUpdate += grdQuantity_AfterCellUpdate;
                        }
                    }
                    break;
                case enumDimensionCount.Two:
                    // With two dimensions, the row gives Dimension1 and the column caption gives
                    // Dimension2. The quantity is read from the edited column itself.
                    CompItem = _controller.GetComponentItem(storeId, Convert.ToString(AddedRow.Cells["Dimension1"].Value), dimensionColumnName, "");
                    foreach (ItemClassComponenView compItem in CompItem)
                    {
                        AssignQtytoComponent(compItem, Convert.ToDouble(AddedRow.Cells[dimensionColumnName].Value));
                        if (Convert.ToDouble(_grdQuantity.ActiveCell.OriginalValue == DBNull.Value ? 0 : _grdQuantity.ActiveCell.OriginalValue) > 0)
                        {
                            AddedRow.Cells["SubTotal"].Value = Convert.ToDouble(AddedRow.Cells["SubTotal"].Value == DBNull.Value ? 0 : AddedRow.Cells["SubTotal"].Value) - Convert.ToDouble(_grdQuantity.ActiveCell.OriginalValue == DBNull.Value ? 0 : _grdQuantity.ActiveCell.OriginalValue);
                        }
                        AddedRow.Cells["SubTotal"].Value = Convert.ToDouble(AddedRow.Cells["SubTotal"].Value == DBNull.Value ? 0 : AddedRow.Cells["SubTotal"].Value) + Convert.ToDouble(AddedRow.Cells[dimensionColumnName].Value);
                    }
                    break;
                case enumDimensionCount.Three:
                    // With three dimensions, the row gives Dimension1 and Dimension2, and the
                    // column caption gives Dimension3.
                    CompItem = _controller.GetComponentItem(storeId, Convert.ToString(AddedRow.Cells["Dimension1"].Value), Convert.ToString(AddedRow.Cells["Dimension2"].Value), dimensionColumnName);
                    foreach (ItemClassComponenView compItem in CompItem)
                    {
                        AssignQtytoComponent(compItem, Convert.ToDouble(AddedRow.Cells[dimensionColumnName].Value));
                        if (Convert.ToDouble(_grdQuantity.ActiveCell.OriginalValue == DBNull.Value ? 0 : _grdQuantity.ActiveCell.OriginalValue) > 0)
                        {
                            AddedRow.Cells["SubTotal"].Value = Convert.ToDouble(AddedRow.Cells["SubTotal"].Value == DBNull.Value ? 0 : AddedRow.Cells["SubTotal"].Value) - Convert.ToDouble(_grdQuantity.ActiveCell.OriginalValue == DBNull.Value ? 0 : _grdQuantity.ActiveCell.OriginalValue);
                        }
                        AddedRow.Cells["SubTotal"].Value = Convert.ToDouble(AddedRow.Cells["SubTotal"].Value == DBNull.Value ? 0 : AddedRow.Cells["SubTotal"].Value) + Convert.ToDouble(AddedRow.Cells[dimensionColumnName].Value);
                    }
                    break;
            }
        }

        /// <summary>
        /// Runs for each quantity-grid row and gives each cell after the first two a mask editor. A
        /// cell that maps to an existing component gets the whole-number mask allowing a minus
        /// sign. Any other cell gets the decimal mask built from the window number setting.
        /// SubTotal cells keep their editor.
        /// </summary>
        private void GrdQuantity_InitializeRow(object sender, InitializeRowEventArgs e)
        {
            // Both editors are created once per row and shared by all of that row's cells.
            UltraMaskedEdit maskededitormaskwithnegative = new UltraMaskedEdit();
            maskededitormaskwithnegative.InputMask = "-nnnnnnnnnnn";
            maskededitormaskwithnegative.EditAs = EditAsType.Double;

            UltraMaskedEdit maskededitormaskwithdecimalnegative = new UltraMaskedEdit();
            maskededitormaskwithdecimalnegative.InputMask = "-" + FormHelper.GetWindowSetting_NumberMask(false);
            maskededitormaskwithdecimalnegative.EditAs = EditAsType.Double;
            int i = 0;
            string check = string.Empty;
            var storeId = _cmbDisplayStore.SelectedItem.ListIndex;
            IEnumerable<ItemClassComponenView> CompItem=null;
            foreach (UltraGridCell cell in e.Row.Cells)
            {

                // The first two cells get no mask editor; only the prompt character below is set
                // on them.
                if (i > 1)
                {
                    // Any key containing (none) is matched as the bare text (none).
                    string ssCol = cell.Column.Key.ToString().Contains("(none)") ? "(none)" : cell.Column.Key;
                    switch (_controller._dimensionMode)
                    {
                        case enumDimensionCount.One:
                            check = Convert.ToString(e.Row.Cells["Dimension1"].Value);
                            // Compares each component's trimmed Dimension1 with the row's
                            // Dimension1, so a row Red matches components whose Dimension1 is Red.
                            CompItem = _controller._ClassComponents[storeId].Where(d => d.Dimension1.ToString().Trim() == check).ToList();
                            break;
                        case enumDimensionCount.Two:
                            check = Convert.ToString(e.Row.Cells["Dimension1"].Value) + " " + Convert.ToString(ssCol);
                            // The two values are joined with a space. For example, row Red and
                            // column L give Red L, which is compared with Dimension1, a space and
                            // Dimension2 for each component.
                            CompItem = _controller._ClassComponents[storeId].Where(d => d.Dimension1 + " " + d.Dimension2 == Convert.ToString(check).Trim()).ToList();
                            break;
                        case enumDimensionCount.Three:
                            check = Convert.ToString(e.Row.Cells["Dimension1"].Value) + " " + Convert.ToString(e.Row.Cells["Dimension2"].Value) + " " + Convert.ToString(ssCol);
                            // Three values are joined the same way, and here neither side is
                            // trimmed.
                            CompItem = _controller._ClassComponents[storeId].Where(d => d.Dimension1 + " " + d.Dimension2 + " " + d.Dimension3 == check).ToList();
                            break;
                    }
                    if (!cell.Column.Key.ToString().Contains("SubTotal"))
                    {
                        if (CompItem != null && CompItem.Any())
                        {
                            e.Row.Cells[cell.Column.Key].EditorComponent = maskededitormaskwithnegative;
                        }
                        else
                        {
                            e.Row.Cells[cell.Column.Key].EditorComponent = maskededitormaskwithdecimalnegative;
                        }
                    }
                    // MaskDisplayMode and PromptChar belong to the column, so setting them through
                    // a cell changes the whole column each time.
                    e.Row.Cells[cell.Column.Key].Column.MaskDisplayMode = MaskMode.IncludeLiterals;
                }

                e.Row.Cells[cell.Column.Key].Column.PromptChar = ' ';
                i++;
            }
        }

        /// <summary>
        /// Only the OnHand and Committed views write back. In any other quantity view the component
        /// is left unchanged.
        /// </summary>
        private void AssignQtytoComponent(ItemClassComponenView compItem, double Quantity)
        {

            switch (_DisplayQtyView)
            {
                case enumQuantityView.OnHand:
                    compItem.Quantity = Convert.ToDouble(Quantity);
                    break;
                case enumQuantityView.Committed:
                    compItem.QuantityCommitted = Quantity;
                    break;
            }
        }
        #endregion

        //  Resolved #5992 - updating components in the grid doesn't update the underlying component
        #region Component Grid Update
        private void GrdDimension_BeforeCellDeactivate(object sender, CancelEventArgs e)
        {
            // Clearing the remembered attribute when a cell is left makes the next edit capture a
            // fresh old value.
            strOldAttribute = "";
        }

        private void Grid_BeforeEnterEditMode(object sender, CancelEventArgs e)
        {
            //if in editing
            UltraGrid tgrid = (UltraGrid)sender;
            // The old Attribute text is captured only when none is held, so a value already
            // captured for this edit is not overwritten.
            if (tgrid.ActiveCell.Column.Key == "Attribute" && strOldAttribute == "")
            {
                strOldAttribute = Convert.ToString(tgrid.ActiveCell.Value);
            }
        }

        /// <summary>
        /// When an Attribute in the first dimension grid is renamed, every component row whose
        /// Dimension1 equals the old text gets the new text. For example, old Red and new Crimson
        /// rewrites all Red rows. An empty captured value skips the rename. The captured value is
        /// cleared after every update.
        /// </summary>
        private void Grid_AfterCellUpdate1(object sender, CellEventArgs e)
        {
            if (e.Cell.Column.Key == "Attribute")
            {
                _PromptForSavetoViewQty = true;
                if (_grdCompItem.Rows.Count > 0 && strOldAttribute != "")
                {
                    for (int i = 0; i <= _grdCompItem.Rows.Count - 1; i++)
                    {
                        if (Convert.ToString(_grdCompItem.Rows[i].Cells["Dimension1"].Value) == strOldAttribute)
                        {
                            _grdCompItem.Rows[i].Cells["Dimension1"].Value = Convert.ToString(e.Cell.Value);
                        }
                    }
                }
                SetDesign_grdCompItem();
            }
            strOldAttribute = "";
        }

        /// <summary>
        /// Same steps as the first-dimension handler, applied to Dimension2.
        /// </summary>
        private void Grid_AfterCellUpdate2(object sender, CellEventArgs e)
        {
            if (e.Cell.Column.Key == "Attribute")
            {
                _PromptForSavetoViewQty = true;
                if (_grdCompItem.Rows.Count > 0 && strOldAttribute != "")
                {
                    for (int i = 0; i <= _grdCompItem.Rows.Count - 1; i++)
                    {
                        if (Convert.ToString(_grdCompItem.Rows[i].Cells["Dimension2"].Value) == strOldAttribute)
                        {
                            _grdCompItem.Rows[i].Cells["Dimension2"].Value = Convert.ToString(e.Cell.Value);
                        }
                    }
                }
                SetDesign_grdCompItem();
            }
            strOldAttribute = "";
        }


        /// <summary>
        /// Same steps as the first-dimension handler, applied to Dimension3.
        /// </summary>
        private void Grid_AfterCellUpdate3(object sender, CellEventArgs e)
        {
            if (e.Cell.Column.Key == "Attribute")
            {
                _PromptForSavetoViewQty = true;
                if (_grdCompItem.Rows.Count > 0 && strOldAttribute != "")
                {
                    for (int i = 0; i <= _grdCompItem.Rows.Count - 1; i++)
                    {
                        if (Convert.ToString(_grdCompItem.Rows[i].Cells["Dimension3"].Value) == strOldAttribute)
                        {
                            _grdCompItem.Rows[i].Cells["Dimension3"].Value = Convert.ToString(e.Cell.Value);
                        }
                    }
                }
                SetDesign_grdCompItem();
            }
            strOldAttribute = "";
        }
#endregion

        #region Store Tax Tab

        /// <summary>
        /// After a store tax cell changes, reads the row's StoreID, ItemID and ItemDynamicID, then
        /// sends them with the column key and the selected list value to the controller. It stops
        /// early if nothing is selected, the row is not a DataRowView, or the value is -1.
        /// </summary>
        private async void OnAfterStoreTaxTabCellUpdate(object sender, CellEventArgs e)
        {
            if (((ValueList)e.Cell.ValueListResolved).SelectedItem == null)
            {
                return;
            }

            var modifiedRow = e.Cell.Row.ListObject as DataRowView;
            if (modifiedRow == null)
            {
                return;
            }

            // These direct casts unbox, so the fields must hold int values; any other type throws
            // InvalidCastException.
            var storeId = (int)modifiedRow["StoreID"];
            var itemId = (int)modifiedRow["ItemID"];
            var itemDynamicId = (int)modifiedRow["ItemDynamicID"];
            // This selected list item's DataValue is the value passed on to the controller.
            object oldTaxVal = ((ValueListItem)((ValueList)e.Cell.ValueListResolved).SelectedItem).DataValue;

            if (oldTaxVal == "") { return; }
            // A value of -1 ends the handler without calling the controller.
            if (Convert.ToInt32(oldTaxVal) == -1)
            {
                return;
            }

            await _controller.OnUpdateItemDynamicFieldForStoreTaxAsync(e.Cell.Column.Key, storeId, itemId, itemDynamicId, oldTaxVal);
        }
        #endregion

        #region Barcodes

        /// <summary>
        /// Barcode types with ids 0 through 15 in order, id 0 being NONE. The ids are int literals
        /// passed through GetIdAndName.
        /// </summary>
        public static readonly IdAndName[] Barcodes =
        {
            GetIdAndName(0, "NONE"),
            GetIdAndName(1, "2 of 5"),
            GetIdAndName(2, "Interleaved 2 of 5"),
            GetIdAndName(3, "3 of 9"),
            GetIdAndName(4, "Codabar"),
            GetIdAndName(5, "3 of 9 (extended)"),

            GetIdAndName(6, "Code 128A"),
            GetIdAndName(7, "Code 128B"),
            GetIdAndName(8, "Code 128C"),

            GetIdAndName(9, "UPCA"),
            GetIdAndName(10, "MSI Plessey"),
            GetIdAndName(11, "Code 93"),
            GetIdAndName(12, "Extended Code 93"),
            GetIdAndName(13, "EAN 13"),
            GetIdAndName(14, "EAN 8"),
            GetIdAndName(15, "Postnet"),

        };

        /// <summary>
        /// Boxes the id and unboxes it as int, which works only when T is int. Any other struct
        /// type throws InvalidCastException at run time.
        /// </summary>
        private static IdAndName GetIdAndName<T>(T id, string text) where T : struct
        {
            return new IdAndName((int)(object)id, text);
        }
        #endregion
    }
}
