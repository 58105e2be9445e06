/*
 * Drives a dialog that offers the ways to finish an order: convert a quote to a work order, save a
 * work order, pick up every item, or pick up part of the order. A command that goes ahead closes
 * the dialog with a null result and hides the dashboard if it is showing. It then records the
 * chosen OrderSaveType on the shared Transaction and hands off to the quote conversion, the
 * pickup-order dialog or the tender dialog. Save and pickup-entire first run checks that can stop
 * them, and cancel closes with false and resets OrderSaveType to None.
 */
using System.Linq;
using System.Windows;
using System.Windows.Input;

using SelneRia.POS.Core.Shared;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Commands;
using SelneRia.POS.Core.Shared.Enumerations;
using SelneRia.POS.Core.BaseDialogs;

namespace SelneRia.POS.Views.Dialogs.ViewModels
{
    public class OrderSaveModeViewModel : RHDialogViewModelBase
    {
        #region Fields

        /// <summary>
        /// Backing fields for the commands; each getter creates its RelayCommand on first read and
        /// returns that same instance afterwards.
        /// </summary>
        private RelayCommand _convertToWorkOrderCommand;
        private RelayCommand _workOrderSaveCommandCommand;
        private RelayCommand _WorkOrderPickupEntireCommandCommand;
        private RelayCommand _WorkOrderPickupPartialCommandCommand;

        #endregion

        #region Constructor(s)

        public OrderSaveModeViewModel()
            : base()
        {
            
        }
        #endregion

        #region Properties
        public bool IsQuote
        {
            get
            {
                // Read fresh on every get, so it follows whatever type the transaction currently
                // holds.
                return Transaction.Transaction_TransactionType == TransactionType.Quote;
            }
        }

        public ICommand ConvertToWorkOrderCommand
        {
            get
            {
                if (_convertToWorkOrderCommand == null)
                {
                    _convertToWorkOrderCommand = new RelayCommand(ExecuteConvertToWorkOrderCommand, CanConvertToWorkOrder);
                }

                return _convertToWorkOrderCommand;
            }
        }

        private void ExecuteConvertToWorkOrderCommand(object parameter)
        {
            Close(null);

            if (TransactionViewModel.IsDashboardVisible)
                TransactionViewModel.IsDashboardVisible = false;

            // The save type and the WorkOrder type are set before Order_ConvertQuoteToWorkOrder
            // runs, so the conversion sees both already in place.
            Transaction.OrderSaveType = OrderSaveType.ConvertQuoteToWorkOrder;
            Transaction.Transaction_TransactionType = TransactionType.WorkOrder;
            Transaction.Order_ConvertQuoteToWorkOrder();
        }

        private bool CanConvertToWorkOrder(object parameter)
        {
            return true;
        }

        public ICommand WorkOrderSaveCommand
        {
            get
            {
                if (_workOrderSaveCommandCommand == null)
                {
                    _workOrderSaveCommandCommand = new RelayCommand(ExecuteWorkOrderSaveCommand, CanWorkOrderSave);
                }

                return _workOrderSaveCommandCommand;
            }
        }

        private void ExecuteWorkOrderSaveCommand(object parameter)
        {
            //When ConvertApartHandlingDepositToDeposit, pickup item up 1 qty each time and do many partial pickup and when last pickup, service calculate balance is negative 
            if (Transaction.Order_AdditionalDeposit < 0 && Transaction.TransactionItemCollection.Any())
            {
                // Going ahead needs either every item at quantity zero or a true result from the
                // refund message. For example, with an additional deposit of -20 and items of
                // quantity 1 and 0, not all are zero, so the message is shown; if it returns false
                // the method returns with the dialog still open and nothing changed.
                if (!Transaction.TransactionItemCollection.All(x => x.Quantity == 0) && !Transaction.Order_ShowDepositRefundMessageForOverrideDeposit(Transaction.Order_AdditionalDeposit))
                    return;
            }

            Close(null);

            if (TransactionViewModel.IsDashboardVisible)
                TransactionViewModel.IsDashboardVisible = false;

            Transaction.OrderSaveType = OrderSaveType.Save;

            // Saving goes through the tender dialog, which runs with OrderSaveType set to Save.
            Transaction.OnTenderEvent_InvokeDialog();
        }

        private bool CanWorkOrderSave(object parameter)
        {
            return true;
        }

        public ICommand WorkOrderPickupEntireCommand
        {
            get
            {
                if (_WorkOrderPickupEntireCommandCommand == null)
                {
                    _WorkOrderPickupEntireCommandCommand = new RelayCommand(ExecuteWorkOrderPickupEntireCommand, CanWorkOrderPickupEntire);
                }

                return _WorkOrderPickupEntireCommandCommand;
            }
        }

