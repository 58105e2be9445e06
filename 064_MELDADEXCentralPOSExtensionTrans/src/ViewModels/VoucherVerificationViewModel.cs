using SelneRia.POS.Core.BaseDialogs;
using SelneRia.POS.Core.Shared;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Commands;
using SelneRia.POS.Core.Shared.Contracts.Arguments;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Enumerations;
using SelneRia.POS.Core.Shared.Extensions;
using SelneRia.POS.Core.Shared.Service;
using SelneRia.POS.Core.Shared.Service.Logging;
using SelneRia.POS.Resources;
using MELDADEX.Central.Data;
using MELDADEX.Central.POS.Extension.Transaction.Helpers;
using MELDADEX.Central.POS.Extension.Transaction.Views;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Linq;

namespace MELDADEX.Central.POS.Extension.Transaction.ViewModels
{
    /// <summary>
    /// Lookup dialog whose result is written onto the tender entry passed in at init, not returned,
    /// so the caller reads the voucher from that entry after the dialog closes.
    /// </summary>
    public class VoucherVerificationViewModel : RHLookupDialogViewModelBase
    {
        #region field
        private IVoucher _selectedVoucher;
        private ObservableCollection<IVoucher> _voucherCollection;
        private ITenderEntry _voucherTender;

        private bool _isRefundVoucher;
        private IBaseItem _voucherItemReferenced;
        private bool _voucherItemReferencedVisible;
        private bool _isRefundCreateNew;
        private bool _isRefundToExisting;
        private string _newNumber;

        /// <summary>
        /// Set in OnDialogLoaded once a number has been prefilled. It stops the SelectedVoucher
        /// setter from wiping NewNumber and makes CreateNewVoucher skip its already-sold check.
        /// </summary>
        private bool _isOnAutogenerateNumber;
        private IItem _currentVoucherItem;
        private string _selectedVoucherItemNumbering;

        private RelayCommand clearSearchCommand;
        /// <summary>
        /// Default text that the online search methods restore in their finally blocks.
        /// </summary>
        private string _busyMessage = "Please wait...";

        private bool _canCreateNew = true;
        /// <summary>
        /// Item chosen in OnDialogLoaded. CreateNewVoucher uses its ID and global flag, while
        /// CurrentVoucherItem holds the full item loaded by that ID.
        /// </summary>
        private IBaseItem selectedVoucherItem;
        #endregion
        #region Constructor
        public VoucherVerificationViewModel() { }
        #endregion
        #region Property
        public string BusyMessage
        {
            get { return _busyMessage; }
            set
            {
                _busyMessage = value;
                NotifyPropertyChanged();
            }
        }
        public bool IsRefundVoucher
        {
            get => _isRefundVoucher;
            set
            {
                _isRefundVoucher = value;
                NotifyPropertyChanged();
            }
        }
        public IVoucher SelectedVoucher
        {
            get => _selectedVoucher;
            set
            {
                _selectedVoucher = value;

                if (_selectedVoucher != null)
                {
                    if (_isOnAutogenerateNumber == false)
                    {
                        NewNumber = string.Empty;
                    }

                }

                NotifyPropertyChanged();
            }
        }
        /// <summary>
        /// New Voucher Number
        /// </summary>
        public string NewNumber
        {
            get { return _newNumber; }
            set
            {
                _newNumber = value;

                // A non-blank number switches the dialog to create-new mode by clearing the search
                // text, the results and the selection. Setting SelectedVoucher to null does not
                // touch NewNumber, so this does not loop back here.
                if (!string.IsNullOrWhiteSpace(_newNumber))
                {
                    SearchCriteria = string.Empty;
                    VoucherCollection.Clear();
                    SelectedVoucher = null;

                    // The checked number is written to the field directly rather than through the
                    // property, so the setter is not run again. Notification comes once, below.
                    var possibleNumber = Transaction.Voucher_CheckVoucherNumber(_newNumber);
                    if (possibleNumber != _newNumber)
                    {
                        _newNumber = possibleNumber;
                    }
                }

                NotifyPropertyChanged();
            }
        }
        public ITenderEntry VoucherTender
        {
            get => _voucherTender;
            set
            {
                _voucherTender = value;
                NotifyPropertyChanged();
            }
        }
        public ObservableCollection<IVoucher> VoucherCollection
        {
            get => _voucherCollection;
            set
            {
                _voucherCollection = value;
                NotifyPropertyChanged();
            }
        }

