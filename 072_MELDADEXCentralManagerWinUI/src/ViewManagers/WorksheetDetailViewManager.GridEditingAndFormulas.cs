/*
 * Handles editing in the worksheet detail grids. It checks the LowerBound/UpperBound pair before a
 * cell update, keeps the recipient-stores table in step with ChooseStoresForm, and applies price
 * formulas from FormulaDetailForm through calculateNewAmt. It also provides Copy/Paste through a
 * context menu and deletes rows from the contents and charges grids, queuing their IDs with
 * _controller. _form_Load must build the menu before ContextMenuClick runs, because the handler
 * enables Paste items by index. Copy records the column's type name in strDatatypeForPest, and
 * both Paste commands read that value, so Copy has to run first. The row ID collected before a
 * grid deletion becomes the value queued for deletion afterwards.
 */
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using MELDADEX.APP.DB;
using MELDADEX.APP.Resources;
using MELDADEX.Central.Manager.IoC;
using MELDADEX.Central.Manager.Services.Extensions;
using MELDADEX.Central.Manager.UiControllers;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.WinBase;
using MELDADEX.Central.Manager.WinUI.Forms;
using MELDADEX.Central.Models;
using MELDADEX.Central.Models.Enums;
using MELDADEX.Central.Models.Item;
using MELDADEX.Framework.Logger;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml.Linq;
using ColumnStyle = Infragistics.Win.UltraWinGrid.ColumnStyle;

