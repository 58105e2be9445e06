/*
 * Handles events on the standard item detail form. Profit-margin edits hand price recalculation to
 * the controller, tab captions are loaded from resources, and the child and tag-along quantity
 * fields warn when a linked item has a non-positive quantity. Alias grid edits are checked by the
 * controller before they reach the cell. The update handler cancels the grid's own update, awaits
 * the controller, and then writes the accepted value itself, with a flag that stops this write
 * from re-entering the handler.
 */
namespace MELDADEX.Central.Manager.WinUI.ViewManagers
{
	#region Namespaces...

    using System;
    using System.Windows.Forms;
    using Infragistics.Win;
    using Infragistics.Win.UltraWinEditors;
    using Infragistics.Win.UltraWinGrid;
    using Infragistics.Win.UltraWinTabControl;
    using MELDADEX.APP.Resources;
    using MELDADEX.Central.Manager.UiControllers;
    using MELDADEX.Central.Manager.ViewModels;
    using MELDADEX.Central.Manager.WinBase;
    using MELDADEX.Central.Manager.WinUI.Forms;
    using MELDADEX.Central.Models;
    using MELDADEX.Central.Models.Item;

    #endregion Namespaces...

    /// <summary>
    /// View manager of Standard item detail form
    /// </summary>
    public sealed partial class StandardItemDetailFormViewManager :
        IViewManager<StandardItemDetailForm>,
        IStandardItemDetailViewModel,
        IGeneralTabStandardItemDetailViewModel,
        IBaseToolbarViewModel,
        IBaseViewModel,
        IPricingTabStandardItemDetailViewModel,
        ICommissionTabStandardItemDetailViewModel,
        IInventoryTabStandardItemDetailViewModel,
        IDiscountTabStandardItemDetailViewModel,
        IAliasesTabStandardItemDetailViewModel,
        ISubstitutesTabStandardItemDetailViewModel,
        ISpecialTabStandardItemDetailViewModel,
        IOptionsTabStandardItemDetailViewModel,
        IStoreQuantityTabStandardItemDetailViewModel,
        IStoreTaxTabStandardItemDetailViewModel,
        IStorePricesTabStandardItemDetailViewModel,
        IStoreSalePricesTabStandardItemDetailViewModel,
        IStoreCostTabStandardItemDetailViewModel,
        IVoucherTabStandardItemDetailViewModel,
        ISerialTabStandardItemDetailViewModel,
        IKitTabStandardItemDetailViewModel,
        IPurchaseTabStandardItemDetailViewModel,
        IEntityPickerViewModel
    {
        #region UiEventListener event handlers...

        private void btnDelSupplier_Click(object sender, EventArgs e)
        {

        }

        private async void onProfitMarginEdited(object sender, EventArgs e)
        {
            // A margin of exactly 100 returns without recalculating. A null value skips the check,
            // so the controller is called with null.
            if (_txtGProfitMargin.Value != null && Convert.ToDouble(_txtGProfitMargin.Value) == 100)
            {
                return;
            }
            await _controller.CalculatePriceFromProfitMarginAsync(_txtGProfitMargin.Value as double?);
        }

        private void AssignLable()
        {
            _tabItem.Tabs["General"].Text = AppResource.LBL_GENERAL;
            _tabItem.Tabs["Inventory"].Text = AppResource.ITEMCARD_TAB_CAPTION;
            _tabItem.Tabs["Suppliers"].Text = AppResource.MERCH_SUPPLIERS;
            _tabItem.Tabs["Pricing"].Text = AppResource.TAB_CAPTION_PRICING;
            _tabItem.Tabs["Discounts"].Text = AppResource.MERCH_DISCOUNTS;
            _tabItem.Tabs["Commission"].Text = AppResource.GRB_SALESREPR_COMM;
            _tabItem.Tabs["Aliases"].Text = AppResource.TAB_ALIASES;
            _tabItem.Tabs["Substitutes"].Text = AppResource.TAB_SUBSTITUTES;
            _tabItem.Tabs["Special"].Text = AppResource.TAB_SPECIAL;
            _tabItem.Tabs["Serial"].Text = AppResource.TAB_SERIAL;
            _tabItem.Tabs["Kit"].Text = AppResource.TAB_KIT;
            _tabItem.Tabs["Options"].Text = AppResource.TAB_OPTIONS;
            // The Purchase caption is set by position rather than by key, so reordering the tabs
            // would relabel whatever tab sits at index 12.
            _tabItem.Tabs[12].Text = AppResource.ITEMCARD_TAB_PURCHASE;
            _tabItem.Tabs["Voucher"].Text = AppResource.CUST_LBL_VOUCHER;
        }

        private void _txtChildQty_AfterExitEditMode(object sender, System.EventArgs e)
        {
            if (Convert.ToInt32(_txtParentItem.Tag) > 0 && Convert.ToDouble(_txtChildQty.Value) <= 0 && !canClose && !_cardViewManager.IsOnSaving)
            {
                MessageBox.Show(CentralResource.MSG_VAL_CHILD_QTY, "",
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                // Focus goes back to the quantity field, but leaving it is not blocked.
                _txtChildQty.Focus();
            }
        }

        private void _txtTagQuantity_AfterExitEditMode(object sender, System.EventArgs e)
        {
            if (Convert.ToInt32(_txtTagAlongItem.Tag) > 0 && Convert.ToDouble(_txtTagQuantity.Value) <= 0 && !canClose && !_cardViewManager.IsOnSaving)
            {
                MessageBox.Show(CentralResource.MSG_VAL_TAGALONG_QTY, "",
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                _txtTagQuantity.Focus();
            }
        }


        #region Alias GridEvents

        private void _grdAlias_CellChange(object sender, CellEventArgs e)
        {
            // Stores the value the cell had before this edit and marks the grid as being edited.
            _oldValue = e.Cell.OriginalValue;
            _editing = true;
        }

        private void _grdAlias_BeforeExitEditMode(object sender, BeforeExitEditModeEventArgs e)
        {

        }

        private bool _applyingAlias;

        private async void _grdAlias_BeforeCellUpdate(object sender, BeforeCellUpdateEventArgs e)
        {
            // Writing cell.Value below raises this event again. The flag makes that nested call
            // return, so it is neither cancelled nor saved a second time.
            if (_applyingAlias) return;
            isShowErrorAlias = false;
            // The alias ID comes from the grid's active row, not from e.Cell's row.
            var aliasId = Convert.ToInt32(_grdAlias.ActiveRow.Cells["ID"].Value);
            var cell = e.Cell;
            var newValue = e.NewValue;
            // The grid keeps the old value until the controller accepts the new one.
            e.Cancel = true;

            // Cancel was set before this await because the grid reads the event args as soon as
            // the async handler returns at its first await.
            var errorMsg = await _controller.TrySaveAliasOrGetErrorMessageAsync(aliasId, Convert.ToString(newValue));
            if (errorMsg != null)
            {
                // The flag is cleared on entry and set only when the controller returns an error
                // message.
                isShowErrorAlias = true;
                MessageBox.Show(errorMsg, "",
                      MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    e.Cancel = true;
            }
            else
            {
                // The flag is reset in finally, so a throwing assignment cannot leave later edits
                // ignored.
                _applyingAlias = true;
                try { cell.Value = newValue; }
                finally { _applyingAlias = false; }
            }
        }

        private void _grdAlias_InitializeRow(object sender, InitializeRowEventArgs e)
        {
            // Rows whose list object is not an AliasModel keep their current visibility.
            var alias = e.Row.ListObject as AliasModel;
            if (alias == null) return;
            // Aliases marked deleted stay bound to the grid but are hidden instead of removed.
            e.Row.Hidden = alias.IsDeleted;
        }
        #endregion AliasGridEvents...


        #endregion UiEventListener event handlers...
    }
}
