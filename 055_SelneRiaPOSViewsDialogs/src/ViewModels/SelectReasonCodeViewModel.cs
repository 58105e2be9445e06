/*
 * Drives a lookup dialog where the user picks a reason code for a point-of-sale action, then
 * applies that choice to the shared Transaction. OnInit copies the dialog arguments, loads every
 * reason code into Transaction.ReasonCodes once, and filters them into ReasonCodes by the
 * requested types through SetReasonCodesByReasonCodeTypes. The OK command applies any pending
 * price, closes the dialog with the chosen code, and routes it to the item, selected items, all
 * items or the whole transaction, depending on its type and the flags. The Cancel command also
 * applies the pending price, then undoes or reopens drawer and discount flows. Search and
 * clear-search refilter the same cached list, using the types saved at init.
 */
using SelneRia.POS.Core.BaseDialogs;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Arguments;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Enumerations;
using SelneRia.POS.Core.Shared.Service.Logging;
using System;
using System.Linq;
using System.Windows;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using SelneRia.POS.Core.Shared;

namespace SelneRia.POS.Views.Dialogs.ViewModels
{
    public class SelectReasonCodeViewModel : RHLookupDialogViewModelBase
    {
        #region Constructor
        /// <summary>
        /// Starts with an empty collection so the window has a non-null source to bind to before
        /// OnInit fills it.
        /// </summary>
        public SelectReasonCodeViewModel()
        {
            //Create an initial instance of reason code collection to be able to bind from window
            ReasonCodes = new ObservableCollection<IReasonCode>();
        }
        #endregion Constructor

        #region Properties
        public ObservableCollection<IReasonCode> ReasonCodes
        {
            get
            {
                return _reasonCodes;
            }
            // The setter ignores null and the instance it already holds, so ReasonCodes never
            // becomes null and only a real replacement raises the change notification that rebinds
            // the list.
            set
            {
                if (value != null && _reasonCodes != value)
                {
                    _reasonCodes = value;
                    NotifyPropertyChanged("ReasonCodes");
                }
            }
        }
        /// <summary>
        /// Bound to the list selection; OK stays disabled while this is null.
        /// </summary>
        public IReasonCode SelectedReasonCode { get; set; }
        /// <summary>
        /// When true, Cancel is disabled unless no codes were found, and cancelling clears any
        /// customer discount.
        /// </summary>
        public bool IsRequiredReasonCode { get; set; }
        /// <summary>
        /// Pending price that ApplyNewPriceForItem writes once to the transaction's selected item,
        /// on either OK or Cancel.
        /// </summary>
        public decimal? NewPriceToApply { get; set; }
        public bool IsApplyingAllItemsReasonCode { get; set; }
        public bool IsApplyingMultipleItem { get; set; }
        public ITransactionItem SelectedItem { get; set; }
        #endregion Properties

