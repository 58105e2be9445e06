#region Using Directives

using SelneRia.POS.Core;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using SelneRia.POS.Core.BaseDialogs;
using SelneRia.POS.Core.Shared;
using SelneRia.POS.Core.Shared.Base;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Commands;
using SelneRia.POS.Core.Shared.Constants;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Enumerations;
using SelneRia.POS.Core.Shared.Service.Logging;
using SelneRia.POS.Core.Shared.Extensions;
using SelneRia.POS.Core.Shared.Contracts.Core;
using SelneRia.POS.Core.Shared.Contracts.Utility;
using SelneRia.POS.Models.Transaction;
using SelneRia.POS.Resources;
using SelneRia.POS.Core.Shared.Contracts.Arguments;
using System.Windows;
using System.Windows.Controls;

#endregion

namespace SelneRia.POS.Views.Dialogs.ViewModels
{
    /// <summary>
    /// Pickup dialog for a recalled work order, layaway or backorder. It edits copies of the
    /// transaction items and writes them back on OK.
    /// </summary>
    public class OrderPickupViewModel : RHDialogViewModelBase
    {
        #region Fields

        private ITransactionItem _selectedPickUpItem;
        private decimal _shipping;

        private string _titleName;
        #region commands

        private RelayCommand allCommand;
        private RelayCommand noneCommand;
        private RelayCommand clearCommand;
        private RelayCommand pickUpCommand;
        private RelayCommand lookupSerialCommand;

        private ObservableCollectionEx<ITransactionItem> _pickUpItemCollection;

        private bool _isVisibleShowSerial;
        private bool _isVisibleShowVoucher;
        private bool _isAllItemChecked;
        private bool _canPickUpAll;
        #endregion commands

        #endregion Fields

        #region Methods