        public bool IsRefund_CreateNew
        {
            get => _isRefundCreateNew;
            set
            {
                _isRefundCreateNew = value;
                NotifyPropertyChanged();
            }
        }

        public bool IsRefund_ToExisting
        {
            get => _isRefundToExisting;
            set
            {
                _isRefundToExisting = value;
                NotifyPropertyChanged();
            }
        }

        public IBaseItem VoucherItemReferenced
        {
            get => _voucherItemReferenced;
            set
            {
                _voucherItemReferenced = value;
                NotifyPropertyChanged();
            }
        }

        public bool VoucherItemReferencedVisible
        {
            get => _voucherItemReferencedVisible;
            set
            {
                _voucherItemReferencedVisible = value;
                NotifyPropertyChanged();
            }
        }

        public IItem CurrentVoucherItem
        {
            get => _currentVoucherItem;
            set
            {
                _currentVoucherItem = value;

                // A null value is stored but raises no change notification and leaves the
                // numbering mode and CanCreateNew as they were.
                if (_currentVoucherItem != null)
                {
                    if (_currentVoucherItem.IsAutogenerated != null && _currentVoucherItem.IsAutogenerated.Value)
                    {
                        SelectedVoucherItemNumbering = SharedConstants.VOUCHER_ITEM_NUMBERING_AUTOGENERATED;
                        CanCreateNew = false;
                    }
                    else
                    {
                        SelectedVoucherItemNumbering = SharedConstants.VOUCHER_ITEM_NUMBERING_CASHIERENTERED;
                        CanCreateNew = true;
                    }

                    NotifyPropertyChanged();
                }
            }
        }

        public string SelectedVoucherItemNumbering
        {
            get => _selectedVoucherItemNumbering;
            set
            {
                _selectedVoucherItemNumbering = value;
                NotifyPropertyChanged();
            }
        }

        public bool CanCreateNew
        {
            get => _canCreateNew;
            set
            {
                _canCreateNew = value;
                NotifyPropertyChanged();
            }
        }
        #endregion
        #region Command

        protected override void OnExecuteSearchCommand()
        {
            base.OnExecuteSearchCommand();
            // Applies the same number check as NewNumber so the search box shows the form that is
            // actually searched.
            var possibleNumber = Transaction.Voucher_CheckVoucherNumber(SearchCriteria);
            if (possibleNumber != SearchCriteria)
            {
                SearchCriteria = possibleNumber;
            }

            // SearchWithNumber is async void, so this returns at its first await and the results
            // and selection arrive later.
            SearchWithNumber(possibleNumber);
        }