        #region Methods
        /// <summary>
        /// Builds the list by asking the transaction for each type's collection, instead of
        /// filtering the cached Transaction.ReasonCodes.
        /// </summary>
        public bool GetReasonCodesByReasonCodeTypes(List<ReasonCodeType> reasonCodeTypes)
        {
            try
            {
                ReasonCodes = new ObservableCollection<IReasonCode>();
                string typesMessage = string.Empty;

                // Each iteration replaces ReasonCodes instead of merging into it, and the setter
                // keeps the old list when a call returns null. The list therefore holds the last
                // non-null result, while typesMessage collects the text for every type.
                foreach (ReasonCodeType type in reasonCodeTypes)
                {
                    ReasonCodes = Transaction.ReasonCode_GetCollection(type);

                    switch (type)
                    {
                        case ReasonCodeType.CustomerDiscount:
                            typesMessage += SharedConstants.REASONCODE_ACTION_CUSTOMERDISCOUNT_MESSAGE;
                            break;
                        case ReasonCodeType.InventoryManualAdjustment:
                            typesMessage += SharedConstants.REASONCODE_ACTION_INVENTORYMANUALADJUSTMENT_MESSAGE;
                            break;
                        case ReasonCodeType.ReturnToMainInventory:
                            typesMessage += SharedConstants.REASONCODE_ACTION_RETURNTOMAININVENTORY_MESSAGE;
                            break;
                        case ReasonCodeType.ReturnToOfflineInventory:
                            typesMessage += SharedConstants.REASONCODE_ACTION_RETURNTOOFFLINEINVENTORY_MESSAGE;
                            break;
                        case ReasonCodeType.InventoryTransferFromMainToOffline:
                            typesMessage += SharedConstants.REASONCODE_ACTION_INVENTORYTRANSFERFROMMAINTOFFLINE_MESSAGE;
                            break;
                        case ReasonCodeType.NoSale:
                            typesMessage += SharedConstants.REASONCODE_ACTION_NOSALE_MESSAGE;
                            break;
                        case ReasonCodeType.TaxChange:
                            typesMessage += SharedConstants.REASONCODE_ACTION_TAXCHANGE_MESSAGE;
                            break;
                        case ReasonCodeType.ChangeAccountAdjustment:
                            typesMessage += SharedConstants.REASONCODE_ACTION_ACCOUNTADJUSTMENT_MESSAGE;
                            break;
                        case ReasonCodeType.Drop:
                            typesMessage += SharedConstants.REASONCODE_ACTION_DROP_MESSAGE;
                            break;
                        case ReasonCodeType.Payout:
                            typesMessage += SharedConstants.REASONCODE_ACTION_PAYOUT_MESSAGE;
                            break;
                    }
                }

                // TrimEnd removes any trailing spaces or commas left after the concatenated type
                // texts, so the message ends cleanly. A null reasonCodeTypes throws inside the try
                // and ends up in the catch, which returns false.
                if (ReasonCodes == null || !ReasonCodes.Any())
                {
                    SelvaRel.Show(SharedConstants.REASONCODE_ACTION_NOREASONCODE_MESSAGE + typesMessage.TrimEnd(' ', ','),
                        SharedConstants.REASONCODE_ACTION_REASONCODEERROR_CONTROLTITLE,
                        MessageBoxButton.OK,
                        MessageBoxImage.Exclamation);

                    return false;
                }

                return true;
            }
            catch (Exception ex)
            {
                Logger.WriteException(ex);
                return false;
            }
        }

        /// <summary>
        /// Filters the cached Transaction.ReasonCodes into ReasonCodes and returns false after
        /// warning the user when nothing matches. OnInit and clear-search use it to build or
        /// rebuild the list.
        /// </summary>
        public bool SetReasonCodesByReasonCodeTypes(List<ReasonCodeType> reasonCodeTypes)
        {
            try
            {
                ReasonCodes = new ObservableCollection<IReasonCode>();
                string typesMessage = string.Empty;

                foreach (ReasonCodeType type in reasonCodeTypes)
                {
                    // If the cache was never loaded, no type adds codes or message text, so the
                    // list stays empty and the warning names no type.
                    if (Transaction.ReasonCodes != null)
                    {
                        // Each case unions its matches into the running list, so several types
                        // merge without repeats under the items' equality.
                        // InventoryManualAdjustment, InventoryTransferFromMainToOffline and
                        // ChangeAccountAdjustment add only message text, never codes.
                        switch (type)
                        {
                            case ReasonCodeType.CustomerDiscount:
                                ReasonCodes = new ObservableCollection<IReasonCode>(ReasonCodes.Union(Transaction.ReasonCodes.Where(a => a.Type == ReasonCodeType.CustomerDiscount)));
                                typesMessage += SharedConstants.REASONCODE_ACTION_CUSTOMERDISCOUNT_MESSAGE;
                                break;
                            case ReasonCodeType.InventoryManualAdjustment:
                                typesMessage += SharedConstants.REASONCODE_ACTION_INVENTORYMANUALADJUSTMENT_MESSAGE;
                                break;
                            // Either return type pulls codes of both return types. For example,
                            // with types [ReturnToMainInventory, ReturnToOfflineInventory], the
                            // first pass adds all return codes and the second adds none, because
                            // Union drops items already present. The message still gets both
                            // texts.
                            case ReasonCodeType.ReturnToMainInventory:
                                ReasonCodes = new ObservableCollection<IReasonCode>(ReasonCodes.Union(Transaction.ReasonCodes.Where(a =>
                                                                                         a.Type == ReasonCodeType.ReturnToMainInventory ||
                                                                                         a.Type == ReasonCodeType.ReturnToOfflineInventory)));
                                typesMessage += SharedConstants.REASONCODE_ACTION_RETURNTOMAININVENTORY_MESSAGE;
                                break;
                            case ReasonCodeType.ReturnToOfflineInventory:
                                ReasonCodes = new ObservableCollection<IReasonCode>(ReasonCodes.Union(Transaction.ReasonCodes.Where(a =>
                                                                                        a.Type == ReasonCodeType.ReturnToOfflineInventory ||
                                                                                        a.Type == ReasonCodeType.ReturnToMainInventory)));
                                typesMessage += SharedConstants.REASONCODE_ACTION_RETURNTOOFFLINEINVENTORY_MESSAGE;
                                break;
                            case ReasonCodeType.InventoryTransferFromMainToOffline:
                                typesMessage += SharedConstants.REASONCODE_ACTION_INVENTORYTRANSFERFROMMAINTOFFLINE_MESSAGE;
                                break;
                            case ReasonCodeType.NoSale:
                                ReasonCodes = new ObservableCollection<IReasonCode>(ReasonCodes.Union(Transaction.ReasonCodes.Where(a => a.Type == ReasonCodeType.NoSale)));
                                typesMessage += SharedConstants.REASONCODE_ACTION_NOSALE_MESSAGE;
                                break;
                            case ReasonCodeType.TaxChange:
                                ReasonCodes = new ObservableCollection<IReasonCode>(ReasonCodes.Union(Transaction.ReasonCodes.Where(a => a.Type == ReasonCodeType.TaxChange)));
                                typesMessage += SharedConstants.REASONCODE_ACTION_TAXCHANGE_MESSAGE;
                                break;
                            case ReasonCodeType.ChangeAccountAdjustment:
                                typesMessage += SharedConstants.REASONCODE_ACTION_ACCOUNTADJUSTMENT_MESSAGE;
                                break;
                            case ReasonCodeType.Drop:
                                ReasonCodes = new ObservableCollection<IReasonCode>(ReasonCodes.Union(Transaction.ReasonCodes.Where(a => a.Type == ReasonCodeType.Drop)));
                                typesMessage += SharedConstants.REASONCODE_ACTION_DROP_MESSAGE;
                                break;
                            case ReasonCodeType.Payout:
                                ReasonCodes = new ObservableCollection<IReasonCode>(ReasonCodes.Union(Transaction.ReasonCodes.Where(a => a.Type == ReasonCodeType.Payout)));
                                typesMessage += SharedConstants.REASONCODE_ACTION_PAYOUT_MESSAGE;
                                break;
                        }
                    }
                }

                if (ReasonCodes == null || !ReasonCodes.Any())
                {
                    SelvaRel.Show(SharedConstants.REASONCODE_ACTION_NOREASONCODE_MESSAGE + typesMessage.TrimEnd(' ', ','),
                        SharedConstants.REASONCODE_ACTION_REASONCODEERROR_CONTROLTITLE,
                        MessageBoxButton.OK,
                        MessageBoxImage.Exclamation);
                    // This flag is how OnCanExecuteCancelCommand learns the list is empty, because
                    // OnInit ignores this method's return value; it lets the user cancel a
                    // required dialog that has nothing to pick.
                    _isEmptyReasonCodes = true;
                    return false;
                }

                return true;
            }
            catch (Exception ex)
            {
                Logger.WriteException(ex);
                return false;
            }
        }

