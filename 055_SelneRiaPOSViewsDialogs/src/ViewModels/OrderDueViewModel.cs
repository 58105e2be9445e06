/*
 * Lets the operator edit the due date of the current order. OnInit loads DueDate from the
 * transaction. OK closes the dialog, writes the date back through Order_SetDueDate and calls
 * OnRequestDispose. Cancel only closes. Both buttons also hide the transaction dashboard if it is
 * showing.
 */
using SelneRia.POS.Contracts;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Arguments;
using SelneRia.POS.Core.Shared.Contracts.Extensions;
using SelneRia.POS.Core.Shared.Extensions;
using SelneRia.POS.Core.Shared.Service.Logging;
using System;

namespace SelneRia.POS.Views.Dialogs.ViewModels
{
	public class OrderDueViewModel : RHDialogViewModelBase
	{
		public OrderDueViewModel()
		{
		}

		#region Properties

		public DateTime DueDate
		{
			get
			{
				return this.dueDate;
			}
			set
			{
				// The equality check stops a repeated assignment of the same date from raising a
				// change notification.
				if (this.dueDate != value)
				{
					this.dueDate = value;
					NotifyPropertyChanged("DueDate");
				}
			}
		}


		#endregion

		#region Handles

		protected override void OnExecuteOkCommand(object parameter)
		{
			this.Close(true);
			this.Transaction.Order_SetDueDate(this.DueDate);

            if (TransactionViewModel.IsDashboardVisible)
            {
                TransactionViewModel.IsDashboardVisible = false;
            }

            this.OnRequestDispose();
		}

		protected override void OnExecuteCancelCommand(object parameter)
		{
			this.Close(false);

            if (TransactionViewModel.IsDashboardVisible)
            {
                TransactionViewModel.IsDashboardVisible = false;
            }
		}

		protected override void OnInit(InitRHDialogArgument argument)
		{
			base.OnInit(argument);

			// Runs after base.OnInit, so the edit starts from the due date the order already
			// holds.
			this.DueDate = base.Transaction.Order_DueDate;
		}
		#endregion

		#region Fields

		private DateTime dueDate;
		#endregion
	}
}
