using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Enumerations;
using System;

namespace SelneRia.POS.Views.Dialogs.ViewModels
{
      /// <summary>
      /// Dialog that takes a layaway deposit amount and starts tendering the transaction as a
      /// layaway.
      /// </summary>
      public class LayawayPaymentViewModel : RHDialogViewModelBase
      {
            // Private Fields
            private decimal _amount;

            /// <summary>
            /// Initializes a new instance of the <see cref="LayawayPaymentViewModel"/> class.
            /// </summary>
            public LayawayPaymentViewModel()
            {
                  this.Amount = decimal.Zero;
            }

            // Properties
            public decimal Amount
            {
                  get => _amount;
                  set
                  {
                        if (_amount != value)
                        {
                              _amount = value;
                              NotifyPropertyChanged("Amount");
                        }
                  }
            }

            /// <summary>
            /// The dialog is closed before tendering begins.
            /// </summary>
            protected override void OnExecuteOkCommand(Object parameter)
            {
                  // Check if dashboard is visible and close it, (if dashboard is visible) because btnOk is displayed in the view level.
                  if (TransactionViewModel.IsDashboardVisible) { TransactionViewModel.IsDashboardVisible = false; }

                  this.Close(true);

                  // Back up properties
                  var backupOrderSaveType = this.Transaction.OrderSaveType;
                  var backupPaymentAmount = this.Transaction.PaymentAmount;

                  this.Transaction.OrderSaveType = OrderSaveType.Layaway;
                  this.Transaction.PaymentAmount = this.Amount;

                  // If the save is unsuccessful, we need to revert our ordersavetype and payment amounts and allow the customer to cancel out of this.
                  if (!this.Transaction.Transaction_TenderBegin())
                  {
                        this.Transaction.PaymentAmount = backupPaymentAmount;
                        this.Transaction.OrderSaveType = backupOrderSaveType;
                  }
                  // Dispose is requested whether or not tendering started.
                  base.OnRequestDispose();
            }

            protected override void OnExecuteCancelCommand(Object parameter)
            {
                  this.Close(false);

                  // Check if dashboard is visible and close it, (if dashboard is visible) because btnOk is displayed in the view level.
                  if (TransactionViewModel.IsDashboardVisible) { TransactionViewModel.IsDashboardVisible = false; }
            }
      }
}
