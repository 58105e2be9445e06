/*
 * Routes toolbar clicks on the standard item detail form to save, navigation, record and supplier
 * commands, matched on the clicked tool's key. Each of the three save commands follows the same
 * steps. It raises the change tracker's IsSaving flag and asks CheckFormOnLoading for an error.
 * Only if that returns null does it await the controller's save. A null result counts as success,
 * and any string counts as failure. The variants differ only in what follows a success: closing
 * the form, reloading it as a new blank standard item, or refreshing the current record.
 */
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolbars;
using MELDADEX.APP.Forms.Helper;
using MELDADEX.Central.Manager.UiControllers;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.WinBase;
using MELDADEX.Central.Manager.WinUI.Forms;
using MELDADEX.Central.Manager.WinUI.Properties;
using MELDADEX.Central.Models.Enums;
using MELDADEX.Central.Models.ExtendedProperties;
using MELDADEX.Central.Models.Item;
using System;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace MELDADEX.Central.Manager.WinUI.ViewManagers
{
    /// <summary>
    /// Implements standard item detail form view manager.
    /// </summary>
    /// <seealso cref="IViewManager{IStandardItemDetailViewModel}" />
    /// <seealso cref="IStandardItemDetailViewModel" />
    public sealed partial class StandardItemDetailFormViewManager : IViewManager<StandardItemDetailForm>,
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
        #region Private Methods

        /// <summary>
        /// Executes the tools clicked operation.
        /// </summary>
        /// <param name="e">Event information to send to registered event handlers.</param>
        private async void OnToolsClicked(ToolClickEventArgs e)
        {
            try
            {
                // The handler is async void, so disabling the whole form blocks further tool
                // clicks and input while an awaited command is running; without this a second
                // click could start another command over the first.
                _form.Enabled = false;
                // Keys not listed here fall through without effect, and the finally block still
                // re-enables the form.
                switch (e.Tool.Key)
                {
                    case "SAVE1":
                        await ExecuteSaveAndClose();
                        break;
                    case "SAVE2":
                        await ExecuteSaveAndCreateNest();
                        break;
                    case "SAVE3":
                        await ExecuteSaveAndNext();
                        break;
                    case "Refresh":
                        await ExecuteRefresh();
                        break;
                    case "PREV":
                        await ExecutePrev();
                        break;
                    case "NEXT":
                        await ExecuteNext();
                        break;
                    case "FIRST":
                        await ExecuteFirst();
                        break;
                    case "LAST":
                        await ExecuteLast();
                        break;
                    case "NEW":
                        ExecuteNew();
                        break;
                    // All three delete keys share one handler; the key is passed on so
                    // DeleteElementAsync can act on the element that the clicked tool refers to.
                    case "DELETE":
                    case "DelSupp":
                    case "DeleteCost":
                        await ExecuteDelete(e.Tool.Key);
                        break;
                    case "AddSupp":
                        ExecuteAddSupp();
                        break;
                    case "PRIMARY_SUPP":
                        ExecutePrimary();
                        break;
                    case "AddCost":
                        ExecuteAddSuppCost();
                        break;
                }
            }
            catch (Exception)
            {
                // The exception is rethrown unchanged, and the finally block below re-enables the
                // form on this path too.
                throw;
            }
            finally
            {
                _form.Enabled = true;
            }
        }

        /// <summary>
        /// Executes the save and close operation.
        /// </summary>
        private async Task ExecuteSaveAndClose()
        {
            // IsSaving stays raised across both the check and the save, and is lowered again on
            // both outcomes below.
            _cardViewManager.changeTracking.IsSaving = true;
            var errorMessage = CheckFormOnLoading();
            if (errorMessage == null)
                errorMessage = await _controller.TrySaveOrGetErrorMessageAsync();

            if (errorMessage == null)
            {
                _cardViewManager.changeTracking.IsSaving = false;
                // Setting _allowToClose before Close lets the form's closing logic tell a
                // completed save apart from an ordinary close.
                _allowToClose = true;
                _form.Close();
            }
            else
            {
                _cardViewManager.changeTracking.IsSaving = false;
                _cardViewManager.changeTracking.RefreshSaveButtons();
                // A null message would have taken the success branch, so here an empty or
                // whitespace message means the save failed without text to show, and no dialog
                // appears.
                if (!string.IsNullOrWhiteSpace(errorMessage))
                    ShowErorrMessage(errorMessage);
            }
        }

        /// <summary>
        /// Executes the save and create nest operation.
        /// </summary>
        private async Task ExecuteSaveAndCreateNest()
        {

            _cardViewManager.changeTracking.IsSaving = true;
            var errorMessage = CheckFormOnLoading();
            if (errorMessage == null)
                errorMessage = await _controller.TrySaveOrGetErrorMessageAsync();

            if (errorMessage == null)
            {
                _cardViewManager.changeTracking.IsSaving = false;
                // The change-tracking cache is reset before reinitializing, so the form is
                // reloaded as a new item rather than as edits to the saved one.
                _cardViewManager.changeTracking.ResetCache();
                // Resetting ID to 0 and ItemType to Standard makes InitializeAsync load the form
                // as a new standard item instead of the one just saved.
                _context.ID = 0;
                ((IStandardItemDetailViewModel)this).ClearStoreDynamicData();
                _context.ItemType = ItemType.Standard;
                // Clearing IsCopy keeps the new record from being initialized as a copy of the
                // previous one.
                _context.IsCopy = false;
                await _controller.InitializeAsync(this, _context);
                _tabItem.SelectedTab = _tabItem.Tabs[@"General"];
                // With ID reset to 0 this evaluates to false unless InitializeAsync assigned a
                // positive ID, so the cost field is normally editable for the new item.
                _txtGCost.ReadOnly = _centralConfig.Options.CalculateCentralItemCostAsWeightedAverage && _context.ID > 0;
                // The extended-properties helper is rebound to the controller's current
                // ExtendedObject after reinitializing, then its tab is reloaded and its values
                // reset, so no values from the saved item remain.
                extPropertiesHelper.Initialize(_controller.ExtendedObject, _form);

                extPropertiesHelper.LoadExtendedPropertiesTab();
                extPropertiesHelper.PerformResettingOnExtendedProperties();
                _controller.ResetProfitMarginOnView();
            }
            else
            {
                _cardViewManager.changeTracking.IsSaving = false;
                // Unlike the other two save variants, this failure path calls RefreshSaveButtons
                // with the arguments null and true.
                _cardViewManager.changeTracking.RefreshSaveButtons(null, true);
                if (!string.IsNullOrWhiteSpace(errorMessage))
                    ShowErorrMessage(errorMessage);
            }
        }

        /// <summary>
        /// Executes the save and next operation.
        /// </summary>
        private async Task ExecuteSaveAndNext()
        {
            _cardViewManager.changeTracking.IsSaving = true;
            var errorMessage = CheckFormOnLoading();
            if (errorMessage == null)
                errorMessage = await _controller.TrySaveOrGetErrorMessageAsync();

            if (errorMessage == null)
            {
                _cardViewManager.changeTracking.IsSaving = false;
                ((IStandardItemDetailViewModel)this).ClearStoreDynamicData();
                _context.IsCopy = false;
                // The current record is reloaded after the save, and store groups are refreshed
                // next; ResetCache runs after both reloads.
                await _controller.RefreshDataAsync();
                await _cardViewManager.RefreshStoreGroupsAsync();
                _cardViewManager.changeTracking.ResetCache();
                // Once the record exists (ID > 0), the general cost field is read-only whenever
                // the weighted-average cost option is on.
                _txtGCost.ReadOnly = _centralConfig.Options.CalculateCentralItemCostAsWeightedAverage && _context.ID > 0;
            }
            else
            {
                _cardViewManager.changeTracking.IsSaving = false;
                _cardViewManager.changeTracking.RefreshSaveButtons();
                // A non-empty message is shown; a blank one instead clears the store dynamic data,
                // which only this save variant does on failure.
                if (!string.IsNullOrWhiteSpace(errorMessage))
                    ShowErorrMessage(errorMessage);
                else
                    ((IStandardItemDetailViewModel)this).ClearStoreDynamicData();
            }
        }

        /// <summary>
        /// Executes the refresh operation.
        /// </summary>
        private async Task ExecuteRefresh()
        {
            await _controller.RefreshDataAsync();
        }

        /// <summary>
        /// Executes the previous operation.
        /// </summary>
        private async Task ExecutePrev()
        {
            await _controller.PrevAsync();
        }

        /// <summary>
        /// Executes the next operation.
        /// </summary>
        private async Task ExecuteNext()
        {
            await _controller.NextAsync();
        }

        /// <summary>
        /// Executes the first operation.
        /// </summary>
        private async Task ExecuteFirst()
        {
            await _controller.FirstAsync();
        }

        /// <summary>
        /// Executes the last operation.
        /// </summary>
        private async Task ExecuteLast()
        {
            await _controller.LastAsync();
        }

        /// <summary>
        /// Executes the new operation.
        /// </summary>
        private void ExecuteNew()
        {
            // The controller's SelectedTab decides which tab gets the new element.
            NewElement(_controller.SelectedTab);
        }

        /// <summary>
        /// Executes the delete operation.
        /// </summary>
        /// <param name="key">The key to be deleted (e.g. tab page to be deleted or having the element to be deteleted).</param>
        private async Task ExecuteDelete(string key)
        {
            // The selected tab and the tool key together select what DeleteElementAsync removes.
            await DeleteElementAsync(_controller.SelectedTab, key);
        }

        /// <summary>
        /// Executes the add supp operation.
        /// </summary>
        private void ExecuteAddSupp()
        {
            // A null result means the lookup returned no supplier, and nothing changes.
            var res = new LookupManager().ViewLookupDialog<SupplierModel>(DataSourceKind.Suppliers, null);

            if (res != null)
            {
                // A non-empty message from AddSupplier is shown as a warning, but the primary
                // check below still runs.
                var msg = _controller.AddSupplier(res);

                if (!string.IsNullOrEmpty(msg))
                    MessageBox.Show(msg, @"", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                // When the grid holds exactly one row it is made active and primary. For example,
                // adding a supplier to an empty grid gives one row, which becomes primary; adding
                // a second leaves the current primary alone. This also runs when the add was
                // refused but exactly one supplier was already listed.
                if (ugSupl.Rows.Count == 1)
                {
                    ugSupl.ActiveRow = ugSupl.Rows[0];
                    SetAsPrimary();
                }
            }
        }

        /// <summary>
        /// Executes the priamry operation.
        /// </summary>
        private void ExecutePrimary()
        {
            // SetAsPrimary acts on the supplier grid's active row, which here is the row the user
            // last selected.
            SetAsPrimary();
        }

        /// <summary>
        /// Executes the add supp cost operation.
        /// </summary>
        private void ExecuteAddSuppCost()
        {
            // Adding a supplier cost goes through AddSuppCost directly, with no lookup dialog.
            AddSuppCost();
        }

        #endregion
    }
}