        protected override void OnExecuteOkCommand(object parameter)
        {
            // Blocks the calling thread until the health check finishes. On failure it only logs,
            // and the dialog stays open.
            var isServerRunning = Task.Run(async () =>
            {
                return await ApiConsumerHelper.CheckServerHealth();
            }).Result;

            if (!isServerRunning)
            {
                Logger.WriteError("Attempts to contact Central Server to post Global Voucher failed. Please try again.");
                return;
            }

            // CreateNewVoucher returns true when it has handled the click: it closed the dialog,
            // showed a message, or the user declined. It returns false only when the user accepts
            // an already-sold number, which selects that voucher and lets the checks below redeem
            // it as an existing one.
            if (IsRefund_CreateNew && CreateNewVoucher())
            {
                return;
            }

            // Reuses the enable rule as a guard, so a refund with no selected voucher stops here.
            if (OnCanExecuteOkCommand(null))
            {
                // Maps the voucher's item sync GUID to a local item ID so the item's tender can be
                // compared with this entry's tender.
                var itemId = PosSyncGuidHelpers.GetIDBySyncGuid(SelectedVoucher.ItemSyncGuid, "Item");

                var voucherItem = Transaction.Item_GetByID(itemId);
                // If the item is not found locally the check is skipped and the voucher is
                // accepted for any tender.
                if (voucherItem != null && voucherItem.TenderID != VoucherTender.TenderID)
                {
                    SelvaRel.Show("Invalid Tender selected! Please select the Tender linked to this Voucher!", SharedConstants.GLOBAL_RMHPOS_TITLE, MessageBoxButton.OK,
                        MessageBoxImage.Warning, false);
                    return;
                }

                // Rejects a voucher whose ID is already attached to another tender entry in this
                // transaction.
                var existingVoucher = Transaction.TenderEntryCollection.FirstOrDefault(x => x.Voucher != null && x.Voucher.ID == SelectedVoucher.ID);
                if (existingVoucher != null)
                {
                    SelvaRel.Show(string.Format(SharedConstants.VOUCHER_MESSAGE_CANNOTUSESAMEREDEEMVOUCHER, SelectedVoucher.Number.ToString(), existingVoucher.Description),
                    SharedConstants.GLOBAL_RMHPOS_TITLE, MessageBoxButton.OK, MessageBoxImage.Warning, false);
                    return;
                }

                // Starts from the local serial for the voucher number. For global vouchers it is
                // replaced by the central lookup.
                ISerial serial = Transaction.Serial_GetBySerials(SelectedVoucher.ItemID, SelectedVoucher.Number, string.Empty, string.Empty);
                if (SelectedVoucher.IsGlobalvoucher)
                {
                    //voucher here is always isGlobal
                    serial = CentralController.GetSerial(SelectedVoucher.Number, SelectedVoucher.ItemSyncGuid);
                }

                /// need to ask if voucher is expired
                if (SelectedVoucher.ExpirationDate != null && (serial == null ||
                    (serial != null && serial.LastUpdated.Date != SelectedVoucher.ExpirationDate.Value.Date)))
                {
                    // Reached only when the voucher has an expiration date and the serial is
                    // missing or its LastUpdated date differs from that date. An expiry before now
                    // then needs a Yes to continue; for example, an expiry of yesterday prompts,
                    // and No leaves the dialog open.
                    if (SelectedVoucher.ExpirationDate < DateTime.Now)
                    {
                        if (SelvaRel.Show(SharedConstants.VOUCHER_CONFIRM_EXPIREDVOUCHER, SharedConstants.GLOBAL_RMHPOS_TITLE, MessageBoxButton.YesNo, MessageBoxImage.Warning, false) != MessageBoxResult.Yes)
                        {
                            return;
                        }
                    }
                }

                // Sales only: the amount is capped to the balance and the flow continues rather
                // than returning. For example, a tender of 50 against a balance of 30 shows the
                // message and sets the amount to 30.
                if (!IsRefundVoucher && VoucherTender.Amount > SelectedVoucher.Balance)
                {
                    SelvaRel.Show(
                        string.Format(SharedConstants.VOUCHER_MESSAGE_INSUFFICIENTBALANCE, VoucherTender.Amount),
                        SharedConstants.GLOBAL_RMHPOS_TITLE,
                        MessageBoxButton.OK,
                        MessageBoxImage.Warning, false);
                    VoucherTender.Amount = SelectedVoucher.Balance;
                }


                VoucherTender.Voucher = SelectedVoucher;
                VoucherTender.VoucherNumber = SelectedVoucher.Number;

                // Records the final amount, after any capping, as the amount redeemed from the
                // voucher.
                VoucherTender.RedeemVoucherAmount = VoucherTender.Amount;

                // A voucher with ID 0 gets the same defaults as CreateVoucher: empty entries, zero
                // balance, expiry at today plus the configured days, and this store's ID.
                if (VoucherTender.Voucher.ID == 0)
                {
                    VoucherTender.Voucher.VoucherEntries = new ObservableCollection<IVoucherEntry>();
                    VoucherTender.Voucher.Balance = 0;
                    VoucherTender.Voucher.ExpirationDate = DateTime.Now.AddDays(Transaction.Configuration.VoucherExpirationDays).Date;
                    VoucherTender.Voucher.StoreID = Transaction.Configuration.StoreID;
                }


                // Closes with a true result before hiding the dashboard, matching every other exit
                // from this dialog.
                Close(true);

                if (TransactionViewModel.IsDashboardVisible)
                {
                    TransactionViewModel.IsDashboardVisible = false;
                }
            }
        }