        /// <summary>
        /// Every check below returns early with the dialog open and the transaction items
        /// untouched. Quantities, serials and totals are written back only after all items pass,
        /// then the dialog closes and tender opens.
        /// </summary>
        protected override void OnExecuteOkCommand(object parameter)
        {
            switch (Transaction.Transaction_TransactionType)
            {
                case TransactionType.WorkOrder:
                case TransactionType.Layaway:
                    // A true result stops the OK. Backorders are checked instead when items or All
                    // are ticked.
                    if (Transaction.Item_ValidateOutOfStockForRecallOrderWhenPickupPartial(PickUpItemCollection))
                        return;
                    break;
            }
            foreach (var item in PickUpItemCollection)
            {
                // Items with a zero pickup quantity skip all serial checks.
                if (item.PickUpQuantity > 0)
                {
                    if (item.Serial != null)
                    {
                        // Only serials with ID 0 are checked for blanks, which includes the empty
                        // ones LoadPickUpItems creates. The first number is checked whenever
                        // SerialNumberCount is 0 or more, the second from 2 and the third from 3.
                        // Trim relies on LoadPickUpItems having turned null numbers into empty
                        // strings.
                        if (item.Serial.ID == 0)
                        {
                            if (item.Item.SerialNumberCount >= 0 && String.IsNullOrEmpty(item.Serial.SerialNumber.Trim()))
                            {
                                SelvaRel.Show(SharedConstants.ORDER_ACTION_ITEM_MESSAGE + item.Description + " " + SharedConstants.ITEM_ACTION_SN1CANNOTBEBLANK_MESSAGE, SharedConstants.GLOBAL_RMHPOS_TITLE, MessageBoxButton.OK, MessageBoxImage.Error);
                                return;
                            }

                            if (item.Item.SerialNumberCount >= 2 && String.IsNullOrEmpty(item.Serial.SerialNumber2.Trim()))
                            {
                                SelvaRel.Show(SharedConstants.ORDER_ACTION_ITEM_MESSAGE + item.Description + " " + SharedConstants.ITEM_ACTION_SN2CANNOTBEBLANK_MESSAGE, SharedConstants.GLOBAL_RMHPOS_TITLE, MessageBoxButton.OK, MessageBoxImage.Error);
                                return;
                            }

                            if (item.Item.SerialNumberCount >= 3 && String.IsNullOrEmpty(item.Serial.SerialNumber3.Trim()))
                            {
                                SelvaRel.Show(SharedConstants.ORDER_ACTION_ITEM_MESSAGE + item.Description + " " + SharedConstants.ITEM_ACTION_SN3CANNOTBEBLANK_MESSAGE, SharedConstants.GLOBAL_RMHPOS_TITLE, MessageBoxButton.OK, MessageBoxImage.Error);
                                return;
                            }
                        }
                    }

                    if (item.Item.IsAutogenerated.HasValue)
                    {
                        if (item.Item.IsAutogenerated.Value)
                        {
                            if (item.Item.VoucherFormatNumber != null)
                            {
                                item.Serial = item.Serial;
                                item.Serial.IsPending = true;
                                continue;
                            }
                        }
                    }

                    if (item.Serial != null)
                    {
                        // Duplicates within this dialog are checked before the store lookup. On a
                        // duplicate the other item's first number is cleared and the dialog stays
                        // open.
                        if (!ValidateSerials(item.Serial))
                        {
                            return;
                        }

                        var serialNumber = Transaction.Serial_GetCollectionByItemID(item.ID);

                        if (serialNumber != null)
                        {
                            // A stored serial matches only when all three numbers are non-null and
                            // equal. Since blanks are stored as empty strings, "A1","","" matches
                            // "A1","","" but not "A1",null,null.
                            List<ISerial> serialToCheck = serialNumber.Where(a => a.SerialNumber != null && item.Serial.SerialNumber != null && a.SerialNumber == item.Serial.SerialNumber && a.SerialNumber2 != null && item.Serial.SerialNumber2 != null && a.SerialNumber2 == item.Serial.SerialNumber2 && a.SerialNumber3 != null && item.Serial.SerialNumber3 != null && a.SerialNumber3 == item.Serial.SerialNumber3).ToList<ISerial>();
                            if (serialToCheck.Any())
                            {
                                // A Sold match blocks the OK. A NotOrdered match is accepted
                                // without a prompt and its first number becomes the voucher
                                // number. Any other match goes through SetSerialForPickingUpItem.
                                if (serialToCheck.Any(x => x.Status == SerialStatus.Sold))
                                {
                                    SelvaRel.Show(SharedConstants.ORDER_ACTION_ITEM_MESSAGE + item.Item.Description + " " + Environment.NewLine + SharedConstants.ITEM_ACTION_SERIALNUMBERALREADYSOLD_PROMPT, SharedConstants.GLOBAL_RMHPOS_TITLE, MessageBoxButton.OK, MessageBoxImage.Error);
                                    return;
                                }
                                else if (serialToCheck.Any(x => x.Status == SerialStatus.NotOrdered))
                                {
                                    item.Serial = item.Serial;
                                    item.Voucher_Number = item.Serial.SerialNumber?.Trim();
                                    continue;
                                }
                                else
                                {
                                    if (SetSerialForPickingUpItem(item))
                                    {
                                        continue;
                                    }
                                    else
                                    {
                                        return;
                                    }
                                }
                            }
                            else
                            {
                                if (SetSerialForPickingUpItem(item))
                                {
                                    continue;
                                }
                                else
                                {
                                    return;
                                }
                            }
                        }
                        else
                        {
                            if (!SetSerialForPickingUpItem(item))
                            {
                                return;
                            }
                        }
                    }
                }
            }


            // A negative deposit with a non-negative amount due needs the clerk's confirmation,
            // and declining keeps the dialog open. Serial and voucher values already set on the
            // pickup copies remain.
            if (this.Deposit < 0 && this.AmountDue >= 0)
            {
                if (!Transaction.Order_ShowDepositRefundMessage(this.Deposit)) return;
            }

            // Only when every item is ticked at its full quantity is the amount due recomputed
            // from the whole transaction. Example: total 100, previous deposit 30, QuantityRTD
            // value 20 gives 50 due. Partial pickups take the dialog's AmountDue. Other tax
            // systems leave the subtraction at 0, and this sum is not rounded, unlike Total.
            if (PickUpItemCollection.All(x => x.IsPickUp && x.Quantity == x.PickUpQuantity))
            {
                decimal previousItemTotalAmount = 0;
                if (Transaction.TransactionItemCollection != null)
                {
                    switch (Transaction.Configuration.TaxSystem)
                    {
                        case TaxSystem.InclusiveForSingleItem:
                            previousItemTotalAmount = Transaction.TransactionItemCollection.Sum(ti => (ti.EffectivePrice + ti.TaxAmountForSingleItem) * (decimal)ti.QuantityRTD);
                            break;
                        case TaxSystem.ExclusiveForSalesReceipt:
                            previousItemTotalAmount = Transaction.TransactionItemCollection.Sum(ti => ti.EffectivePrice * (decimal)ti.QuantityRTD);
                            break;
                    }
                }

                Transaction.Order_PickupTotalAmountDue = Transaction.Transaction_Total - Transaction.Order_PreviousDeposit - previousItemTotalAmount;
                Transaction.Order_PickupTotalDeposit = this.Deposit;
            }
            else
            {
                Transaction.Order_PickupTotalAmountDue = this.AmountDue;
                Transaction.Order_PickupTotalDeposit = this.Deposit;
            }

            foreach (var pickUpItem in PickUpItemCollection)
            {
                // Copies are matched to the originals by the SyncGuid that LoadPickUpItems copied
                // across; copies without a match are skipped.
                var transactionItem = Transaction.TransactionItemCollection.FirstOrDefault(x => x.SyncGuid == pickUpItem.SyncGuid);
                if (transactionItem != null)
                {
                    transactionItem.SetPickUpQuantity(pickUpItem.PickUpQuantity);
                    transactionItem.Serial = pickUpItem.Serial;
                    transactionItem.Voucher_Number = pickUpItem.Voucher_Number?.Trim();
                }
            }

            // The originals already hold the picked-up values; the grid gets an empty list before
            // the dialog closes.
            PickUpItemCollection = new ObservableCollectionEx<ITransactionItem>();

            Close();

            // Raised after Close, so tender sees the Order_Pickup totals set above.
            Transaction.OnTenderEvent_InvokeDialog();
        }
        /// <summary>
        /// Returns false to abort the OK. Only a serial whose own status is NotOrdered needs
        /// action: the clerk must answer Yes and the configuration must allow POS serial creation.
        /// A null serial or any other status passes.
        /// </summary>
        private bool SetSerialForPickingUpItem(ITransactionItem item)
        {
            if (item.Serial != null)
            {
                if (item.Serial.Status == SerialStatus.NotOrdered)
                {
                    if (MessageBoxResult.No == SelvaRel.Show(SharedConstants.ITEM_ACTION_SERIALNUMBERNOTFOUNT_MESSAGE, SharedConstants.GLOBAL_RMHPOS_TITLE, MessageBoxButton.YesNo, MessageBoxImage.Information))
                    {
                        return false;
                    }
                    if (!Transaction.Configuration.ConfigurationOptions.SerialNumber_AllowPOSSerialNumberCreation)
                    {
                        SelvaRel.Show(SharedConstants.ORDER_ACTION_SERIAL_CANNOTCREATE, SharedConstants.GLOBAL_RMHPOS_TITLE, MessageBoxButton.OK, MessageBoxImage.Error);
                        return false;
                    }
                    item.Serial = item.Serial;
                    item.Voucher_Number = item.Serial.SerialNumber?.Trim();
                }
            }
            return true;
        }
        protected override bool OnCanExecuteOkCommand(object parameter)
        {

            // Enabled only when at least one item is ticked; a null or empty list disables OK.
            if (PickUpItemCollection != null && PickUpItemCollection.Any())
                return PickUpItemCollection.Count(x => x.IsPickUp) > 0;
            return false;
        }

