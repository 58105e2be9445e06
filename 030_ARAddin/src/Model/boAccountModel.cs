/*
 * Exposes the account list for the current store, built on the first read of List. It uses the
 * session context and transaction taken from the global service provider at construction. Each
 * service is fetched only if it is registered, and List needs both to be present by its first
 * read.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using MELDADEX.APP.BO;
using MELDADEX.RMS.AR.BO;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Services;

namespace ARAddin.Model
{
    public class boAccountModel : INotifyPropertyChanged
    {
        private IBusinessContext _ctx;
        private boAccountList _accountList;

        ITransaction Transaction;
        //Notification when a property changes
        public event PropertyChangedEventHandler PropertyChanged;

        ServiceProvider serviceProvider = ServiceProvider.Instance;
        
        public boAccountModel()
        {
            if (serviceProvider.IsRegistered(typeof(ISessionContext)))
            {
                // The ISessionContext is kept in the IBusinessContext field, which is what
                // boAccountList receives along with the store ID.
                _ctx = (ISessionContext)serviceProvider.GetService(typeof(ISessionContext));
            }

            if (serviceProvider.IsRegistered(typeof(ITransaction)))
            {
                Transaction = (ITransaction)serviceProvider.GetService(typeof(ITransaction));
            }
        }

        private object _selectedItem;

        public object SelectedItem
        {
            get
            {
                return _selectedItem;
            }
            set
            {
                _selectedItem = value;

                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("SelectedItem"));
            }
        }

        public IBindingList List
        {
            get
            {
                if (_accountList == null) Load();

                return _accountList.List;
            }
        }

        private void Load()
        {
            _accountList = new boAccountList(_ctx, Transaction.Configuration.StoreID);
            // The list is loaded once here and reused by every later List read.
            _accountList.Load(0);
        }
    }
}
