/*
 * View model for the AR information control: it creates an info model at construction, carries the
 * current customer, and resolves the transaction service lazily on first read. The customer and
 * info model setters notify only when the reference changes.
 */
using ARAddin.Views;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Services;
using SelneRia.POS.Extensions.ARAddinInfo.Models;

namespace ARAddin.ViewModels
{
    public class ARAddinInformationViewModel : ViewModelBase
    {
        private ARAddinInfoModel _ARAddinInfoModel;

        public ARAddinInformationViewModel(ARAddinInformationControl view)
            : base(view)
        {
            // Assigned through the property, so the change notification already fires during
            // construction.
            this.ARAddinInfoModel = new ARAddinInfoModel();
        }

        public ARAddinInfoModel ARAddinInfoModel
        {
            get
            {
                return _ARAddinInfoModel;
            }
            set
            {
                if (this._ARAddinInfoModel != value)
                {
                    this._ARAddinInfoModel = value;
                    this.NotifyPropertyChanged("ARAddinInfoModel");
                }
            }
        }

        private ICustomer customer;

        public ICustomer Customer
        {
            get
            {
                return customer;
            }
            set
            {
                if (this.customer != value)
                {
                    customer = value;
                    NotifyPropertyChanged("Customer");
                }
            }
        }

        private ITransaction transaction;

        public ITransaction Transaction
        {
            get
            {
                // The lookup is retried on each read while the field is still null, so a
                // transaction registered after construction is picked up later. If none is
                // registered, this returns null.
                if (transaction == null && ServiceProvider.Instance.IsRegistered(typeof(ITransaction)))
                {
                    transaction = (ITransaction)ServiceProvider.Instance.GetService(typeof(ITransaction));
                }

                return transaction;
            }
        }

        public bool IsARInfoSeparateTab
        {
            // Returns the inverse of the shared setting of the same name, so this is true when
            // that setting is false.
            get { return !SelneRia.POS.Core.Shared.RHSettings.IsARInfoSeparateTab; }
        
        }
    }
}
