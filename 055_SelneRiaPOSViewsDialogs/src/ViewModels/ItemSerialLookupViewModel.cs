/*
 * Shows the serial numbers recorded for one transaction item in a lookup dialog. The cashier can
 * filter them, pick one or several, or type in new ones, and each chosen serial is added to the
 * transaction. OnInit loads the item's serials from Transaction into _allItemSerialCollection, the
 * master list. ItemSerialLookupCollection is the filtered view bound to the grid, rebuilt by
 * SearchWithNumber and SearchWithNumberAndIsSold. Serials already on the transaction are marked
 * Unavailable so they stay visible but cannot be chosen. Choices go through OnExecuteOkCommand or
 * OnSelect into OnSelectSerial, which checks status and configuration, prompts where needed, calls
 * TransactionItem_Add and closes the dialog.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using SelneRia.POS.Core.BaseDialogs;
using SelneRia.POS.Core.GlobalModels;
using SelneRia.POS.Core.Shared;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Commands;
using SelneRia.POS.Core.Shared.Contracts.Arguments;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Enumerations;
using SelneRia.POS.Models.Transaction;

namespace SelneRia.POS.Views.Dialogs.ViewModels
{
    /// <summary>
    ///     ItemSerialLookupViewModel
    /// </summary>
    public class ItemSerialLookupViewModel : RHLookupDialogViewModelBase
    {
        #region Fields

        /// <summary>
        /// Backs IsVisibleShowSerial; OnInit sets it true for voucher items and otherwise to the
        /// inverse of the enforce-unique-serials option, and OnCancelLookup clears it.
        /// </summary>
        private bool _isVisibleShowSerial;
        private ISerial _selectedSerial;
        /// <summary>
        /// Which of the three serial-number columns apply to this item; OnInit turns them on from
        /// SerialNumberCount, and the blank-field checks only demand text in visible columns.
        /// </summary>
        private bool _isVisibleNumber1;
        private bool _isVisibleNumber2;
        private bool _isVisibleNumber3;
        /// <summary>
        /// Filtered rows shown to the cashier; each search replaces it with a new collection, and
        /// adding, removing or selecting rows edits it in place.
        /// </summary>
        private ObservableCollection<ISerial> _itemSerialLookupCollection;
        /// <summary>
        /// Master list of the item's serials; searches filter from it and ValidateCell checks
        /// duplicates against it together with the view.
        /// </summary>
        private ObservableCollection<ISerial> _allItemSerialCollection;
        private bool _isShowSoldSerial;
        private ITransactionItem _serializedItem;
        /// <summary>
        /// Set by OnCellEditEnded and cleared by OnAdd and by a clean pass of OnSelectionChanged,
        /// so OnSelectionChanged judges a new row only after one of its cells has finished editing.
        /// </summary>
        private bool _isEndEdit;
        private RelayCommand selectCommand;
        private RelayCommand addCommand;
        private RelayCommand cancelLookupCommand;
        private DelegateCommand<object> selectionChangedCommand;
        private RelayCommand cellEditEndedCommand;
        private RelayCommand cellValidatingCommandCommand;
        private IBaseItem _selectedLookupItem;
        private bool _isVoucher;
        private DateTime _expirationDate;
        private bool _isAllowMultipleSelect;
        /// <summary>
        /// Both start true and are switched together by SetCanSelectAndAddNew; a new row with a
        /// blank required number turns them off, which blocks AddCommand, SelectCommand and the
        /// single-select OK until the row is completed.
        /// </summary>
        private bool _canExecuteAdd = true;
        private bool _canSelect = true;

        #endregion

        #region Constructors

        /// <summary>
        ///     constructor
        /// </summary>
        public ItemSerialLookupViewModel()
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Ticked rows for multi-select mode, excluding Unavailable ones; a fresh list is built on
        /// every read, so two reads can differ if rows change in between.
        /// </summary>
        public List<ISerial> SelectedSerials
        {
            get { return ItemSerialLookupCollection.Where(x => x.IsSelected && x.Status != SerialStatus.Unavailable).ToList(); }
        }

        /// <summary>
        /// The grid's current row; single-select OK, SelectCommand and the cell commands all act on
        /// it.
        /// </summary>
        public ISerial SelectedSerial
        {
            get { return _selectedSerial; }
            set
            {
                _selectedSerial = value;

                NotifyPropertyChanged("SelectedSerial");
            }
        }

        public ITransactionItem SerializedItem
        {
            get { return _serializedItem; }
            set
            {
                _serializedItem = value;

                NotifyPropertyChanged("SerializedItem");
            }
        }

        public IBaseItem SelectedLookupItem
        {
            get { return _selectedLookupItem; }

            set
            {
                _selectedLookupItem = value;
                NotifyPropertyChanged("CurrentItemClass");
            }
        }

        /// <summary>
        /// Voucher expiration offered for a new voucher; OnInit sets it to today plus the
        /// configured VoucherExpirationDays with the time dropped, e.g. 30 days from a 10 March
        /// morning gives 9 April at midnight.
        /// </summary>
        public DateTime ExpirationDate
        {
            get { return _expirationDate; }

            set
            {
                _expirationDate = value;
                NotifyPropertyChanged("ExpirationDate");
            }
        }

        /// <summary>
        /// Set by OnInit for voucher items; it switches searches to exact voucher-number matching
        /// and enables the create-if-not-found prompt.
        /// </summary>
        public bool IsVoucher
        {
            get { return _isVoucher; }

            set
            {
                _isVoucher = value;
                NotifyPropertyChanged("IsVoucher");
                NotifyPropertyChanged("CanAddNew");
            }
        }

        /// <summary>
        /// Read straight from configuration on every access, independent of IsVoucher; IsVoucher
        /// raises its change notice only so bindings re-read it.
        /// </summary>
        public bool CanAddNew
        {
            get
            {
                return Transaction.Configuration.ConfigurationOptions.SerialNumber_AllowPOSSerialNumberCreation;
            }
        }

        public bool IsVisibleShowSerial
        {
            get { return _isVisibleShowSerial; }
            set
            {
                _isVisibleShowSerial = value;
                NotifyPropertyChanged("IsVisibleLookupLayout");
            }
        }

        /// <summary>
        /// Setting it reruns SearchWithNumberAndIsSold with the current SearchCriteria, which looks
        /// for SoldOut rows when true and Available rows when false, so the grid switches as soon
        /// as the cashier toggles it.
        /// </summary>
        public bool IsShowSoldSerial
        {
            get { return _isShowSoldSerial; }
            set
            {
                _isShowSoldSerial = value;
                SearchWithNumberAndIsSold(SearchCriteria);
                NotifyPropertyChanged("IsShowSerial");
            }
        }

        /// <summary>
        /// Turning multi-select off unticks every row, so ticks left from multi mode cannot reach
        /// SelectedSerials in a later OK.
        /// </summary>
        public bool IsAllowMultipleSelect
        {
            get { return _isAllowMultipleSelect; }
            set
            {
                _isAllowMultipleSelect = value;

                if (!_isAllowMultipleSelect && ItemSerialLookupCollection != null && ItemSerialLookupCollection.Any())
                {
                    foreach (ISerial serial in ItemSerialLookupCollection)
                    {
                        serial.IsSelected = false;
                    }
                }

                NotifyPropertyChanged("IsAllowMultipleSelect");
            }
        }

        /// <summary>
        /// Bound to the first serial-number column; also required non-blank for new rows by
        /// OnSelectionChanged, OnCellEditEnded and ValidateCell.
        /// </summary>
        public bool IsVisibleNumber1
        {
            get { return _isVisibleNumber1; }
            set
            {
                _isVisibleNumber1 = value;
                NotifyPropertyChanged("IsVisibleNumber1");
            }
        }

        public bool IsVisibleNumber2
        {
            get { return _isVisibleNumber2; }
            set
            {
                _isVisibleNumber2 = value;
                NotifyPropertyChanged("IsVisibleNumber2");
            }
        }

        public bool IsVisibleNumber3
        {
            get { return _isVisibleNumber3; }
            set
            {
                _isVisibleNumber3 = value;
                NotifyPropertyChanged("IsVisibleNumber3");
            }
        }

        public ObservableCollection<ISerial> ItemSerialLookupCollection
        {
            get { return _itemSerialLookupCollection; }
            set
            {
                _itemSerialLookupCollection = value;
                NotifyPropertyChanged("ItemSerialLookupCollection");
            }
        }

        #endregion

        #region  OnInit

        /// <summary>
        ///     OnInit
        /// </summary>
        protected override void OnInit(InitRHDialogArgument argument)
        {
            base.OnInit(argument);

            // Any other argument type skips the whole set-up; SelectedSerial is still cleared at
            // the end.
            var args = argument as InitItemSerialLookupControlArgs;

            if (args != null)
            {
                SerializedItem = args.TransactionItem;
                IsVisibleShowSerial = false;

                #region Visible SerialLayout

                ////If the item is a serialized item
                if (SerializedItem != null && SerializedItem.Item != null)
                {
                    // Count 3 shows all three columns, 2 shows the first two, and 1 or 0 shows
                    // only the first; any other count leaves the flags as they were.
                    if (SerializedItem.Item.SerialNumberCount == 3)
                    {
                        IsVisibleNumber1 = true;
                        IsVisibleNumber2 = true;
                        IsVisibleNumber3 = true;
                    }
                    else if (SerializedItem.Item.SerialNumberCount == 2)
                    {
                        IsVisibleNumber1 = true;
                        IsVisibleNumber2 = true;
                    }
                    else if (SerializedItem.Item.SerialNumberCount == 1 || SerializedItem.Item.SerialNumberCount == 0)
                    {
                        IsVisibleNumber1 = true;
                    }
                }

                #endregion

                //Add All ite serials integer lookup collection
                _allItemSerialCollection = Transaction.Serial_GetCollectionByItemID(SerializedItem.ID);

                // A null result becomes an empty list so the later Where, Remove and Add calls
                // need no null checks; otherwise the rows are re-sorted by Status.
                if (_allItemSerialCollection == null)
                {
                    _allItemSerialCollection = new ObservableCollection<ISerial>();
                }
                else
                {
                    _allItemSerialCollection = new ObservableCollection<ISerial>(_allItemSerialCollection.OrderBy(x => x.Status));
                }

                // In a return, unless recalling a completed pick-up order, Available serials are
                // dropped so only serials with other statuses remain to return against.
                if ((Transaction.Transaction_IsReturn || Transaction.Transaction_IsReturnMode))
                {
                    if (Transaction.RecallType != RecallType.PickUpOrderComplete)
                    {
                        _allItemSerialCollection = new ObservableCollection<ISerial>(
                            _allItemSerialCollection.Where(x => x.Status != SerialStatus.Available).OrderBy(x => x.Status));
                        ItemSerialLookupCollection = _allItemSerialCollection;
                    }
                    else
                    {
                        ItemSerialLookupCollection = _allItemSerialCollection;
                        // Setting this replaces the view with a new collection filtered by status
                        // through SearchWithNumberAndIsSold, so from here the view is no longer
                        // the master collection object.
                        IsShowSoldSerial = false;
                    }
                }
                else
                {
                    ItemSerialLookupCollection = _allItemSerialCollection;

                    // Same as the pick-up case: the view becomes a status-filtered copy of the
                    // master list.
                    IsShowSoldSerial = false;
                }

                if (SerializedItem != null && SerializedItem.Item != null &&
                    (SerializedItem.Item.ItemType == ItemType.Voucher))
                {
                    IsVisibleShowSerial = true;
                    IsVoucher = true;

                    // Default voucher expiration, used for new vouchers; an existing voucher's
                    // stored date takes over later in OnSelectSerial.
                    DateTime expirationDate = DateTime.Now;
                    expirationDate = expirationDate.AddDays(Transaction.Configuration.VoucherExpirationDays);
                    ExpirationDate = expirationDate.Date;
                }
                else
                {
                    // Non-voucher items show the serial layout only when unique serial numbers are
                    // not enforced.
                    IsVisibleShowSerial = !Transaction.Configuration.ConfigurationOptions.SerialNumber_EnforceUniqueSerialNumbers;
                }

                //deal with the serial in detailarea
                List<ISerial> existedSerial = new List<ISerial>();
                // For a deposit order with Transaction_IsRecbraneNiader set, serials already used
                // come from PickUpItemCollection and must have a non-blank number; otherwise they
                // come from TransactionItemCollection lines for the same item ID.
                if (Transaction.IsOrder && Transaction.Transaction_IsRecbraneNiader && Transaction.OrderSaveType == OrderSaveType.Deposit)
                {
                    existedSerial =
                        Transaction.PickUpItemCollection.Where(
                            a => a.ID == SerializedItem.ID && a.Serial != null && !string.IsNullOrWhiteSpace(a.Serial.SerialNumber))
                            .Select(a => a.Serial)
                            .Distinct()
                            .ToList();
                }
                else
                {
                    existedSerial = Transaction.TransactionItemCollection.Where(a => a.ID == SerializedItem.ID && a.Serial != null)
                        .Select(a => a.Serial)
                        .Distinct()
                        .ToList();
                }

                // Each serial already on the transaction is marked Unavailable and unticked. A
                // grid row with the same three numbers is swapped for this instance, which goes to
                // the end. OnSelectSerial then refuses it and SelectedSerials skips it, while the
                // cashier can still see it.
                if (existedSerial != null && existedSerial.Any())
                {
                    foreach (ISerial existItem in existedSerial)
                    {
                        existItem.Status = SerialStatus.Unavailable;
                        existItem.IsSelected = false;

                        //remove the item from SerialIntegerLookupCollection for un-dupicate
                        ISerial item = ItemSerialLookupCollection.FirstOrDefault(
                            x => x.SerialNumber == existItem.SerialNumber && x.SerialNumber2 == existItem.SerialNumber2 &&
                                 x.SerialNumber3 == existItem.SerialNumber3);
                        if (item != null)
                        {
                            // Matching is on all three numbers, not on reference, because the
                            // lookup rows and the transaction's serials can be different objects
                            // for the same serial.
                            ItemSerialLookupCollection.Remove(item);

                            ISerial serial = _allItemSerialCollection.FirstOrDefault(
                            x => x.SerialNumber == existItem.SerialNumber && x.SerialNumber2 == existItem.SerialNumber2 &&
                                 x.SerialNumber3 == existItem.SerialNumber3);
                            if (serial != null)
                            {
                                _allItemSerialCollection.Remove(serial);
                            }
                        }

                        ItemSerialLookupCollection.Add(existItem);
                        _allItemSerialCollection.Add(existItem);
                    }
                }

                // Clears the tick on a lingering selection before the selection itself is reset
                // below.
                if (SelectedSerial != null)
                {
                    SelectedSerial.IsSelected = false;
                }
            }

            SelectedSerial = null;
        }

        /// <summary>
        /// Runs from the search command. Voucher numbers are normalised by
        /// Voucher_CheckVoucherNumber and matched exactly, ignoring case. Other items match when
        /// the text appears in any of the three numbers, also ignoring case, e.g. "ab" matches
        /// "XAB12". Blank input shows a copy of the whole master list. The first hit becomes
        /// SelectedSerial.
        /// </summary>
        private void SearchWithNumber(string number)
        {
            SelectedSerial = null;

            if (!string.IsNullOrWhiteSpace(number))
            {
                if (IsVoucher)
                {
                    string voucherNumber = Transaction.Voucher_CheckVoucherNumber(number);

                    // Writing the normalised number back through SearchCriteria raises its change
                    // notice, so the search box shows what was actually searched.
                    if (SearchCriteria != voucherNumber)
                    {
                        //notify change
                        number = SearchCriteria = voucherNumber;
                    }

                    ItemSerialLookupCollection =
                        new ObservableCollection<ISerial>(_allItemSerialCollection.Where(x => x.SerialNumber.ToLower() == voucherNumber.ToLower()));
                }
                else
                {
                    ItemSerialLookupCollection =
                        new ObservableCollection<ISerial>(_allItemSerialCollection.Where(x => x.SerialNumber.ToLower().Contains(number.ToLower()) ||
                                                                                              x.SerialNumber2.ToLower().Contains(number.ToLower()) ||
                                                                                              x.SerialNumber3.ToLower().Contains(number.ToLower())));
                }
            }
            else
            {
                ItemSerialLookupCollection = new ObservableCollection<ISerial>(_allItemSerialCollection);
            }

            // The first hit is pre-selected so OK can act on it without a click.
            if (ItemSerialLookupCollection.Any())
            {
                SelectedSerial = ItemSerialLookupCollection[0];
            }

            // A voucher search with no hits lets the cashier create it. The typed number goes on a
            // new serial inserted first and selected, the new-serial event is raised, and OK runs
            // at once through OnSelectSerial, which may close the dialog.
            if (SelectedSerial == null && IsVoucher)
            {
                if (
                    SelvaRel.Show(string.Format(SharedConstants.VOUCHER_CONFIRM_CREATENOTFOUNDNUMBER, number), SharedConstants.GLOBAL_RMHPOS_TITLE,
                                      MessageBoxButton.YesNo, MessageBoxImage.Asterisk) == MessageBoxResult.Yes)
                {
                    ISerial serial = CreateNewSerial();
                    serial.SerialNumber = number;

                    //Insert to the serial lookup integer collection
                    ItemSerialLookupCollection.Insert(0, serial);

                    SelectedSerial = serial;

                    if (Event_NewSerialAddedHandler != null)
                    {
                        Event_NewSerialAddedHandler();
                    }

                    OnExecuteOkCommand(null);
                    return;
                }
                else
                {
                    // Declining shows the master collection object itself rather than a copy, so
                    // later in-place edits to the view also change the master list.
                    ItemSerialLookupCollection = _allItemSerialCollection;
                }
            }
        }

        /// <summary>
        /// Status filter used when toggling sold serials or clearing the search: SoldOut when
        /// IsShowSoldSerial is true, else Available. Voucher and blank searches also keep
        /// Unavailable rows so serials already used stay visible. Unlike SearchWithNumber, a hit is
        /// pre-selected only when text was typed, and there is no create prompt.
        /// </summary>
        private void SearchWithNumberAndIsSold(string number)
        {
            SelectedSerial = null;

            SerialStatus availableStatus = IsShowSoldSerial ? SerialStatus.SoldOut : SerialStatus.Available;

            if (!string.IsNullOrWhiteSpace(number))
            {
                if (IsVoucher)
                {
                    ItemSerialLookupCollection = new ObservableCollection<ISerial>(
                        _allItemSerialCollection.Where(x => x.SerialNumber.ToLower() == number.ToLower() &&
                                                            (x.Status == availableStatus || x.Status == SerialStatus.Unavailable)));
                }
                else
                {
                    ItemSerialLookupCollection =
                        new ObservableCollection<ISerial>(_allItemSerialCollection.Where(
                                                              x =>
                                                              x.SerialNumber.ToLower().Contains(number.ToLower()) || x.SerialNumber2.ToLower().Contains(number.ToLower()) ||
                                                              x.SerialNumber3.ToLower().Contains(number.ToLower()) && x.Status == availableStatus));
                }
            }
            else
            {
                ItemSerialLookupCollection = new ObservableCollection<ISerial>(_allItemSerialCollection.Where(x => x.Status == availableStatus || x.Status == SerialStatus.Unavailable));
            }

            if (ItemSerialLookupCollection.Any() && !string.IsNullOrWhiteSpace(number))
            {
                SelectedSerial = ItemSerialLookupCollection[0];
            }
        }

        /// <summary>
        ///     remove duplicatedItem
        /// </summary>
        private void RemoveDuplicatedItem()
        {
            // Acts on SelectedSerial rather than on the serial ValidateCell checked: it shows the
            // duplicate message, drops that row from the view only, and selects the first
            // remaining row.
            if (SelectedSerial != null)
            {
                ////notify the cashier
                SelvaRel.Show(SharedConstants.ITEM_ACTION_SNDUPLICATE_MESSAGE, SharedConstants.GLOBAL_RMHPOS_TITLE, MessageBoxButton.OK,
                                  MessageBoxImage.Error);

                ItemSerialLookupCollection.Remove(SelectedSerial);
                NotifyPropertyChanged("ItemSerialLookupCollection");

                if (ItemSerialLookupCollection.Any())
                {
                    SelectedSerial = ItemSerialLookupCollection.FirstOrDefault();
                }
            }
        }

        #endregion

        #region Event

        /// <summary>
        /// Raised after OnAdd and after a voucher is created from a search, when a blank or new row
        /// sits first and is selected.
        /// </summary>
        public event Event_NewSerialAdded Event_NewSerialAddedHandler;

        public delegate void Event_NewSerialAdded();

        #endregion

        #region Commands

        #region OnSearch override

        protected override void OnExecuteSearchCommand()
        {
            SearchWithNumber(SearchCriteria);
        }

        #endregion

        #region Select command

        /// <summary>
        ///     OnExecuteOkCommand method
        /// </summary>
        protected override void OnExecuteOkCommand(object parameter)
        {
            // Single mode takes SelectedSerial and multi mode takes the ticked rows. Each goes
            // through OnSelectSerial in order, and the first refusal returns with earlier serials
            // already added and the dialog open. With nothing chosen the loop is skipped and the
            // dialog closes with a true result.
            List<ISerial> list = new List<ISerial>();
            if (!IsAllowMultipleSelect)
            {
                if (SelectedSerial != null)
                {
                    list.Add(SelectedSerial);
                }
            }
            else
            {
                if (SelectedSerials != null && SelectedSerials.Any())
                {
                    list.AddRange(SelectedSerials);
                }
            }

            bool isSucccess = true;

            // The loop walks a separate list, so OnSelectSerial removing each added serial from
            // the view does not disturb the iteration.
            foreach (ISerial serial in list)
            {
                isSucccess = OnSelectSerial(serial);
                if (!isSucccess)
                {
                    return;
                }
            }

            if (isSucccess)
            {
                Close(true);
                // Hides the dashboard after the dialog closes, as OnSelect and the cancel command
                // also do.
                if (TransactionViewModel.IsDashboardVisible)
                {
                    TransactionViewModel.IsDashboardVisible = false;
                }
            }
        }

        /// <summary>
        ///     Ok command can execute
        /// </summary>
        protected override bool OnCanExecuteOkCommand(object parameter)
        {
            // Multi mode needs at least one ticked row that is not Unavailable; single mode needs
            // a selection with a non-blank first number and no pending blank-field lock.
            if (IsAllowMultipleSelect)
            {
                return SelectedSerials.Any();
            }

            return !string.IsNullOrWhiteSpace(SelectedSerial?.SerialNumber) && _canSelect;
        }

        /// <summary>
        ///     Select command
        /// </summary>
        public ICommand SelectCommand
        {
            // Created on first use and reused; its can-execute test matches the single-select OK
            // test and ignores multi-select.
            get { return selectCommand ?? (selectCommand = new RelayCommand(OnSelect, CanExecuteSelect)); }
        }

        private void OnSelect(object parameter)
        {
            // A serial passed as the command parameter replaces the selection before it is
            // processed.
            if (parameter != null && parameter is ISerial)
            {
                SelectedSerial = parameter as ISerial;
            }

            if (OnSelectSerial(SelectedSerial))
            {
                Close(true);
                if (TransactionViewModel.IsDashboardVisible)
                {
                    TransactionViewModel.IsDashboardVisible = false;
                }
            }
        }

        /// <summary>
        /// Adds one serial to the transaction after checking its status and the configuration. It
        /// returns false when OK cannot run, when the serial is Unavailable, or when a prompt or
        /// check refuses it. A null serial adds nothing and returns true. A serial that is not new
        /// and is neither SoldOut nor Available also adds nothing but returns true.
        /// </summary>
        private bool OnSelectSerial(ISerial serial)
        {
            const bool onSelectedSerial = false;

            if (OnCanExecuteOkCommand(null))
            {
                if (serial != null)
                {
                    #region If is voucher: Validate expiration date

                    // Voucher number and expiration are stamped on the transaction item before the
                    // status checks, so they stay set even if a later check refuses.
                    if (SerializedItem.Item != null && SerializedItem.Item.ItemType == ItemType.Voucher)
                    {
                        SerializedItem.Voucher_ExpirationDate = ExpirationDate;
                        SerializedItem.Voucher_Number = serial.SerialNumber;
                    }

                    #endregion

                    #region The serial is already sold

                    // Unavailable marks a serial already on this transaction, set in OnInit, so it
                    // cannot be added twice.
                    if (serial.Status == SerialStatus.Unavailable)
                    {
                        SelvaRel.Show(SharedConstants.ITEM_ACTION_SERIALNUMBERALREADYSOLD_PROMPT, SharedConstants.GLOBAL_RMHPOS_TITLE,
                                          MessageBoxButton.OK, MessageBoxImage.Error);
                        return false;
                    }

                    #endregion

                    #region The serial is existed in all item serials

                    // A sold voucher serial reloads its stored voucher and takes the stored
                    // balance and expiration, defaulting to 0 and ExpirationDate when none is
                    // found. A return accepts it outright; a sale asks whether to add money,
                    // showing the balance, e.g. 25.00.
                    if (serial.Status == SerialStatus.SoldOut)
                    {
                        if (SerializedItem.IsVoucherItem)
                        {
                            decimal balance = 0;
                            DateTime? expirationDate = ExpirationDate;
                            IVoucher voucher = Transaction.Voucher_GetByItemIDAndNumber(SerializedItem.Item.ID, serial.SerialNumber);
                            if (voucher != null)
                            {
                                balance = voucher.Balance;
                                expirationDate = voucher.ExpirationDate;
                            }

                            bool voucherAllowed = false;

                            if (Transaction.Transaction_IsReturn || Transaction.Transaction_IsReturnMode)
                            {
                                voucherAllowed = true;
                            }
                            else
                            {
                                //prompt : if and not in return mode balance > 0 , ask the cashier want to add money or not
                                voucherAllowed =
                                    SelvaRel.Show(
                                                      string.Format(SharedConstants.ITEM_ACTION_VOUCHERNUMBER_ADDMONEY_PROMPT,
                                                                    balance), SharedConstants.GLOBAL_RMHPOS_TITLE, MessageBoxButton.YesNo,
                                                      MessageBoxImage.Warning) == MessageBoxResult.Yes;
                                // The item's prices are zeroed and price entry made mandatory
                                // before the answer is checked, so this also happens when the
                                // cashier declines.
                                SerializedItem.Item.PriceMustBeEntered = true;
                                SerializedItem.Item.Price = 0.00M;
                                SerializedItem.Item.PriceA = 0.00M;
                                SerializedItem.Item.PriceB = 0.00M;
                                SerializedItem.Item.PriceC = 0.00M;
                            }

                            if (voucherAllowed)
                            {
                                SerializedItem.Voucher_ExpirationDate = expirationDate;
                                SerializedItem.Voucher_Number = serial.SerialNumber;

                                SerializedItem.Voucher = voucher;
                                // TransactionItem_Add returns the item and SerializedItem is
                                // reassigned, so later serials in the same multi-select pass work
                                // on the returned item.
                                SerializedItem = Transaction.TransactionItem_Add(SerializedItem, serial);
                            }
                            else
                            {
                                return false;
                            }
                        }

                        else
                        {
                            // Sold non-voucher serials: a return accepts them, while a sale
                            // refuses them outright when the configuration requires a serial at
                            // the POS and otherwise asks whether to continue.
                            if (Transaction.Transaction_IsReturn || Transaction.Transaction_IsReturnMode)
                            {
                                SerializedItem = Transaction.TransactionItem_Add(SerializedItem, serial);
                            }
                            else
                            {
                                if (Transaction.Configuration.ConfigurationOptions.SerialNumber_RequireSerialNumberAtThePOS)
                                {
                                    SelvaRel.Show(SharedConstants.ITEM_ACTION_SERIALNUMBERALREADYSOLD_PROMPT, SharedConstants.GLOBAL_RMHPOS_TITLE,
                                                      MessageBoxButton.OK, MessageBoxImage.Error);
                                    return false;
                                }

                                if (
                                    SelvaRel.Show(
                                                      string.Format("{0}\n{1}", SharedConstants.ITEM_ACTION_SERIALNUMBERALREADYSOLD_PROMPT,
                                                                    SharedConstants.GLOBAL_ACTION_DOYOUWISHTOCONTINUE_MESSAGE),
                                                      SharedConstants.GLOBAL_RMHPOS_TITLE, MessageBoxButton.YesNo, MessageBoxImage.Warning) ==
                                    MessageBoxResult.No)
                                {
                                    return false;
                                }

                                SerializedItem = Transaction.TransactionItem_Add(SerializedItem, serial);
                            }
                        }
                    }

                    #endregion


                    else if (serial.Status == SerialStatus.Available && serial.IsNotNew)
                    {
                        SerializedItem = Transaction.TransactionItem_Add(SerializedItem, serial);
                    }

                    #region The serial is new

                    else if (!serial.IsNotNew)
                    {
                        // A row typed in here needs POS serial creation to be allowed and must
                        // pass ValidateCell's duplicate and blank-field checks before it is added.
                        if (!Transaction.Configuration.ConfigurationOptions.SerialNumber_AllowPOSSerialNumberCreation)
                        {
                            SelvaRel.Show(SharedConstants.ITEM_ACTION_DOESNOTALLOWSERIALNUMBERCREATION_PROMPT, SharedConstants.GLOBAL_RMHPOS_TITLE, MessageBoxButton.OK,
                                              MessageBoxImage.Error);
                            return false;
                        }

                        if (ValidateCell(serial))
                        {
                            SerializedItem = Transaction.TransactionItem_Add(SerializedItem, serial);
                        }
                        else
                        {
                            return false;
                        }
                    }

                    #endregion
                }

                // After a successful add, every unsaved Available row (ID 0) in the view is copied
                // to Transaction.NewSerials unless one with the same item and three numbers is
                // already there. The chosen serial then leaves the view so it cannot be picked
                // twice.
                if (ItemSerialLookupCollection.Any() && serial != null)
                {
                    //keep the new serials in the transaction
                    IEnumerable<ISerial> serials = ItemSerialLookupCollection.Where(a => a.ID == 0 && a.Status == SerialStatus.Available);

                    if (serials.Any())
                    {
                        foreach (ISerial newSerial in serials)
                        {
                            if (Transaction.NewSerials.FirstOrDefault(x => x.ItemID == newSerial.ItemID
                                                                           && x.SerialNumber == newSerial.SerialNumber
                                                                           && x.SerialNumber2 == newSerial.SerialNumber2
                                                                           && x.SerialNumber3 == newSerial.SerialNumber3) == null)
                            {
                                Transaction.NewSerials.Add(newSerial);
                            }
                        }
                    }

                    //remove the serial that was selected already
                    ItemSerialLookupCollection.Remove(serial);
                }

                return true;
            }

            // Constant false, reached only when OK cannot execute.
            return onSelectedSerial;
        }

        /// <summary>
        /// Same test as the single-select OK check; SelectCommand ignores multi-select.
        /// </summary>
        private bool CanExecuteSelect(object parameter)
        {
            return !string.IsNullOrWhiteSpace(SelectedSerial?.SerialNumber) && _canSelect;
        }

        #endregion

        #region AddNew command

        public ICommand AddCommand
        {
            get { return addCommand ?? (addCommand = new RelayCommand(OnAdd, CanExecuteAdd)); }
        }

        /// <summary>
        ///     OnAdd method
        /// </summary>
        public void OnAdd(object parameter)
        {
            // Cleared so OnSelectionChanged does not reject the blank row before the cashier has
            // edited it.
            _isEndEdit = false;

            ISerial serial = CreateNewSerial();

            //Insert to the serial lookup integer collection
            ItemSerialLookupCollection.Insert(0, serial);

            SelectedSerial = serial;

            if (Event_NewSerialAddedHandler != null)
            {
                Event_NewSerialAddedHandler();
            }
        }

        /// <summary>
        /// Builds an unsaved serial: ID 0 is the marker that OnSelectionChanged, ValidateCell and
        /// the NewSerials copy step use for new rows. The numbers start blank, the store comes from
        /// configuration, the item ID comes from SerializedItem, and LastUpdated is now.
        /// </summary>
        private ISerial CreateNewSerial()
        {
            ISerial serial = Transaction.Serial_Create();
            serial.Status = SerialStatus.Available;
            serial.SerialNumber = string.Empty;
            serial.SerialNumber2 = string.Empty;
            serial.SerialNumber3 = string.Empty;
            serial.HQID = 0;
            serial.StoreID = Transaction.Configuration.StoreID;
            serial.ID = 0;
            serial.TransactionEntryID = 0;
            serial.ItemID = SerializedItem.ID;
            serial.LastUpdated = DateTime.Now;

            return serial;
        }

        private bool CanExecuteAdd(object parameter)
        {
            return _canExecuteAdd;
        }

        #endregion

        #region Cancel command

        public ICommand CancelLookupCommand
        {
            get { return cancelLookupCommand ?? (cancelLookupCommand = new RelayCommand(OnCancelLookup, CanExecuteCancelLookup)); }
        }

        /// <summary>
        ///     OnCancelLookup method
        /// </summary>
        public void OnCancelLookup(object parameter)
        {
            // Hides only the serial layout; the dialog stays open.
            IsVisibleShowSerial = false;
        }

        private bool CanExecuteCancelLookup(object parameter)
        {
            return true;
        }

        protected override void OnExecuteCancelCommand(object parameter)
        {
            // Clearing the selection before Close(false) leaves no serial for the caller to pick
            // up.
            SelectedSerial = null;

            Close(false);

            if (TransactionViewModel.IsDashboardVisible)
            {
                TransactionViewModel.IsDashboardVisible = false;
            }
        }

        protected override void OnExecuteClearSearchCommand()
        {
            // Clears the search text and rebuilds the view with the status filter of
            // SearchWithNumberAndIsSold, not the plain copy that SearchWithNumber shows for blank
            // input.
            SearchCriteria = string.Empty;

            SearchWithNumberAndIsSold(string.Empty);
        }

        #endregion

        #region SelectionChanged command

        public ICommand SelectionChangedCommand
        {
            get { return selectionChangedCommand ?? (selectionChangedCommand = new DelegateCommand<object>(OnSelectionChanged)); }
        }

        /// <summary>
        ///     OnSelectionChangedCommand Method
        /// </summary>
        public void OnSelectionChanged(object parameter)
        {
            // Checks only a new row (ID 0) whose cell editing has ended. Visible numbers are
            // checked in order 1, 2, 3, and the first blank one shows its message and locks select
            // and add. When all are filled it unlocks them and clears _isEndEdit, so the next
            // selection change does not check again.
            if (SelectedSerial != null && SelectedSerial.ID == 0 && _isEndEdit)
            {
                if (IsVisibleNumber1 && string.IsNullOrEmpty(SelectedSerial.SerialNumber.Trim()))
                {
                    SelvaRel.Show(SharedConstants.ITEM_ACTION_SN1CANNOTBEBLANK_MESSAGE, SharedConstants.GLOBAL_RMHPOS_TITLE, MessageBoxButton.OK,
                                      MessageBoxImage.Error);
                    SetCanSelectAndAddNew(false);
                    return;
                }

                if (IsVisibleNumber2 && string.IsNullOrEmpty(SelectedSerial.SerialNumber2.Trim()))
                {
                    SelvaRel.Show(SharedConstants.ITEM_ACTION_SN2CANNOTBEBLANK_MESSAGE, SharedConstants.GLOBAL_RMHPOS_TITLE, MessageBoxButton.OK,
                                      MessageBoxImage.Error);
                    SetCanSelectAndAddNew(false);
                    return;
                }

                if (IsVisibleNumber3 && string.IsNullOrEmpty(SelectedSerial.SerialNumber3.Trim()))
                {
                    SelvaRel.Show(SharedConstants.ITEM_ACTION_SN3CANNOTBEBLANK_MESSAGE, SharedConstants.GLOBAL_RMHPOS_TITLE, MessageBoxButton.OK,
                                      MessageBoxImage.Error);
                    SetCanSelectAndAddNew(false);
                    return;
                }

                SetCanSelectAndAddNew(true);

                //Reset
                _isEndEdit = false;
            }
        }

        /// <summary>
        /// Select and add are locked and unlocked together, so an incomplete new row blocks both
        /// choosing a serial and starting another row.
        /// </summary>
        private void SetCanSelectAndAddNew(bool value)
        {
            _canSelect = value;
            _canExecuteAdd = value;
        }

        private bool CanExecuteSelectionChanged(object parameter)
        {
            return true;
        }

        #endregion

        #region CellEditEndedCommand
        public ICommand CellEditEndedCommand
        {
            get { return cellEditEndedCommand ?? (cellEditEndedCommand = new RelayCommand(OnCellEditEnded, CanExecuteCellEditEnded)); }
        }
        /// <summary>
        /// OnCellEditEnded
        /// </summary>
        /// <param name="parameter"></param>
        public void OnCellEditEnded(object parameter)
        {
            // A null parameter is ignored and leaves _isEndEdit unchanged.
            if (parameter == null)
            {
                return;
            }

            // Marks that editing ended, so the next selection change runs the blank-field checks
            // in OnSelectionChanged.
            _isEndEdit = true;

            // With no selection the null-conditional yields null, which counts as blank here. This
            // method only ever unlocks; locking is left to OnSelectionChanged and ValidateCell.
            if (IsVisibleNumber1 && string.IsNullOrEmpty(SelectedSerial?.SerialNumber.Trim()))
            {
                return;
            }

            if (IsVisibleNumber2 && string.IsNullOrEmpty(SelectedSerial?.SerialNumber2.Trim()))
            {
                return;
            }

            // True when the third number is hidden or filled, i.e. every visible number now has
            // text.
            if (!IsVisibleNumber3 || !string.IsNullOrEmpty(SelectedSerial?.SerialNumber3.Trim()))
            {
                SetCanSelectAndAddNew(true);
            }
        }

        private bool CanExecuteCellEditEnded(object parameter)
        {
            return true;
        }
        #endregion

        #region CellValidatingCommand
        public ICommand CellValidatingCommand
        {
            get { return cellValidatingCommandCommand ?? (cellValidatingCommandCommand = new RelayCommand(ExecuteCellValidatingCommand, CanExecuteCellValidatingCommand)); }
        }
        /// <summary>
        /// A SerialModel parameter copies its three numbers into the selected serial before
        /// validation; other parameter types validate the current values. The result is discarded,
        /// so the effect comes through messages, row removal and the select/add flags.
        /// </summary>
        private void ExecuteCellValidatingCommand(object parameter)
        {
            if (parameter == null)
            {
                return;
            }

            SerialModel serialModel = parameter as SerialModel;

            if (serialModel != null && SelectedSerial != null)
            {
                SelectedSerial.SerialNumber = serialModel.SerialNumber;
                SelectedSerial.SerialNumber2 = serialModel.SerialNumber2;
                SelectedSerial.SerialNumber3 = serialModel.SerialNumber3;
            }

            ValidateCell(SelectedSerial);
        }

        /// <summary>
        /// A null serial passes. Duplicates are checked first, against the master list and view
        /// combined without the serial itself, with exact case-sensitive comparison of all three
        /// numbers, and only when unique numbers are enforced. For example, a new row "A1" with
        /// blank second and third numbers fails when the master list already holds that
        /// combination. New rows (ID 0) then need every visible number filled. Existing serials
        /// skip the blank checks and leave the flags unchanged.
        /// </summary>
        private bool ValidateCell(ISerial serial)
        {
            if (serial == null)
            {
                return true;
            }

            var existingSerials =
                _allItemSerialCollection.Concat(ItemSerialLookupCollection).Distinct().ToList();
            // Removing the serial itself keeps it from matching its own numbers in the duplicate
            // check.
            existingSerials.Remove(serial);

            if (existingSerials.Any(x => x.SerialNumber == serial.SerialNumber && x.SerialNumber2 == serial.SerialNumber2 && x.SerialNumber3 == serial.SerialNumber3) && Transaction.Configuration.ConfigurationOptions.SerialNumber_EnforceUniqueSerialNumbers)
            {
                // A duplicate leads to RemoveDuplicatedItem, which shows the message and removes
                // the current selection from the view.
                RemoveDuplicatedItem();
                return false;
            }

            if (serial.ID == 0)
            {
                //this number1 must be have data
                if (IsVisibleNumber1 && string.IsNullOrEmpty(serial.SerialNumber.Trim()))
                {
                    SelvaRel.Show(SharedConstants.ITEM_ACTION_SN1CANNOTBEBLANK_MESSAGE, SharedConstants.GLOBAL_RMHPOS_TITLE, MessageBoxButton.OK,
                                      MessageBoxImage.Error);
                    SetCanSelectAndAddNew(false);
                    return false;
                }

                //this Number2 must be have data
                if (IsVisibleNumber2 && string.IsNullOrEmpty(serial.SerialNumber2.Trim()))
                {
                    SelvaRel.Show(SharedConstants.ITEM_ACTION_SN2CANNOTBEBLANK_MESSAGE, SharedConstants.GLOBAL_RMHPOS_TITLE, MessageBoxButton.OK,
                                      MessageBoxImage.Error);
                    SetCanSelectAndAddNew(false);
                    return false;
                }

                //this Number3 must be have data
                if (IsVisibleNumber3 && string.IsNullOrEmpty(serial.SerialNumber3.Trim()))
                {
                    SelvaRel.Show(SharedConstants.ITEM_ACTION_SN3CANNOTBEBLANK_MESSAGE, SharedConstants.GLOBAL_RMHPOS_TITLE, MessageBoxButton.OK,
                                      MessageBoxImage.Error);

                    SetCanSelectAndAddNew(false);
                    return false;
                }

                // All visible numbers are filled, so a lock set by an earlier failed check is
                // released.
                SetCanSelectAndAddNew(true);
            }

            return true;
        }

        private bool CanExecuteCellValidatingCommand(object parameter)
        {
            return true;
        }


        #endregion

        #endregion

    }
}