        protected override bool OnCanExecuteOkCommand(object parameter)
        {
            // Refunds are allowed with create-new chosen or any selected voucher, whatever its
            // balance. Sales need a selected voucher with a positive balance and a positive tender
            // amount.
            if (IsRefundVoucher)
            {
                return IsRefund_CreateNew || SelectedVoucher != null;
            }

            return SelectedVoucher != null && SelectedVoucher.Balance > 0 && VoucherTender.Amount > 0;
        }

        protected override void OnExecuteCancelCommand(object parameter)
        {
            // Cancel strips the voucher from the tender entry and zeroes both its amount and its
            // redeem amount before closing with false.
            SelectedVoucher = null;
            VoucherTender.Voucher = null;
            VoucherTender.Amount = VoucherTender.RedeemVoucherAmount = 0;

            Close(false);

            if (TransactionViewModel.IsDashboardVisible)
            {
                TransactionViewModel.IsDashboardVisible = false;
            }
        }

        public ICommand ClearSearchCommand
        {
            get
            {
                // Created once and reused on every read.
                if (clearSearchCommand == null)
                {
                    clearSearchCommand = new RelayCommand(OnClearSearch);
                }
                return clearSearchCommand;
            }
        }

        private void OnClearSearch(object parameter)
        {
            // Replaces the collection rather than clearing it, so the view rebinds to a new empty
            // list.
            SearchCriteria = string.Empty;
            VoucherCollection = new ObservableCollection<IVoucher>();
            SelectedVoucher = null;
        }

        #endregion

        #region Overrides
        protected override void OnInit(InitRHDialogArgument argument)
        {
            base.OnInit(argument);

            // If the argument is not of this type, VoucherTender stays unset and IsRefundVoucher
            // keeps its value.
            var initArgs = argument as InitVoucherVerificationControlArgs;
            VoucherCollection = new ObservableCollection<IVoucher>();

            if (initArgs != null)
            {
                VoucherTender = initArgs.VoucherTenderEntry;
                // A negative amount marks a refund. For example, -20 turns on refund mode and
                // OnDialogLoaded then defaults to creating a new voucher.
                IsRefundVoucher = VoucherTender.Amount < 0;
            }
        }