        /// <summary>
        /// The base is initialised first. Arguments of any other type leave every property as it
        /// was.
        /// </summary>
        protected override void OnInit(InitRHDialogArgument argument)
        {
            base.OnInit(argument);
            //Fetch reasoncodes if and only if they are not already fetched
            InitSelectReasonCodeControlArgs initArgs = argument as InitSelectReasonCodeControlArgs;

            if (initArgs == null)
            {
                return;
            }

            IsRequiredReasonCode = initArgs.IsRequired;
            IsApplyingAllItemsReasonCode = initArgs.IsApplyingAllItemsReasonCode;
            IsApplyingMultipleItem = initArgs.IsApplyingMultipleItem;
            SelectedItem = initArgs.Item;
            NewPriceToApply = initArgs.NewPrice;

            // Transaction.ReasonCodes is a cache shared through Transaction; it is loaded with all
            // codes only the first time, and every later filter and search reads from it.
            if (Transaction.ReasonCodes == null)
            {
                Transaction.ReasonCodes = Transaction.ReasonCode_GetAll();
            }

            // An empty type list keeps the types from an earlier init, which search, clear-search
            // and the NoSale check on cancel still use. The list passed on to
            // SetReasonCodesByReasonCodeTypes is the new one, empty or not.
            if (initArgs.Types.Any())
            {
                _reasonCodeTypes = initArgs.Types;
            }

            // Reset before filtering so an empty result from an earlier init does not keep Cancel
            // enabled.
            _isEmptyReasonCodes = false;
            SetReasonCodesByReasonCodeTypes(initArgs.Types);
        }