        /// <summary>
        /// Nothing here is written to the transaction items. The save type is reset to None and
        /// PaymentAmount is cleared.
        /// </summary>
        protected override void OnExecuteCancelCommand(object parameter)
        {
            Close(false);

            if (TransactionViewModel.IsDashboardVisible)
            {
                TransactionViewModel.IsDashboardVisible = false;
            }
            Transaction.OrderSaveType = OrderSaveType.None;
            Transaction.PaymentAmount = null;
        }

        #endregion Methods

        #region Commands

        public ICommand AllCommand
        {
            get
            {
                if (allCommand == null)
                {
                    allCommand = new RelayCommand(OnAll, CanExecuteAll);
                }

                return allCommand;
            }
        }

        /// <summary>
        /// All is checked
        /// </summary>
        /// <param name="parameter"></param>
        public void OnAll(object parameter)
        {
            // When the stock message returns false, the CheckBox passed in is unticked and no item
            // changes. Otherwise every item is ticked, including ones with CanPickUp false, and
            // quantities are left as they are.
            if (!Transaction.Item_ShowOutOfStockMessageForRecallBackOrderWhenPickupEntire())
            {
                if (parameter is CheckBox)
                {
                    ((CheckBox)parameter).IsChecked = false;
                }
            }
            else
            {
                foreach (var item in PickUpItemCollection)
                {
                    item.IsPickUp = true;
                }
            }
        }

        private bool CanExecuteAll(object parameter)
        {
            return true;
        }

        public ICommand NoneCommand
        {
            get
            {
                if (noneCommand == null)
                {
                    noneCommand = new RelayCommand(OnNone, CanExecuteNone);
                }

                return noneCommand;
            }
        }

        /// <summary>
        /// None is checked
        /// </summary>
        /// <param name="parameter"></param>
        public void OnNone(object parameter)
        {
            foreach (var item in PickUpItemCollection)
            {
                item.IsPickUp = false;
            }
        }

        private bool CanExecuteNone(object parameter)
        {
            return true;
        }

        public ICommand ShippingCommand
        {
            get
            {
                // The shipping command is stored in the clearCommand field, and its handler does
                // nothing.
                if (clearCommand == null)
                {
                    clearCommand = new RelayCommand(OnShipping, CanExecuteShipping);
                }

                return clearCommand;
            }
        }

        /// <summary>
        /// Shipping is clicked
        /// </summary>
        /// <param name="parameter"></param>
        public void OnShipping(object parameter)
        {
        }

        private bool CanExecuteShipping(object parameter)
        {
            return true;
        }

        public ICommand PickUpCommand
        {
            get
            {
                if (pickUpCommand == null)
                {
                    pickUpCommand = new RelayCommand(OnPickUp);
                }

                return pickUpCommand;
            }
        }

