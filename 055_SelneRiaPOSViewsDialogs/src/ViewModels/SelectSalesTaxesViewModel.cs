/*
 * Backs a dialog where each sales tax of the transaction can be switched on or off. OnInit builds
 * editable copies of the lookup taxes and marks as disabled those whose ID appears in the
 * transaction's disabled list; on OK the disabled list is rebuilt from the copies left unchecked,
 * and ItemTax_ApplySeletedSalesTaxes is invoked after comparing old and new disabled IDs. Cancel
 * is left to the base class.
 */
using System.Linq;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Arguments;
using SelneRia.POS.Core.Shared.Contracts.Models;
using System.Collections.ObjectModel;
using SelneRia.POS.Models.Transaction;
using System.ComponentModel.Composition;
using Telerik.Windows.Controls;

namespace SelneRia.POS.Views.Dialogs.ViewModels
{
    public class SelectSalesTaxesViewModel : RHDialogViewModelBase
    {
        private ISalesTax _selectedTax;

        private ObservableCollection<ISalesTax> _salesTaxLookupCollection;

        public SelectSalesTaxesViewModel()
        {
        }

        public ISalesTax SelectedTax
        {
            get
            {
                return _selectedTax;
            }
            set
            {
                if (_selectedTax != value)
                {
                    _selectedTax = value;
                    NotifyPropertyChanged("SelectedTax");
                }
            }
        }
        public ObservableCollection<ISalesTax> SalesTaxLookupCollection
        {
            get { return _salesTaxLookupCollection; }
            set
            {
                _salesTaxLookupCollection = value;
                NotifyPropertyChanged("SalesTaxLookupCollection");
            }
        }


        protected override void OnInit(InitRHDialogArgument argument)
        {
            SalesTaxLookupCollection = new ObservableCollection<ISalesTax>();

            foreach (var salesTax in Transaction.SalesTaxLookupCollection)
            {
                // Copies are edited instead of the transaction's own objects, so toggles change
                // nothing in the transaction until OK.
                var tax = new SalesTaxModel
                {
                    ID = salesTax.ID,
                    Description = salesTax.Description,
                    Percentage = salesTax.Percentage
                };

                // Matching is by ID, not by reference, since the disabled list can hold copies
                // made by an earlier run of this dialog.
                var disabled = Transaction.SalesTaxDisabledCollection.FirstOrDefault(x => x.ID == tax.ID);

                tax.IsEnable = (disabled == null) ? true : false;

                SalesTaxLookupCollection.Add(tax);

            }

            // Base initialization runs only after the collection is filled.
            base.OnInit(argument);
        }
        protected override void OnExecuteOkCommand(object parameter)
        {
            this.Close(true);
            if (this.TransactionViewModel.IsDashboardVisible)
            {
                this.TransactionViewModel.IsDashboardVisible = false;
            }

            // Projects the IDs of the old list; assigning a new list below does not change what
            // this sequence yields.
            var existingTaxes = Transaction.SalesTaxDisabledCollection.Select(x => x.ID);

            Transaction.SalesTaxDisabledCollection = new System.Collections.Generic.List<ISalesTax>();

            // Example: taxes 1, 2 and 3 with 2 disabled open with 2 unchecked; checking 2 and
            // unchecking 3 leaves a disabled list holding only the copy for 3.
            foreach (var tax in SalesTaxLookupCollection)
            {
                if (tax.IsEnable == false)
                    Transaction.SalesTaxDisabledCollection.Add(tax);
            }

            var currentTaxes = Transaction.SalesTaxDisabledCollection.Select(x => x.ID);
            if (existingTaxes != currentTaxes)
                Transaction.ItemTax_ApplySeletedSalesTaxes();
        }

        protected override bool OnCanExecuteOkCommand(object parameter)
        {
            // OK is enabled in every state, including when nothing was changed.
            return true;
        }
    }
}