        protected override void OnDialogLoaded()
        {
            base.OnDialogLoaded();

            // Refunds start in create-new mode. Sales leave both refund options off.
            if (IsRefundVoucher)
            {
                IsRefund_CreateNew = true;
            }

            #region Voucher Item
            // One linked item is used directly. None shows a warning and closes. Several are
            // offered to the select-item dialog handler, and a null choice closes the dialog.
            var voucherItemCol = Transaction.Item_GetCollectionByTenderID(VoucherTender.TenderID);

            if (voucherItemCol.Count == 1)
            {
                selectedVoucherItem = voucherItemCol[0];
            }
            else if (voucherItemCol == null || !voucherItemCol.Any())
            {
                SelvaRel.Show("There is no linked Global Voucher for this Tender!", SharedConstants.GLOBAL_RMHPOS_TITLE, MessageBoxButton.OK, MessageBoxImage.Warning, false);
                Close(false);
                if (TransactionViewModel.IsDashboardVisible) { TransactionViewModel.IsDashboardVisible = false; }
                return;
            }
            else if (voucherItemCol != null
                && voucherItemCol.Any())
            {
                selectedVoucherItem = Transaction.OnVoucherEvent_InvokeSelectItemDialogHandler(voucherItemCol);

                if (selectedVoucherItem == null)
                {
                    Close(false);
                    if (TransactionViewModel.IsDashboardVisible) { TransactionViewModel.IsDashboardVisible = false; }
                    return;
                }
            }

            #region Autogenerate New Number

            if (selectedVoucherItem != null)
            {
                var item = Transaction.Item_GetByID(selectedVoucherItem.ID);

                if (item != null)
                {
                    CurrentVoucherItem = item;

                    if (CurrentVoucherItem.IsAutogenerated != null
                        && CurrentVoucherItem.IsAutogenerated.Value
                        && CurrentVoucherItem.VoucherFormatNumber != null)
                    {
                        // Turns the item's number format into a numeric format string. For
                        // example, "####" becomes " 0000", and seed 7 formats as " 0007", which
                        // trims to "0007". The leading space is removed again by the Trim.
                        var format = item.NumberFormat;
                        var pattern = format.Replace("#", "0");
                        pattern = " " + pattern; // add space before number to distinguish numbers.

                        // Global items take their seed from the central server. The parsed reply
                        // plus one is used, and a non-numeric reply gives 1. For example, a reply
                        // of "41" gives 42, shown as "0042" with format "####".
                        if (CurrentVoucherItem.IsGlobalvoucher)
                        {
                            var tempNum = 0;
                            var itemSyncGuid = item.GetSyncGuid();
                            var seederNumDict = new Dictionary<Guid, int>();
                            if (!seederNumDict.Any() || !seederNumDict.ContainsKey(itemSyncGuid))
                            {
                                var apiResultSeederNum = Task.Run(async () =>
                                {
                                    return await ApiConsumerHelper.QueryApi($"extension/gv/GetVoucherSeederNumber?itemid={itemSyncGuid}");
                                }).Result;

                                int seederNum = 1;
                                if (int.TryParse(apiResultSeederNum, out seederNum))
                                {
                                    seederNum++;
                                    seederNumDict.Add(itemSyncGuid, seederNum);
                                }
                                else
                                {
                                    seederNumDict.Add(itemSyncGuid, 1);
                                }

                            }
                            else
                            {
                                seederNumDict[itemSyncGuid] += 1;
                            }

                            tempNum = seederNumDict[itemSyncGuid];

                            NewNumber = tempNum.ToString(pattern).Trim(' ');
                        }
                        else
                        {
                            // Local items use the item's own seed and then advance it in memory,
                            // so the next number from the same item object is one higher.
                            NewNumber = item.VoucherFormatNumber.SeedNumber.ToString(pattern).Trim(' ');
                            item.VoucherFormatNumber.SeedNumber += 1;
                        }

                        // Marks the number as generated so later selection does not clear it and
                        // no duplicate check is made when creating.
                        _isOnAutogenerateNumber = true;
                    }
                }
            }

            #endregion

            #endregion
        }
        #endregion

        #region Method

        /// <summary>
        /// Resets the results, tries the central server when it is healthy, and otherwise searches
        /// locally. The first match is selected, and a not-found message is shown when nothing is
        /// left after filtering.
        /// </summary>
        private async void SearchWithNumber(string number)
        {
            VoucherCollection = new ObservableCollection<IVoucher>();
            var isServerRunning = await ApiConsumerHelper.CheckServerHealth();
            if (isServerRunning)
            {
                await SearchWithNumberOnline(number);
            }
            // Server results are narrowed to the current item by sync GUID. Local results are
            // narrowed by item ID in the other branch.
            if (VoucherCollection != null && VoucherCollection.Any())
            {
                if (CurrentVoucherItem != null)
                {
                    var itemSyncGuid = CurrentVoucherItem.GetSyncGuid();
                    VoucherCollection = new ObservableCollection<IVoucher>(VoucherCollection.Where(x => x.ItemSyncGuid == itemSyncGuid));
                }
            }
            else
            {
                //use normal search
                VoucherCollection = Transaction.Voucher_GetAllCollectionByNumber(number);

                // With no current voucher item, the local results are kept unfiltered.
                if (CurrentVoucherItem != null)
                {
                    VoucherCollection = new ObservableCollection<IVoucher>(VoucherCollection.Where(x => x.ItemID == CurrentVoucherItem.ID));
                }
            }

            if (VoucherCollection != null && VoucherCollection.Any())
            {
                // Selecting the first match also clears a cashier-entered NewNumber via the
                // SelectedVoucher setter.
                SelectedVoucher = VoucherCollection.First();
            }
            else
            {
                SelvaRel.Show(string.Format(SharedConstants.VOUCHER_ERROR_CREATENOTFOUNDNUMBER, number), SharedConstants.GLOBAL_RMHPOS_TITLE, MessageBoxButton.OK, MessageBoxImage.Warning, false);
            }

            if (VoucherCollection != null && VoucherCollection.Any())
            {
                foreach (var voucher in VoucherCollection)
                {
                    // Every listed voucher is marked active, whatever status it came back with.
                    voucher.SerialStatus = SerialStatus.Active;
                }
                StandardizeVoucherListWithCorrectExpirationDate(VoucherCollection);
            }
        }