namespace MELDADEX.Central.Manager.WinUI.ViewManagers
{
    /// <summary>
    /// A view controller encapsulates construction of a view and coordinates requests from, and
    /// access to, the view. 
    /// </summary> 
    public sealed partial class WorksheetDetailViewManager : IViewManager<WorksheetDetailForm>, IWorksheetDetailViewModel, IWorksheetItemsSalesTax, IEntityPickerViewModel
        , IWorksheetPODetailViewModel
    {
        #region [Validation]
        /// <summary>
        /// Returns true when the edit may go ahead. Only the UpperBound and LowerBound columns are
        /// checked: the edited cell's new value is paired with the row's current value of the other
        /// bound. For any other column, e.Cancel is left as the caller set it and its negation is
        /// returned.
        /// </summary>
        private bool ValidateBeforeUpdate(BeforeCellUpdateEventArgs e)
        {
            //validate the lower and upperbound value
            if(e.Cell.Column.Key.ToLower() == "upperbound" || e.Cell.Column.Key.ToLower() == "lowerbound")
            {
                // Both bounds start at 0, so a DBNull value reads as zero, which
                // CheckLower_UpperBoundValue treats as "not set".
                decimal upperBound = 0;
                decimal lowerbound = 0;
                // The key is compared in lowercase, while the Cells lookups below use the
                // mixed-case column names "LowerBound" and "UpperBound".
                switch (e.Cell.Column.Key.ToLower())
                {
                    case "upperbound":
                        // When the upper bound is edited, the lower bound comes from the row and
                        // the upper bound from e.NewValue. For example, a row LowerBound of 10 and
                        // a new value of 5 give lowerbound 10 and upperBound 5, which fails the
                        // check.
                        lowerbound = (e.Cell.Row.Cells["LowerBound"].Value != System.DBNull.Value) ? Convert.ToDecimal(e.Cell.Row.Cells["LowerBound"].Value) : 0;
                        upperBound = (e.NewValue == DBNull.Value) ? 0 : Convert.ToDecimal(e.NewValue);
                        break;
                    case "lowerbound":
                        upperBound = (e.Cell.Row.Cells["UpperBound"].Value != System.DBNull.Value) ? Convert.ToDecimal(e.Cell.Row.Cells["UpperBound"].Value) : 0;
                        lowerbound = (e.NewValue == DBNull.Value) ? 0 : Convert.ToDecimal(e.NewValue);
                        break;
                    default:
                        break;
                }
                // A failed check cancels the update, so the cell keeps its old value. A passing
                // check sets Cancel back to false.
                if (!CheckLower_UpperBoundValue(lowerbound, upperBound))
                {
                    e.Cancel = true;
                }
                else e.Cancel = false;
            }
            return !e.Cancel;
        }

        /// <summary>
        /// Compares the bounds only when both are non-zero. For example, (10, 0) passes, (5, 5)
        /// passes because equal bounds are allowed, and (10, 5) shows the message box and returns
        /// false.
        /// </summary>
        private bool CheckLower_UpperBoundValue(decimal lowerBound, decimal upperBound)
        {
            if (lowerBound != 0 && upperBound != 0)
            {
                if (lowerBound > upperBound)
                {
                    MessageBox.Show(AppResource.MSG_CHECK_UPPERLOWERBOUND, CentralResource.LBL_CENTRAL_OPR_MANAGER, MessageBoxButtons.OK);
                    return false;
                }

                return true;
            }

            return true;
        }
        #endregion [Validation]

        #region [Events]
        /// <summary>
        /// Handles the Click event of the _btnStores control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private async void _btnStores_Click(object sender, EventArgs e)
        {
            // The stores grid is expected to be bound to a DataView, and rows are added to and
            // removed from its underlying table.
            var dtTable = ((DataView)_grdStores.DataSource).Table;
            /*to exclude unavailable stores while grid refreshing*/
            var selItems = dtTable.AsEnumerable().Select(s => s.Field<int>("StoreID")).ToArray();
            // The StoreIDs already in the table are passed to the chooser, and the dialog is
            // disposed when the using block ends.
            using (var frm = new ChooseStoresForm(selItems))
            {
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    // An empty selection clears every row. Otherwise the table is compared with
                    // the selection: missing stores are added and deselected stores are removed.
                    if (frm.SelectedStores.Count() > 0)
                    {
                        foreach (var item in frm.SelectedStores)
                        {
                            // A row is added only for a store that has no row yet, so choosing the
                            // same store again does not duplicate it. The store ID fills both ID
                            // and StoreID.
                            if (dtTable.Select("StoreID=" + item.Id).Count() <= 0)
                            {
                                var dtrow = dtTable.NewRow();
                                dtrow["ID"] = item.Id;
                                dtrow["StoreID"] = item.Id;
                                dtrow["Store"] = item.Name;
                                // The status text comes from WorksheetStatus.Open, passed through
                                // the ToSentenceCase and ToTitleCase extensions.
                                dtrow["Status"] = ((MELDADEX.Central.Models.Enums.WorksheetStatus)Enum.ToObject(typeof(WorksheetStatus), (int)WorksheetStatus.Open)).ToString().ToSentenceCase().ToTitleCase();
                                dtTable.Rows.Add(dtrow);
                            }
                        }
                        // Builds a filter such as "StoreID Not In(3,7)" from the selected IDs.
                        // Select returns an array, so removing rows inside the loop does not
                        // disturb the loop.
                        var deleterow = dtTable.Select("StoreID Not In(" + string.Join(",", frm.SelectedStores.Select(idn => idn.Id)) + ")");
                        for (int i = 0; i < deleterow.Length; i++)
                        {
                            dtTable.Rows.Remove(deleterow[i]);
                        }

                    }
                    else
                        dtTable.Rows.Clear();
                    // The controller is told about the selection after the table has been updated,
                    // including when the selection is empty.
                    await _controller.RefreshRecipientStoresListAsync(frm.SelectedStores); 
                }
            }
        }
        /// <summary>
        /// Rows the row modified.
        /// </summary>
        /// <param name="row">The row.</param>
        private void SetRowModified(UltraGridRow row)
        {
            // Only rows backed by a DataRowView are handled; any other list object is ignored.
            var rv = row.ListObject as DataRowView;
            if (rv == null) return;
            // DataRow.SetModified is only allowed on Unchanged rows, so rows that are added or
            // already modified keep their state.
            if (rv.Row.RowState == DataRowState.Unchanged)
            {
                rv.Row.SetModified();
            }
        }
        /// <summary>
        /// Gets the hash table.
        /// </summary>
        private void GetHashTable()
        {
            // Rebuilds ht from the active row. For each cell whose column key equals an entry's
            // _Name in _PriceInList, that entry's _Caption becomes the key and the cell value
            // becomes the value. The caller must make sure ActiveRow is not null.
            ht.Clear();
            foreach (UltraGridCell col in _grdContents.ActiveRow.Cells)
            {
                if (_PriceInList.Where(d => d._Name == col.Column.Key).FirstOrDefault() != null)
                {
                    string tempKey = _PriceInList.Where(d => d._Name == col.Column.Key).FirstOrDefault()._Caption;
                    ht.Add(tempKey, _grdContents.ActiveRow.Cells[col.Column.Key].Value);
                }
            }
        }

