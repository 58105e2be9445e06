/*
 * Reacts to user actions on the item detail form and forwards most of them to `_controller`.
 * Sale-block checkboxes, pricing flags, cost and price edits, the tag-along lookup, the per-store
 * grids, tab switches, number-format sample text, voucher and item-type choices all update control
 * state here. Store grid edits are turned into calls to `OnUpdateItemDynamicFieldAsync`, each with
 * the row's StoreID, ItemID and ItemDynamicID. State is shared with the other parts of the class
 * through fields such as `_isUpdatingOptions`, `_lastGasolinePriceInput`, `_isGasolineItem`,
 * `validatePriceCostMessage` and `canClose`. Helpers convert nullable dates to and from
 * checkbox-style date editors, using 1900-01-01 as the lower bound. Grid layout handlers fix
 * captions and hide every column they do not name.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using System.Threading.Tasks;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinTree;
using Infragistics.Win;
using Infragistics.Win.UltraWinStatusBar;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Shared;
using MELDADEX.Central.WinUI.Shared.Extensions;
using MELDADEX.Central.Manager.Interfaces;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.WinUI.Shared;
using MELDADEX.RMSPOP.Common;
using MELDADEX.RMSPOP.Forms;
using MELDADEX.APP.Forms;
using MELDADEX.APP.Common;
using MELDADEX.APP.Core;
using MELDADEX.APP.Resources;
using MELDADEX.Central.Manager.WinBase;
using MELDADEX.Central.Manager.WinUI.Forms;
using MELDADEX.Central.Models;
using MELDADEX.Central.Models.Enums;
using Infragistics.Win.UltraWinListView;

namespace MELDADEX.Central.Manager.WinUI.ViewManagers
{
    public sealed partial class StandardItemDetailFormViewManager : IViewManager<StandardItemDetailForm>
        ,
        IStandardItemDetailViewModel
        ,
        IGeneralTabStandardItemDetailViewModel
        ,
        IPricingTabStandardItemDetailViewModel
        ,
        ICommissionTabStandardItemDetailViewModel
        ,
        IInventoryTabStandardItemDetailViewModel
        ,
        IDiscountTabStandardItemDetailViewModel
        ,
        IAliasesTabStandardItemDetailViewModel
        ,
        ISubstitutesTabStandardItemDetailViewModel
        ,
        ISpecialTabStandardItemDetailViewModel
        ,
        IOptionsTabStandardItemDetailViewModel
        ,
        IStoreQuantityTabStandardItemDetailViewModel
        ,
        IStoreTaxTabStandardItemDetailViewModel
        ,
        IStorePricesTabStandardItemDetailViewModel
        ,
        IStoreSalePricesTabStandardItemDetailViewModel
        ,
        IStoreCostTabStandardItemDetailViewModel
        ,
        IVoucherTabStandardItemDetailViewModel
        ,
        ISerialTabStandardItemDetailViewModel
        ,
        IKitTabStandardItemDetailViewModel
        ,
        IPurchaseTabStandardItemDetailViewModel
        ,
        IEntityPickerViewModel
    {
        #region Events

        /// <summary>
        /// Re-evaluates the option controls only when `_isUpdatingOptions` is false. Check-state
        /// changes made while that flag is set therefore do not start another
        /// `UpdateOptionsControls` pass.
        /// </summary>
        private void OnBlockScheduleCheckedChanged(object sender, EventArgs e)
        {
            if (!_isUpdatingOptions)
            {
                UpdateOptionsControls();
            }
        }

        /// <summary>
        /// Same guard as the schedule block handler. The period block checkbox only triggers
        /// `UpdateOptionsControls` outside an options update.
        /// </summary>
        private void OnBlockPeriodCheckedChanged(object sender, EventArgs e)
        {
            if (!_isUpdatingOptions)
            {
                UpdateOptionsControls();
            }
        }

        /// <summary>
        /// Same guard for the sale block checkbox. All three block handlers share one
        /// `_isUpdatingOptions` flag and one refresh method.
        /// </summary>
        private void OnBlockSaleCheckedChanged(object sender, EventArgs e)
        {
            if (!_isUpdatingOptions)
            {
                UpdateOptionsControls();
            }
        }

        /// <summary>
        /// Each action accepts two button keys, so either the generic or the tag-along-specific key
        /// behaves the same. The delete path awaits the controller, while the lookup path is
        /// synchronous around a modal dialog.
        /// </summary>
        private async void OnTagAlongItemEditorButtonClick(object sender, EditorButtonEventArgs e)
        {
            switch (e.Button.Key)
            {
                case "lookup":
                case "lookupTagAlongItem":
                    // The view manager passes itself as the picker view model, with
                    // `RelatedEntity.TagAlongItem` telling the dialog which field is being chosen.
                    // `Owner` keeps the dialog tied to this form.
                    var chooseItemForm = new ChooseItemForm(this, RelatedEntity.TagAlongItem, null, 0, -1) { Owner = _form };
                    chooseItemForm.ShowDialog();
                    // The text box is read only after the modal dialog closes. A non-empty value
                    // moves focus to the quantity field; an empty one clears the current item's
                    // tag-along reference to 0.
                    if (!string.IsNullOrEmpty(_txtTagAlongItem.Text))
                    {
                        _txtTagQuantity.Focus();
                    }
                    else
                    {
                        _controller.CurrentItem.TagAlongItem = 0;
                    }

                    break;

                case "delete":
                case "deleteTagAlongItem":
                    await _controller.RemoveTagAlongItemAsync();
                    break;
            }
        }

        /// <summary>
        /// All three sale flags funnel into one method, so enabling and disabling of pricing
        /// controls is decided from the combined state.
        /// </summary>
        private void OnIsItemOnScheduleSaleCheckedChanged(object sender, EventArgs e)
        {
            EvaluatePricingControlsToEnableOrDisable();
        }

        private void OnIsItemOnPeriodSaleCheckedChanged(object sender, EventArgs e)
        {
            EvaluatePricingControlsToEnableOrDisable();
        }

        private void OnIsItemOnSaleCheckedChanged(object sender, EventArgs e)
        {
            EvaluatePricingControlsToEnableOrDisable();
        }

        /// <summary>
        /// The validation message is read only after the controller call completes. It is shown and
        /// focus returned to the cost box only when the form is neither saving nor marked
        /// `canClose`.
        /// </summary>
        private async void OnCostAfterExitEditMode(object sender, EventArgs e)
        {
            await _controller.OnCostChangedAsync();
            if (!string.IsNullOrEmpty(validatePriceCostMessage) && !_cardViewManager.IsOnSaving && !canClose)
            {
                ShowErorrMessage(validatePriceCostMessage);
                _txtGCost.Focus();
            }
        }

        /// <summary>
        /// Runs before the price editor leaves edit mode and stores the typed value.
        /// `OnPriceAfterExitEditMode` then runs once the editor has already left edit mode.
        /// </summary>
        private void OnPriceBeforeExitEditMode(object sender, BeforeExitEditModeEventArgs e)
        {
            if (_cmbItemType.GetValue<ItemType>() == ItemType.Gasoline)
            {
                decimal inputPrice;
                // Parsing uses the current culture and accepts thousands separators and a currency
                // symbol. For example, "$1,234.567" under en-US gives 1234.567. A failed parse
                // leaves the previously stored value unchanged.
                if (decimal.TryParse(_txtGPrice.Text, NumberStyles.Number | NumberStyles.AllowCurrencySymbol, CultureInfo.CurrentCulture, out inputPrice))
                {
                    _lastGasolinePriceInput = inputPrice;
                }
            }
            else
            {
                // Non-gasoline items clear the stored input, so a value kept from an earlier
                // gasoline edit is not carried over.
                _lastGasolinePriceInput = null;
            }
        }

        /// <summary>
        /// Mirrors the cost handler. It awaits the controller, then shows the message and refocuses
        /// the price box unless saving or `canClose` is set.
        /// </summary>
        private async void OnPriceAfterExitEditMode(object sender, EventArgs e)
        {
            await _controller.OnPriceChangedAsync();
            if (!string.IsNullOrEmpty(validatePriceCostMessage) && !_cardViewManager.IsOnSaving && !canClose)
            {
                ShowErorrMessage(validatePriceCostMessage);
                _txtGPrice.Focus();
            }
        }

        /// <summary>
        /// Department changes fired while `IsFormLoad` is true are ignored, so populating the list
        /// during load does not reach the controller.
        /// </summary>
        private async void OnDepartmentsSelectionChanged(object sender, EventArgs e)
        {
            if (!IsFormLoad)
            {
                await _controller.OnDepartmentsSelectionChangedAsync();
            }
        }

        /// <summary>
        /// Returns null for null, `DBNull` or any date before 1900-01-01. For example,
        /// `DateTime.MinValue` becomes null, while 1900-01-01 itself is kept.
        /// </summary>
        private static DateTime? ConvertToNullableDateTime(object value)
        {
            if (value == null || value == DBNull.Value)
            {
                return null;
            }
            var dt = Convert.ToDateTime(value);
            return dt < new DateTime(1900, 1, 1) ? (DateTime?)null : dt;
        }

        /// <summary>
        /// Expects the editor's first left button to be a `StateEditorButton`; any other button
        /// type throws on the cast. The button's checked state is the editor's "has a date" marker.
        /// </summary>
        private void SetDateWithCheck(UltraDateTimeEditor dtp, DateTime? date)
        {
            var dtpButton = (StateEditorButton)dtp.ButtonsLeft[0];
            // No date means the editor is unchecked, made read-only and emptied, so the user must
            // tick the button before typing a date.
            if (date == null)
            {
                dtpButton.Checked = false;
                dtp.ReadOnly = true;
                dtp.Value = null;
            }
            else
            {
                dtpButton.Checked = true;
                dtp.Value = (Convert.ToDateTime(date));
                dtp.ReadOnly = false;
            }
        }

        /// <summary>
        /// Reads the date back using the same rules as `SetDateWithCheck`. An unchecked button
        /// gives null whatever the value is.
        /// </summary>
        private static DateTime? GetDateWithCheck(UltraDateTimeEditor dtp)
        {
            var dtpButton = (StateEditorButton)dtp.ButtonsLeft[0];
            if (!dtpButton.Checked)
            {
                return null;
            }
            // `Convert.ToDateTime(null)` yields `DateTime.MinValue`, so a checked but empty editor
            // also falls under the 1900 bound and returns null.
            var dt = Convert.ToDateTime(dtp.Value);
            return dt < new DateTime(1900, 1, 1) ? (DateTime?)null : dt;
        }

        /// <summary>
        /// Validates reorder settings before a cell change is committed, and only in the grid named
        /// "grdStoreQuantity".
        /// </summary>
        private void onBeforeStoreTabCellUpdate(object sender, BeforeCellUpdateEventArgs e)
        {
            var grid = sender as UltraGrid;
            if (grid == null)
            {
                return;
            }
            if (grid.Name == "grdStoreQuantity")
            {
                double reorderPoit = 0;
                double reorderLeve = 0;
                // The proposed value of the edited column is compared with the current value of
                // the other column. `DBNull` counts as 0 on either side.
                if (e.Cell.Column.Key == "ReorderPoint" || e.Cell.Column.Key == "RestockLevel")
                {
                    if (e.Cell.Column.Key == "ReorderPoint")
                    {
                        reorderPoit = e.NewValue == DBNull.Value ? 0 : Convert.ToDouble(e.NewValue);
                        reorderLeve = e.Cell.Row.Cells["RestockLevel"].Value == DBNull.Value ? 0 : Convert.ToDouble(e.Cell.Row.Cells["RestockLevel"].Value);
                    }
                    else if (e.Cell.Column.Key == "RestockLevel")
                    {
                        reorderPoit = e.Cell.Row.Cells["ReorderPoint"].Value == DBNull.Value ? 0 : Convert.ToDouble(e.Cell.Row.Cells["ReorderPoint"].Value);
                        reorderLeve = e.NewValue == DBNull.Value ? 0 : Convert.ToDouble(e.NewValue);
                    }

                    // Equal values pass. For example, ReorderPoint 10 with RestockLevel 5 is
                    // rejected and the edit is cancelled, while 10 and 10 is accepted.
                    if (reorderPoit > reorderLeve)
                    {
                        Dialog.HandleValidation(AppResource.VAL_RESTOCK_LEVEL_MUST_BE_GREATER);
                        e.Cancel = true;
                    }
                }
            }
        }

        /// <summary>
        /// Handles committed edits in the store grids. Rows not bound to a `DataRowView` are
        /// skipped, because the key columns are read from the bound row.
        /// </summary>
        private async void OnAfterStoreTabCellUpdate(object sender, CellEventArgs e)
        {
            var drv = e.Cell.Row.ListObject as DataRowView;
            if (drv == null)
            {
                return;
            }
            var storeId = (int)drv["StoreID"];
            var itemId = (int)drv["ItemID"];
            var itemDynamicId = (int)drv["ItemDynamicID"];
            // An emptied cell is stored as 0 unless the column holds dates. `value` is read
            // afterwards, so the controller receives 0 rather than `DBNull`.
            if (e.Cell.Value == DBNull.Value && e.Cell.Column.DataType != typeof(DateTime))
            {
                e.Cell.Value = 0;
            }

            var value = e.Cell.Value;
            // A price change in the store prices grid recomputes that row's profit margin before
            // the field itself is saved.
            if (((UltraGrid)sender).Name == "grdStorePrices" && e.Cell.Column.Key == "Price")
            {
                // The tax comes from the store tax grid row with the same StoreID when one exists.
                // Otherwise the row's own ItemTaxID is used.
                var taxRow = _listStoreTaxGrid.Rows.AsParallel().FirstOrDefault(rw => Convert.ToInt32(rw.Cells["StoreID"].Value) == storeId);
                var taxId = Convert.ToInt32(e.Cell.Row.Cells["ItemTaxID"].Value);
                if (taxRow != null)
                {
                    taxId = Convert.ToInt32(taxRow.Cells["TaxID"].Value);
                }

                var price = Convert.ToDecimal(e.Cell.Value);
                var cost = Convert.ToDecimal(e.Cell.Row.Cells["Cost"].Value);
                var profitMargin = e.Cell.Row.Cells["ProfitMargin"];
                var profitValue = await _controller.CalculateProfitMarginAsync(taxId, price, cost);
                profitMargin.Value = profitValue;
            }

            // For a new item, edits to the four quantity columns are written twice. For example,
            // editing "Quantity" first updates "SnapshotQuantity" and then "Quantity" with the
            // same value.
            if (_context.IsNew && ((UltraGrid)sender).Name == "grdStoreQuantity")
            {
                // The column key is matched ignoring case, but the snapshot field name is built
                // from the key exactly as the grid reports it.
                if (new[] { "Quantity", "QuantityCommitted", "ReorderPoint", "RestockLevel" }.Any(c => c.Equals(e.Cell.Column.Key, StringComparison.OrdinalIgnoreCase)))
                {
                    await _controller.OnUpdateItemDynamicFieldAsync("Snapshot" + e.Cell.Column.Key, storeId, itemId, itemDynamicId, value);
                }
            }

            // Every edit, including the price and quantity cases above, ends by saving the field
            // named by the column key.
            await _controller.OnUpdateItemDynamicFieldAsync(e.Cell.Column.Key, storeId, itemId, itemDynamicId, value);
        }

        /// <summary>
        /// Tax cells are saved from the `DataValue` of the selected value-list item rather than the
        /// cell's displayed value. This requires the cell's resolved value list to be a
        /// `ValueList`.
        /// </summary>
        private async void OnAfterStoreTaxTabCellUpdate(object sender, CellEventArgs e)
        {
            var drv = e.Cell.Row.ListObject as DataRowView;
            if (drv == null)
            {
                return;
            }
            var storeId = (int)drv["StoreID"];
            var itemId = (int)drv["ItemID"];
            var itemDynamicId = (int)drv["ItemDynamicID"];
            var value = ((ValueListItem)((ValueList)e.Cell.ValueListResolved).SelectedItem).DataValue;
            await _controller.OnUpdateItemDynamicFieldAsync(e.Cell.Column.Key, storeId, itemId, itemDynamicId, value);
        }

        /// <summary>
        /// Same pattern as the tax grid. The cost cell's selected value-list item supplies the
        /// stored value.
        /// </summary>
        private async void OnAfterStoreCostTabCellUpdate(object sender, CellEventArgs e)
        {
            var drv = e.Cell.Row.ListObject as DataRowView;
            if (drv == null)
            {
                return;
            }
            var storeId = (int)drv["StoreID"];
            var itemId = (int)drv["ItemID"];
            var itemDynamicId = (int)drv["ItemDynamicID"];
            var value = ((ValueListItem)((ValueList)e.Cell.ValueListResolved).SelectedItem).DataValue;
            await _controller.OnUpdateItemDynamicFieldAsync(e.Cell.Column.Key, storeId, itemId, itemDynamicId, value);
        }

        /// <summary>
        /// Records the selected tab first, then handles tabs whose data is already bound and
        /// returns early. Those early returns skip the controller's tab-change call. The wait
        /// cursor is released on every path, including the early returns.
        /// </summary>
        private async void OnSelectedTabChanged(object sender, SelectedTabChangedEventArgs e)
        {
            using (new WaitCursor(this._tabItem))
            {
                _controller.SelectedTab = e.Tab.Key;
                // Once the store tax grid is bound, General and Pricing only refresh the profit
                // margin. If it is not bound, they fall through to the controller's tab-change
                // handling.
                if (e.Tab.Key == "General" || e.Tab.Key == "Pricing")
                {
                    if (_listStoreTaxGrid.DataSource != null)
                    {
                        await _controller.RefreshProfitMarginAsync();
                        return;
                    }
                }

                if (e.Tab.Key == "StoreTax" && _listStoreTaxGrid.DataSource != null)
                {
                    EnableDisableStoreGridRows(_listStoreTaxGrid);
                    return;
                }

                if (e.Tab.Key == "StoreQuantity" && _listStoreQuantityGrid.DataSource != null)
                {
                    EnableDisableStoreGridRows(_listStoreQuantityGrid);
                    return;
                }

                // A bound store prices grid gets row enabling, gasoline formatting and a profit
                // margin refresh without going through the controller.
                if (e.Tab.Key == "StorePrices" && _listStorePricesGrid.DataSource != null)
                {
                    EnableDisableStoreGridRows(_listStorePricesGrid);
                    ApplyStorePricesGasolineFormat();
                    await _controller.RefreshProfitMarginAsync();
                    return;
                }

                if (e.Tab.Key == "StoreSalePrices" && _listStoreSalePricesGrid.DataSource != null)
                {
                    EnableDisableStoreGridRows(_listStoreSalePricesGrid);
                    return;
                }

                if (extPropertiesHelper.IsExtPropTabKey(e.Tab.Key))
                {
                    extPropertiesHelper.PerformFormattingOnExtendedProperties();
                }

                // Reached for unbound store grids and all other tabs. The previous tab key is
                // passed, or null when there was none.
                await _controller.OnSelectedTabChangedAsync(e.Tab.Key, e.PreviousSelectedTab == null ? null : e.PreviousSelectedTab.Key);
                // Gasoline formatting is applied again after the controller call, covering the
                // case where the store prices grid was not yet bound on entry.
                if (e.Tab.Key == "StorePrices")
                {
                    ApplyStorePricesGasolineFormat();
                }
            }
        }

        private void _rbAutoGenerated_Click(object sender, EventArgs e)
        {
            EnableFormatText();
        }

        private void _rbCashierEntered_Click(object sender, EventArgs e)
        {
            EnableFormatText();
        }

        private void EnableFormatText()
        {
            _lblnumberFormatExample.Enabled = _rbAutoGenerated.Checked;
            _lblNumberFormat.Enabled = _rbAutoGenerated.Checked;
            _txtNumberFormat.Enabled = _rbAutoGenerated.Checked;
            _lblSample.Enabled = _rbAutoGenerated.Checked;
            _lblSampleText.Enabled = _rbAutoGenerated.Checked;
        }

        /// <summary>
        /// Builds a sample of the entered format in a 50-character buffer. A format made only of
        /// digits shows "0". A format containing '#' is copied with each '#' turned into '0'; any
        /// other format shows "0".
        /// </summary>
        private void _txtNumberFormat_ValueChanged(object sender, EventArgs e)
        {
            var ch = new char[50];
            if (!string.IsNullOrEmpty(_txtNumberFormat.Text))
            {
                var chTemp = _txtNumberFormat.Text.ToCharArray();
                var count = 0;
                var testingFormat = _txtNumberFormat.Text;
                if (testingFormat.All(char.IsDigit))// check if there is only numbers
                {
                    _lblSampleText.Text = "0"; return;
                }

                if (testingFormat.Contains('#'))
                {
                    for (var i = 0; i < chTemp.Count(); i++)
                    {
                        if (chTemp[i] != '#')
                        {
                            ch[i] = chTemp[i];
                        }
                        else
                        {
                            // For example, "AB###" fills the buffer's start with "AB000".
                            // Positions past the input keep the default '\0' character.
                            ch[i] = '0';
                        }
                    }
                }
                else
                {
                    ch[0] = '0';
                }
            }
            else
            {
                ch[0] = '0';
            }
            // The label is rebuilt from all 50 buffer positions, not just the filled ones.
            _lblSampleText.Text = "";
            foreach (var c in ch)
            {
                _lblSampleText.Text += c.ToString();
            }
        }

        /// <summary>
        /// Reuse is only selectable for global vouchers, and the Serial tab is disabled while
        /// global is checked. Clearing global also clears reuse.
        /// </summary>
        private async void _chkGlobal_CheckedValueChanged(object sender, EventArgs e)
        {
            _chkVoucher_canreuse.Enabled = _chkGlobal.Checked ? true : false;
            _tabItem.Tabs["Serial"].Enabled = _chkGlobal.Checked ? false : true;
            if (!_chkGlobal.Checked)
            {
                if (_chkVoucher_canreuse.Checked)
                {
                    _chkVoucher_canreuse.Checked = false;
                }
            }
            // The tender list is reloaded for the new global setting with a "<None>" entry of ID 0
            // placed first. Unlike `GetTender`, the current selection is not reset.
            var data = (await _controller.GetlinkedTendersAsync(_context.ID, _chkGlobal.Checked)).ToArray();
            _cmbVoucherTender.DataSource = new[] { new IdAndName(0, "<None>") }.Concat(data).ToArray();
        }

        /// <summary>
        /// Loads linked tenders for the current item and global setting, then selects the
        /// "&lt;None&gt;" entry at index 0.
        /// </summary>
        private async Task GetTender()
        {
            var data = (await _controller.GetlinkedTendersAsync(_context.ID, _chkGlobal.Checked)).ToArray();
            _cmbVoucherTender.DataSource = new[] { new IdAndName(0, "<None>") }.Concat(data).ToArray();
            _cmbVoucherTender.SelectedIndex = 0;
        }

        /// <summary>
        /// Voucher, Serial and Kit tabs follow the selected item type. Serial is enabled for both
        /// Serialized and Voucher items.
        /// </summary>
        private void OnItemTypeSelectionChanged(object sender, EventArgs e)
        {
            if ((ItemType)_cmbItemType.Value == ItemType.Voucher)
            {
                _tabItem.Tabs["Voucher"].Enabled = true;
                // `GetTender` is started without awaiting it, so the tab and format updates below
                // run while the tender list may still be loading.
                GetTender();
            }
            else
            {
                _tabItem.Tabs["Voucher"].Enabled = false;
            }

            _tabItem.Tabs["Serial"].Enabled = ((ItemType) _cmbItemType.Value == ItemType.Serialized ||
                                               (ItemType) _cmbItemType.Value == ItemType.Voucher);
            _tabItem.Tabs["Kit"].Enabled = (ItemType)_cmbItemType.Value == ItemType.Kit;

            var NewItemType = _cmbItemType.GetValue<ItemType>();
            _isGasolineItem = (NewItemType == ItemType.Gasoline);

            // Gasoline prices use three decimal places and other items use two, in both the
            // display format ("c3" or "c") and the input mask.
            if (NewItemType == ItemType.Gasoline)
            {
                _txtGPrice.FormatString = "c3";
                _txtPPrice.FormatString = "c3";

                _txtGPrice.MaskInput = "{currency:-11.3}";
                _txtPPrice.MaskInput = "{currency:-11.3}";
            }
            else 
            {
                _txtGPrice.FormatString = "c";
                _txtPPrice.FormatString = "c";

                _txtGPrice.MaskInput = "{currency:-11.2}";
                _txtPPrice.MaskInput = "{currency:-11.2}";
            }
        }

        #endregion Events

        /// <summary>
        /// Shows as many serial number columns as `_serialNumberCount` specifies. SerialNumber2 and
        /// SerialNumber3 are toggled here, and any other enum value leaves their visibility
        /// unchanged.
        /// </summary>
        private void ManageSerialNumberCount()
        {
            switch (_serialNumberCount)
            {
                case enumSerialNumberCount.One:
                    _grdSerialNumber.DisplayLayout.Bands[0].Columns["SerialNumber2"].Hidden = true;
                    _grdSerialNumber.DisplayLayout.Bands[0].Columns["SerialNumber3"].Hidden = true;
                    break;
                case enumSerialNumberCount.Two:
                    _grdSerialNumber.DisplayLayout.Bands[0].Columns["SerialNumber2"].Hidden = false;
                    _grdSerialNumber.DisplayLayout.Bands[0].Columns["SerialNumber3"].Hidden = true;
                    break;
                case enumSerialNumberCount.Three:
                    _grdSerialNumber.DisplayLayout.Bands[0].Columns["SerialNumber2"].Hidden = false;
                    _grdSerialNumber.DisplayLayout.Bands[0].Columns["SerialNumber3"].Hidden = false;
                    break;
            }
        }

        private void btnPrimary_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Makes the price table read-only for adding and deleting rows and turns off column
        /// selection. Five named columns get localized captions, every other column is hidden, and
        /// the remaining columns are resized to fill the grid.
        /// </summary>
        private void _grdPriceTable_InitializeLayout(object sender, InitializeLayoutEventArgs e)
        {
            e.Layout.Override.AllowDelete = DefaultableBoolean.False;
            e.Layout.Override.AllowAddNew = AllowAddNew.No;
            e.Layout.Override.SelectTypeCol = SelectType.None;
            e.Layout.Override.SelectTypeRow = SelectType.Default;
            e.Layout.Override.HeaderClickAction = HeaderClickAction.Default;
            foreach (var col in e.Layout.Bands[0].Columns)
            {
                switch (col.Key)
                {
                    case "Quantity":
                        col.Header.Caption = AppResource.FLD_ITEM_QTY;
                        break;

                    case "Unit Price":
                        col.Header.Caption = AppResource.LBL_UNIT_PRICE;
                        break;

                    case "Level A":
                        col.Header.Caption = AppResource.LBL_LEVEL_A;
                        break;

                    case "Level B":
                        col.Header.Caption = AppResource.LBL_LEVEL_B;
                        break;

                    case "Level C":
                        col.Header.Caption = AppResource.LBL_LEVEL_C;
                        break;

                    default:
                        col.Hidden = true;
                        break;
                }
            }

            e.Layout.AutoFitStyle = AutoFitStyle.ResizeAllColumns;
        }

        /// <summary>
        /// Uses the same row rules as the price table. Only lookup code, description and price stay
        /// visible, with fixed widths of 150, 300 and 100; no auto-fit is applied.
        /// </summary>
        private void _grdSubstitute_InitializeLayout(object sender, InitializeLayoutEventArgs e)
        {
            e.Layout.Override.AllowDelete = DefaultableBoolean.False;
            e.Layout.Override.AllowAddNew = AllowAddNew.No;
            e.Layout.Override.SelectTypeCol = SelectType.None;
            e.Layout.Override.SelectTypeRow = SelectType.Default;
            e.Layout.Override.HeaderClickAction = HeaderClickAction.Default;
            foreach (var col in e.Layout.Bands[0].Columns)
            {
                switch (col.Key)
                {
                    case "ItemLookupCode":
                        col.Header.Caption = AppResource.LBL_LOOKUP_CODE;
                        col.Width = 150;
                        break;

                    case "Description":
                        col.Header.Caption = AppResource.TENDER_COLUMN_DESC;
                        col.Width = 300;
                        break;

                    case "Price":
                        col.Header.Caption = AppResource.LBL_PRICE;
                        col.Width = 100;
                        break;

                    default:
                        col.Hidden = true;
                        break;
                }
            }
        }
    }
}