        /// <summary>
        /// PickUp is toggled
        /// </summary>
        /// <param name="parameter"></param>
        public void OnPickUp(object parameter)
        {
            // Ticking an item with no quantity fills in the full ordered quantity if the stock
            // check passes, and otherwise unticks it. A quantity already entered is kept, and
            // unticking sets it to 0.
            var currentItem = parameter as ITransactionItem;
            if (currentItem != null)
            {
                if (currentItem.IsPickUp)
                {
                    if (currentItem.PickUpQuantity == 0)
                    {
                       if(Transaction.Item_ShowOutOfStockMessageForRecallBackOrderWhenAddOrPickupItem(currentItem))
                        {
                            currentItem.SetPickUpQuantity(currentItem.Quantity);
                        }
                        else
                        {
                            currentItem.IsPickUp = false;
                        }
                    }
                }
                else
                {
                    currentItem.PickUpQuantity = 0;
                }
            }
        }

        public ICommand LookupSerialCommand
        {
            get
            {
                if (lookupSerialCommand == null)
                {
                    lookupSerialCommand = new RelayCommand(OnLookupSerial);
                }

                return lookupSerialCommand;
            }
        }

        /// <summary>
        /// LookupSerial is clicked
        /// </summary>
        /// <param name="parameter"></param>
        public void OnLookupSerial(object parameter)
        {
            var currentItem = parameter as ITransactionItem;
            if (currentItem != null)
            {
                // Flagged before the lookup dialog opens, so the lookup sees the item as being
                // picked up.
                currentItem.IsPickingUp = true;
                Transaction.OnItemEvent_InvokeLookupSerialDialog(currentItem);
            }
        }

        #endregion Commands

        #region Constructors

        public OrderPickupViewModel()
        {
            // Shared with the transaction through Transaction.PickUpItemCollection, which
            // OnDispose sets back to null.
            PickUpItemCollection = new ObservableCollectionEx<ITransactionItem>();

            PickUpItemCollection.CollectionChanged += PickUpItemCollection_CollectionChanged;


            Title = SharedConstants.ORDER_ACTION_PICKUPORDER_CONTROLTITLE;

            Transaction.PickUpItemCollection = PickUpItemCollection;
        }

        #endregion Constructors

        #region Properties
        public bool IsRefund
        {
            get
            {
                return AmountDue < 0;
            }
        }

        public bool IsAllItemChecked
        {
            get { return _isAllItemChecked; }
            // Declining the stock message forces false, which then unticks every pickable item and
            // zeroes its quantity through OnPickUp. Items with CanPickUp false are never changed.
            set
            {
                _isAllItemChecked = value;
                if (_isAllItemChecked)
                {
                    if(!Transaction.Item_ShowOutOfStockMessageForRecallBackOrderWhenPickupEntire())
                    {
                        _isAllItemChecked = false;
                    }
                }
                foreach (var item in PickUpItemCollection)
                {
                    if (item.CanPickUp)
                    {
                        item.IsPickUp = _isAllItemChecked;
                        this.OnPickUp(item);
                    }
                }
                NotifyPropertyChanged("IsAllItemChecked");
            }
        }
        public bool CanPickUpAll
        {
            get { return _canPickUpAll; }
            set
            {
                _canPickUpAll = value;
                NotifyPropertyChanged("CanPickUpAll");
            }
        }
        public ObservableCollectionEx<ITransactionItem> PickUpItemCollection
        {
            get { return _pickUpItemCollection; }
            set
            {
                _pickUpItemCollection = value;
                NotifyPropertyChanged("PickUpItemCollection");
            }
        }

        public ITransactionItem SelectedPickUpItem
        {
            get { return _selectedPickUpItem; }
            set
            {
                _selectedPickUpItem = value;
                NotifyPropertyChanged("SelectedPickUpItem");
            }
        }

        public decimal Shipping
        {
            get { return _shipping; }
            set
            {
                _shipping = value;
                NotifyPropertyChanged("Shipping");
            }
        }

        /// <summary>
        /// Gets the total amount of this instance.
        /// </summary>
        /// <value>The total.</value>
        public decimal Total
        {
            // Value of the quantities being picked up now. It uses PickUpQuantity whether or not
            // the item is ticked, and tax systems not listed give 0. Rounded away from zero, so
            // 10.005 becomes 10.01 at two places.
            get
            {
                switch (Configuration.TaxSystem)
                {
                    case TaxSystem.InclusiveForSingleItem:
                        return Math.Round(PickUpItemCollection.Sum(ti => (ti.EffectivePrice + ti.TaxAmountForSingleItem) * (decimal)ti.PickUpQuantity), GlobalParameters.PriceDecimalRound, MidpointRounding.AwayFromZero);
                    case TaxSystem.ExclusiveForSalesReceipt:
                        return Math.Round(PickUpItemCollection.Sum(ti => ti.EffectivePrice * (decimal)ti.PickUpQuantity), GlobalParameters.PriceDecimalRound, MidpointRounding.AwayFromZero);
                }
                return decimal.Zero;
            }
        }