        /// <summary>
        /// Sets the cursor.
        /// </summary>
        private void SetCursor()
        {
            // Enters edit mode only when both the active row and the active cell allow editing and
            // the cell is not already editing. ActiveRow and ActiveCell must both be set.
            if (_grdContents.ActiveRow.Activation == Activation.AllowEdit && _grdContents.ActiveCell.Activation == Activation.AllowEdit && !_grdContents.ActiveCell.IsInEditMode)
            {
                _grdContents.PerformAction(UltraGridAction.EnterEditMode);
            }
        }
        private void _grdContents_BeforeCellDeactivate(object sender, EventArgs e)
        {
            // Any change of active cell turns the formula button off.
            _btnFormula.Enabled = false;
        }
        /// <summary>
        /// Formulas the click.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void FormulaClick(object sender, EventArgs e)
        {
            // Without an active row, no formula dialog is shown.
            if (_grdContents.ActiveRow != null)
            {
                // ht is filled with the active row's price values before the dialog is built from
                // it.
                GetHashTable();
                FormulaDetailForm ShowForm = new FormulaDetailForm(_context ,ht);
                if (ShowForm.ShowDialog() == DialogResult.OK)
                {
                    // Maps the caption the user picked back to its column _Name. If no entry
                    // matches, null is passed as the price column.
                    var pricevalue = _PriceInList.Find(x => x._Caption == ShowForm.PriceType);
                    // AddedValue becomes ApplyFormula's NewValue, which is used only for the
                    // single-cell case. PriceValue is the operand passed on to calculateNewAmt.
                    ApplyFormula(ShowForm.AddedValue, ShowForm.ApplyFormulaToAllRow, ShowForm.Action, pricevalue?._Name, ShowForm.PriceValue, ShowForm.RoundingType, ShowForm.PriceRounding);
                }
            }
        }

        /// <summary>
        /// Calculates the new amt.
        /// </summary>
        /// <param name="Action">The action.</param>
        /// <param name="_Fieldamount">The fieldamount.</param>
        /// <param name="NewValue">The new value.</param>
        /// <param name="RoundingType">Type of the rounding.</param>
        /// <returns></returns>
        public async Task<decimal> calculateNewAmt(PriceAction Action, decimal _Fieldamount, decimal NewValue, RoundingType RoundingType, PriceRoundingModel[] _priceRounding)
        {
            decimal decnewamt = 0;

            if (NewValue.ToString() == null || Convert.ToDouble(NewValue) == 0)
            {
                NewValue = 0;
            }
            // Applies the action with NewValue as the operand. For example, a field of 10 with
            // NewValue 2 gives 12 for Add, 8 for Subtract, 20 for Multiply and 5 for Divide. Any
            // other action leaves the result at 0.
            switch (Action)
            {
                case PriceAction.Add:
                    decnewamt = _Fieldamount + NewValue;
                    break;
                case PriceAction.Subtract:
                    decnewamt = _Fieldamount - NewValue;
                    break;
                case PriceAction.Multiply:
                    decnewamt = _Fieldamount * NewValue;
                    break;
                case PriceAction.Divide:
                    // A zero divisor returns the field amount unchanged, so 10 / 0 yields 10.
                    if (NewValue.ToString() == null || Convert.ToDouble(NewValue) == 0)
                    {
                        decnewamt = _Fieldamount;
                    }
                    else
                        decnewamt = _Fieldamount / Convert.ToDecimal(NewValue);
                    break;
            }
            boPriceFields bopricefields;
            bopricefields = new boPriceFields();
            decimal Calculatedprice = 0;

            // RoundingType.None keeps the raw result. Penny, NearestNikel and NearestDime call
            // Calculate with 0, 1 and 2 plus _priceRounding. Penny falls back to the raw amount
            // when Calculate returns 0; the other two take Calculate's result as it is, including
            // 0.
            switch (RoundingType)
            {
                case RoundingType.None:
                    break;
                case RoundingType.Penny:
                    Calculatedprice = await bopricefields.Calculate(decnewamt, 0, _priceRounding);
                    decnewamt = (Calculatedprice == 0) ? decnewamt : Calculatedprice;
                    break;
                case RoundingType.NearestNikel:
                    Calculatedprice = await bopricefields.Calculate(decnewamt, 1, _priceRounding);
                    decnewamt = Calculatedprice;
                    break;
                case RoundingType.NearestDime:
                    Calculatedprice = await bopricefields.Calculate(decnewamt, 2, _priceRounding);
                    decnewamt = Calculatedprice;
                    break;
            }
            return decnewamt;
        }

