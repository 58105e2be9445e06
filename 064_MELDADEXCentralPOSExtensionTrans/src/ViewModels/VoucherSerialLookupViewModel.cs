/*
 * Runs a lookup dialog in which the cashier picks, searches for or creates a serial number for one
 * transaction item, with extra handling for global vouchers that are checked against a central
 * server. OnInit loads the item's serials from the server into a master collection and marks
 * serials already on the current transaction as Destroyed; the view binds to a filtered copy of
 * that master list. Search, clear and the sold toggle each rebuild the filtered copy from the
 * master list. The cell-edit and selection commands gate the Add and OK commands through two
 * shared flags, and OnExecuteOkCommand uses the selected serial's status to decide whether to add
 * the item to the transaction before the dialog closes.
 */
#region Using

using SelneRia.POS.Core.Shared;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Commands;
using SelneRia.POS.Core.Shared.Contracts.Arguments;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Enumerations;
using SelneRia.POS.Core.Shared.Service.Logging;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using SelneRia.POS.Core;
using SelneRia.POS.Core.BaseDialogs;

using Newtonsoft.Json;
using MELDADEX.Communication.Core.Helpers;
using MELDADEX.Central.POS.Extension.Transaction.Helpers;

using SelneRia.POS.Core.GlobalModels;

#endregion Using

namespace MELDADEX.Central.POS.Extension.Transaction.ViewModels
{
    /// <summary>
    /// Overrides the dialog hooks of RHLookupDialogViewModelBase (init, load, OK, cancel, search
    /// and clear search) and adds its own commands for adding rows and validating grid cells.
    /// </summary>
    public class VoucherSerialLookupViewModel : RHLookupDialogViewModelBase
    {
        #region Delegates

        /// <summary>
        /// Class delegate.
        /// </summary>
        public delegate void Event_NewSerialAdded();

        #endregion Delegates

        #region Events

        /// <summary>
        /// Event for click Add button.
        /// </summary>
        public event Event_NewSerialAdded Event_NewSerialAddedHandler;

        #endregion Events

        #region Variables

        /// <summary>
        /// Participle _isvisible show serial.
        /// </summary>
        private bool _isVisibleShowSerial;

        /// <summary>
        /// Participle _selected serial.
        /// </summary>
        private ISerial _selectedSerial;

        /// <summary>
        /// These three flags say whether the first, second and third serial number fields are in
        /// use for this item. OnInit sets them from SerialNumberCount, and every blank-field check
        /// reads them.
        /// </summary>
        private bool _isVisibleNumber1;
        private bool _isVisibleNumber2;
        private bool _isVisibleNumber3;

        /// <summary>
        /// The _item serial loopup collection.
        /// </summary>
        private ObservableCollection<ISerial> _itemSerialLookupCollection;

        /// <summary>
        ///  _item serial loopup collection.
        /// </summary>
        private ObservableCollection<ISerial> _allItemSerialCollection;

        /// <summary>
        /// Participle _isvisible show serial.
        /// </summary>
        private bool _isShowSoldSerial;

        /// <summary>
        /// Participle _serialized item.
        /// </summary>
        private ITransactionItem _serializedItem;

        /// <summary>
        /// Set by OnCellEditEnded and cleared by OnAdd and by a passing OnSelectionChanged check.
        /// The blank-field warnings on selection change only fire after a cell edit has ended on a
        /// new row.
        /// </summary>
        private bool _isEndEdit;
        #endregion Variables

        #region Variables

        /// <summary>
        /// Backs CanExecuteAdd. It is cleared together with _canSelect when a new serial fails a
        /// blank-field check, so no further row can be added until the current one is complete.
        /// </summary>
        private bool _canExecuteAdd = true;

        /// <summary>
        /// Second condition of OnCanExecuteOkCommand. While it is false, OnExecuteOkCommand returns
        /// without doing anything, even when a serial number is selected.
        /// </summary>
        private bool _canSelect = true;

