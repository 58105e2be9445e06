/*
 * Backs an account properties window built around an existing ARAccountCreateViewModel. It uses
 * that wizard's account ID to load the linked-customers model and its Transaction to build the
 * customer model. The commands close the window, show or hide the customer-link panel by setting
 * ViewLinkAction and raising PropertyChanged, and ask the customer model to open its lookup.
 */
#region

using ARAddin.Model;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Services;
using ServiceProvider = SelneRia.POS.Core.Shared.Services.ServiceProvider;
using MELDADEX.APP.BO;
using MELDADEX.RMS.AR.BO;
using System.ComponentModel;
using System.Windows.Input;
using SelneRia.POS.Core.Shared.Commands;
using Telerik.Windows.Controls;
using MELDADEX.APP.Core.Shared;

#endregion

namespace ARAddin.ViewModels {
	#region  ArAccountLinkViewModel

    public class ArAccountViewModel : BaseViewModel, INotifyPropertyChanged {
        #region  Fields
        private IBusinessContext _ctx = null;
        private boAccountLink _boAccLink;
        /// <summary>
        /// Session context for boAccountLink, left null when no ISessionContext is registered.
        /// </summary>
        private IBusinessContext ctx;
        private readonly ServiceProvider serviceProvider = ServiceProvider.Instance;
        #endregion
            
        #region  Public Properties


        public ARLinkModel AccountLinkedCustomersModel { get; private set; }

        public ARAccountCreateViewModel AccountVM { get; private set; }

        /// <summary>
        /// LinkMELDADEXCustomer while the link panel is shown, and null when it is hidden.
        /// </summary>
        public AccountLinks? ViewLinkAction { get; private set; }

        public CustomerModel CustomerModel { get; set; }
        #endregion

        #region  Constructor
        /// <summary>
        /// The wizard's AccountID is read once here, so the wizard's shared business object should
        /// already hold the account whose links are wanted.
        /// </summary>
        public ArAccountViewModel(ARAccountCreateViewModel accVM) {

            AccountVM = accVM;

            if (serviceProvider.IsRegistered(typeof(ISessionContext)))
                ctx = (ISessionContext)serviceProvider.GetService(typeof(ISessionContext));

            _boAccLink = new boAccountLink(ctx);
            AccountLinkedCustomersModel = new ARLinkModel(accVM.AccountCreate.AccountID, _boAccLink);
            // Transaction may be null when the wizard found no registered ITransaction.
            CustomerModel = new CustomerModel(accVM.Transaction);
            CustomerModel.PropertyChanged += this.CustomerModel_PropertyChanged;
        }

        private  void CustomerModel_PropertyChanged(object sender, PropertyChangedEventArgs e) {
            if (e.PropertyName == "SelectedRecord") {
            }
        }
        #endregion

        #region  COMMANDS  -

        #region cancelAccPropCommand  -

        public ICommand CancelAccPropCommand
        {
            get
            {
                // The command parameter must be the RadWindow to close, or the cast throws.
                return cancelAccPropCommand ??
                       (cancelAccPropCommand = new RelayCommand(obj => ((RadWindow)obj).Close(), obj => true));
            }
        }
        #endregion

        #region viewMELDADEXCustLinksCommand  -
        public ICommand ViewMELDADEXCustLinksCommand
        {
            get
            {
                return viewMELDADEXCustLinksCommand ??
                       (viewMELDADEXCustLinksCommand = new RelayCommand(obj =>
                       {
                           // Changing ViewLinkAction does not notify by itself, since it is an
                           // auto-property, so the change is raised here by hand.
                           ViewLinkAction = AccountLinks.LinkMELDADEXCustomer;
                           if ( PropertyChanged != null)
                               PropertyChanged(this, new PropertyChangedEventArgs("ViewLinkAction"));
                       }, obj => true));
            }
        }
        #endregion
        public event PropertyChangedEventHandler PropertyChanged;

        #region hideLinkControlCommand  -
        public ICommand HideLinkControlCommand
        {
            get
            {
                return hideLinkControlCommand ??
                       (hideLinkControlCommand = new RelayCommand(obj =>
                       {
                           // Clearing the action hides the link panel. The manual notification is
                           // needed for the same reason as in ViewMELDADEXCustLinksCommand.
                           ViewLinkAction = null;
                           if (PropertyChanged != null)
                               PropertyChanged(this, new PropertyChangedEventArgs("ViewLinkAction"));
                       }, obj => true));
            }
        }
        #endregion

        #region addCustomerCommand  -
        public ICommand AddCustomerCommand
        {
            get
            {
                return addCustomerCommand ??
                       (addCustomerCommand = new RelayCommand(obj =>
                       {
                           // Only sets a flag on CustomerModel; opening the lookup is left to
                           // whatever observes that flag.
                           CustomerModel.LoadCustomerLookup = true;
                       }, obj => true));
            }
        }
        #endregion 

       
        #endregion
        private RelayCommand cancelAccPropCommand;
        private RelayCommand viewMELDADEXCustLinksCommand;
        private RelayCommand hideLinkControlCommand;
        private RelayCommand addCustomerCommand;
    }
    #endregion
}