        /// <summary>
        /// Applies the formula.
        /// </summary>
        /// <param name="NewValue">The newvalue.</param>
        /// <param name="Applyallrows">if set to <c>true</c> [applyallrows].</param>
        /// <param name="Action">The action.</param>
        /// <param name="PriceValue">The price value.</param>
        /// <param name="RoundingType">Type of the rounding.</param>
        private async void ApplyFormula(decimal NewValue, bool Applyallrows, PriceAction Action, string PriceType, decimal PriceValue, RoundingType RoundingType, PriceRoundingModel[] _priceRounding)
        {
            decimal _Fieldamount = 0;
            decimal _updvalue = 0;
            // When the formula applies to all rows, each row's value is recalculated. Otherwise
            // only the active cell is set to NewValue, with no calculation, and its row's display
            // is refreshed.
            if (Applyallrows)
            {
                foreach (var rw in _grdContents.Rows)
                {
                    // A row is processed when its StoreAvailability is not UnAvailable. For
                    // Cards-style worksheets, every row is processed.
                    if (Convert.ToInt16(rw.Cells["StoreAvailability"].Value) != Convert.ToInt16(StoreAvailabilityResult.UnAvailable) || _controller.CurrentWorksheet.Style == Convert.ToInt16(WorksheetStyle.Cards))
                    {
                        // The source amount is read from the PriceType column, with DBNull
                        // counting as 0. For example, a price of 4.00 with Multiply and an operand
                        // of 1.5, with no rounding, gives 6.00. That result is written into the
                        // active cell's column of the same row.
                        _Fieldamount = (rw.Cells[PriceType].Value == System.DBNull.Value) ? 0 : Convert.ToDecimal(rw.Cells[PriceType].Value);
                        _updvalue = await calculateNewAmt(Action, _Fieldamount, PriceValue, RoundingType, _priceRounding);
                        // A result of 0 is not written, so the cell keeps its previous value. Rows
                        // are updated one at a time, each awaiting its calculation.
                        if (_updvalue != 0)
                        {
                            rw.Cells[_grdContents.ActiveCell.Column.Key].Value = _updvalue;
                        }
                    }
                }
            }
            else
            {
                _grdContents.ActiveCell.Value = NewValue;
                _grdContents.ActiveCell.Row.Refresh(RefreshRow.RefreshDisplay);
            }
        }

        /// <summary>
        /// Handles the KeyDown event of the _grdContents control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.KeyEventArgs"/> instance containing the event data.</param>
        private void _grdContents_KeyDown(object sender, KeyEventArgs e)
        {
            var gContents = (UltraGrid)sender;
            if (e.KeyCode == Keys.Down)
            {
                // Suppressing the key press stops the grid's own handling of the arrow, so Down
                // and Up move exactly one cell below or above.
                e.SuppressKeyPress = true;
                gContents.PerformAction(UltraGridAction.BelowCell);
            }
            else if (e.KeyCode == Keys.Up)
            {
                e.SuppressKeyPress = true;
                gContents.PerformAction(UltraGridAction.AboveCell);
            }
            else if (e.KeyCode == Keys.Delete)
            {
                // Delete removes rows only when no cell is being edited, so Delete inside an
                // editor still acts on the text. The entry count label is updated afterwards.
                if (_grdContents.ActiveRow == null || (_grdContents.ActiveCell != null && _grdContents.ActiveCell.IsInEditMode)) return;
                PerformDeleteRow(_grdContents);
                _lblContents.Text = "Contents (" + _grdContents.Rows.Count.ToString() + " entries)";
            }
            else if (char.IsLetterOrDigit((char)e.KeyCode))
            {
                // A letter or digit key puts the active cell into edit mode.
                gContents.PerformAction(UltraGridAction.EnterEditMode);
            }
        }
        /// <summary>
        /// Handles the DoubleClickRow event of the _grdContents control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="Infragistics.Win.UltraWinGrid.DoubleClickRowEventArgs"/> instance containing the event data.</param>
        private void _grdContents_DoubleClickRow(object sender, DoubleClickRowEventArgs e)
        {
        }

