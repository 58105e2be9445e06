/*
 * Looks up vouchers by number and either opens their balance information or adds money to one as a
 * new transaction line. On init it loads the voucher items sorted by lookup code and selects the
 * first. A search normalizes the entered number through the transaction, then fills
 * VoucherCollection either from the local lookup filtered to the selected item or, for a global
 * voucher item, from the central API's compressed JSON. The first voucher found becomes
 * SelectedVoucher, which together with SelectedVoucherItem enables the OK and add-money commands.
 * Adding money resolves the voucher's serial, asks for confirmation, zeroes the item prices and
 * adds one line with the voucher attached.
 */
using Newtonsoft.Json;
using SelneRia.POS.Core.BaseDialogs;
using MELDADEX.Central.POS.Extension.Transaction.Helpers;
using SelneRia.POS.Core.Shared;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Commands;
using SelneRia.POS.Core.Shared.Contracts.Arguments;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Enumerations;
using SelneRia.POS.Core.Shared.Extensions;
using MELDADEX.Communication.Core.Helpers;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace MELDADEX.Central.POS.Extension.Transaction.ViewModels
{
    public class VoucherBalanceCheckViewModel : RHLookupDialogViewModelBase
    {
        #region Fields
        private IVoucher _selectedVoucher;
        private ObservableCollection<IVoucher> _voucherCollection;

        private bool _isBusy;
        private string _busyMessage;
        private IItem _selectedVoucherItem;
        #endregion

        #region Command
        private RelayCommand _addMoneyCommand;
        /// <summary>
        /// VoucherCollection is replaced before each search so results never pile up across
        /// searches, and SearchCriteria is written back only when the normalized number differs.
        /// This expects SelectedVoucherItem to be set, since its IsGlobalvoucher is read directly.
        /// </summary>
        protected override void OnExecuteSearchCommand()
        {
            base.OnExecuteSearchCommand();
            VoucherCollection = new ObservableCollection<IVoucher>();
            string trimmedSearchCriteria = Transaction.Voucher_CheckVoucherNumber(SearchCriteria);
            if (trimmedSearchCriteria != SearchCriteria)
                SearchCriteria = trimmedSearchCriteria;

            if (SelectedVoucherItem.IsGlobalvoucher)
                SearchWithNumberOnline(trimmedSearchCriteria);
            else
                SearchWithNumber(trimmedSearchCriteria);
        }

        /// <summary>
        /// Hands the selected voucher to the transaction's balance info handler; with nothing
        /// selected it does nothing, and the dialog is not closed here.
        /// </summary>
        protected override void OnExecuteOkCommand(object parameter)
        {
            if (SelectedVoucher != null)
            {
                Transaction.OnVoucherEvent_InvokeBalanceInfoDialogHandler(SelectedVoucher);
            }
        }
        protected override bool OnCanExecuteOkCommand(object parameter)
        {
            return SelectedVoucherItem != null && SelectedVoucher != null;
        }
        /// <summary>
        /// Clears the selection before closing, then hides the dashboard if it is showing;
        /// add-money reuses this to close the dialog once the line is added.
        /// </summary>
        protected override void OnExecuteCancelCommand(object parameter)
        {
            SelectedVoucher = null;
            Close(false);

            if (TransactionViewModel.IsDashboardVisible)
                TransactionViewModel.IsDashboardVisible = false;
        }
        public RelayCommand AddMoneyCommand
        {
            get
            {
                if (_addMoneyCommand == null)
                {
                    _addMoneyCommand = new RelayCommand(ExecuteAddMoneyCommand, OnCanExecuteAddMoneyCommand);
                }

                return _addMoneyCommand;
            }
        }

        private bool OnCanExecuteAddMoneyCommand(object obj)
        {
            return SelectedVoucherItem != null && SelectedVoucher != null;
        }

        private void ExecuteAddMoneyCommand(object obj)
        {
            // Get Serial before add into TransactionItem
            ISerial serial = null;
            // The serial is resolved before anything changes: a global voucher's serial comes from
            // central, and its absence aborts with a warning; a local voucher's serial comes from
            // the transaction's serial lookup and is passed on as found.
            if (SelectedVoucher.IsGlobalvoucher)
            {
                // Task.Run with .Result makes this handler wait for the central reply before
                // continuing.
                serial = Task.Run(async () => await GV_SerialGetByItemIDAndNumber(SelectedVoucherItem.ID, SelectedVoucher.Number)).Result;
                if (serial == null)
                {
                    SelvaRel.Show("Can't get Serial info on Central, please double check.", SharedConstants.GLOBAL_RMHPOS_TITLE, MessageBoxButton.OK, MessageBoxImage.Warning, false);
                    return;
                }
            }
            else
            {
                serial = Transaction.Serial_GetBySerials(SelectedVoucherItem.ID, SelectedVoucher.Number, null, null);
            }

            // The prompt shows the voucher's current balance; answering No leaves the item and the
            // transaction untouched.
            if (SelvaRel.Show(string.Format(SharedConstants.ITEM_ACTION_VOUCHERNUMBER_ADDMONEY_PROMPT, SelectedVoucher.Balance), SharedConstants.GLOBAL_RMHPOS_TITLE, MessageBoxButton.YesNo, MessageBoxImage.Warning, false) == MessageBoxResult.No)
                return;

            // Every price level is zeroed and price entry is required, so the amount to load has
            // to be entered rather than taken from a stored price. These changes are made on the
            // item object held in VoucherItemCollection, so they remain on it after the dialog
            // closes.
            SelectedVoucherItem.PriceMustBeEntered = true;
            SelectedVoucherItem.Price = 0.0m;
            SelectedVoucherItem.PriceA = 0.0m;
            SelectedVoucherItem.PriceB = 0.0m;
            SelectedVoucherItem.PriceC = 0.0m;
            // The line gets quantity 1 and the voucher number and voucher, then NotifyAll, before
            // it is added together with the serial resolved above.
            ITransactionItem selectedTransactionItem = Transaction.TransactionItem_Create(SelectedVoucherItem, 1);
            selectedTransactionItem.Voucher_Number = SelectedVoucher.Number;
            selectedTransactionItem.Voucher = SelectedVoucher;
            selectedTransactionItem.Quantity = 1;
            selectedTransactionItem.NotifyAll();

            Transaction.TransactionItem_Add(selectedTransactionItem, serial);
            OnExecuteCancelCommand(null);
        }
        #endregion
        /// <summary>
        /// Maps the local item ID to its sync GUID for the central query. An empty reply gives
        /// null; otherwise the decompressed JSON list is de-duplicated by SyncGuid and its first
        /// serial is returned, or null if the list is empty.
        /// </summary>
        async Task<ISerial> GV_SerialGetByItemIDAndNumber(int itemId, string number)
        {
            var itemSyncGuid = PosSyncGuidHelpers.GetItemSyncGuidById(itemId);

            var res = await MELDADEX.Central.POS.Extension.Transaction.Helpers.ApiConsumerHelper.QueryApi($"extension/gv/GetSerial?number={number}&itemid={itemSyncGuid}");

            if (string.IsNullOrWhiteSpace(res))
                return null;

            return JsonConvert.DeserializeObject<List<SelneRia.POS.Core.GlobalModels.Serial>>(DataStringHelper.Decompress(res))
                   .DistinctBy(x => x.SyncGuid)
                   .ToList()
                   .FirstOrDefault();
        }
        public VoucherBalanceCheckViewModel()
        {
            VoucherCollection = new ObservableCollection<IVoucher>();
            VoucherItemCollection = new ObservableCollection<IItem>();
        }
        /// <summary>
        /// VoucherItemCollection is replaced with a copy sorted by ItemLookupCode; with no voucher
        /// items, SelectedVoucherItem stays null, which keeps the OK and add-money commands
        /// disabled.
        /// </summary>
        protected override void OnInit(InitRHDialogArgument argument)
        {
            base.OnInit(argument);

            var voucherItems = Transaction.TransactionItem_GetAllVoucherItem();
            VoucherItemCollection = new ObservableCollection<IItem>(voucherItems.OrderBy(x => x.ItemLookupCode));
            if (VoucherItemCollection != null && VoucherItemCollection.Any())
            {
                SelectedVoucherItem = VoucherItemCollection.FirstOrDefault();
            }
        }
        public IItem SelectedVoucherItem
        {
            get
            {
                return _selectedVoucherItem;
            }
            set
            {
                _selectedVoucherItem = value;
                NotifyPropertyChanged("SelectedVoucherItem");
            }
        }
        public ObservableCollection<IItem> VoucherItemCollection { get; set; }

        public string BusyMessage
        {
            get { return _busyMessage; }
            set
            {
                _busyMessage = value;
                NotifyPropertyChanged("BusyMessage");
            }
        }
        public bool IsBusy
        {
            get { return _isBusy; }
            set
            {
                _isBusy = value;
                NotifyPropertyChanged("IsBusy");
            }
        }

        public IVoucher SelectedVoucher
        {
            get
            {
                return _selectedVoucher;
            }
            set
            {
                _selectedVoucher = value;
                NotifyPropertyChanged("SelectedVoucher");
            }
        }
        public ObservableCollection<IVoucher> VoucherCollection
        {
            get
            {
                return _voucherCollection;
            }
            set
            {
                _voucherCollection = value;
                NotifyPropertyChanged("VoucherCollection");
            }
        }
        /// <summary>
        /// Only vouchers whose ItemID equals the selected item's ID are appended to the collection
        /// that OnExecuteSearchCommand just emptied; when none match, nothing is selected and no
        /// message is shown.
        /// </summary>
        void SearchWithNumber(string number)
        {
            var voucherCollection = Transaction.Voucher_GetCollectionByNumber(number);
            if (voucherCollection != null && voucherCollection.Any())
            {
                foreach (var voucher in voucherCollection)
                {
                    if (voucher.ItemID == SelectedVoucherItem.ID)
                    {
                        VoucherCollection.Add(voucher);
                    }
                }
                if (VoucherCollection != null && VoucherCollection.Any())
                {
                    StandardizeVoucherListWithCorrectExpirationDate(VoucherCollection);
                    SelectedVoucher = VoucherCollection.First();
                }
            }
        }

        /// <summary>
        /// A VoucherExpirationDays setting of 0 clears every voucher's ExpirationDate; any other
        /// value leaves the dates as loaded.
        /// </summary>
        private void StandardizeVoucherListWithCorrectExpirationDate(ObservableCollection<IVoucher> vouchers)
        {
            if (Transaction.Configuration.VoucherExpirationDays == 0)
            {
                foreach (IVoucher v in vouchers)
                {
                    v.ExpirationDate = null;
                }
            }
        }
        /// <summary>
        /// Declared async void, so OnExecuteSearchCommand returns before the central reply arrives;
        /// IsBusy and BusyMessage cover the wait, and the finally block resets IsBusy even on an
        /// early return or an error.
        /// </summary>
        async void SearchWithNumberOnline(string number)
        {
            if (string.IsNullOrWhiteSpace(number))
                return;

            number = number.Trim();
            IsBusy = true;
            try
            {
                // The else branch replaces VoucherCollection with the transaction's lookup for the
                // number, without the item filter used by SearchWithNumber.
                if (SelectedVoucherItem.IsGlobalvoucher)
                {
                    BusyMessage = "Requesting Central Server...";
                    var res = await MELDADEX.Central.POS.Extension.Transaction.Helpers.ApiConsumerHelper.QueryApi($"extension/gv/GetVoucher?number={number}&itemid={SelectedVoucherItem.GetSyncGuid()}");

                    // An empty reply returns without the not-found warning, although IsBusy is
                    // still reset.
                    if (string.IsNullOrWhiteSpace(res))
                        return;

                    foreach (var x in JsonConvert.DeserializeObject<List<Models.VoucherModel>>(DataStringHelper.Decompress(res)).DistinctBy(x => x.SyncGuid).ToList())
                    {
                        // Each downloaded voucher is marked Unchanged as it is added, and
                        // duplicates by SyncGuid were already dropped.
                        x.ModelState = ModelState.Unchanged;
                        VoucherCollection.Add(x);
                    }
                }
                else
                {
                    BusyMessage = "Please wait...";
                    VoucherCollection = Transaction.Voucher_GetCollectionByNumber(number);
                }

                if (VoucherCollection != null && VoucherCollection.Any())
                {
                    StandardizeVoucherListWithCorrectExpirationDate(VoucherCollection);
                    SelectedVoucher = VoucherCollection.First();
                    return;
                }

                // Reached only when the search found no vouchers; exceptions skip this and are
                // only logged, so the user sees no message for them.
                SelvaRel.Show(SharedConstants.VOUCHER_NOTFOUND, SharedConstants.GLOBAL_RMHPOS_TITLE, MessageBoxButton.OK, MessageBoxImage.Warning);
            }
            catch (Exception ex)
            {
                LoggingModule.Log(ex);
            }
            finally
            {
                IsBusy = false;
            }
        }
    }
}