        private void ExecuteWorkOrderPickupEntireCommand(object parameter)
        {
            // Stock checks depend on the transaction type; WorkOrder and ReturnWithoutReceipt
            // share one. For those and for Quote a true result aborts, while for BackOrder a false
            // result aborts. Any other type skips the checks, and an abort leaves the dialog open.
            switch (Transaction.Transaction_TransactionType)
            {
                case TransactionType.WorkOrder:
                case TransactionType.ReturnWithoutReceipt:
                    if (Transaction.Item_ValidateOutOfStockForRecallOrderWhenPickupEntire())
                        return;
                    break;
                case TransactionType.Quote:
                    if (Transaction.Item_ValidateOutOfStockForRecallQuoteWhenPickupEntire())
                        return;
                    break;
                case TransactionType.BackOrder:
                    if (!Transaction.Item_ShowOutOfStockMessageForRecallBackOrderWhenPickupEntire())
                        return;
                    break;
            }

            // From here on the dialog is closed, so a later return in this method leaves no dialog
            // on screen.
            Close(null);

            if (TransactionViewModel.IsDashboardVisible)
                TransactionViewModel.IsDashboardVisible = false;

            if (Transaction.TransactionItemCollection != null)
            {
                // Looks only at items with zero ready quantity (QuantityRTD) and some quantity
                // still on order. If any of them is a serial item whose serial is already Sold, an
                // error box is shown and the method returns before OrderSaveType is set.
                if (Transaction.TransactionItemCollection.Where(x => x.QuantityRTD == 0 && x.QuantityOnOrder > 0)
                                                         .Any(a => a.Item != null
                                                                    && a.Item.ItemType == ItemType.Serial
                                                                    && (a.Serial != null && a.Serial.Status == SerialStatus.Sold)))
                {
                    SelvaRel.Show(SharedConstants.ITEM_ACTION_SERIALNUMBERALREADYSOLD_PROMPT,
                                    SharedConstants.GLOBAL_RMHPOS_TITLE, MessageBoxButton.OK, MessageBoxImage.Error, false);
                    return;
                }
            }

            Transaction.OrderSaveType = OrderSaveType.PickupEntire;

            if (Transaction.TransactionItemCollection != null)
            {
                // A serial item with no serial, or with a blank serial number, or a voucher item
                // on the transaction, needs the pickup-order dialog before tender. If the item
                // collection is null, both checks are skipped and control goes straight to tender.
                if (Transaction.TransactionItemCollection.Any(a => a.Item != null
                                                                && a.Item.ItemType == ItemType.Serial
                                                                && (a.Serial == null || (a.Serial != null && string.IsNullOrWhiteSpace(a.Serial.SerialNumber))))
                    || Transaction.Transaction_HasVoucherItem)
                {
                    Transaction.OnOrderEvent_InvokePickupOrderDialog(Transaction.Transaction_TransactionType);
                    return;
                }
            }

            Transaction.OnTenderEvent_InvokeDialog();

        }

        public bool CanWorkOrderPickupEntire(object parameter)
        {
            return true;
        }

        public ICommand WorkOrderPickupPartialCommand
        {
            get
            {
                if (_WorkOrderPickupPartialCommandCommand == null)
                {
                    _WorkOrderPickupPartialCommandCommand = new RelayCommand(ExecuteWorkOrderPickupPartialCommand, CanWorkOrderPickupPartial);
                }

                return _WorkOrderPickupPartialCommandCommand;
            }
        }

        private void ExecuteWorkOrderPickupPartialCommand(object parameter)
        {
            Close(null);

            if (TransactionViewModel.IsDashboardVisible)
                TransactionViewModel.IsDashboardVisible = false;

            Transaction.OrderSaveType = OrderSaveType.PickupPartial;
            // Partial pickup runs no checks and always opens the pickup-order dialog for the
            // current transaction type.
            Transaction.OnOrderEvent_InvokePickupOrderDialog(Transaction.Transaction_TransactionType);
        }

        private bool CanWorkOrderPickupPartial(object parameter)
        {
            return true;
        }

        #endregion

        protected override void OnExecuteCancelCommand(object parameter)
        {
            // Cancel closes with false rather than null and sets OrderSaveType back to None.
            Close(false);

            if (TransactionViewModel.IsDashboardVisible)
                TransactionViewModel.IsDashboardVisible = false;

            Transaction.OrderSaveType = OrderSaveType.None;
        }
    }
}