        /// <summary>
        /// Open the Add or Edit Item dialog to view/edit the Selected Item provided by the parameter.
        /// </summary>
        /// <param name="id"></param>
        private async void OpenAddOrEditItemForm(int id)
        {
            //RMS-2772
            if (!await ServiceFactory.Default.Resolve<Central.Manager.Interfaces.Data.Sercurity.ISecurityManager>().HasAccessRightsAsync(MELDADEX.APP.Common.ManagerRights.Merchandising.ITEM) && Helper.Global.LoggedUser.UserRoleID != -91933321)
            {
                Dialog.HandleError(MELDADEX.APP.Resources.ResAppText.ErrorAccessDenied("Item"));
                return;
            }
            // The context carries the item ID and its ItemType. The switch picks
            // MatrixItemDetailForm, LotAndAssemblyItemDetailForm for Assembly and Lot, and
            // StandardItemDetailForm for any other type.
            var ctx = new ItemDetailContext()
            {
                ID = id,
                ItemType = ItemType.Standard,
            };
            //RMS-2085 Item detail for lot and Assembly
            switch (ctx.ItemType)
            {
                case ItemType.Matrix:
                    // Each detail form is owned by _form, shown modally and disposed when it
                    // closes.
                    using (var form = new MatrixItemDetailForm(ctx) 
                    { 
                        Owner = _form 
                    })
                    {
                        form.ShowDialog();
                    }
                   
                    break;
                case ItemType.Assembly:
                case ItemType.Lot:
                    using (var form = new LotAndAssemblyItemDetailForm(ctx, ctx.ItemType) 
                    { 
                        Owner = _form 
                    })
                    {
                        form.ShowDialog();
                    }
                    break;
                default:
                    using (var form = new StandardItemDetailForm(ctx) 
                    { 
                        Owner = _form 
                    })
                    {
                        form.ShowDialog();
                    }
                    break;
            }
        }