        public decimal TotalAmount
        {
            // Same sum over the full ordered quantity. Example: 3 ordered at 10 with 1 picked up
            // gives Total 10 and TotalAmount 30.
            get
            {
                switch (Configuration.TaxSystem)
                {
                    case TaxSystem.InclusiveForSingleItem:
                        return Math.Round(PickUpItemCollection.Sum(ti => (ti.EffectivePrice + ti.TaxAmountForSingleItem) * (decimal)ti.Quantity), GlobalParameters.PriceDecimalRound, MidpointRounding.AwayFromZero);
                    case TaxSystem.ExclusiveForSalesReceipt:
                        return Math.Round(PickUpItemCollection.Sum(ti => ti.EffectivePrice * (decimal)ti.Quantity), GlobalParameters.PriceDecimalRound, MidpointRounding.AwayFromZero);
                }
                return decimal.Zero;
            }
        }

        public decimal Deposit
        {
            // Negative means deposit applied to this pickup, positive means more deposit to
            // collect, which is why DepositTitle switches on the sign. With DepositOverride, a
            // pickup worth nothing returns Order_AdditionalDeposit unchanged, a negative
            // additional deposit is returned as is, and a full pickup (TotalAmount equals Total)
            // applies the whole previous deposit.
            get
            {
                if (Transaction.Order_RecbraneNiader.DepositOverride)
                {
                    if (Total == decimal.Zero)
                    {
                        return Transaction.Order_AdditionalDeposit;
                    }
                    else
                    {
                        if (Transaction.Order_AdditionalDeposit < decimal.Zero)
                        {
                            return Transaction.Order_AdditionalDeposit;
                        }
                        else
                        {
                            if (TotalAmount == Total)
                            {
                                return -Transaction.Order_PreviousDeposit;
                            }
                            // Value left on the order after this pickup and the additional
                            // deposit. Example: TotalAmount 100, Total 40, additional 10 gives 50;
                            // a previous deposit of 30 stays on the order (0), while one of 60
                            // applies the shortfall, 50 - 60 = -10.
                            var additionalPayment = TotalAmount - (Total + Transaction.Order_AdditionalDeposit);
                            if (additionalPayment >= Transaction.Order_PreviousDeposit)
                            {
                                return decimal.Zero;
                            }
                            else
                            {
                                return additionalPayment - Transaction.Order_PreviousDeposit;
                            }
                        }
                    }

                }
                else
                {
                    if (PickUpItemCollection.Any())
                    {
                        if (Transaction.Transaction_TransactionType == TransactionType.WorkOrder ||
                            Transaction.Transaction_TransactionType == TransactionType.BackOrder ||
                            Transaction.Transaction_TransactionType == TransactionType.Layaway)
                        {
                            // LayawayDeposit is the starting value; the branches below replace it
                            // by transaction type. Transaction types other than these three fall
                            // through to a deposit of 0.
                            double depositPercentage = Configuration.LayawayDeposit;
                            if (Transaction.Transaction_TransactionType == TransactionType.WorkOrder)
                            {
                                depositPercentage = Configuration.WorkOrderDeposit;
                            }
                            else if (Transaction.Transaction_TransactionType ==
                                     TransactionType.Layaway)
                            {
                                depositPercentage = Configuration.LayawayDeposit;
                            }
                            else if (Transaction.Transaction_TransactionType ==
                                     TransactionType.BackOrder)
                            {
                                depositPercentage = Configuration.BackorderDeposit;
                            }

                            decimal paidDeposit = Transaction.Order_PreviousDeposit;
                            // Deposit for pickup amount
                            decimal totalPickupItemAmount = decimal.Zero;
                            decimal totalPendingPickUpItemAmount = decimal.Zero;
                            decimal totalPickupAmount = decimal.Zero;
                            decimal totalPickupItemAmountExceptRecallItem = decimal.Zero;
                            decimal upFrontDepositRequirement = decimal.Zero;
                            decimal leftDepositRequirement = decimal.Zero;
                            switch (Configuration.TaxSystem)
                            {
                                case TaxSystem.InclusiveForSingleItem:
                                    totalPickupItemAmount =
                                        Math.Round(
                                            PickUpItemCollection.Where(x => x.IsPickUp).Sum(
                                                ti =>
                                                (ti.EffectivePrice + ti.TaxAmountForSingleItem) *
                                                (decimal)ti.PickUpQuantity), GlobalParameters.PriceDecimalRound,
                                            MidpointRounding.AwayFromZero);
                                    // Deposit still owed on what stays behind: the unpicked
                                    // quantity of recall order items times the percentage. This
                                    // includes unticked items, since it does not filter on
                                    // IsPickUp.
                                    totalPendingPickUpItemAmount =
                                        Math.Round((PickUpItemCollection.Where(x => x.IsRecallOrderItem).Sum(
                                                    ti =>
                                                    (ti.EffectivePrice + ti.TaxAmountForSingleItem) *
                                                    (decimal)(ti.Quantity - ti.PickUpQuantity))*(decimal)depositPercentage/100),
                                            GlobalParameters.PriceDecimalRound,
                                            MidpointRounding.AwayFromZero);
                                    // Percentage deposit on ticked items that are not flagged
                                    // IsRecallOrderItem.
                                    totalPickupItemAmountExceptRecallItem =
                                        Math.Round(PickUpItemCollection.Where(x => !x.IsRecallOrderItem && x.IsPickUp).Sum(
                                            ti =>
                                            (ti.EffectivePrice + ti.TaxAmountForSingleItem) *
                                            (decimal)ti.PickUpQuantity)*(decimal) depositPercentage/100, GlobalParameters.PriceDecimalRound,
                                        MidpointRounding.AwayFromZero);
                                    break;
                                case TaxSystem.ExclusiveForSalesReceipt:
                                    totalPickupItemAmount =
                                        Math.Round(
                                            PickUpItemCollection.Where(x => x.IsPickUp).Sum(
                                                ti => ti.EffectivePrice * (decimal)ti.PickUpQuantity),
                                            GlobalParameters.PriceDecimalRound,
                                            MidpointRounding.AwayFromZero);
                                    totalPendingPickUpItemAmount =
                                        Math.Round(
                                            (PickUpItemCollection.Where(x => x.IsRecallOrderItem).Sum(
                                                ti => ti.EffectivePrice * (decimal)(ti.Quantity - ti.PickUpQuantity)) * (decimal)depositPercentage / 100),
                                            GlobalParameters.PriceDecimalRound,
                                            MidpointRounding.AwayFromZero);
                                    totalPickupItemAmountExceptRecallItem =
                                        Math.Round(
                                            PickUpItemCollection.Where(x => !x.IsRecallOrderItem && x.IsPickUp).Sum(
                                                ti => ti.EffectivePrice * (decimal)ti.PickUpQuantity) * (decimal)depositPercentage / 100,
                                            GlobalParameters.PriceDecimalRound,
                                            MidpointRounding.AwayFromZero);
                                    break;
                            }
                            upFrontDepositRequirement =
                                Math.Round(totalPickupItemAmount*(decimal) depositPercentage/100,
                                           GlobalParameters.PriceDecimalRound,
                                           MidpointRounding.AwayFromZero);
                            // Deposit required on the whole recalled order; paySum is how much was
                            // paid beyond it. Example: order total 200 at 20% needs 40, so a paid
                            // deposit of 50 gives paySum 10.
                            decimal previousTotalAmount = Math.Round(Transaction.Order_RecbraneNiader.Total*(decimal) depositPercentage/100,
                                                                     GlobalParameters.PriceDecimalRound,
                                                                     MidpointRounding.AwayFromZero);
                            decimal paySum = paidDeposit - previousTotalAmount;
                            // Example at 20%: ticked items worth 100 need 20 up front, pending
                            // items need 20, so 40 >= paySum 10. With 50 paid, which covers the
                            // 20, the result is Order_AdditionalDeposit - 20; if less than 20 had
                            // been paid, all of it would be applied.
                            if (upFrontDepositRequirement + totalPendingPickUpItemAmount >=
                                paySum)
                            {
                                if (upFrontDepositRequirement <= paidDeposit)
                                {
                                    return Transaction.Order_AdditionalDeposit - upFrontDepositRequirement;
                                }
                                else
                                {
                                    return - paidDeposit;
                                }
                               
                            }
                            else if (PickUpItemCollection.Any(x => x.IsPickUp))
                            {
                                // The two conditions are complementary (> and <=), so whenever an
                                // item is ticked one of them returns.
                                if (totalPickupItemAmount + Transaction.Order_AdditionalDeposit - totalPickupItemAmountExceptRecallItem > paySum)
                                {
                                    return upFrontDepositRequirement*-1 + Transaction.Order_AdditionalDeposit -
                                           totalPickupItemAmountExceptRecallItem - paySum;
                                }
                                else if (totalPickupItemAmount + Transaction.Order_AdditionalDeposit -
                                         totalPickupItemAmountExceptRecallItem <= paySum)
                                {
                                    return totalPickupItemAmount*-1 + Transaction.Order_AdditionalDeposit -
                                           totalPickupItemAmountExceptRecallItem;
                                }
                            }
                            else
                            {
                                // With nothing ticked both sums filter on IsPickUp and are zero,
                                // so this returns Order_AdditionalDeposit.
                                return upFrontDepositRequirement*-1 + Transaction.Order_AdditionalDeposit -
                                       totalPickupItemAmountExceptRecallItem;
                            }

                        }
                    }
                    return decimal.Zero;
                }
            }
        }