        /// <summary>
        /// The price is applied and the dialog closed with the chosen code before the code is
        /// applied to the transaction. The null check mirrors OnCanExecuteOkCommand.
        /// </summary>
        protected override void OnExecuteOkCommand(object parameter)
        {
            ApplyNewPriceForItem();

            Close(SelectedReasonCode);

            if (SelectedReasonCode != null)
            {
                switch (SelectedReasonCode.Type)
                {
                    // These types get no transaction change here; the chosen code reaches the
                    // caller only as the value passed to Close.
                    case ReasonCodeType.InventoryManualAdjustment:
                    case ReasonCodeType.InventoryTransferFromMainToOffline:
                    case ReasonCodeType.ChangeAccountAdjustment:
                        break;
                    case ReasonCodeType.CustomerDiscount:
                        // The order of checks picks exactly one target. A multi-selection wins
                        // first, and the multi-selection flag is cleared after every selected item
                        // is updated. Next comes the single SelectedItem, then all items when
                        // IsApplyingAllItemsReasonCode is set, and otherwise the code becomes the
                        // transaction-level discount reason.
                        if (IsApplyingMultipleItem)
                        {
                            for (int x = 0; x < Transaction.SelectedItems.Count; x++)
                            {
                                var itemToLoop = Transaction.SelectedItems[x];
                                Transaction.ReasonCode_ApplyReasonCodeForItem(itemToLoop, SelectedReasonCode);

                            }
                            Transaction.IsMultipleSelectedItems = false;
                             
                        }
                        else if (SelectedItem != null)
                        {
                            Transaction.ReasonCode_ApplyReasonCodeForItem(SelectedItem, SelectedReasonCode);
                        }
                        else if (SelectedItem == null && IsApplyingAllItemsReasonCode)
                        {
                            Transaction.ReasonCode_ApplyReasonCodeForAllItems(SelectedReasonCode);
                        }
                        else if (SelectedItem == null && !IsApplyingAllItemsReasonCode)
                        {
                            Transaction.Transaction_DiscountReasonCode = SelectedReasonCode;
                            Transaction.ReasonCode_ApplyCustomerDiscountReasonCodeForTransaction(SelectedReasonCode);
                        }
                        break;
                    // With no item, the code is stored as the transaction's return reason. It is
                    // also applied to a recalled transaction, but only when return mode is off.
                    case ReasonCodeType.ReturnToMainInventory:
                    case ReasonCodeType.ReturnToOfflineInventory:
                        if (SelectedItem != null)
                        {
                            Transaction.ReasonCode_ApplyReasonCodeForItem(SelectedItem, SelectedReasonCode);
                        }
                        else
                        {
                            Transaction.Transaction_ReturnReasonCode = SelectedReasonCode;
                            if (!Transaction.Transaction_IsReturnMode)
                            {
                                Transaction.ReasonCode_ApplyReturnReasonCodeForRecall(SelectedReasonCode);
                            }
                        }
                        break;
                    // The code is stored on the transaction before it is passed to posting the
                    // no-sale.
                    case ReasonCodeType.NoSale:
                        Transaction.Transaction_NoSaleReasonCode = SelectedReasonCode;
                        Transaction.Transaction_PostNoSale(SelectedReasonCode);
                        break;
                    // Same target order as customer discount, except that with no item the tax
                    // change applies to the whole transaction.
                    case ReasonCodeType.TaxChange:
                        if (IsApplyingMultipleItem)
                        {
                            for (int x = 0; x < Transaction.SelectedItems.Count; x++)
                            {
                                var itemToLoop = Transaction.SelectedItems[x];
                                Transaction.ReasonCode_ApplyReasonCodeForItem(itemToLoop, SelectedReasonCode);
                            }
                            Transaction.IsMultipleSelectedItems = false;
                        }
                        else if (SelectedItem != null)
                        {
                            Transaction.ReasonCode_ApplyReasonCodeForItem(SelectedItem, SelectedReasonCode);
                        }
                        else
                        {
                            Transaction.ReasonCode_ApplyTaxChangeReasonCodeForTransaction(SelectedReasonCode);
                        }
                        break;
                    // Drop and Payout both store their code in Drop_ReasonCode.
                    case ReasonCodeType.Drop:
                        Transaction.Drop_ReasonCode = SelectedReasonCode;
                        break;
                    case ReasonCodeType.Payout:
                        Transaction.Drop_ReasonCode = SelectedReasonCode;
                        break;
                    default:
                        break;
                }
            }
        }

        protected override bool OnCanExecuteOkCommand(object parameter)
        {
            return SelectedReasonCode != null;
        }