        /// <summary>
        /// Adds Copy, Paste and Paste to All Rows at indexes 0 to 2. ContextMenuClick enables and
        /// disables items 1 and 2 by these positions, and both Paste items start disabled until
        /// something is copied. Import and Export are appended only for the picker data sources
        /// listed below, and the charges source hides the contents tab.
        /// </summary>
        private void _form_Load(object sender, EventArgs e)
        {
            Image img = null;

            menu.Items.Add("Copy", img, new System.EventHandler(ContextMenuClick));
            menu.Items.Add("Paste", img, new System.EventHandler(ContextMenuClick));
            menu.Items.Add("Paste to All Rows", img, new System.EventHandler(ContextMenuClick));
            menu.Items[1].Enabled = false;
            menu.Items[2].Enabled = false;
            _grdContents.ContextMenuStrip = menu;
            //RMS-2957 import/export option
            switch (((MELDADEX.Central.Manager.ViewModels.PopUpDetailContext)_context).DataSource)
            {
                case DataSourceKind.GenericItemCodeWorksheetFormItemPicker:
                case DataSourceKind.GenericStateWorksheetFormItemPicker:
                case DataSourceKind.GenericStoreWorksheetFormItemPicker:
                case DataSourceKind.GenericWarehouseWorksheetFormItemPicker:
                case DataSourceKind.GenericStateGroupWorksheetFormItemPicker:
                case DataSourceKind.GenericSalesClassWorksheetFormItemPicker:
                case DataSourceKind.GenericForwardBeginItemPicker://RMS-3007
                case DataSourceKind.GenericForwardEndItemPicker://RMS-3007
                    menu.Items.Add("Import", img, new System.EventHandler(ContextMenuClick));
                    menu.Items.Add("Export", img, new System.EventHandler(ContextMenuClick));

                    break;
                case DataSourceKind.GenericMakeToOrderStoreWorksheetFormPicker://RMS-3013
                case DataSourceKind.WorksheetMakeToOrderStore://RMS-3013
                    break;
                case DataSourceKind.WorksheetCharges:
                    ultraTab2Contents.Visible = false;
                    break;
            }
        }
        private void ContextMenuClick(object sender, EventArgs e)
        {
            // The command is taken from sender.ToString(), which for a ToolStripItem returns its
            // Text, so the menu captions are the command names.
            string str = sender.ToString().Trim();
            if (str == "Import")
            {
                // Import and Export open a modal dialog on the grid with the data source kind and
                // controller. They are handled before the active-cell check, so they work with no
                // cell selected.
                using (var frmimportexport = new frmImportExportDialog(DialogType.ImportFile, _grdContents, _dataSourceKind, _controller))
                {
                    frmimportexport.ShowDialog(_form);
                }
                return;
            }
            if (str == "Export")
            {
                using (var frmimportexport = new frmImportExportDialog(DialogType.ExportFile, _grdContents, _dataSourceKind, _controller))
                {
                    frmimportexport.ShowDialog(_form);
                }
                return;
            }

            // The remaining commands need an active cell in a data row; a negative row index is
            // rejected.
            if (_grdContents.ActiveCell == null) return;
            if (_grdContents.ActiveCell.Row.Index < 0) return;

            try
            {
                str = sender.ToString().Trim();
                switch (str)
                {
                    case "Copy":
                        //RMS-2761 
                        Clipboard.Clear();
                        // Copy empties the clipboard and disables both Paste items, re-enabling
                        // them only once a value has been stored. The column's type name is saved
                        // in strDatatypeForPest for the Paste commands.
                        menu.Items[1].Enabled = false;
                        menu.Items[2].Enabled = false;
                        strDatatypeForPest = _grdContents.ActiveCell.Column.DataType.FullName;
                        if (_grdContents.ActiveCell.Column.Style == ColumnStyle.DropDownList)
                        {
                            // For drop-down list cells, the selected value-list item's value is
                            // copied rather than the cell's text.
                            Clipboard.SetText(Convert.ToString(_grdContents.ActiveCell.ValueListResolved.GetValue(_grdContents.ActiveCell.ValueListResolved.SelectedItemIndex)));
                            menu.Items[1].Enabled = true;
                            menu.Items[2].Enabled = true;
                        }
                        else
                        {
                            switch (strDatatypeForPest)
                            {
                                case "System.String":
                                case "System.string":
                                    Clipboard.SetDataObject(_grdContents.ActiveCell.Text);
                                    break;
                                default:
                                    // For non-string types, reflection calls the type's
                                    // TryParse(string, out) on the cell text, and the parsed value
                                    // is written back into parameters[1]. For example, a decimal
                                    // cell showing "12.50" copies "12.50".
                                    Type type = Type.GetType(strDatatypeForPest);
                                    object instType = Activator.CreateInstance(type);
                                    object outvalue = null;
                                    object[] parameters = new object[] { _grdContents.ActiveCell.Text, outvalue };
                                    bool isNumber = (bool)type.InvokeMember("TryParse", BindingFlags.InvokeMethod, null, instType, parameters);
                                    if (isNumber)
                                    {
                                        Clipboard.SetText(Convert.ToString(parameters[1]));
                                    }
                                    else
                                    {
                                        // If the text does not parse and the value is DBNull,
                                        // nothing is copied and Paste stays disabled. Otherwise
                                        // the raw value is copied as text.
                                        if (_grdContents.ActiveCell.Value == System.DBNull.Value)
                                        {
                                            menu.Items[1].Enabled = false;
                                            menu.Items[2].Enabled = false;
                                            return;
                                        }
                                        Clipboard.SetText(Convert.ToString(_grdContents.ActiveCell.Value));
                                    }
                                    break;
                            }
                            menu.Items[1].Enabled = true;
                            menu.Items[2].Enabled = true;
                        }
                        break;
                    case "Paste":
                        //RMS-2761 - validation is in pasting row data in excute command
                        if (_grdContents.ActiveCell.Column.CellActivation == Activation.AllowEdit)//Tab activation=AllowEdit - that mean PastOnlyCell
                        {
                            SetPasteData();
                        }
                        break;
                    case "Paste to All Rows":
                        // Paste to All Rows needs non-empty clipboard text, an editable column,
                        // and the same data type that was recorded at Copy. For example, a value
                        // copied from a decimal column is not pasted into a string column.
                        if (String.IsNullOrEmpty(Clipboard.GetText())) return;

                        if (_grdContents.ActiveCell == null || _grdContents.ActiveCell.Column.CellActivation != Activation.AllowEdit) return;
                        if (_grdContents.ActiveCell.Column.DataType.FullName != strDatatypeForPest) return;

                        // Walks every data row of band 0 and skips rows whose Activation is not
                        // AllowEdit. The paste goes into the active cell's column in each row.
                        foreach (var row in _grdContents.DisplayLayout.Bands[0].GetRowEnumerator(GridRowType.DataRow))
                        {
                            if (row.Activation == Activation.AllowEdit)
                            {
                                SetPasteData(row);
                            }
                        }
                        break;
                    default:
                        break;
                }
            }
            catch (Exception ds)
            {
                // Exceptions are written to the console and swallowed. During Paste to All Rows,
                // rows after a failure are not pasted.
                System.Console.WriteLine(ds);
            }
        }
        //RMS-2761 - set paste value in cell
        private void SetPasteData(UltraGridRow row = null)
        {
            // Uses the given row, or the active row when none is given. The target cell is always
            // in the active cell's column.
            UltraGridRow activeRow = row != null ? row : _grdContents.ActiveRow;

            if (activeRow == null) return;
            var cell = activeRow.Cells[_grdContents.ActiveCell.Column];
            if (cell == null) return;

            // For String and DateTime, the clipboard text is used directly for strings. For dates
            // it is parsed, and unparsable text becomes DBNull.
            switch (strDatatypeForPest)
            {
                case "System.String":
                case "System.string":
                case "System.DateTime":
                    object pstInsertValue = null;
                    if(strDatatypeForPest == "System.DateTime")
                    {
                        DateTime dateResult;
                        if (DateTime.TryParse(Clipboard.GetText(), out dateResult))
                            pstInsertValue = dateResult;
                        else
                            pstInsertValue = System.DBNull.Value;
                    }
                    else
                        pstInsertValue = Clipboard.GetText();

                    // The value is written only when the target column is string-typed or has
                    // exactly the copied type.
                    if (cell.Column.DataType.FullName.EndsWith("String", StringComparison.InvariantCultureIgnoreCase) || cell.Column.DataType.FullName == strDatatypeForPest)
                    {
                        cell.SetValue(pstInsertValue, true);
                    }
                    break;
                default:
                    // Other types use the same reflection TryParse as Copy. For example, "abc"
                    // pasted into an Int32 column writes nothing.
                    Type type = Type.GetType(strDatatypeForPest);
                    object instType = Activator.CreateInstance(type);
                    object outvalue = null;
                    object[] parameters = new object[] { Clipboard.GetText(), outvalue };
                    if ((bool)type.InvokeMember("TryParse", System.Reflection.BindingFlags.InvokeMethod, null, instType, parameters))
                    {
                        if (cell.Column.DataType.FullName.EndsWith("String", StringComparison.InvariantCultureIgnoreCase) || cell.Column.DataType.FullName == strDatatypeForPest)
                        {
                            cell.Value = parameters[1];
                        }
                    }
                    break;
            }
        }
        //RMS-2761 --> Refresh Delete Button for worksheet charges
        private async void _grdCharges_AfterRowActivate(object sender, EventArgs e)
        {
            // Activating any charge row enables the delete-charge button.
            _btnDeleteChargeRow.Enabled = true;
        }