        /// <summary>
        /// Gets or sets the title.
        /// </summary>
        /// <value>The title.</value>
        public string Title
        {
            get { return _titleName; }
            set
            {
                _titleName = value;
                NotifyPropertyChanged("Title");
            }
        }

        public string DepositTitle
        {
            get
            {
                return Deposit < 0 ? SharedConstants.ORDER_DEPOSITAPPLIED_CONTROLTITLE : SharedConstants.ORDER_ACTION_DEPOSITPAYMENT_CONTROLTITLE;
            }
        }

        public decimal AmountDue
        {
            // Example: Total 100 with Deposit -20 gives 80. A negative result is a refund
            // (IsRefund).
            get { return Total + Deposit; }
        }

        public bool IsVisibleShowSerial
        {
            get { return _isVisibleShowSerial; }
            set
            {
                _isVisibleShowSerial = value;
                NotifyPropertyChanged("IsVisibleShowSerial");
            }
        }

        public bool IsVisibleShowVoucher
        {
            get { return _isVisibleShowVoucher; }
            set
            {
                _isVisibleShowVoucher = value;
                NotifyPropertyChanged("IsVisibleShowVoucher");
            }
        }
        #endregion Properties

        protected override void OnDispose()
        {
            base.OnDispose();

            PickUpItemCollection.CollectionChanged -= PickUpItemCollection_CollectionChanged;

            Transaction.PickUpItemCollection = null;
        }

