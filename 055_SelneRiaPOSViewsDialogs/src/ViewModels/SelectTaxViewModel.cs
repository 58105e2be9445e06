/*
 * Backs the dialog for choosing a tax for the whole transaction or for the selected item or items.
 * OnInit sets the mode and preselects the given tax from the transaction's tax lookup list. OK
 * closes the dialog, clears tax exemption when a customer is attached and applies the chosen tax.
 */
using SelneRia.POS.Core.BaseDialogs;
using SelneRia.POS.Core.Shared;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Arguments;
using SelneRia.POS.Core.Shared.Contracts.Models;
using System.Linq;
using System.Windows;

namespace SelneRia.POS.Views.Dialogs.ViewModels
{
    public class SelectTaxViewModel : RHDialogViewModelBase
    {
        #region Variables
        private bool _isSelectTaxForItem;
        private IItemTax _selectedTax;
        #endregion

        #region Constructors

        public SelectTaxViewModel() : base()
        {
        }

        #endregion Constructors

        #region Properties

        public IItemTax SelectedTax
        {
            get => _selectedTax;
            set
            {
                if (_selectedTax != value)
                {
                    _selectedTax = value;
                    NotifyPropertyChanged("SelectedTax");
                }
            }
        }

        /// <summary>
        /// Set from the init argument; false applies the tax to the whole transaction.
        /// </summary>
        public bool IsSelectTaxForItem { get => _isSelectTaxForItem; set { _isSelectTaxForItem = value; } }

        #endregion Properties

        #region Methods
        protected override void OnInit(InitRHDialogArgument argument)
        {
            base.OnInit(argument);

            var model = argument as InitSelectTaxControlArgs;

            if (model != null)
            {
                IsSelectTaxForItem = model.IsSelectTaxForItem;
                // Matched by ID so the selection is the instance held in TaxLookupCollection.
                // SingleOrDefault leaves it null when no entry matches and throws if several share
                // the ID.
                if (model.ItemTax != null) 
                    SelectedTax = Transaction.TaxLookupCollection.SingleOrDefault(x => x.ID == model.ItemTax.ID);
            }
        }

        /// <summary>
        /// Closes first and then changes the transaction, so the tax is applied after the dialog
        /// result is set.
        /// </summary>
        protected override void OnExecuteOkCommand(object parameter)
        {
            Close(true);

            if (TransactionViewModel.IsDashboardVisible)
            {
                TransactionViewModel.IsDashboardVisible = false;
            }

            //Uncheck exempt tax for customer and items
            if (Transaction.Customer != null)
            {
                // Exemption is cleared on the customer and on every item only when a customer is
                // attached. Without one, the item exemption flags stay as they were.
                Transaction.Customer.TaxExempt = false;
                foreach (ITransactionItem item in Transaction.TransactionItemCollection)
                {
                    item.IsExemptTax = false;
                }
            }

            //if select is select tax for transaction
            if (!IsSelectTaxForItem)
            {
                Transaction.ItemTax_ApplyToTransaction(SelectedTax);
            }
            else //select tax for item
            {
                // Single and multiple selection use separate transaction calls; the multiple path
                // passes a list copy of SelectedItems.
                if (!Transaction.IsMultipleSelectedItems)
                {
                    Transaction.ItemTax_ApplyToItem(SelectedTax, Transaction.SelectedItem);
                }
                else
                {
                    Transaction.ItemTax_ApplyToItems(SelectedTax, Transaction.SelectedItems.ToList());
                }
            }
        }

        protected override bool OnCanExecuteOkCommand(object parameter)
        {
            // OK stays disabled until a tax is selected.
            return SelectedTax != null;
        }

        #endregion
    }
}