        #endregion Variables
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="VoucherSerialLookupViewModel" /> class.
        /// </summary>
        public VoucherSerialLookupViewModel()
        {
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Participle _selected serial.
        /// </summary>

        public ISerial SelectedSerial
        {
            get { return this._selectedSerial; }
            set
            {
                this._selectedSerial = value;
                this.NotifyPropertyChanged("SelectedSerial");
            }
        }
        /// <summary>
        /// Property _Serialized item.
        /// </summary>
        public ITransactionItem SerializedItem
        {
            get { return this._serializedItem; }
            set
            {
                this._serializedItem = value;
                this.NotifyPropertyChanged("SerializedItem");
            }
        }

        /// <summary>
        /// SelneRia.POS.Services.Items.Models.Item.
        /// </summary>
        public IBaseItem SelectedLookupItem
        {
            get { return this._selectedLookupItem; }
            set
            {
                this._selectedLookupItem = value;
                this.NotifyPropertyChanged("CurrentItemClass");
            }
        }

        private IBaseItem _selectedLookupItem;

        private bool _isVoucher;

        /// <summary>
        /// The expiration date written to voucher items. OnInit sets it to midnight of the day that
        /// is VoucherExpirationDays after today. For a sold voucher, the date returned by the
        /// central server replaces it.
        /// </summary>
        private DateTime _expirationDate;

        public DateTime ExpirationDate
        {
            get { return this._expirationDate; }
            set
            {
                this._expirationDate = value;
                this.NotifyPropertyChanged("ExpirationDate");
            }
        }

        /// <summary>
        /// True only when OnInit found a GlobalVoucher item. It switches searches to exact
        /// matching, enables the create-when-not-found prompt and selects the central duplicate
        /// check in OnExecuteOkCommand.
        /// </summary>
        public bool IsVoucher
        {
            get { return this._isVoucher; }
            set
            {
                this._isVoucher = value;
                this.NotifyPropertyChanged("IsVoucher");
            }
        }

        /// <summary>
        /// Property _Allow POS serial number creation.
        /// </summary>
        public bool CanAddNew
        {
            get
            {
                // Read from the transaction configuration each time it is asked for, so a
                // configuration change takes effect without refreshing this view model.
                return (
                    this.Transaction.Configuration.ConfigurationOptions.
                        SerialNumber_AllowPOSSerialNumberCreation);
            }
        }


        /// <summary>
        /// Property _is show serial.
        /// </summary>
        public bool IsVisibleShowSerial
        {
            get { return this._isVisibleShowSerial; }
            set
            {
                this._isVisibleShowSerial = value;
                this.NotifyPropertyChanged("IsVisibleLookupLayout");
            }
        }

        /// <summary>
        /// Property _is show serial.
        /// </summary>
        public bool IsShowSoldSerial
        {
            get { return this._isShowSoldSerial; }
            set
            {
                this._isShowSoldSerial = value;
                // Setting this property refilters at once with the current SearchCriteria. OnInit
                // therefore assigns it only after the master collection has been loaded.
                this.SearchWithNumberAndIsSold(this.SearchCriteria);
                this.NotifyPropertyChanged("IsShowSerial");
            }
        }

        public bool IsVisibleNumber1
        {
            get { return this._isVisibleNumber1; }
            set
            {
                this._isVisibleNumber1 = value;
                this.NotifyPropertyChanged("IsVisibleNumber1");
            }
        }

        public bool IsVisibleNumber2
        {
            get { return this._isVisibleNumber2; }
            set
            {
                this._isVisibleNumber2 = value;
                this.NotifyPropertyChanged("IsVisibleNumber2");
            }
        }

        public bool IsVisibleNumber3
        {
            get { return this._isVisibleNumber3; }
            set
            {
                this._isVisibleNumber3 = value;
                this.NotifyPropertyChanged("IsVisibleNumber3");
            }
        }

        /// <summary>
        /// Property _item serial loopup collection.
        /// </summary>
        public ObservableCollection<ISerial> ItemSerialLookupCollection
        {
            get { return this._itemSerialLookupCollection; }
            set
            {
                this._itemSerialLookupCollection = value;
                this.NotifyPropertyChanged("ItemSerialLookupCollection");
            }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// The on dialog loaded.
        /// </summary>
        protected override void OnDialogLoaded()
        {
            base.OnDialogLoaded();
            // Blocks the UI thread until the central server health check finishes. If the check
            // fails, the error is logged and the dialog closes with a false result and no
            // selection.
            bool checkStatus = Task.Run(async () => await ApiConsumerHelper.CheckServerHealth()).Result;
            if (!checkStatus)
            {
                Logger.WriteError(
                    "Attempts to contact Central Server to post Global Voucher failed. Please try again.");
                this.SelectedSerial = null;
                this.Close(false);
            }
        }

        /// <summary>
        /// Asks the central server for a voucher by number for the given item and returns the first
        /// entry after duplicates by SyncGuid are dropped. It returns null when the response is
        /// blank or the list is empty. Unlike Server_GetCollectionByItemID, it has no try/catch, so
        /// request or parse errors reach the caller.
        /// </summary>
        private async Task<IVoucher> GV_GetByItemIDAndNumber(int itemId, string number)
        {

            // The server identifies items by sync GUID, so the local integer item ID is translated
            // first.
            Guid id_guid = PosSyncGuidHelpers.GetItemSyncGuidById(itemId);

            var responseText = await ApiConsumerHelper.QueryApi($"extension/gv/GetVoucher?number={number}&itemid={id_guid}");
            if (string.IsNullOrWhiteSpace(responseText))
                return null;

            // The response body is decompressed before JSON deserialization; DistinctBy keeps the
            // first record for each SyncGuid.
            return JsonConvert.DeserializeObject<List<Models.VoucherModel>>(DataStringHelper.Decompress(responseText))
                .DistinctBy(x => x.SyncGuid).ToList().FirstOrDefault();
        }

        /// <summary>
        /// The on init.
        /// </summary>
        /// <param name="argument">The argument.</param>
        protected override void OnInit(InitRHDialogArgument argument)
        {
            base.OnInit(argument);

            // Only InitItemSerialLookupControlArgs carries the transaction item; with any other
            // argument type the dialog stays unpopulated.
            var args = argument as InitItemSerialLookupControlArgs;
            if (args != null)
            {
                this.SerializedItem = args.TransactionItem;
                this.IsVisibleShowSerial = false;
                if (this.SerializedItem != null && this.SerializedItem.Item != null)
                {
                    // Example: a SerialNumberCount of 3 turns on all three fields, 2 turns on
                    // fields 1 and 2, and 0 or 1 turns on field 1 only. Any other count leaves all
                    // three false, so none of the blank-field checks require a value.
                    if (this.SerializedItem.Item.SerialNumberCount == 3)
                    {
                        this.IsVisibleNumber1 = true;
                        this.IsVisibleNumber2 = true;
                        this.IsVisibleNumber3 = true;
                    }
                    else if (this.SerializedItem.Item.SerialNumberCount == 2)
                    {
                        this.IsVisibleNumber1 = true;
                        this.IsVisibleNumber2 = true;
                    }
                    else if (this.SerializedItem.Item.SerialNumberCount == 1 || this.SerializedItem.Item.SerialNumberCount == 0)
                    {
                        this.IsVisibleNumber1 = true;
                    }
                }

                // Blocks until the server's serial list arrives. The fetch returns an empty
                // collection rather than throwing when the request fails.
                this._allItemSerialCollection = Task.Run(async () => await this.Server_GetCollectionByItemID(this.SerializedItem.ID)).Result;
                if (this._allItemSerialCollection == null)
                {
                    this._allItemSerialCollection = new ObservableCollection<ISerial>();
                }
                else
                {
                    // Sorts the master list by the numeric order of the Status enum values, so the
                    // filtered views inherit that order.
                    this._allItemSerialCollection = new ObservableCollection<ISerial>(this._allItemSerialCollection.OrderBy(x => x.Status));
                }

                // At this point the view and the master list are the same instance. The
                // IsShowSoldSerial assignment below replaces the view with a filtered copy, which
                // the loop further down relies on.
                this.ItemSerialLookupCollection = this._allItemSerialCollection;

                // Through the property setter this runs SearchWithNumberAndIsSold, so the view
                // starts with NotSold and Destroyed serials only.
                this.IsShowSoldSerial = false;

                if (this.SerializedItem != null
                               && this.SerializedItem.Item != null
                               && this.SerializedItem.Item.ItemType == ItemType.GlobalVoucher)
                {
                    // For a global voucher the lookup is always shown, voucher mode is switched on
                    // and a default expiration date is set.
                    this.IsVisibleShowSerial = true;
                    this.IsVoucher = true;
                    this.ExpirationDate = DateTime.Now.AddDays(this.Transaction.Configuration.VoucherExpirationDays).Date;
                }
                else
                {
                    //-----------EnforceUniqueSerialNumbers-99
                    this.IsVisibleShowSerial =
                        !(this.Transaction.Configuration.ConfigurationOptions
                              .SerialNumber_EnforceUniqueSerialNumbers);
                }
                //Gets the already sold serial numbers for this candidate transaction item.
                var existSerial = this.Transaction.TransactionItemCollection.Where(
                        a => a.ID == this.SerializedItem.ID && a.Serial != null)
                    .Select(a => a.Serial).Distinct().ToList();
                // Each distinct serial that already sits on a line of this transaction for the
                // same item is brought into both collections marked as Destroyed.
                if (existSerial != null && existSerial.Any())
                {
                    foreach (ISerial existItem in existSerial)
                    {
                        // With Destroyed status, OnExecuteOkCommand refuses this serial with the
                        // already-sold prompt, and the status filters for voucher and empty
                        // searches still keep it in view.
                        existItem.Status = SerialStatus.Destroyed;
                        //Gets "existItem" in "this.ItemSerialLookupCollection"
                        var currentItem = this.ItemSerialLookupCollection.FirstOrDefault(
                            x =>
                            (x.SerialNumber == existItem.SerialNumber && x.SerialNumber2 == existItem.SerialNumber2
                             && x.SerialNumber3 == existItem.SerialNumber3));
                        if (currentItem != null)
                        {
                            // if need return "true", execute.
                            this.ItemSerialLookupCollection.Remove(currentItem);
                            // The view and the master list are separate collections by now, so the
                            // matching server entry is removed from each before the marked serial
                            // is added. A serial matches only when all three numbers are equal.
                            var tempCurrentItem = this._allItemSerialCollection.FirstOrDefault(
                                x =>
                                (x.SerialNumber == existItem.SerialNumber && x.SerialNumber2 == existItem.SerialNumber2
                                 && x.SerialNumber3 == existItem.SerialNumber3));
                            if (tempCurrentItem != null)
                            {
                                this._allItemSerialCollection.Remove(tempCurrentItem);
                            }
                        }

                        // Upated collection.
                        this.ItemSerialLookupCollection.Add(existItem);
                        // The marked serial is added even when no server entry matched, so
                        // transaction serials that the server did not return still appear.
                        this._allItemSerialCollection.Add(existItem);
                    }
                }
            }
        }

        /// <summary>
        /// Server_GetCollectionByItemID
        /// </summary>
        /// <param name="serializedItemID">
        /// The serialized Item Id.
        /// </param>
        /// <returns>
        /// The <see cref="ObservableCollection<ISerial>"/> ISerialCollection.
        /// </returns>
        private async Task<ObservableCollection<ISerial>> Server_GetCollectionByItemID(int serializedItemId)
        {
            // IsBusy stays true for the whole request and is reset in the finally block, including
            // on the early return for a blank response.
            this.IsBusy = true;

            ObservableCollection<ISerial> serials = new ObservableCollection<ISerial>();

            Guid id_guid = PosSyncGuidHelpers.GetItemSyncGuidById(serializedItemId);

            try
            {
                var responseText = await ApiConsumerHelper.QueryApi($"extension/gv/GetSerials?guid={id_guid}");
                // A blank response yields an empty collection, never null.
                if (string.IsNullOrWhiteSpace(responseText))
                    return serials;

                // Decompresses and deserializes the payload and keeps the first record for each
                // SyncGuid, so a serial the server returns twice appears only once.
                foreach (Serial rec in JsonConvert.DeserializeObject<List<Serial>>(DataStringHelper.Decompress(responseText))
                    .DistinctBy(x => x.SyncGuid).ToList())
                {
                    // Records from the server start as Unchanged, which separates them from rows
                    // created locally through CreateNewSerial.
                    rec.ModelState = ModelState.Unchanged;
                    serials.Add(rec);
                }
            }
            catch (Exception ex)
            {
                // Any failure is logged and swallowed. The caller then receives whatever was added
                // before the exception, which may be an empty collection.
                LoggingModule.Log(ex);
            }
            finally
            {
                this.IsBusy = false;
            }

            return serials;
        }

        /// <summary>
        ///  The search for serial.
        /// </summary>
        /// <param name="number">The number.</param>
        private void SearchWithNumber(string number)
        {
            // Clearing the selection first means a search with no result leaves nothing selected,
            // which the voucher create prompt below depends on.
            this.SelectedSerial = null;
            if (!string.IsNullOrWhiteSpace(number))
            {
                if (this.IsVoucher)
                {
                    // The typed voucher number is passed through Voucher_CheckVoucherNumber. When
                    // the returned value differs, it replaces both the local number and
                    // SearchCriteria, so the search box shows the value that was actually
                    // searched.
                    var voucherNumber = this.Transaction.Voucher_CheckVoucherNumber(number);
                    if (this.SearchCriteria != voucherNumber)
                    {
                        number = voucherNumber;
                        this.SearchCriteria = voucherNumber;
                    }
                    // Voucher search is an exact, case-insensitive match on the first number with
                    // no status filter. Example: "gv100" matches "GV100" but not "GV1001".
                    this.ItemSerialLookupCollection = new ObservableCollection<ISerial>(
                        this._allItemSerialCollection.Where(x => x.SerialNumber.ToLower() == voucherNumber.ToLower()));
                }
                else
                {
                    // Non-voucher search is a case-insensitive substring match on any of the three
                    // numbers, with no status filter. Example: "12" matches a serial whose first
                    // number is "A123".
                    this.ItemSerialLookupCollection = new ObservableCollection<ISerial>(
                        this._allItemSerialCollection.Where(
                            x =>
                            x.SerialNumber.ToLower().Contains(number.ToLower())
                            || x.SerialNumber2.ToLower().Contains(number.ToLower())
                            || x.SerialNumber3.ToLower().Contains(number.ToLower())));
                }
            }
            else
            {
                // A blank search shows a copy of the whole master list, whatever the status.
                this.ItemSerialLookupCollection = new ObservableCollection<ISerial>(this._allItemSerialCollection);
            }

            if (this.ItemSerialLookupCollection.Any())
            {
                // The first match is selected automatically, so OK can be used straight after a
                // search.
                this.SelectedSerial = this.ItemSerialLookupCollection[0];
            }

            // 1.Create new serial number.
            if (this.SelectedSerial == null && this.IsVoucher)
            {
                //validate if user does create new voucher.
                var showCreateNew = SelvaRel.Show(
                    string.Format(SharedConstants.VOUCHER_CONFIRM_CREATENOTFOUNDNUMBER, number),
                    SharedConstants.GLOBAL_RMHPOS_TITLE,
                    MessageBoxButton.YesNo,
                    MessageBoxImage.Asterisk,
                    false);
                // Yes creates a NotSold serial with the searched number, inserts it at the top,
                // selects it, raises Event_NewSerialAddedHandler and runs the OK command at once.
                // For a new voucher, OK then checks the central server for an existing voucher
                // with that number.
                if (showCreateNew == MessageBoxResult.Yes)
                {
                    ISerial newSerial = CreateNewSerial();
                    newSerial.SerialNumber = number;
                    this.ItemSerialLookupCollection.Insert(0, newSerial);

                    this.SelectedSerial = newSerial;
                    if (this.Event_NewSerialAddedHandler != null)
                    {
                        this.Event_NewSerialAddedHandler();
                    }

                    this.OnExecuteOkCommand(null);
                }
                else
                {
                    // No points the view back to the master list instance itself rather than to a
                    // copy, so later inserts into the view also go into the master list.
                    this.ItemSerialLookupCollection = this._allItemSerialCollection;
                }
            }
        }

        /// <summary>
        ///  The search for serial and isSold.
        /// </summary>
        /// <param name="number">The number.</param>
        private void SearchWithNumberAndIsSold(string number)
        {
            this.SelectedSerial = null;
            // The sold toggle picks which status is shown: SoldOut when IsShowSoldSerial is on,
            // otherwise NotSold.
            var serialStatus = this.IsShowSoldSerial ? SerialStatus.SoldOut : SerialStatus.NotSold;

            if (!string.IsNullOrWhiteSpace(number))
            {
                if (this.IsVoucher)
                {
                    // Voucher search here is an exact, case-insensitive match that keeps serials
                    // with the chosen status or Destroyed.
                    this.ItemSerialLookupCollection = new ObservableCollection<ISerial>(
                        this._allItemSerialCollection.Where(x => x.SerialNumber.ToLower() == number.ToLower() && (x.Status == serialStatus || x.Status == SerialStatus.Destroyed)));
                }
                else
                {
                    this.ItemSerialLookupCollection = new ObservableCollection<ISerial>(
                        this._allItemSerialCollection.Where(
                            x =>
                            x.SerialNumber.ToLower().Contains(number.ToLower())
                            || x.SerialNumber2.ToLower().Contains(number.ToLower())
                            || x.SerialNumber3.ToLower().Contains(number.ToLower()) && x.Status == serialStatus));
                }
            }
            else
            {
                // An empty search shows every serial with the chosen status plus every Destroyed
                // serial, so serials already on this transaction stay visible.
                this.ItemSerialLookupCollection = new ObservableCollection<ISerial>(
                    this._allItemSerialCollection.Where(x => x.Status == serialStatus || x.Status == SerialStatus.Destroyed));
            }

            if (this.ItemSerialLookupCollection.Any())
            {
                this.SelectedSerial = this.ItemSerialLookupCollection[0];
            }
        }

        /// <summary>
        /// Remove duplicated item
        /// Check duplicated <see cref="ITransactionItem">
        /// </see>
        /// </summary>
        private void RemoveDuplicatedItem()
        {
            // Acts only when a serial is selected. The duplicate is always the selected row,
            // because ValidateCell compares the selection against the other rows.
            if (this.SelectedSerial != null)
            {
                // Remove duplicated record.
                SelvaRel.Show(
                    SharedConstants.ITEM_ACTION_SNDUPLICATE_MESSAGE,
                    SharedConstants.GLOBAL_RMHPOS_TITLE,
                    MessageBoxButton.OK,
                    MessageBoxImage.Error,
                    false);
                // The duplicate row is removed from the view collection only.
                this.ItemSerialLookupCollection.Remove(this.SelectedSerial);

                this.NotifyPropertyChanged("ItemSerialLookupCollection");

                // Default select first one
                if (this.ItemSerialLookupCollection.Any())
                {
                    // After the removal the first remaining row is selected, so the selection
                    // never points at the removed row.
                    this.SelectedSerial = this.ItemSerialLookupCollection.FirstOrDefault();
                }
            }
        }

        /// <summary>
        /// The ok dialog command on execute.
        /// </summary>
        protected override void OnExecuteOkCommand(object parameter)
        {
            // The guard is needed because SearchWithNumber calls this method directly, bypassing
            // the command's can-execute check.
            if (!this.OnCanExecuteOkCommand(null))
            {
                return;
            }

            if (this.SelectedSerial != null)
            {
                // The voucher number and expiration date are copied before the status checks, so
                // they are already on SerializedItem even when a later check returns early.
                if (this.SerializedItem.Item != null && this.SerializedItem.Item.ItemType == ItemType.GlobalVoucher)
                {
                    this.SerializedItem.Voucher_ExpirationDate = this.ExpirationDate;
                    this.SerializedItem.Voucher_Number = this.SelectedSerial.SerialNumber;
                }

                // Destroyed marks a serial already on this transaction (see OnInit). The dialog
                // shows an error and stays open.
                if (this.SelectedSerial.Status == SerialStatus.Destroyed)
                {
                    // show message.
                    SelvaRel.Show(
                        SharedConstants.ITEM_ACTION_SERIALNUMBERALREADYSOLD_PROMPT,
                        SharedConstants.GLOBAL_RMHPOS_TITLE,
                        MessageBoxButton.OK,
                        MessageBoxImage.Error,
                        false);
                    return;
                }

                // A SoldOut serial is only accepted for voucher items, as a reload of an existing
                // voucher.
                if (this.SelectedSerial.Status == SerialStatus.SoldOut)
                {
                    // Sold.
                    if (this.SerializedItem.IsVoucherItem)
                    {
                        decimal balance = 0;
                        DateTime? expirationDate = this.ExpirationDate;

                        // Blocks while the central server is asked for the voucher's current
                        // balance and expiration date.
                        var voucher = Task.Run(async () => await this.GV_GetByItemIDAndNumber(this.SerializedItem.Item.ID, this.SelectedSerial.SerialNumber)).Result;

                        if (voucher != null)
                        {
                            balance = voucher.Balance;
                            expirationDate = voucher.ExpirationDate;
                        }
                        else
                        {
                            // When the central server has no record, the reload is refused and the
                            // dialog stays open.
                            SelvaRel.Show(
                                "Can't get Voucher info on Central, please double check.",
                                SharedConstants.GLOBAL_RMHPOS_TITLE,
                                MessageBoxButton.OK,
                                MessageBoxImage.Exclamation,
                                false);
                            return;
                        }

                        // confirm to work
                        var confirmResult = SelvaRel.Show(
                            string.Format(
                                SharedConstants.ITEM_ACTION_VOUCHERNUMBER_ADDMONEY_PROMPT,
                                balance),
                            SharedConstants.GLOBAL_RMHPOS_TITLE,
                            MessageBoxButton.YesNo,
                            MessageBoxImage.Exclamation,
                            false);
                        if (confirmResult == MessageBoxResult.No)
                        {
                            return;
                        }

                        // The item's price and PriceA, PriceB and PriceC are set to zero and
                        // PriceMustBeEntered is turned on before the line is added.
                        this.SerializedItem.Item.PriceMustBeEntered = true;
                        this.SerializedItem.Item.Price = 0;
                        this.SerializedItem.Item.PriceA = 0;
                        this.SerializedItem.Item.PriceB = 0;
                        this.SerializedItem.Item.PriceC = 0;

                        // The central server's expiration date replaces the default set above, and
                        // the fetched voucher is attached to the line.
                        this.SerializedItem.Voucher_ExpirationDate = expirationDate;
                        this.SerializedItem.Voucher_Number = this.SelectedSerial.SerialNumber;
                        this.SerializedItem.Voucher = voucher;

                        this.Transaction.TransactionItem_Add(this.SerializedItem, this.SelectedSerial);
                    }
                }
                else if (this.SelectedSerial.Status == SerialStatus.NotSold
                         && this.SelectedSerial.IsNotNew) //already exist
                {
                    // An existing, unsold serial is added to the transaction as it is.
                    this.Transaction.TransactionItem_Add(this.SerializedItem, this.SelectedSerial);
                }
                else if (!this.SelectedSerial.IsNotNew)
                {
                    // This branch handles a serial created in this dialog (IsNotNew false) that is
                    // not yet saved.
                    if (this.IsVoucher == false)
                    {
                        // Without POS serial creation allowed, a new non-voucher serial is
                        // refused. When creation is allowed, ValidateCell must pass its duplicate
                        // and blank-field checks before the line is added.
                        if (!this.Transaction.Configuration.ConfigurationOptions.SerialNumber_AllowPOSSerialNumberCreation)
                        {
                            SelvaRel.Show(
                                SharedConstants.ITEM_ACTION_DOESNOTALLOWSERIALNUMBERCREATION_PROMPT,
                                SharedConstants.GLOBAL_RMHPOS_TITLE,
                                MessageBoxButton.OK,
                                MessageBoxImage.Error,
                                false);
                            return;
                        }
                        else if (this.ValidateCell())
                        {
                            // Create new.
                            this.Transaction.TransactionItem_Add(this.SerializedItem, this.SelectedSerial);
                        }
                        else
                        {
                            return;
                        }
                    }
                    else if (IsVoucher)
                    {
                        //check exsit
                        var voucher = Task.Run(async () => await this.GV_GetByItemIDAndNumber(this.SerializedItem.Item.ID, this.SelectedSerial.SerialNumber)).Result;

                        // A voucher that already exists on the central server with this number
                        // blocks creating it again, and the dialog stays open.
                        if (voucher != null)
                        {
                            SelvaRel.Show(
                               SharedConstants.ITEM_ACTION_SERIALNUMBERDUPLICATED_MESSAGE,
                               SharedConstants.GLOBAL_RMHPOS_TITLE,
                               MessageBoxButton.OK,
                               MessageBoxImage.Error,
                               false);
                            return;
                        }
                        this.Transaction.TransactionItem_Add(this.SerializedItem, this.SelectedSerial);
                    }
                }
            }

            // The dialog closes with a true result and the dashboard is hidden if it was showing.
            this.Close(true);
            if (this.TransactionViewModel.IsDashboardVisible)
            {
                this.TransactionViewModel.IsDashboardVisible = false;
            }
        }

        /// <summary>
        /// ok dialog execute.
        /// </summary>
        /// <param name="parameter">
        /// The parameter.
        /// </param>
        /// <returns>
        /// The <see cref="bool"/>.
        /// </returns>
        protected override bool OnCanExecuteOkCommand(object parameter)
        {
            // OK is enabled only when the selection has a non-blank first serial number and
            // _canSelect is set. With no selection, the null-conditional access gives null, so OK
            // is disabled.
            return (!string.IsNullOrWhiteSpace(this._selectedSerial?.SerialNumber) && this._canSelect);
        }

        #endregion Methods

        #region Commands

        /// <summary>
        /// OnAdd
        /// </summary>
        /// <param name="parameter">
        /// The parameter.
        /// </param>
        public void OnAdd(object parameter)
        {
            // Resetting _isEndEdit stops OnSelectionChanged from warning about the empty new row
            // before the user has edited it.
            this._isEndEdit = false;
            var newSerial = this.CreateNewSerial();
            // The blank row goes at the top of the view and is selected, so the grid edits it
            // next.
            this.ItemSerialLookupCollection.Insert(0, newSerial);
            this.SelectedSerial = newSerial;

            // Listeners are told after the row is both inserted and selected.
            if (this.Event_NewSerialAddedHandler != null)
            {
                this.Event_NewSerialAddedHandler();
            }
        }

        private ISerial CreateNewSerial()
        {
            // The transaction creates the serial, and the defaults below fill every field so that
            // later Trim and comparison calls see empty strings.
            var newSerial = this.Transaction.Serial_Create();
            newSerial.Status = SerialStatus.NotSold;
            newSerial.SerialNumber = string.Empty;
            newSerial.SerialNumber2 = string.Empty;
            newSerial.SerialNumber3 = string.Empty;
            newSerial.HQID = 0;
            newSerial.StoreID = this.Transaction.Configuration.StoreID;
            // ID 0 is what OnSelectionChanged and ValidateCell treat as an unsaved serial when
            // they apply the blank-field checks.
            newSerial.ID = 0;
            newSerial.TransactionEntryID = 0;
            // The serial is tied to the transaction item's ID, the same ID used to fetch the
            // server list in OnInit.
            newSerial.ItemID = this.SerializedItem.ID;
            newSerial.LastUpdated = DateTime.Now;
            return newSerial;
        }

        /// <summary>
        /// The can execute add.
        /// </summary>
        /// <param name="parameter">
        /// The parameter.
        /// </param>
        /// <returns>
        /// The <see cref="bool"/> .
        /// </returns>
        private bool CanExecuteAdd(object parameter)
        {
            // Reflects _canExecuteAdd, which SetCanSelectAndAddNew changes together with
            // _canSelect.
            return this._canExecuteAdd;
        }

        #endregion Commands

        #region Commands

        /// <summary>
        /// The _cancel lookup command.
        /// </summary>
        private RelayCommand cancelLookupCommand;

        /// <summary>
        ///The _cancel lookup command.
        /// </summary>
        private RelayCommand addCommand;

        /// <summary>
        ///The _cancel lookup command.
        /// </summary>
        private DelegateCommand<object> selectionChangedCommand;

        /// <summary>
        /// Gets the add command.
        /// </summary>
        public ICommand AddCommand
        {
            get
            {
                // Each command is built on first access and the same instance is returned
                // afterwards.
                return this.addCommand ?? (this.addCommand = new RelayCommand(
                           this.OnAdd,
                           this.CanExecuteAdd));
            }
        }

        /// <summary>
        /// Gets the cancel lookup command.
        /// </summary>
        public ICommand CancelLookupCommand
        {
            get
            {
                return this.cancelLookupCommand ?? (this.cancelLookupCommand = new RelayCommand(
                           this.OnCancelLookup,
                           this.CanExecuteCancelLookup));
            }
        }

        /// <summary>
        /// OnCancelLookup
        /// </summary>
        /// <param name="parameter">
        /// The parameter.
        /// </param>
        public void OnCancelLookup(object parameter)
        {
            // This command only hides the lookup by setting IsVisibleShowSerial to false; it does
            // not close the dialog or change the selection.
            this.IsVisibleShowSerial = false;
        }

        /// <summary>
        /// The can execute cancel lookup.
        /// </summary>
        /// <param name="parameter">
        /// The parameter.
        /// </param>
        /// <returns>
        /// The <see cref="bool"/> .
        /// </returns>
        private bool CanExecuteCancelLookup(object parameter)
        {
            return true;
        }

        /// <summary>
        ///OnExecuteCancelCommand
        /// </summary>
        /// <param name="parameter">
        /// The parameter.
        /// </param>
        protected override void OnExecuteCancelCommand(object parameter)
        {
            // Cancel clears the selection before closing with a false result, so no serial is left
            // selected, and hides the dashboard the same way OK does.
            this.SelectedSerial = null;
            this.Close(false);
            if (this.TransactionViewModel.IsDashboardVisible)
            {
                this.TransactionViewModel.IsDashboardVisible = false;
            }
        }

        /// <summary>
        /// SearchCriteria cannot be <see cref="string.Empty"/> and
        /// try OnExecuteSearchCommand
        /// </summary>
        protected override void OnExecuteSearchCommand()
        {
            // Search ignores the sold toggle and uses the voucher-aware matching in
            // SearchWithNumber.
            this.SearchWithNumber(base.SearchCriteria);
        }

        /// <summary>
        /// Default OnExecuteClearSearchCommand
        /// </summary>
        protected override void OnExecuteClearSearchCommand()
        {
            // Clear search empties the criteria and refilters by status, unlike search, which
            // shows every status.
            this.SearchCriteria = string.Empty;
            this.SearchWithNumberAndIsSold(string.Empty);
        }

        /// <summary>
        /// Gets the selection changed command.
        /// </summary>
        public ICommand SelectionChangedCommand
        {
            get
            {
                // This command is built without a can-execute predicate, so it is always enabled.
                return this.selectionChangedCommand ?? (this.selectionChangedCommand = new DelegateCommand<object>(
                           this.OnSelectionChanged));
            }
        }

        /// <summary>
        /// OnSelectionChanged
        /// </summary>
        /// <param name="parameter">
        /// The parameter.
        /// </param>
        public void OnSelectionChanged(object parameter)
        {
            // The blank checks run only for a new serial (ID 0) after a cell edit has ended on it;
            // selecting existing rows never triggers them.
            if (this.SelectedSerial != null && this.SelectedSerial.ID == 0 && this._isEndEdit)
            {
                if (this.IsVisibleNumber1 && string.IsNullOrEmpty(this.SelectedSerial.SerialNumber.Trim()))
                {
                    SelvaRel.Show(
                        SharedConstants.ITEM_ACTION_SN1CANNOTBEBLANK_MESSAGE,
                        SharedConstants.GLOBAL_RMHPOS_TITLE,
                        MessageBoxButton.OK,
                        MessageBoxImage.Error,
                        false);
                    // A blank visible field disables both OK and Add until OnCellEditEnded or a
                    // later passing check turns them back on.
                    this.SetCanSelectAndAddNew(false);
                    return;
                }

                if (this.IsVisibleNumber2 && string.IsNullOrEmpty(this.SelectedSerial.SerialNumber2.Trim()))
                {
                    SelvaRel.Show(
                        SharedConstants.ITEM_ACTION_SN2CANNOTBEBLANK_MESSAGE,
                        SharedConstants.GLOBAL_RMHPOS_TITLE,
                        MessageBoxButton.OK,
                        MessageBoxImage.Error,
                        false);
                    this.SetCanSelectAndAddNew(false);
                    return;
                }

                if (this.IsVisibleNumber3 && string.IsNullOrEmpty(this.SelectedSerial.SerialNumber3.Trim()))
                {
                    SelvaRel.Show(
                        SharedConstants.ITEM_ACTION_SN3CANNOTBEBLANK_MESSAGE,
                        SharedConstants.GLOBAL_RMHPOS_TITLE,
                        MessageBoxButton.OK,
                        MessageBoxImage.Error,
                        false);
                    this.SetCanSelectAndAddNew(false);
                    return;
                }
                
                // On passing, both flags are restored and _isEndEdit is cleared, so later
                // selection changes skip the checks until the next cell edit ends.
                this.SetCanSelectAndAddNew(true);
                this._isEndEdit = false;
            }
        }

        private void SetCanSelectAndAddNew(bool value)
        {
            // OK and Add are always enabled or disabled together.
            this._canSelect = value;
            this._canExecuteAdd = value;
        }

        /// <summary>
        /// OnSelectionChanged
        /// </summary>
        /// <param name="parameter">
        /// The parameter.
        /// </param>
        /// <returns>
        /// The <see cref="bool"/> .
        /// </returns>
        private bool CanExecuteSelectionChanged(object parameter)
        {
            return true;
        }

        /// <summary>
        /// The _cell edit ended command.
        /// </summary>
        private RelayCommand cellEditEndedCommand;

        /// <summary>
        /// Gets the selection changed command.
        /// </summary>
        public ICommand CellEditEndedCommand
        {
            get
            {
                return this.cellEditEndedCommand ?? (this.cellEditEndedCommand = new RelayCommand(
                           this.OnCellEditEnded,
                           this.CanExecuteCellEditEnded));
            }
        }

        /// <summary>
        /// OnSelectionChanged
        /// </summary>
        /// <param name="parameter">
        /// The parameter.
        /// </param>
        public void OnCellEditEnded(object parameter)
        {
            // A null parameter is ignored, and _isEndEdit keeps its previous value.
            if (parameter == null)
            {
                return;
            }

            // Recording the end of the edit arms the blank-field checks in OnSelectionChanged.
            this._isEndEdit = true;
            // OK and Add are re-enabled only when every visible field is non-blank; this method
            // never disables them. Example: with fields 1 and 2 visible, SerialNumber "A1" and
            // SerialNumber2 "  ", the trimmed second field is empty, so nothing is re-enabled.
            // With no selection, the null-conditional access yields null and nothing is
            // re-enabled.
            if (!this.IsVisibleNumber1
                || (this.IsVisibleNumber1 && !string.IsNullOrEmpty(this.SelectedSerial?.SerialNumber.Trim())))
            {
                if (!this.IsVisibleNumber2
                    || (this.IsVisibleNumber2 && !string.IsNullOrEmpty(this.SelectedSerial?.SerialNumber2.Trim())))
                {
                    if (!this.IsVisibleNumber3
                        || (this.IsVisibleNumber3 && !string.IsNullOrEmpty(this.SelectedSerial?.SerialNumber3.Trim())))
                    {
                        this.SetCanSelectAndAddNew(true);
                    }
                }
            }
        }

        /// <summary>
        /// OnSelectionChanged
        /// </summary>
        /// <param name="parameter">
        /// The parameter.
        /// </param>
        /// <returns>
        /// The <see cref="bool"/> .
        /// </returns>
        private bool CanExecuteCellEditEnded(object parameter)
        {
            return true;
        }

        /// <summary>
        /// The _cell validating command.
        /// </summary>
        private RelayCommand cellValidatingCommandCommand;

        /// <summary>
        /// Gets the cell validating command.
        /// </summary>
        public ICommand CellValidatingCommand
        {
            get
            {
                return this.cellValidatingCommandCommand ?? (this.cellValidatingCommandCommand = new RelayCommand(
                           this.ExecuteCellValidatingCommand,
                           this.CanExecuteCellValidatingCommand));
            }
        }

        /// <summary>
        /// ExecuteCellValidatingCommand
        /// </summary>
        /// <param name="parameter">
        /// The parameter.
        /// </param>
        private void ExecuteCellValidatingCommand(object parameter)
        {
            if (parameter == null)
            {
                return;
            }

            // The edited values are copied onto the selected serial before validation, so
            // ValidateCell sees what was typed.
            var serial = parameter as ISerial;
            if (serial != null && this.SelectedSerial != null)
            {
                this.SelectedSerial.SerialNumber = serial.SerialNumber;
                this.SelectedSerial.SerialNumber2 = serial.SerialNumber2;
                this.SelectedSerial.SerialNumber3 = serial.SerialNumber3;
            }

            // The result is not used here; the effects that matter are the changed flags and any
            // removed duplicate row.
            this.ValidateCell();
        }

        private bool ValidateCell()
        {
            // Joins the master list and the view, drops repeats with the default equality, then
            // removes the selected serial so it is not compared with itself.
            var allCollection = this._allItemSerialCollection
                .Concat(this.ItemSerialLookupCollection).Distinct().ToList();
            allCollection.Remove(this.SelectedSerial);

            // A duplicate needs all three numbers to be equal with ordinal, case-sensitive
            // comparison. Example: "ab" and "AB" are not duplicates here, although the searches
            // would match them.
            if (allCollection.Any(x => x.SerialNumber == this.SelectedSerial.SerialNumber
                                       && x.SerialNumber2 == this.SelectedSerial.SerialNumber2
                                       && x.SerialNumber3 == this.SelectedSerial.SerialNumber3))
            {
                // The duplicate row is removed from the view and false is returned, which stops
                // OnExecuteOkCommand from adding the line.
                this.RemoveDuplicatedItem();
                return false;
            }

            // The blank-field checks apply only to unsaved serials (ID 0); existing serials that
            // pass the duplicate check return true at once.
            if (this.SelectedSerial != null && this.SelectedSerial.ID == 0)
            {
                if (this.IsVisibleNumber1 && string.IsNullOrEmpty(this.SelectedSerial.SerialNumber.Trim()))
                {
                    SelvaRel.Show(
                        SharedConstants.ITEM_ACTION_SN1CANNOTBEBLANK_MESSAGE,
                        SharedConstants.GLOBAL_RMHPOS_TITLE,
                        MessageBoxButton.OK,
                        MessageBoxImage.Error,
                        false);
                    this.SetCanSelectAndAddNew(false);
                    return false;
                }

                if (this.IsVisibleNumber2 && string.IsNullOrEmpty(this.SelectedSerial.SerialNumber2.Trim()))
                {
                    SelvaRel.Show(
                        SharedConstants.ITEM_ACTION_SN2CANNOTBEBLANK_MESSAGE,
                        SharedConstants.GLOBAL_RMHPOS_TITLE,
                        MessageBoxButton.OK,
                        MessageBoxImage.Error,
                        false);
                    this.SetCanSelectAndAddNew(false);
                    return false;
                }

                if (this.IsVisibleNumber3 && string.IsNullOrEmpty(this.SelectedSerial.SerialNumber3.Trim()))
                {
                    SelvaRel.Show(
                        SharedConstants.ITEM_ACTION_SN3CANNOTBEBLANK_MESSAGE,
                        SharedConstants.GLOBAL_RMHPOS_TITLE,
                        MessageBoxButton.OK,
                        MessageBoxImage.Error,
                        false);
                    this.SetCanSelectAndAddNew(false);
                    return false;
                }

                // A new serial whose visible fields are all filled re-enables OK and Add.
                this.SetCanSelectAndAddNew(true);
            }

            return true;
        }

        /// <summary>
        /// OnSelectionChanged
        /// </summary>
        /// <param name="parameter">
        /// The parameter.
        /// </param>
        /// <returns>
        /// The <see cref="bool"/> .
        /// </returns>
        private bool CanExecuteCellValidatingCommand(object parameter)
        {
            return true;
        }

        #endregion Commands
    }
}