        protected override void OnInit(InitRHDialogArgument argument)
        {
            base.OnInit(argument);

            LoadPickUpItems();
        }

        /// <summary>
        /// Builds editable copies of the transaction items, so edits stay on the copies until OK
        /// writes them back. Any exception is logged and swallowed, so the dialog can open with a
        /// partial list.
        /// </summary>
        public void LoadPickUpItems()
        {
            try
            {
                IsVisibleShowSerial = Transaction.TransactionItemCollection.FirstOrDefault(a => a.Item != null && a.Item.ItemType == ItemType.Serializable) != null;
                IsVisibleShowVoucher = Transaction.Transaction_HasVoucherItem;

                if (Transaction != null)
                {
                    foreach (var originalItem in Transaction.TransactionItemCollection.ToList())
                    {
                        // Together with the next check, any recall order item with Quantity 0 is
                        // skipped. Items not from the recall order are kept even at zero quantity.
                        if (originalItem.IsRecallOrderItem && originalItem.QuantityOnOrder!=0 && originalItem.Quantity == 0)
                        {
                            continue;
                        }
                        if (originalItem.QuantityOnOrder == 0 && originalItem.Quantity == 0
                            && originalItem.IsRecallOrderItem)
                        {
                            continue;
                        }
                        var transactionItem = Transaction.TransactionItem_Create();
                        // Notifications are held off on both items while copying and restored
                        // before CalculateSalesTax, so the recalculation does notify.
                        originalItem.DoNotRaisePropertyChanged = true;
                        transactionItem.DoNotRaisePropertyChanged = true;
                        transactionItem.CopyFrom(originalItem);
                        transactionItem.Description = originalItem.Description;
                        transactionItem.EffectivePrice = originalItem.EffectivePrice;
                        transactionItem.PickUpQuantity = 0;
                        transactionItem.IsPickUp = false;
                        transactionItem.IsPickUpItem = true;
                        // SyncGuid is the key OK uses to find the original item.
                        transactionItem.SyncGuid = originalItem.SyncGuid;

                        // New tax objects in a new collection, so tax recalculation on the copy
                        // works on its own list.
                        transactionItem.TransactionSalesTaxCollection = new ObservableCollection<ITransactionSalesTax>();
                        foreach (var originalItemTax in originalItem.TransactionSalesTaxCollection)
                        {
                            var newTax = Transaction.ItemTax_CreateNewTransactionSalesTax();
                            newTax.CopyFrom(originalItemTax);
                            newTax.Amount = originalItemTax.Amount;
                            newTax.TaxableAmount = originalItemTax.TaxableAmount;
                            transactionItem.TransactionSalesTaxCollection.Add(newTax);
                        }
                        originalItem.DoNotRaisePropertyChanged = false;
                        transactionItem.DoNotRaisePropertyChanged = false;
                        transactionItem.CalculateSalesTax();


                        if (transactionItem.Item != null)
                        {
                            if (transactionItem.Item.ItemType == ItemType.Serializable || transactionItem.Item.ItemType == ItemType.Voucher)
                            {
                                if (transactionItem.Serial == null)
                                {
                                    if (originalItem.Serial == null)
                                    {
                                        // The empty serial gets ID 0, which makes OK require its
                                        // numbers, and NotOrdered status, which makes
                                        // SetSerialForPickingUpItem ask before creating it.
                                        var emptySerial = Transaction.Serial_Create();

                                        emptySerial.Status = SerialStatus.NotOrdered;
                                        emptySerial.SerialNumber = string.Empty;
                                        emptySerial.SerialNumber2 = string.Empty;
                                        emptySerial.SerialNumber3 = string.Empty;
                                        emptySerial.HQID = 0;
                                        emptySerial.StoreID = Transaction.Configuration.StoreID;
                                        emptySerial.ID = 0;
                                        emptySerial.TransactionEntryID = 0;
                                        emptySerial.ItemID = originalItem.ID;
                                        emptySerial.LastUpdated = DateTime.Now;

                                        transactionItem.Serial = emptySerial;
                                    }
                                    else
                                    {
                                        transactionItem.Serial = Transaction.Serial_GetByID(originalItem.Serial.ID);
                                    }
                                }
                            }
                        }

                        if (transactionItem.Serial != null)
                        {
                            // Null or whitespace numbers become empty strings; the OK checks call
                            // Trim and compare numbers for equality.
                            if (string.IsNullOrWhiteSpace(transactionItem.Serial.SerialNumber))
                            {
                                transactionItem.Serial.SerialNumber = string.Empty;
                            }
                            if (string.IsNullOrWhiteSpace(transactionItem.Serial.SerialNumber2))
                            {
                                transactionItem.Serial.SerialNumber2 = string.Empty;
                            }
                            if (string.IsNullOrWhiteSpace(transactionItem.Serial.SerialNumber3))
                            {
                                transactionItem.Serial.SerialNumber3 = string.Empty;
                            }
                        }

                        if (transactionItem.Item != null && transactionItem.Item.ItemType == ItemType.Voucher)
                        {
                            // Date only, for example today plus 30 days when VoucherExpirationDays
                            // is 30.
                            transactionItem.Voucher_ExpirationDate = DateTime.Now.AddDays(Configuration.VoucherExpirationDays).Date;

                            if (transactionItem.Serial != null)
                            {
                                if (string.IsNullOrWhiteSpace(transactionItem.Serial.SerialNumber))
                                {
                                    transactionItem.Serial.SerialNumber = string.Empty;
                                }
                            }
                        }

                        PickUpItemCollection.Add(transactionItem);
                    }
                }
                else
                {
                    throw new Exception(SharedConstants.TRANSACTION_ACTION_TRANSACTIONNOTINITIALIZED_MESSAGE);
                }

                // A PickUpOrder save ticks everything and fills in the full quantity where none is
                // set; CanPickUpAll is left unset in that case.
                if (Transaction.OrderSaveType == OrderSaveType.PickUpOrder)
                {
                    foreach (var item in PickUpItemCollection)
                    {
                        item.IsPickUp = true;
                        if (item.PickUpQuantity == 0)
                            item.PickUpQuantity = item.Quantity;
                    }
                }
                else
                {
                    // True only when every item can be picked up, and also true for an empty list.
                    CanPickUpAll = PickUpItemCollection.All(x => x.CanPickUp);
                }
            }
            catch (Exception ex)
            {
                Logger.WriteException(ex);
            }
        }