        /// <summary>
        /// The pending price is applied on cancel as well, and the dialog returns false instead of
        /// a code.
        /// </summary>
        protected override void OnExecuteCancelCommand(object parameter)
        {
            ApplyNewPriceForItem();

            Close(false);

            if (TransactionViewModel.IsDashboardVisible)
            {
                TransactionViewModel.IsDashboardVisible = false;
            }

            // Only a required dialog that lists customer discount codes resets the transaction to
            // no discount.
            if (IsRequiredReasonCode)
            {
                if (ReasonCodes.Any(d => d.Type == ReasonCodeType.CustomerDiscount))
                {
                    Transaction.DiscountTransaction_SetNoDiscount();
                }
            }

            // The else-if opens at most one drawer dialog, with drop checked before payout. Each
            // is chosen either by the kind of codes in the list or by the cancel-no-sale
            // transaction type.
            if (ReasonCodes.Any(d => d.Type == ReasonCodeType.Drop) || Transaction.Transaction_TransactionType == TransactionType.DropCancelNoSale)
            {
                Transaction.OnDrawerEvent_InvokeDropDialog();
            }
            else if (ReasonCodes.Any(d => d.Type == ReasonCodeType.Payout) || Transaction.Transaction_TransactionType == TransactionType.PayoutCancelNoSale)
            {
                Transaction.OnDrawerEvent_InvokePayoutDialog();
            }

            // This reads the types saved at init, not the current list, so it still fires when a
            // search has emptied the list.
            if (_reasonCodeTypes.Any(x => x == ReasonCodeType.NoSale))
            {
                Transaction.Transaction_ForceCancelTransaction();
            }
        }

        /// <summary>
        /// Cancel is blocked only when a code is required and the list was not found empty:
        /// required with codes gives false, and every other combination gives true.
        /// </summary>
        protected override bool OnCanExecuteCancelCommand(object parameter)
        {
            if (!IsRequiredReasonCode) { return true; }

            if (_isEmptyReasonCodes) { return true; }

            return false;
        }

        /// <summary>
        /// Rebuilds the full list from the saved types after the base clears the search. It may
        /// warn again if the list is empty.
        /// </summary>
        protected override void OnExecuteClearSearchCommand()
        {
            base.OnExecuteClearSearchCommand();
            SetReasonCodesByReasonCodeTypes(_reasonCodeTypes);
        }

        protected override void OnExecuteSearchCommand()
        {
            base.OnExecuteSearchCommand();

            GetReasonCode();
        }

        #region Private Methods
        /// <summary>
        /// Writes to Transaction.SelectedItem, not to this dialog's SelectedItem. Clearing
        /// NewPriceToApply makes the change one-shot: with 4.99 pending, the first call sets that
        /// price and later calls do nothing.
        /// </summary>
        private void ApplyNewPriceForItem()
        {
            if (NewPriceToApply != null && Transaction.SelectedItem != null)
            {
                Transaction.SelectedItem.ChangeItemEffectivePrice(NewPriceToApply.Value);
                NewPriceToApply = null;
            }
        }

        /// <summary>
        /// IsBusy is raised while the list is rebuilt from the cache.
        /// </summary>
        private void GetReasonCode()
        {
            IsBusy = true;
            // The match is case-insensitive: the code must equal the text, or the description must
            // contain it. Results are limited to the saved types, so text "dam" finds a
            // description "Damaged goods" but not a code "DAMAGE". Unlike the initial list, a
            // ReturnToMainInventory dialog searches only that exact type, and types that add no
            // codes at init can still match here.
            IEnumerable<IReasonCode> newReasonCodes = Transaction.ReasonCodes.Where(x => (x.Code.ToLower() == SearchCriteria.ToLower() || x.Description.ToLower().Contains(SearchCriteria.ToLower())) && _reasonCodeTypes.Contains(x.Type));
            ReasonCodes = new ObservableCollection<IReasonCode>(newReasonCodes);
            // The searched text moves into Filter, and the input box is cleared for the next
            // search.
            Filter = SearchCriteria;
            SearchCriteria = "";
            IsBusy = false;
        }
        #endregion Private Methods
        #endregion Methods

        #region Fields
        /// <summary>
        /// Types from the last init that had a non-empty list; search, clear-search and the NoSale
        /// check on cancel all read it.
        /// </summary>
        private List<ReasonCodeType> _reasonCodeTypes;
        private ObservableCollection<IReasonCode> _reasonCodes;
        /// <summary>
        /// True only after SetReasonCodesByReasonCodeTypes found no codes; OnInit resets it before
        /// each filter.
        /// </summary>
        private bool _isEmptyReasonCodes;
        #endregion Fields
    }
}
