/*
 * Runs the purchase tab of the standard item detail form. LoadSuppliers attaches the supplier
 * grid's handlers and then binds the non-deleted suppliers, so the layout and row handlers run as
 * part of that binding. The unit-of-measure and tax-code combos push each confirmed choice to
 * _controller through their Validating handlers, and on failure the event is cancelled and the
 * controller's value is reloaded. The remaining members fill combo lists, set the child reorder
 * choices, toggle the supplier ribbon groups, check the lower and upper bounds, and filter error
 * messages. _controller holds the shared state, including CurrentItem, Current_TaxCode and
 * tempPurchaseUOM.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinMaskedEdit;
using Infragistics.Win.UltraWinToolbars;
using MELDADEX.APP.BO;
using MELDADEX.APP.Core;
using MELDADEX.APP.DB;
using MELDADEX.APP.Forms;
using MELDADEX.APP.Resources;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.WinBase;
using MELDADEX.Central.Manager.WinUI.Forms;
using MELDADEX.Central.Manager.UiControllers;
using MELDADEX.Central.Manager.UiControllers.Helper;
using MELDADEX.Central.Models;
using MELDADEX.Central.WinUI.Shared.Extensions;
using MELDADEX.RMSPOP.Forms;
using MELDADEX.Reports.Core;
using ColumnStyle = Infragistics.Win.UltraWinGrid.ColumnStyle;
namespace MELDADEX.Central.Manager.WinUI.ViewManagers
{
    public sealed partial class StandardItemDetailFormViewManager : IViewManager<StandardItemDetailForm>, IStandardItemDetailViewModel
    {
        /// <summary>
        /// A light gray used for read-only cells. The supplier grid layout handler declares its own
        /// local of the same name, so that grid uses Gainsboro instead.
        /// </summary>
        private static Color readOnlyColor = Color.FromArgb(239, 239, 239);

        //============================= [Purchase] =================================
        #region ---[ Purchase ]---

        /// <summary>
        ///     SUPPLIERS EVENTS
        /// </summary>
        /// <param name="suppliers"></param>
        void IPurchaseTabStandardItemDetailViewModel.LoadSuppliers(IEnumerable<SupplierListViewModel> suppliers)
        {
            // When the user edits Cost, the controller recomputes the supplier's local cost. When
            // the user edits LocalCost, the controller derives Cost from it. Any other column, or
            // a row whose ListObject is not a SupplierListViewModel, is left alone.
            ugSupl.AfterCellUpdate += (s, e) =>
            {
                var item = e.Cell.Row.ListObject as SupplierListViewModel;
                if (item == null)
                {
                    return;
                }
                switch (e.Cell.Column.Key)
                {
                    case "Cost":
                        _controller.SetSupplierLocalCost(item);
                        break;

                    case "LocalCost":
                        _controller.SetCostFromSupplierLocalCost(item);
                        break;
                }
            };
            // Runs once per row as the grid initializes it. Primary is set to true only when the
            // row's SupplierID equals the current item's SupplierID. This assignment runs before
            // the first await, so it completes within the event itself; the currency mask is
            // applied after GetCurrencyLocaleID returns.
            ugSupl.InitializeRow += async (s, e) =>
            {
                try
                {
                    e.Row.Cells["Primary"].Value =
                        _controller.CurrentItem.SupplierID == Convert.ToInt32(e.Row.Cells["SupplierID"].Value);

                    var currId = Convert.ToInt32(e.Row.Cells["CurrencyID"].Value);
                    var currLocaleId = await _controller.GetCurrencyLocaleID(currId);
                    var currCulture = GlobalUtils.GetCultureInfo(currLocaleId);
                    // The mask allows two more decimal places than the currency normally shows.
                    // For example, a culture with 2 currency digits gives 4, which produces the
                    // mask "{currency:-11.4}". The doubled braces in the format string yield
                    // literal braces.
                    var nfDecimalDigits = currCulture.NumberFormat.CurrencyDecimalDigits + 2;
                    if (nfDecimalDigits <= 0)
                        nfDecimalDigits = 1;
                    var mask = string.Format("{{currency:-11.{0}}}", nfDecimalDigits);
                    // Each row gets its own masked editor with the culture of its own currency, so
                    // rows in different currencies format Cost differently. Any exception during
                    // this setup is swallowed, and the row keeps the column's default editor.
                    var umask = new UltraMaskedEdit();
                    umask.CultureInfo = currCulture;
                    umask.InputMask = mask;
                    e.Row.Cells["Cost"].EditorComponent = umask;
                    e.Row.Cells["Cost"].Column.MaskDisplayMode = MaskMode.IncludeLiterals;
                }
                catch
                {
                    // ignored
                }
            };
            // Turns off the grid's error event when a cell value cannot be stored, so bad input
            // produces no error dialog from the grid.
            ugSupl.CellDataError += (s, e) =>
            {
                e.RaiseErrorEvent = false;
            };
            // Configures the supplier grid. Rows cannot be added or deleted, columns cannot be
            // selected, and clicking a header sorts on that single column. Code after the await
            // that loads currencies runs after the event has returned.
            ugSupl.InitializeLayout += async (s, e) =>
            {
                var readOnlyColor = Color.Gainsboro;

                e.Layout.Override.AllowDelete = DefaultableBoolean.False;
                e.Layout.Override.AllowAddNew = AllowAddNew.No;
                e.Layout.Override.SelectTypeCol = SelectType.None;
                e.Layout.Override.SelectTypeRow = SelectType.Default;
                e.Layout.Override.HeaderClickAction = HeaderClickAction.SortSingle;
                // Maps each currency ID to its Code. Assigning this list to the CurrencyID column
                // makes the column show codes instead of numeric IDs.
                var vlCurrency = new ValueList();
                var data = await _controller.GetIdAndNameOfCurrency();
                foreach (var item in data)
                {
                    vlCurrency.ValueListItems.Add(new ValueListItem(item.ID, item.Code));
                }

                // Column widths are fractions of the grid's client width. For a 1000-pixel grid,
                // code, name and reorder get 260 pixels each, minimum order and master pack get
                // 110, and the two cost columns get 130. AutoFitStyle then rescales all columns to
                // fit.
                var gridWidth = ugSupl.ClientSize.Width;
                foreach (UltraGridColumn col in e.Layout.Bands[0].Columns)
                {
                    switch (col.Key)
                    {
                        // Primary is a disabled checkbox placed first. Its sort indicator is set
                        // to descending so the primary supplier appears at the top.
                        case "Primary":
                            col.Header.Caption = AppResource.ITEMPRICE_LBL_PRIMARY;
                            col.Style = ColumnStyle.CheckBox;
                            col.SortIndicator = SortIndicator.Descending;
                            col.CellActivation = Activation.Disabled;
                            col.CellAppearance.BackColor = readOnlyColor;
                            col.Header.VisiblePosition = 0;
                            break;

                        case "SupplierCode":
                            col.Header.Caption = AppResource.COL_CAP_CODE;
                            col.CellActivation = Activation.Disabled;
                            col.CellAppearance.BackColor = readOnlyColor;
                            col.Width = Convert.ToInt32((gridWidth * 0.26));
                            col.CellButtonAppearance.BorderAlpha = Alpha.Transparent;
                            col.Style = ColumnStyle.Button;
                            col.Header.VisiblePosition = 1;
                            break;

                        case "SupplierName":
                            col.Header.Caption = AppResource.FRM_PSW_TXT_NAME;
                            col.CellActivation = Activation.Disabled;
                            col.CellAppearance.BackColor = readOnlyColor;
                            col.Width = Convert.ToInt32((gridWidth * 0.26));
                            col.CellButtonAppearance.BorderAlpha = Alpha.Transparent;
                            col.Header.VisiblePosition = 2;
                            break;

                        // Currency cannot be edited here and is shown through vlCurrency.
                        case "CurrencyID":
                            col.Header.Caption = AppResource.COL_CAP_CURR;
                            col.CellActivation = Activation.Disabled;
                            col.CellAppearance.BackColor = readOnlyColor;
                            col.ValueList = vlCurrency;
                            col.Header.VisiblePosition = 3;
                            break;
                        case "ReorderNumber":
                            col.Header.Caption = AppResource.ITEMPRICE_LBL_REORDER;
                            col.Width = Convert.ToInt32((gridWidth * 0.26));
                            col.Header.VisiblePosition = 5;
                            col.MaxLength = 25;
                            break;
                        case "MinimumOrder":
                            col.Header.Caption = AppResource.SUPPLIER_COLUMN_MINORDER;
                            col.CellAppearance.TextHAlign = HAlign.Right;
                            col.Width = Convert.ToInt32((gridWidth * 0.11));
                            col.Header.VisiblePosition = 6;
                            break;
                        case "MasterPackQuantity":
                            col.Header.Caption = AppResource.ITEMPRICE_LBL_MPQ;
                            col.CellAppearance.TextHAlign = HAlign.Right;
                            col.Width = Convert.ToInt32((gridWidth * 0.11));
                            col.Header.VisiblePosition = 7;
                            break;
                        case "Cost":
                            col.Header.Caption = AppResource.COL_CAPTION_COST;
                            col.CellAppearance.TextHAlign = HAlign.Right;
                            col.MaskDisplayMode = MaskMode.IncludeLiterals;
                            col.Width = Convert.ToInt32((gridWidth * 0.13));
                            col.Header.VisiblePosition = 8;
                            break;
                        case "LocalCost":
                            col.Header.Caption = AppResource.ITEMPRICE_LBL_LOCALCOST;
                            col.CellAppearance.TextHAlign = HAlign.Right;
                            col.MaskInput = FormHelper.GetCurrencyMaskForCost(true);
                            col.MaskDisplayMode = MaskMode.IncludeLiterals;
                            col.Width = Convert.ToInt32((gridWidth * 0.13));
                            col.Header.VisiblePosition = 9;
                            break;
                        // Any column not named above is hidden. Visible columns take positions 0
                        // to 3 and 5 to 9.
                        default:
                            col.Hidden = true;
                            break;
                    }
                }
                e.Layout.AutoFitStyle = AutoFitStyle.ResizeAllColumns;
            };
            // Rows marked IsDeleted are filtered out before binding. The DelSupp icon is enabled
            // only when at least one supplier remains.
            var ds = new ObservableCollection<SupplierListViewModel>(
                suppliers.Where(x => !x.IsDeleted));
            ugSupl.SetDataBinding(ds, "");
            SetIconEnable("DelSupp", ds.Any());
        }

        /// <summary>
        /// The same UOM list feeds the base unit combo and the three purchase UOM combos.
        /// </summary>
        void IPurchaseTabStandardItemDetailViewModel.SetPurchaseUOM(IEnumerable<IdAndName> uoms)
        {
            cmbUnitOfMeasure.DataSource = uoms;
            cmbPurchUOM1.DataSource = uoms;
            cmbPurchUOM2.DataSource = uoms;
            cmbPurchUOM3.DataSource = uoms;
        }
        /// <summary>
        /// The data source is cleared and the list refreshed before rebinding so that the dropdown
        /// rebuilds. When uoms is null, the combo stays empty. Otherwise the selection is restored
        /// from _controller.tempPurchaseUOM, and its name is copied into txtPurchaseUOM when a
        /// matching item exists.
        /// </summary>
        void IPurchaseTabStandardItemDetailViewModel.SetUsedPurchaseUOM(IEnumerable<IdAndName> uoms)
        {
            cmbPurchaseUOM.DataSource = null;
            cmbPurchaseUOM.RefreshList();
            cmbPurchaseUOM.DataSource = uoms;
            if (uoms != null)
            {
                cmbPurchaseUOM.Value = _controller.tempPurchaseUOM;
                if (cmbPurchaseUOM.SelectedItem != null)
                    txtPurchaseUOM.Text = ((IdAndName)cmbPurchaseUOM.SelectedItem.ListObject).Name;
            }
        }
        /// <summary>
        /// The child reorder setting stores 0 for Default, 1 for Yes and 2 for No.
        /// </summary>
        void IPurchaseTabStandardItemDetailViewModel.SetChildReOrder()
        {
            var v = new ValueList();
            v.ValueListItems.AddRange(new[]
            {
                new ValueListItem(0, "Default"), new ValueListItem((1), "Yes"),
                new ValueListItem((2), "No"),
            });
            cmbChildReorder.ValueList = v;
        }
        /// <summary>
        /// Shows or hides both supplier groups on the HOME ribbon tab, and the primary-supplier
        /// tool inside the SUPP group.
        /// </summary>
        void IPurchaseTabStandardItemDetailViewModel.SetToolVisibility(bool visible)
        {
            _cardViewManager.ToolBar.Ribbon.Tabs["HOME"].Groups["SUPP"].Visible = visible;
            _cardViewManager.ToolBar.Ribbon.Tabs["HOME"].Groups["SUPP_COST"].Visible = visible;
            _cardViewManager.ToolBar.Ribbon.Tabs["HOME"].Groups["SUPP"].Tools["PRIMARY_SUPP"].SharedProps.Visible =
                visible;
        }
        #region ---Events---

        /// <summary>
        /// A zero value on either side counts as unset and passes. For example, lower 10 with upper
        /// 0 returns true, while lower 10 with upper 5 shows the message and returns false. Equal
        /// bounds pass.
        /// </summary>
        private bool CheckLower_UpperBoundValue()
        {
            if (Convert.ToDecimal(_txtLowerBound.Value) != 0.0M
                && Convert.ToDecimal(_txtUpperBound.Value) != 0.0M)
                if (Convert.ToDecimal(_txtLowerBound.Value) > Convert.ToDecimal(_txtUpperBound.Value))
                {
                    MessageBox.Show(AppResource.MSG_CHECK_UPPERLOWERBOUND, CentralResource.LBL_CENTRAL_OPR_MANAGER,
                        MessageBoxButtons.OK);
                    return false;
                }
            return true;
        }

        #region ---Purchase---
        #region ---TaxCode---
        /// <summary>
        /// Closing the dropdown moves focus to the child reorder combo.
        /// </summary>
        private void cmbItemPurchaseTax_AfterCloseUp(object sender, EventArgs e)
        {
            cmbChildReorder.Focus();
        }

        /// <summary>
        /// The flag records the outcome: 0 means an exception occurred, 1 means a new tax code was
        /// sent, and 2 means nothing changed.
        /// </summary>
        private void cmbItemPurchaseTax_Validating(object sender, CancelEventArgs e)
        {
            var flag = 0;
            try
            {
                // A selection of 0 is sent as -1. For example, if the combo reads 0 and
                // Current_TaxCode is already -1, the flag becomes 2 and nothing is called. The
                // value 0 itself is sent only by the RMS button.
                var val = cmbItemPurchaseTax.GetValue<int>() == 0 ? -1 : cmbItemPurchaseTax.GetValue<int>();
                if (val != _controller.Current_TaxCode)
                {
                    _controller.SetTaxCode(val);
                    flag = 1;
                }
                else
                {
                    flag = 2;
                }
            }
            catch (ValidationException ex)
            {
                Dialog.HandleValidation(ex.Message);
            }
            catch (Exception ex)
            {
                Dialog.HandleError(this, ex);
            }
            // On failure the event is cancelled, so focus stays on the combo.
            if (flag == 0)
            {
                e.Cancel = true;
            }
            // After a change or a failure, the combo is reloaded from Current_TaxCode so that it
            // shows whatever the controller holds after SetTaxCode.
            if (flag < 2)
            {
                cmbItemPurchaseTax.Value = _controller.Current_TaxCode;
            }
        }

        /// <summary>
        /// Only the RMS state button is handled. Checking it sets the tax code to 0, and unchecking
        /// it sets the tax code to -1. Errors are reported the same way as in Validating.
        /// </summary>
        private void cmbItemPurchaseTax_EditorButtonClick(object sender, EditorButtonEventArgs e)
        {
            if (e.Button.Key != "RMS")
                return;

            var btn = (StateEditorButton)e.Button;
            try
            {
                if (btn.Checked)
                {
                    _controller.SetTaxCode(0);
                }
                else
                {
                    _controller.SetTaxCode(-1);
                }
            }
            catch (ValidationException ex)
            {
                Dialog.HandleValidation(ex.Message);
            }
            catch (Exception ex)
            {
                Dialog.HandleError(this, ex);
            }
        }

        #endregion
        #region ---PurchUOM---
        #region ---Control Validating---
        /// <summary>
        /// Closing this dropdown moves focus to the first purchase UOM combo. The chain of close-up
        /// handlers walks the user through the section.
        /// </summary>
        private void cmbUnitOfMeasure_AfterCloseUp(object sender, EventArgs e)
        {
            cmbPurchUOM1.Focus();
        }

        /// <summary>
        /// Slot 0 is the base unit of measure, and slots 1 to 3 are the purchase units. An empty
        /// selection clears the controller code to 0 and empties the name box without cancelling. A
        /// change is detected by comparing the name box with the selected item's name, not by
        /// comparing IDs.
        /// </summary>
        private void cmbUnitOfMeasure_Validating(object sender, CancelEventArgs e)
        {
            if (cmbUnitOfMeasure.SelectedItem == null)
            {
                _controller.SetPurchUOMCode(0, 0);
                txtUnitOfMeasure.Text = "";
                return;
            }
            var flag = 0;
            try
            {
                var val = cmbUnitOfMeasure.GetValue<int>();
                if (txtUnitOfMeasure.Text != ((IdAndName)cmbUnitOfMeasure.SelectedItem.ListObject).Name)
                {
                    _controller.SetPurchUOMCode(0, val);
                    txtUnitOfMeasure.Text = ((IdAndName)cmbUnitOfMeasure.SelectedItem.ListObject).Name;
                    flag = 1;
                }
                else
                {
                    flag = 2;
                }
            }
            catch (ValidationException ex)
            {
                Dialog.HandleValidation(ex.Message);
            }
            catch (Exception ex)
            {
                Dialog.HandleError(this, ex);
            }
            if (flag == 0)
            {
                e.Cancel = true;
            }
            // SetPrivious_PurchUOMCode(0) runs after a change or a failure, but not when the
            // selection was unchanged.
            if (flag < 2)
            {
                _controller.SetPrivious_PurchUOMCode(0);
            }
        }

        private void cmbPurchUOM1_AfterCloseUp(object sender, EventArgs e)
        {
            txtPurchUOM1.Focus();
        }

        /// <summary>
        /// Slot 1 follows the slot 0 pattern with two additions. A successful change shows the
        /// quantity field, and only in that case does focus move to it.
        /// </summary>
        private void cmbPurchUOM1_Validating(object sender, CancelEventArgs e)
        {
            if (cmbPurchUOM1.SelectedItem == null)
            {
                _controller.SetPurchUOMCode(1, 0);
                txtPurchUOM1.Text = "";
                return;
            }
            var flag = 0;
            try
            {
                var val = cmbPurchUOM1.GetValue<int>();
                if (txtPurchUOM1.Text != ((IdAndName)cmbPurchUOM1.SelectedItem.ListObject).Name)
                {
                    _controller.SetPurchUOMCode(1, val);
                    txtPurchUOM1.Text = ((IdAndName)cmbPurchUOM1.SelectedItem.ListObject).Name;
                    EnableUomQty(1);
                    flag = 1;
                }
                else
                {
                    flag = 2;
                }
            }
            catch (ValidationException ex)
            {
                Dialog.HandleValidation(ex.Message);
            }
            catch (Exception ex)
            {
                Dialog.HandleError(this, ex);
            }
            if (flag == 0)
            {
                e.Cancel = true;
            }
            // Runs for flag 0 or 1. When flag is 0, the event has also been cancelled.
            if (flag < 2)
            {
                _controller.SetPrivious_PurchUOMCode(1);
            }
            if (flag == 1)
            {
                FocusUomQty(1);
            }
        }

        private void cmbPurchUOM2_AfterCloseUp(object sender, EventArgs e)
        {
            txtPurchUOM2.Focus();
        }

        /// <summary>
        /// Same pattern as slot 1, applied to the second purchase UOM with its own name box and
        /// quantity field.
        /// </summary>
        private void cmbPurchUOM2_Validating(object sender, CancelEventArgs e)
        {
            if (cmbPurchUOM2.SelectedItem == null)
            {
                _controller.SetPurchUOMCode(2, 0);
                txtPurchUOM2.Text = "";
                return;
            }
            var flag = 0;
            try
            {
                var val = cmbPurchUOM2.GetValue<int>();
                if (txtPurchUOM2.Text != ((IdAndName)cmbPurchUOM2.SelectedItem.ListObject).Name)
                {
                    _controller.SetPurchUOMCode(2, val);
                    txtPurchUOM2.Text = ((IdAndName)cmbPurchUOM2.SelectedItem.ListObject).Name;
                    EnableUomQty(2);
                    flag = 1;
                }
                else
                {
                    flag = 2;
                }
            }
            catch (ValidationException ex)
            {
                Dialog.HandleValidation(ex.Message);
            }
            catch (Exception ex)
            {
                Dialog.HandleError(this, ex);
            }
            if (flag == 0)
            {
                e.Cancel = true;
            }
            if (flag < 2)
            {
                _controller.SetPrivious_PurchUOMCode(2);
            }
            if (flag == 1)
            {
                FocusUomQty(2);
            }
        }
        private void cmbPurchUOM3_AfterCloseUp(object sender, EventArgs e)
        {
            txtPurchUOM3.Focus();
        }

        /// <summary>
        /// Same pattern as slot 1, applied to the third purchase UOM.
        /// </summary>
        private void cmbPurchUOM3_Validating(object sender, CancelEventArgs e)
        {
            if (cmbPurchUOM3.SelectedItem == null)
            {
                _controller.SetPurchUOMCode(3, 0);
                txtPurchUOM3.Text = "";
                return;
            }
            var flag = 0;
            try
            {
                var val = cmbPurchUOM3.GetValue<int>();
                if (txtPurchUOM3.Text != ((IdAndName)cmbPurchUOM3.SelectedItem.ListObject).Name)
                {
                    _controller.SetPurchUOMCode(3, val);
                    txtPurchUOM3.Text = ((IdAndName)cmbPurchUOM3.SelectedItem.ListObject).Name;
                    EnableUomQty(3);
                    flag = 1;
                }
                else
                {
                    flag = 2;
                }
            }
            catch (ValidationException ex)
            {
                Dialog.HandleValidation(ex.Message);
            }
            catch (Exception ex)
            {
                Dialog.HandleError(this, ex);
            }
            if (flag == 0)
            {
                e.Cancel = true;
            }
            if (flag < 2)
            {
                _controller.SetPrivious_PurchUOMCode(3);
            }
            if (flag == 1)
            {
                FocusUomQty(3);
            }
        }

        /// <summary>
        ///     Purchase UOM section
        /// </summary>
        private void cmbPurchaseUOM_AfterCloseUp(object sender, EventArgs e)
        {
            txtPurchaseUOM.Focus();
        }

        /// <summary>
        /// This combo is not validated by the controller. An empty selection only clears the name
        /// box. Otherwise the name box is synced and the chosen Id is stored in tempPurchaseUOM,
        /// which SetUsedPurchaseUOM reads back when the list is rebound.
        /// </summary>
        private void cmbPurchaseUOM_Validating(object sender, CancelEventArgs e)
        {
            if (cmbPurchaseUOM.SelectedItem == null)
            {
                txtPurchaseUOM.Text = "";
                return;
            }
            if (txtPurchaseUOM.Text != ((IdAndName)cmbPurchaseUOM.SelectedItem.ListObject).Name)
                txtPurchaseUOM.Text = ((IdAndName)cmbPurchaseUOM.SelectedItem.ListObject).Name;
            _controller.tempPurchaseUOM = ((IdAndName)cmbPurchaseUOM.SelectedItem.ListObject).Id;
        }
        #endregion
        #region ---General Functions---
        /// <summary>
        /// The quantity field is visible only while its combo shows text. An index outside 1 to 3
        /// changes nothing.
        /// </summary>
        private void EnableUomQty(int index) //index : 1..3
        {
            switch (index)
            {
                case 1:
                    numPurchUOM1.Visible = cmbPurchUOM1.Text.Length > 0;
                    break;
                case 2:
                    numPurchUOM2.Visible = cmbPurchUOM2.Text.Length > 0;
                    break;
                case 3:
                    numPurchUOM3.Visible = cmbPurchUOM3.Text.Length > 0;
                    break;
            }
        }

        /// <summary>
        /// Focus moves only when the field is visible, because EnableUomQty may have hidden it. An
        /// index outside 1 to 3 changes nothing.
        /// </summary>
        private void FocusUomQty(int index)//index : 1..3
        {
            switch (index)
            {
                case 1:
                    if (numPurchUOM1.Visible) 
                        numPurchUOM1.Focus();
                    break;
                case 2:
                    if (numPurchUOM2.Visible)
                        numPurchUOM2.Focus();
                    break;
                case 3:
                    if (numPurchUOM3.Visible)
                        numPurchUOM3.Focus();
                    break;
            }
        }
        #endregion
        #endregion
        
        #endregion
        #endregion
        #endregion
        #region ---General Private Functions---
        /// <summary>
        /// The first duplicate-alias message after isShowErrorAlias is set is dropped, and the flag
        /// is cleared so the next one is shown. All other messages go straight to an error box.
        /// </summary>
        private void ShowErorrMessage(string message)
        {
            if (AppResource.VAL_DUPLICATEALIAS.Equals(message) && isShowErrorAlias)
            {
                isShowErrorAlias = false;
                return;
            }
            MessageBox.Show(message, CentralResource.LBL_CENTRAL_OPR_MANAGER, MessageBoxButtons.OK,
                MessageBoxIcon.Error);
        }
        #endregion
    }
}