        /// <summary>
        /// Raises a change for every public property by reflection, so the computed Total, Deposit
        /// and AmountDue refresh when items are added or removed.
        /// </summary>
        private void NotifyAll()
        {
            foreach (var property in GetType().GetProperties())
            {
                NotifyPropertyChanged(property.Name);
            }
        }

        private void PickUpItemCollection_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            NotifyAll();
        }

        /// <summary>
        /// A null serial passes. Distinct keeps a serial object shared by two items from counting
        /// as its own duplicate, and Remove drops this item's own serial before the three numbers
        /// are compared.
        /// </summary>
        private bool ValidateSerials(ISerial serial)
        {
            if (serial == null)
            {
                return true;
            }

            List<ISerial> serialsInCollection =
                PickUpItemCollection.Where(x => x.Item.ItemType == ItemType.Serializable || x.Item.ItemType == ItemType.Voucher).Select(x => x.Serial)
                    .Distinct()
                    .ToList();
            serialsInCollection.Remove(serial);
            var duplicatedSerial = serialsInCollection.FirstOrDefault(x => x.SerialNumber == serial.SerialNumber && x.SerialNumber2 == serial.SerialNumber2 && x.SerialNumber3 == serial.SerialNumber3);
            if (duplicatedSerial != null)
            {
                RemoveDuplicatedItem(duplicatedSerial);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Despite the name, no item is removed: this shows the duplicate message and blanks only
        /// the first number of the given serial.
        /// </summary>
        private void RemoveDuplicatedItem(ISerial serial)
        {
            if (serial != null)
            {
                SelvaRel.Show(SharedConstants.ITEM_ACTION_SNDUPLICATE_MESSAGE, SharedConstants.GLOBAL_RMHPOS_TITLE, MessageBoxButton.OK, MessageBoxImage.Error);
                serial.SerialNumber = string.Empty;
            }
        }
    }
}