        private void StandardizeVoucherListWithCorrectExpirationDate(ObservableCollection<IVoucher> vouchers)
        {
            // A setting of zero expiration days clears the expiry on every listed voucher, which
            // also skips the expired prompt on OK.
            if (Transaction.Configuration.VoucherExpirationDays == 0)
            {
                foreach (var voucher in vouchers)
                {
                    voucher.ExpirationDate = null;
                }
            }
        }

        private bool CreateNewVoucher()
        {
            // With no current voucher item, nothing is created and true is returned, so the click
            // is consumed without closing.
            if (CurrentVoucherItem != null)
            {
                // A blank number cannot be used, whatever the numbering mode.
                if (string.IsNullOrWhiteSpace(NewNumber))
                {
                    SelvaRel.Show("Selected Voucher Item is not a Autogenerated Number, please enter Voucher Number.", SharedConstants.GLOBAL_RMHPOS_TITLE,
                        MessageBoxButton.OK, MessageBoxImage.Warning, false);
                    return true;
                }

                // Only cashier-entered numbers are checked for an existing voucher: global items
                // through the central server, local ones by item ID and number.
                if (!_isOnAutogenerateNumber)
                {
                    IVoucher voucherNumber = null;
                    if (CurrentVoucherItem.IsGlobalvoucher)
                    {
                        voucherNumber = Task.Run(async () =>
                        {
                            return await SearchWithNumber_AndItemSyncGuid_Online(NewNumber, CurrentVoucherItem.GetSyncGuid());
                        }).Result;
                    }
                    else
                    {
                        voucherNumber = Transaction.Voucher_GetByItemIDAndNumber(CurrentVoucherItem.ID, NewNumber);
                    }

                    // No keeps the dialog open. Yes selects the existing voucher and returns false
                    // so OK goes on to validate and redeem it.
                    if (voucherNumber != null)
                    {
                        if (SelvaRel.Show("This voucher number has already been sold! Click Yes to continue else click No to cancel", SharedConstants.GLOBAL_RMHPOS_TITLE,
                             MessageBoxButton.YesNo, MessageBoxImage.Warning, false) == MessageBoxResult.No)
                        {
                            return true;
                        }
                        SelectedVoucher = voucherNumber;
                        return false;
                    }
                }

                // Builds the new voucher plus a new serial carrying the same number, and takes the
                // global flag from the selected item.
                var voucher = CreateVoucher(selectedVoucherItem.ID, NewNumber);
                voucher.NewSerial = Transaction.Serial_Create();
                voucher.NewSerial.ItemID = selectedVoucherItem.ID;
                voucher.NewSerial.SerialNumber = NewNumber;
                voucher.IsGlobalvoucher = selectedVoucherItem.IsGlobalvoucher;

                VoucherTender.Voucher = voucher;
                VoucherTender.VoucherNumber = NewNumber;
                // The redeem amount is the tender amount as entered, negative for a refund.
                VoucherTender.RedeemVoucherAmount = VoucherTender.Amount;

                Close(true);
                if (TransactionViewModel.IsDashboardVisible)
                {
                    TransactionViewModel.IsDashboardVisible = false;
                }
            }

            return true;
        }


