/*
 * Backs a customer lookup: all customers are fetched from the transaction once at construction,
 * and LoadCustomerLookup toggles whether the lookup is shown. Selecting a customer closes the
 * lookup and then announces SelectedRecord; cancelling only closes it. Both commands are created
 * lazily and cached.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using SelneRia.POS.Core.Shared.Commands;
using SelneRia.POS.Core.Shared.Contracts.Models;

namespace ARAddin.Model
{
    public class CustomerModel : INotifyPropertyChanged
    {
        public CustomerModel(ITransaction tran)
        {
            // Loaded once; the list is not refreshed afterwards.
            this.Customers = tran.Customer_GetAll();
        }

        public ObservableCollection<ICustomer> Customers { get; private set; }

        /// <summary>
        /// Setting this raises no notification; the change is announced only when
        /// SelectCustomerCommand runs.
        /// </summary>
        public ICustomer SelectedRecord { get; set; }

        //Notification when a property changes
        public event PropertyChangedEventHandler PropertyChanged;

        private bool _loadCustLookup;

        public bool LoadCustomerLookup
        {
            get
            {
                return _loadCustLookup;
            }
            set
            {
                // Notifies on every set, even when the value does not change.
                _loadCustLookup = value;

                if (PropertyChanged!=null)
                    PropertyChanged(this, new PropertyChangedEventArgs("LoadCustomerLookup"));
            }
        }

        private RelayCommand selectCustomer;

        public ICommand SelectCustomerCommand
        {
            get
            {
                if (selectCustomer == null)
                {
                    selectCustomer = new RelayCommand((obj)=> 
                    {
                        // With no selection the command does nothing, matching its CanExecute.
                        if (SelectedRecord != null)
                        {
                            // The lookup is closed before SelectedRecord is raised, so listeners
                            // handling the selection already see LoadCustomerLookup as false.
                            LoadCustomerLookup = false;

                            if (PropertyChanged!=null)
                                PropertyChanged(this, new PropertyChangedEventArgs("SelectedRecord"));
                        }

                    }, (obj)=> 
                    {
                        return SelectedRecord != null;
                    });
                }

                return selectCustomer;
            }
        }

        private RelayCommand cancelAddCustomer;

        public ICommand CancelAddCustomerCommand
        {
            get
            {
                if (cancelAddCustomer==null)
                {
                    cancelAddCustomer = new RelayCommand((obj)=> 
                    {
                        this.LoadCustomerLookup = false;
                    }, (obj)=> 
                    {
                        return true;
                    });
                }

                return cancelAddCustomer;
            }
        }
    }
}
