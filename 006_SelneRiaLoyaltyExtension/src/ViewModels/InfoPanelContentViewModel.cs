/*
 * Backs the loyalty info panel. It holds the customer, the central-mode flag, the list of loyalty
 * entries and the panel's visibility, and each property raises a change notification only when its
 * value changes. The controller sets Customer and then calls RefreshData, which reloads entries
 * from a lazily created factory and shows the panel only when there is at least one entry.
 * DownloadPointCommand fetches the customer's points from the server, recalculates them and
 * refreshes the panel.
 */
using SelneRia.CustomExtension.Framework.MVVM;
using SelneRia.Loyalty.BusinessLogic.Factory;
using SelneRia.Loyalty.BusinessLogic.Models;
using SelneRia.Loyalty.Common.Helpers.Central;
using SelneRia.Loyalty.Extension.Views;
using SelneRia.POS.Core.Shared.Commands;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Extensions;
using System;
using System.Collections.ObjectModel;
using System.Windows;

namespace SelneRia.Loyalty.Extension.ViewModels
{
    public class InfoPanelContentViewModel : ViewModelBase
    {
        #region Member Variables
        private ReadOnlyObservableCollection<LoyaltyInfoModel> loyaltyInfos;
        /// <summary>
        /// Starts as Visible, the enum's default value, until the first RefreshData sets it.
        /// </summary>
        private Visibility visibility;
        private ICustomer customer;
        private LoyaltyInfoFactory factory;
        private DelegateCommand downloadPointCommand;
        private bool isMELDADEXCentralEnabled;

        #endregion Member Variables

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="InfoPanelContentViewModel"/> class.
        /// </summary>
        /// <param name="view">The view.</param>
        public InfoPanelContentViewModel(Views.InfoPanelContentView view) : base(view)
        {

        }
        #endregion Constructors

        #region Properties

        public ReadOnlyObservableCollection<LoyaltyInfoModel> LoyaltyInfos
        {
            get
            {
                return loyaltyInfos;
            }
            set
            {
                // The comparison is by reference, so assigning the same collection instance again
                // raises no notification.
                if (loyaltyInfos != value)
                {
                    loyaltyInfos = value;
                    OnPropertyChanged("LoyaltyInfos");
                }
            }
        }

        public Visibility Visibility
        {
            get
            {
                return visibility;
            }
            set
            {
                if (visibility != value)
                {
                    visibility = value;
                    OnPropertyChanged("Visibility");
                }
            }
        }

        public ICustomer Customer
        {
            get
            {
                return customer;
            }
            set
            {
                if (customer != value)
                {
                    customer = value;
                    OnPropertyChanged("Customer");
                }
            }
        }

        public bool IsMELDADEXCentralEnabled
        {
            get
            {
                return isMELDADEXCentralEnabled;
            }
            set
            {
                if (isMELDADEXCentralEnabled != value)
                {
                    isMELDADEXCentralEnabled = value;
                    OnPropertyChanged("IsMELDADEXCentralEnabled");
                }
            }
        }

        public DelegateCommand DownloadPointCommand
        {
            get
            {
                if (downloadPointCommand == null)
                {
                    // Created once on first access with only an execute action.
                    downloadPointCommand = new DelegateCommand(ExecuteDownloadPointCommand);
                }

                return downloadPointCommand;
            }
        }

        protected LoyaltyInfoFactory Factory
        {
            get
            {
                if (factory == null)
                {
                    factory = new LoyaltyInfoFactory();
                }

                return factory;
            }
        }
        #endregion Properties

        #region Public Methods

        /// <summary>
        /// With no customer the panel collapses and the previous entries stay in place. Otherwise
        /// entries are reloaded for the customer; e.g. a customer with no loyalty entries gives a
        /// count of 0 and a collapsed panel.
        /// </summary>
        public void RefreshData()
        {
            if (Customer == null)
            {
                Visibility = Visibility.Collapsed;
            }
            else
            {
                Factory.Customer = Customer;
                Factory.ReloadData();
                LoyaltyInfos = Factory.Models;
                Visibility = LoyaltyInfos.Count > 0 ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Async void, so the command's caller does not wait. After the server job completes,
        /// points are recalculated by account number and the panel is refreshed. The controller's
        /// download handler recalculates by sync guid instead.
        /// </summary>
        private async void ExecuteDownloadPointCommand()
        {
            await CentralExtensionHelper.Instance.GetJobFromServer($"Extension/MeldadexLoyalty/GetCustomerPoint?syncguid={ customer.GetSyncGuid() }");
            BusinessLogic.BusinessLogic.Instance.RecalculatePointData(customer.AccountNumber);
            RefreshData();
        }

        #endregion Public Methods
    }
}