        //RMS-2761 --> Refresh Delete Button for worksheet contents
        private async void _grdContents_AfterRowActivate(object sender, EventArgs e)
        {
            // The contents delete button follows the add button's state. For Cards or Program
            // worksheets, LoadGMORIDataAsync runs only while the lower panel is expanded.
            _btnDeleteRow.Enabled = _btnAddRow.Enabled;
            if (_controller.CurrentWorksheet.Style == Convert.ToInt16(WorksheetStyle.Cards) ||
                _controller.CurrentWorksheet.Style == Convert.ToInt16(WorksheetStyle.Program))
            {
                if (!_spcWkshDetails.Panel2Collapsed)
                    await LoadGMORIDataAsync();
            }
        }
        private void _btnDeleteRow_Click(object sender, EventArgs e)
        {
            // Without an active row, nothing is deleted or counted.
            if (_grdContents.ActiveRow == null) return;
            PerformDeleteRow(_grdContents);
            _lblContents.Text = "Contents (" + _grdContents.Rows.Count.ToString() + " entries)";
        }
        private void PerformDeleteRow(UltraGrid gridlist)
        {
            // Grids whose name contains "Charge" queue deleted IDs through QueueChargeForDelete;
            // any other grid uses QueueContentForDelete.
            bool flag = gridlist.Name.Contains("Charge");
            // The row after the active one is remembered so it can be reactivated after deletion.
            // When the active row is the last row, no row is remembered.
            var pstactiveRowIndex = gridlist.ActiveRow.Index;
            UltraGridRow lastactiverow = null;

            if (pstactiveRowIndex != gridlist.Rows.Count - 1)
            {
                lastactiverow = gridlist.Rows[gridlist.ActiveRow.Index + 1];
            }
            if (!(gridlist.ActiveRow?.ListObject is DataRowView)) return;
            // If nothing is selected, the active row is selected so that DeleteSelectedRows
            // removes it.
            if (gridlist.Selected.Rows.Count == 0)
                gridlist.Selected.Rows.Add(gridlist.ActiveRow);

            // The ID cells are read before deletion, while the rows still exist.
            List<int> selectedrows = gridlist.Selected.Rows.All.OfType<UltraGridRow>().Select(x => Convert.ToInt32(x.Cells["ID"].Value)).ToList();
            gridlist.DeleteSelectedRows();
            gridlist.Refresh();

            // IDs are queued only when no rows remain selected after the delete; if rows are still
            // selected, for example when the deletion was cancelled, nothing is queued. Only
            // positive IDs are queued.
            if (gridlist.Selected.Rows.Count == 0)
            {
                foreach (int id in selectedrows)
                {
                    if (id > 0)
                    {
                        if (!flag)
                        {
                            _controller.QueueContentForDelete(id);
                        }
                        else
                        {
                            _controller.QueueChargeForDelete(id);
                        }
                    }
                }
            }
            // If the old index now equals the row count, the last row was removed. For example,
            // deleting index 4 of 5 rows leaves 4, so row 0 is activated. An empty grid disables
            // _btnDeleteRow instead.
            if (pstactiveRowIndex == gridlist.Rows.Count)//for actions --> deletion
            {
                if (gridlist.Rows.Count == 0)
                    _btnDeleteRow.Enabled = false;
                else
                    gridlist.ActiveRow = gridlist.Rows[0];
            }
            else if (gridlist.ActiveRow == null)
                gridlist.ActiveRow = lastactiverow;
        }