        /// <summary>
        /// Adds matching server vouchers to VoucherCollection rather than returning them. Any
        /// exception is logged and swallowed, so callers see an empty result and fall back to the
        /// local search.
        /// </summary>
        private async Task SearchWithNumberOnline(string number)
        {
            if (string.IsNullOrWhiteSpace(number))
            {
                return;
            }

            IsBusy = true;
            BusyMessage = "Requesting Central Server...";
            try
            {
                var result = await ApiConsumerHelper.QueryApi($"extension/gv/GetVoucher?number={number}");

                if (string.IsNullOrWhiteSpace(result))
                {
                    return;
                }

                // The reply is a compressed string that is decompressed and then parsed as a JSON
                // list of voucher models.
                var gVouchers = JsonConvert.DeserializeObject<List<Models.VoucherModel>>(MELDADEX.Communication.Core.Helpers.DataStringHelper.Decompress(result));

                // Keeps one voucher per sync GUID, the first returned.
                gVouchers = gVouchers.DistinctBy(x => x.SyncGuid).ToList();

                if (gVouchers != null && gVouchers.Any())
                {
                    if (CurrentVoucherItem != null)
                    {
                        var itemSyncGuid = CurrentVoucherItem.GetSyncGuid();
                        gVouchers = gVouchers.Where(x => x.ItemSyncGuid == itemSyncGuid).ToList();
                    }

                    foreach (var voucher in gVouchers)
                    {
                        // Server vouchers are marked New and global so later steps treat them as
                        // not stored locally.
                        voucher.ModelState = ModelState.New;
                        voucher.IsGlobalvoucher = true;
                        this.VoucherCollection.Add(voucher);
                    }

                    return;
                }

                return;
            }
            catch (Exception ex)
            {
                LoggingModule.Log(ex);
                return;
            }
            finally
            {
                IsBusy = false;
                BusyMessage = "Please wait...";
            }
        }

        /// <summary>
        /// Runs the same server query but returns only the first voucher for the given item sync
        /// GUID, or null on a blank number, an empty reply, no match or an error.
        /// </summary>
        private async Task<IVoucher> SearchWithNumber_AndItemSyncGuid_Online(string number, Guid itemSyncGuid)
        {
            if (string.IsNullOrWhiteSpace(number))
            {
                return null;
            }

            IsBusy = true;
            BusyMessage = "Requesting Central Server...";
            try
            {
                var result = await ApiConsumerHelper.QueryApi($"extension/gv/GetVoucher?number={number}");

                if (string.IsNullOrWhiteSpace(result))
                {
                    return null;
                }

                var gVouchers = JsonConvert.DeserializeObject<List<Models.VoucherModel>>(MELDADEX.Communication.Core.Helpers.DataStringHelper.Decompress(result));

                gVouchers = gVouchers.DistinctBy(x => x.SyncGuid).ToList();

                if (gVouchers != null && gVouchers.Any())
                {
                    // Duplicates are removed by sync GUID first, so the first voucher for the item
                    // is returned.
                    return gVouchers
                        .FirstOrDefault(x => x.ItemSyncGuid == itemSyncGuid);
                }

                return null;
            }
            catch (Exception ex)
            {
                LoggingModule.Log(ex);
                return null;
            }
            finally
            {
                IsBusy = false;
                BusyMessage = "Please wait...";
            }
        }

        /// <summary>
        /// Expiry is the date part of today plus the configured days. For example, 30 days gives
        /// midnight thirty days from today, and 0 gives today.
        /// </summary>
        private IVoucher CreateVoucher(int itemId, string voucherNumber)
        {
            var voucher = Transaction.Voucher_CreateNew();
            voucher.VoucherEntries = new ObservableCollection<IVoucherEntry>();
            voucher.Balance = 0;
            voucher.ExpirationDate = DateTime.Now.AddDays(Transaction.Configuration.VoucherExpirationDays).Date;
            voucher.ItemID = itemId;
            voucher.Number = voucherNumber;
            voucher.StoreID = Transaction.Configuration.StoreID;

            return voucher;
        }
        #endregion
    }
}
