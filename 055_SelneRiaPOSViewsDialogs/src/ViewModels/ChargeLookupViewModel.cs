/*
 * Backs a dialog that picks a charge and adds it to the current transaction at a price handed in
 * when the dialog is initialized. OnInit stores that price, the OK command is enabled only once a
 * charge is selected, and both OK and cancel close the dialog and hide a visible dashboard.
 */
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Arguments;
using SelneRia.POS.Core.Shared.Contracts.Models;
using System.ComponentModel.Composition;
using Telerik.Windows.Controls;

namespace SelneRia.POS.Views.Dialogs.ViewModels
{
    public class ChargeLookupViewModel : RHDialogViewModelBase
    {
        private ICharge _selectedLookupCharge;
        #region Constructor

        public ChargeLookupViewModel()
        {
        }

        #endregion

        #region Properties
        public ICharge SelectedLookupCharge
        {
            get
            {
                return _selectedLookupCharge;
            }
            set
            {
                _selectedLookupCharge = value;
                NotifyPropertyChanged("SelectedLookupCharge");
            }

        }

        public decimal Price { get; set; }
        #endregion      

		#region OnInit
		/// <summary>
		/// Ons the init.
		/// </summary>
		/// <param name="argument">The argument.</param>
		protected override void OnInit(InitRHDialogArgument argument)
		{
			base.OnInit(argument);

			// Any other argument type leaves Price at its current value, which is zero on a new
			// instance.
			InitChargeLookupControlArgs args = argument as InitChargeLookupControlArgs;
			if (args != null)
            {
				Price = args.Price;
			}
		}
        #endregion

	    #region OnExecuteOkComman

	    protected override void OnExecuteOkCommand(object parameter)
	    {
			base.OnExecuteOkCommand(parameter);

            // Reading SelectedLookupCharge without a null check relies on OnCanExecuteOkCommand,
            // which keeps OK disabled while nothing is selected; the code is read before Close
            // runs.
            var code = SelectedLookupCharge.Code;

			Close(true);
			if (this.TransactionViewModel.IsDashboardVisible)
			{
				this.TransactionViewModel.IsDashboardVisible = false;
            }
            // The charge is added only after the dialog is closed and the dashboard hidden, using
            // the price captured in OnInit.
            Transaction.Charge_Add(code, Price);

		} 
	    #endregion

	    #region OnCanExecuteOkCommand
	    protected override bool OnCanExecuteOkCommand(object parameter)
	    {
            return SelectedLookupCharge != null;
		} 
		#endregion

	    #region OnExecuteCancelCommand
	    protected override void OnExecuteCancelCommand(object parameter)
	    {
			base.OnExecuteCancelCommand(parameter);

			Close(false);
			if (this.TransactionViewModel.IsDashboardVisible)
			{
				this.TransactionViewModel.IsDashboardVisible = false;
			}
		}
	    #endregion		
    }
}