        private async void btnAddChargesRow_Click(object sender, EventArgs e)
        {
            LookupManager manager = new LookupManager();
            // The charge lookup offers only rows matching "Inactive=0". A cancelled lookup (null)
            // or an ID of 0 adds nothing.
            var _model = manager.ViewLookupDialog<ChargesModel>(DataSourceKind.Charges, "Inactive=0");

            if (_model == null) return;
            if (_model.ID == 0) return;

            // The controller returns error text; an empty string means the charge was added, and
            // the delete button is then enabled.
            string error = await _controller.AddNewChargeEntryAsync(_model);
            if (!string.IsNullOrEmpty(error))
            {
                MessageBox.Show(error, CentralResource.LBL_CENTRAL_OPR_MANAGER);
                return;
            }
            else _btnDeleteChargeRow.Enabled = true;
        }

        private void btnDeleteChargesRow_Click(object sender, EventArgs e)
        {
            if (_grdCharges.ActiveRow == null) return;
            PerformDeleteRow(_grdCharges);
            // The delete-charge button stays enabled only while charge rows remain.
            _btnDeleteChargeRow.Enabled = _grdCharges.Rows.Count > 0;
        }
        private void _btnAddRow_Click(object sender, EventArgs e)
        {
            // New worksheet items are added through a modal QuickScanForm owned by _form, which
            // receives the context and controller.
            new QuickScanForm(RelatedEntity.WorksheetItem, _context, _controller, null)
            {
                Owner = _form
            }.ShowDialog();
        }
        private async void _grdContents_InitializeRow(object sender, InitializeRowEventArgs e)
        {
            // Each row the grid initialises has its store availability indicator set. The handler
            // is async void, so the grid does not wait for it.
            await SetStoreAvailabilityIndicator(e.Row);
        }
        #endregion [Events]

        /// <summary>
        /// Tries the pick entity asynchronous.
        /// </summary>
        /// <param name="entityId">The entity identifier.</param>
        /// <param name="ItemType">Type of the item.</param>
        /// <param name="entityName">Name of the entity.</param>
        /// <returns></returns>
        async Task<bool> IEntityPickerViewModel.TryPickEntityAsync(int entityId,int ItemType, RelatedEntity entityName)
        {
            // Adds the picked entity through the controller using only entityId. Any error text is
            // shown in a message box, and the method returns true whether or not an error
            // occurred.
            string error = await _controller.AddNewItem(entityId);
            if (!string.IsNullOrEmpty(error))
            {
                MessageBox.Show(error); 
                return true;
            }
            return true;
        }
    }
}
