/*
 * Drives a paged wizard that finds, updates or creates an AR account record for the customer of an
 * account transaction, then hands that transaction back to the host. The constructor builds one
 * boAccountCreate from the session context and shares it with the group, manager, payment-term and
 * finance-charge drop-down models. When one of those models changes SelectedItem, dropDownSelected
 * copies the choice onto AccountRecordBO. Init must be called first, because the cancel and finish
 * paths use the AccountTranBaseModel it stores. NextCommand loads AccountRecordBO according to
 * CreateAction and advances ActivePage; FinishCommand saves or links the record, marks the
 * customer resolved, closes and runs the transaction.
 */
#region

using System;
using System.ComponentModel;
using System.Linq;
using System.Runtime.Remoting;
using System.Windows;
using System.Windows.Input;
using ARAddin.ARModels;
using ARAddin.Model;
using SelneRia.POS.Core.BaseDialogs;
using MELDADEX.APP.BO;
using MELDADEX.RMS.AR.BO;
using MELDADEX.RMS.DB;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Commands;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Services;
using ServiceProvider = SelneRia.POS.Core.Shared.Services.ServiceProvider;
using MELDADEX.APP.Core.Shared;
using Telerik.Windows.Controls;
using SelneRia.POS.Resources;

#endregion

namespace ARAddin.ViewModels {
    #region  ARAccountCreateViewModel  

    public class ARAccountCreateViewModel : BaseViewModel, INotifyPropertyChanged, IAccountModel {
        #region  Private Fields  

        /// <summary>
        /// The one business object behind the wizard: the four drop-down models are built on it,
        /// and it supplies Init, EditAccount, InitAccount, Link and the contact fields copied by
        /// CopyRmsContactToAR.
        /// </summary>
        private boAccountCreate     _boAccCr;
        /// <summary>
        /// Wizard page index; the commands below keep it between 0 and 2.
        /// </summary>
        private int                 _activePage;
        private CreateAccountRecordEnum _crAccType;
        private borAccountList      _billAcc;
        private AccountTranBaseModel _accTranBaseModel;
        private readonly ServiceProvider service = ServiceProvider.Instance;
        #endregion

        #region  Public Properties  

        public bool ReadOnly { get; private set; }

        /// <summary>
        /// Exposes the shared boAccountCreate so ArAccountViewModel can read its AccountID.
        /// </summary>
        public boAccountCreate AccountCreate { get { return _boAccCr; } }

        /// <summary>
        /// Raises PropertyChanged so the view switches page and the Back, Next and Finish
        /// CanExecute checks see the new index.
        /// </summary>
        public int ActivePage {
            get { return _activePage; }
            set {
                _activePage = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("ActivePage"));
            }
        }

        public CreateAccountRecordEnum CreateAction {
            get { return _crAccType; }
            set {
                _crAccType = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("CreateAction"));
            }
        }

        public bool IndiretVisibility { get; private set; }

        /// <summary>
        /// Set to true only by IndirectTranCommand, after the window has been closed, so the caller
        /// can read it.
        /// </summary>
        public bool RunIndirectTran { get; private set; }

        /// <summary>
        /// Stays null until NextCommand (or the Find step on page 1) loads a record.
        /// dropDownSelected, CopyRmsContactToAR and SelectAccountCommand write to it, so they need
        /// that step to have run.
        /// </summary>
        public borAccountEdit AccountRecordBO { get; private set; }

        public AccManagerModel AccountManagerModel { get; private set; }

        public boAccountModel AccountModel { get; private set; }

        public AccGroupModel AccountGroupsModel { get; private set; }

        public PayTermModel PaymentTermsModel { get; private set; }

        public FinanceChargesModel FinChargeModel { get; private set; }

        

        /// <summary>
        /// The account chosen as the billing account. On CreateNew, NextCommand copies its ID (or 0
        /// when it is null) into the new record.
        /// </summary>
        public borAccountList BillingAccount {
            get { return _billAcc; }
            set {
                _billAcc = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("BillingAccount"));
            }
        }

        public RadWindow MainWindow { get; set; }
		#endregion

		#region  Events

		/// <summary>
		/// The host shows an account picker and returns the chosen account, or null to leave the
		/// selection unchanged.
		/// </summary>
		public event Func<borAccountList> onShowSelectAccount;

        /// <summary>
        /// Raised with the stored AccountTranBaseModel once the customer is settled. It is skipped
        /// while InitialisingAccountBeforeTransaction is true.
        /// </summary>
        public event Action<AccountTranBaseModel> onRunAccountTransaction;

        #endregion


        /// <summary>
        /// Set true only after Finish has saved or linked the record; Cancel and a failed Finish
        /// set it back to false.
        /// </summary>
        public bool CustomerResolved { get; private set; }

        public bool CreateCustomerAccountCancelled { get; private set; }

        /// <summary>
        /// Stays null unless an ITransaction is registered with the service provider.
        /// </summary>
        public ITransaction Transaction { get; private set; }

        #region  Constructor  

        /// <summary>
        /// A missing session context throws with a localised message. A missing ITransaction is
        /// allowed and just leaves Transaction null.
        /// </summary>
        public ARAccountCreateViewModel() {
            var ctx = service.GetService(typeof(ISessionContext)) as ISessionContext;
            if ( ctx == null )
                throw new Exception(Strings.AR_Action_ContextNull_Message);

            if (service.IsRegistered(typeof(ITransaction)))
                Transaction = service.GetService(typeof(ITransaction)) as ITransaction;

            _boAccCr = new boAccountCreate(ctx);
            AccountModel = new boAccountModel();
            AccountGroupsModel = new AccGroupModel(_boAccCr);
            AccountManagerModel = new AccManagerModel(_boAccCr);
            PaymentTermsModel = new PayTermModel(_boAccCr);
            FinChargeModel = new FinanceChargesModel(_boAccCr);

            // One handler serves all four drop-down models and tells them apart by sender type.
            AccountManagerModel.PropertyChanged += dropDownSelected;
            AccountGroupsModel.PropertyChanged += dropDownSelected;
            PaymentTermsModel.PropertyChanged += dropDownSelected;
            FinChargeModel.PropertyChanged += dropDownSelected;

            ActivePage = 0;
        }

        

        /// <summary>
        /// Reacts only to SelectedItem changes. A null selection returns early, so the record keeps
        /// its previous codes and IDs.
        /// </summary>
        void dropDownSelected(object sender, PropertyChangedEventArgs e) {
            if (e.PropertyName != "SelectedItem")
                return;

            // The exact runtime type is compared, so a subclass of one of these models would match
            // no branch.
            Type typeOf = sender.GetType();
            if (typeOf == typeof (AccGroupModel))
            {
                var mdl = ((AccGroupModel)sender).SelectedItem;

                if (mdl == null)
                    return;

                // Besides the code and ID, choosing a group also overwrites the record's
                // CreditLimit with the group's limit.
                AccountRecordBO.GroupCode = mdl.Code;
                AccountRecordBO.GroupID = mdl.ID;
                AccountRecordBO.CreditLimit = mdl.CreditLimit;
            } else if (typeOf == typeof (AccManagerModel))
            {
                var mdl = ((AccManagerModel) sender).SelectedItem;

                if (mdl == null)
                    return;

                AccountRecordBO.ManagerCode = mdl.Code;
                AccountRecordBO.ManagerID = mdl.ID;
            }
            else if (typeOf == typeof (PayTermModel))
            {
                var mdl = ((PayTermModel) sender).SelectedItem;

                if (mdl == null)
                    return;

                AccountRecordBO.PayTermsCode = mdl.Code;
                AccountRecordBO.PayTermsID = mdl.ID;
            } else if (typeOf == typeof (FinanceChargesModel))
            {
                var mdl = ((FinanceChargesModel) sender).SelectedItem;

                if (mdl == null)
                    return;

                AccountRecordBO.FinChargeCode = mdl.Code;
                AccountRecordBO.FinChargeID = mdl.ID;
            }
        }

        #endregion

        #region -  Commands  -

        private RelayCommand copyRmsContactToAR;

        public ICommand CopyRmsContactToAR
        {
            get
            {
                return copyRmsContactToAR ??
                       (copyRmsContactToAR = new RelayCommand(ExecuteCopyRMSContactToAR, obj => true));
            }
        }

        /// <summary>
        /// Overwrites every address field of AccountRecordBO with the RMS contact fields held by
        /// the shared business object, including blank ones.
        /// </summary>
        void ExecuteCopyRMSContactToAR(object parameter)
        {
            AccountRecordBO.AddressLine1 = _boAccCr.ContactAddress1;
            AccountRecordBO.AddressLine2 = _boAccCr.ContactAddress2;
            AccountRecordBO.AddressCity = _boAccCr.ContactCity;
            AccountRecordBO.AddressState = _boAccCr.ContactState;
            AccountRecordBO.AddressZip = _boAccCr.ContactZip;
            AccountRecordBO.AddressCountry = _boAccCr.ContactCountry;
            AccountRecordBO.AddressEMail = _boAccCr.ContactEMail;
            AccountRecordBO.AddressHomePage = _boAccCr.ContactHomePage;
            AccountRecordBO.AddressFax = _boAccCr.ContactFax;
            AccountRecordBO.AddressPhone = _boAccCr.ContactPhone;
            AccountRecordBO.AddressMobile = _boAccCr.ContactMobile;
        }

        public ICommand SelectAccountCommand {
            get {
                return selectAccountCommand ?? (selectAccountCommand = new RelayCommand(ExecuteSelectBillingAccount,
                    CanExecuteSelectBillingAccount));
            }
        }

        /// <summary>
        /// A null result, or no subscriber at all, leaves both BillingAccount and the record
        /// unchanged.
        /// </summary>
        void ExecuteSelectBillingAccount(object parameter) {
            borAccountList acc = null;

            if (onShowSelectAccount != null)
                acc = onShowSelectAccount();

            if (acc == null)
                return;

            // The BillingAccount setter already raises PropertyChanged; the record's
            // BillingAccount gets the account ID, not the object.
            BillingAccount = acc;
            AccountRecordBO.BillingAccount = acc.ID;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("BillingAccount"));
        }

        bool CanExecuteSelectBillingAccount(object parameter) {
            return true;
        }

        public ICommand RemoveBillingAccount {
            get {
                return removeBillingAcc ??
                       (removeBillingAcc = new RelayCommand(ExecuteRemoveBillingAccount, CanExecuteRemoveBillingAccount));
            }
        }

        /// <summary>
        /// Setting BillingAccount to null also makes CanExecuteRemoveBillingAccount false. This
        /// handler does not touch AccountRecordBO.
        /// </summary>
        void ExecuteRemoveBillingAccount(object parameter) {
            BillingAccount = null;
        }

        bool CanExecuteRemoveBillingAccount(object parameter) {
            return BillingAccount != null;
        }

        public ICommand CancelCommand
        {
            get
            {
                return cancelCommand ??
                       (cancelCommand = new RelayCommand(ExecuteCancel, CanExecuteCancel));
            }
        }

        /// <summary>
        /// The command parameter must be the RadWindow to close; any other type makes the cast
        /// throw.
        /// </summary>
        void ExecuteCancel(object parameter)
        {
            ((RadWindow)parameter).Close();
            CustomerResolved = false;
        }

        bool CanExecuteCancel(object parameter)
        {
            return true;
        }

        public ICommand CancelWizardCommand {
            get {
                return cancelWizardCommand ??
                       (cancelWizardCommand = new RelayCommand(ExecuteCancelWizardCommand, CanExecuteCancelWizardCommand));
            }
        }

        /// <summary>
        /// Needs Init to have run, since it reads _accTranBaseModel.
        /// </summary>
        void ExecuteCancelWizardCommand(object parameter) {
            Close(null);

            // If the customer is unresolved, the host's request is dropped and the AR transaction
            // flagged as cancelled. If it is resolved, the transaction still runs, as it does
            // after Finish.
            if (!_accTranBaseModel.AccountTransaction.CustomerResolved) {
                _accTranBaseModel.Request = null;
                _accTranBaseModel.CancelARTran = true;
            }
            else {
                if (onRunAccountTransaction != null && !_accTranBaseModel.InitialisingAccountBeforeTransaction)
                    onRunAccountTransaction(_accTranBaseModel);
            }
        }

        bool CanExecuteCancelWizardCommand(object parameter) {
            return true;
        }

        public ICommand BackCommand {
            get {
                return backCommand ??
                       (backCommand = new RelayCommand(ExecuteBackCommand, CanExecuteBackCommand));
            }
        }

        void ExecuteBackCommand(object parameter) {
            ActivePage--;
        }

        bool CanExecuteBackCommand(object parameter) {
            return ActivePage > 0;
        }

        public ICommand NextCommand {
            get {
                return nextCommand ??
                       (nextCommand = new RelayCommand(ExecuteNextCommand, CanExecuteNextCommand));
            }
        }

        /// <summary>
        /// How the record is loaded depends on CreateAction, and the page always advances
        /// afterwards, even when no record was loaded.
        /// </summary>
        void ExecuteNextCommand(object parameter) {
            switch (CreateAction) {
                // Find only loads on page 1, from the account picked in AccountModel. It then
                // pushes the record's group, manager, term and charge IDs into the drop-downs.
                case CreateAccountRecordEnum.Find:
                    if (ActivePage == 1) {
                        borAccountList selAcc = AccountModel.SelectedItem as borAccountList;
                        if (selAcc != null) {
                            AccountRecordBO = AccountCreate.EditAccount(selAcc.ID);
                            Set_GRP_MGR_PTRM_FCHRG_Properties();
                        }
                    }
                    break;
                // Update loads the account whose ID the shared business object already holds.
                case CreateAccountRecordEnum.Update: // Retrieve existing one to edit
                    AccountRecordBO = AccountCreate.EditAccount(_boAccCr.AccountID);
                    break;
                // CreateNew starts a fresh record and takes over any billing account chosen before
                // this step, using 0 when none was chosen.
                case CreateAccountRecordEnum.CreateNew: // Create new
                    AccountRecordBO = _boAccCr.InitAccount();
                    AccountRecordBO.BillingAccount = BillingAccount?.ID ?? 0;
                    break;
            }
            ActivePage++;
        }

        /// <summary>
        /// Find and Update: Next is allowed on page 0, and on page 1 only once AccountModel has a
        /// selection. CreateNew: Next is allowed while the page is below 2. For example, CreateNew
        /// goes 0 to 1 to 2 and then stops, with Finish enabled on page 2.
        /// </summary>
        bool CanExecuteNextCommand(object parameter) {
            return (CreateAction == CreateAccountRecordEnum.Find || CreateAction == CreateAccountRecordEnum.Update)
                ? ActivePage == 0 || (ActivePage == 1 && AccountModel.SelectedItem != null)
                : ActivePage < 2;
        }

        public ICommand FinishCommand {
            get {
                return finishCommand ??
                       (finishCommand = new RelayCommand(ExecuteFinishCommand, CanExecuteFinishCommand));
            }
        }

        /// <summary>
        /// Any exception from saving, linking or running the transaction ends up in the catch below
        /// and is shown to the user.
        /// </summary>
        void ExecuteFinishCommand(object parameter) {
            try {
                switch (CreateAction) {
                    case CreateAccountRecordEnum.Find:
                    // Find and CreateNew link the record through the shared business object. Every
                    // other action saves the edited record in place.
                    case CreateAccountRecordEnum.CreateNew:
                        AccountCreate.Link(AccountRecordBO);
                    break;
                    default:
                        AccountRecordBO.Update();
                        break;
                }
                
                // The flag is set before the window closes and the transaction runs. A failure in
                // ResolveAndRunTransaction resets it, even though the window is already closed by
                // then.
                CustomerResolved = true;
                Close(null);
                
				ResolveAndRunTransaction();

            } catch (Exception ex) {
                CustomerResolved = false;
                SelvaRel.Show(ex.Message, Strings.AR_ACCOUNTRECEIVABLE_TITLE);
            }
        }

        /// <summary>
        /// Resolves the customer on the account transaction, then creates the journal batch object
        /// stored as AccountBO. Only then is the host event raised, so the handler sees both.
        /// </summary>
        private void ResolveAndRunTransaction() {
            _accTranBaseModel.AccountTransaction.ResolveCustomer();
            _accTranBaseModel.AccountBO = _accTranBaseModel.BOAccountJournalBatch.Create(false);
            if (onRunAccountTransaction != null && !_accTranBaseModel.InitialisingAccountBeforeTransaction)
                    onRunAccountTransaction(_accTranBaseModel);
        }

        /// <summary>
        /// Copies the edited record into an ARModels.AccountModel and reports it through
        /// Transaction, so Transaction must not be null. DateOpened becomes now when the ID is 0 or
        /// the stored date is at or below MinValue. For example, ID 42 with a MinValue date also
        /// gets today's date. LastUpdated is always now.
        /// </summary>
        private void RaiseEvent_AccCreated(borAccountEdit rec) {

            ARAddin.ARModels.AccountModel accMdl = new ARAddin.ARModels.AccountModel {
                ID = rec.ID,
                ClosingDate = rec.ClosingDate,
                ClosingBalance = rec.ClosingBalance,
                Company = rec.Company,
                CreditLimit = rec.CreditLimit,
                CreditLimitCheck = (byte)rec.CreditLimitCheck,
                CurrencyID = rec.CurrencyID,
                CustomDate1 = rec.CustomDate1,
                CustomDate2 = rec.CustomDate2,
                CustomDate3 = rec.CustomDate3,
                CustomDate4 = rec.CustomDate4,
                CustomDate5 = rec.CustomDate5,
                CustomNumber1 = rec.CustomNumber1,
                CustomNumber2 = rec.CustomNumber2,
                CustomNumber3 = rec.CustomNumber3,
                CustomNumber4 = rec.CustomNumber4,
                CustomNumber5 = rec.CustomNumber5,
                CustomText1 = rec.CustomText1,
                CustomText2 = rec.CustomText2,
                CustomText3 = rec.CustomText3,
                CustomText4 = rec.CustomText4,
                CustomText5 = rec.CustomText5,
                DateOpened = ( rec.ID == 0 || (rec.DateOpened <= DateTime.MinValue)) ? DateTime.Now : rec.DateOpened,
                ExtCode = rec.ExtCode,
                BillingAccount = rec.BillingAccount,
                FinChargeID = rec.FinChargeID,
                FirstName = rec.DetailName.First,
                Name = rec.Name,
                Number = rec.Number,
                GroupID = rec.GroupID,
                HomePage = rec.AddressHomePage,
                JobTitle = rec.JobTitle,
                LastActivity = rec.LastActivity,
                LastName = rec.DetailName.Last,
                LastStatement = rec.LastStatement,
                LastUpdated = DateTime.Now,
                ManagerID = rec.ManagerID,
                MiddleName = rec.DetailName.Middle,
                MobileNumber = rec.AddressMobile,
                Notes = rec.Notes,
                PayTermsID = rec.PayTermsID,
                EMail = rec.AddressEMail,
                FaxNumber = rec.AddressFax,
                PhoneNumber = rec.AddressPhone,
                Address1 = rec.AddressLine1,
                Address2 = rec.AddressLine2,
                City = rec.AddressCity,
                State = rec.AddressState,
                Country = rec.AddressCountry,
                Status = (byte)rec.Status,
                StatementAddress = rec.StatementAddress,
                StatementDelivery = (byte)rec.StatementDelivery,
                StatementType = rec.StatementType,
                Suffix = rec.DetailName.Suffix
            };

            // A record with ID 0 is first saved as a new AR account for the transaction's
            // customer. Then OnAREvent_Saved is raised for every record.
            if ( accMdl.ID == 0)
                Transaction.SaveARAccount(Transaction.Customer, accMdl);
            Transaction.OnAREvent_Saved(Transaction.Customer, accMdl);
        }

        /// <summary>
        /// Finish is enabled on page 1 for Update and on page 2 or later for any action. For
        /// example, Update at page 1 is allowed, while Find at page 1 must first go Next.
        /// </summary>
        bool CanExecuteFinishCommand(object parameter) {
            return (CreateAction == CreateAccountRecordEnum.Update && ActivePage == 1) || ActivePage >= 2;
        }

        public ICommand IndirectTranCommand {
            get {
                return indirectCommand ??
                       (indirectCommand = new RelayCommand(ExecuteIndirectCommand, CanExecuteIndirectCommand));
            }
        }

        /// <summary>
        /// The parameter is optional here: it closes the window only when a RadWindow is passed.
        /// </summary>
        void ExecuteIndirectCommand(object parameter) {
            if (parameter is RadWindow) ((RadWindow)parameter).Close();
            RunIndirectTran = true;
        }

        bool CanExecuteIndirectCommand(object parameter) {
            return true;
        }

        #endregion

        public event PropertyChangedEventHandler PropertyChanged;
        private RelayCommand cancelCommand;
        private RelayCommand selectAccountCommand;
        private RelayCommand removeBillingAcc;
        private RelayCommand cancelWizardCommand;
        private RelayCommand backCommand;
        private RelayCommand nextCommand;
        private RelayCommand finishCommand;
        private RelayCommand indirectCommand;

        #region  Methods  

        /// <summary>
        /// Stores the transaction model used by the cancel and finish paths. Account set-up only
        /// starts for the CAYAN database type.
        /// </summary>
        public void Init(AccountTranBaseModel accTranBase) {
            _accTranBaseModel = accTranBase;

            dynamic crmsId = _accTranBaseModel.AccountTransaction.RmsContact.LinkID;
            // The indirect flag is true when the transaction's customer is not yet resolved.
            if (AppSettings.Database.DatabaseType == MELDADEX.APP.Core.Shared.Contracts.DatabaseType.CAYAN) {
                InitCreateAccount(crmsId, !accTranBase.AccountTransaction.CustomerResolved);
            }
        }

        /// <summary>
        /// Resets the wizard to its first page before initialising the shared business object for
        /// the given customer.
        /// </summary>
        public void InitCreateAccount(object customerId, bool indirect) {
            IndiretVisibility = indirect;
            ActivePage = 0;
            // The dynamic cast makes boAccountCreate.Init be chosen by the customer ID's runtime
            // type.
            _boAccCr.Init((dynamic)customerId);
            Set_GRP_MGR_PTRM_FCHRG_Properties();
        }

        /// <summary>
        /// Selects the drop-down entries that match the record's non-zero IDs, and does nothing
        /// while AccountRecordBO is null. An ID with no matching entry sets that model's
        /// SelectedItem to null.
        /// </summary>
        private void Set_GRP_MGR_PTRM_FCHRG_Properties() {
            if (AccountRecordBO != null) {
                if (AccountRecordBO.GroupID != 0)
                    AccountGroupsModel.SelectedItem = AccountGroupsModel.AccountGroups.FirstOrDefault(g => g.ID == AccountRecordBO.GroupID);
                if (AccountRecordBO.ManagerID != 0)
                    AccountManagerModel.SelectedItem = AccountManagerModel.AccountManagers.FirstOrDefault(m => m.ID == AccountRecordBO.ManagerID);
                if (AccountRecordBO.PayTermsID != 0)
                    PaymentTermsModel.SelectedItem = PaymentTermsModel.PaymentTerms.FirstOrDefault(pt => pt.ID == AccountRecordBO.PayTermsID);
                if (AccountRecordBO.FinChargeID != 0)
                    FinChargeModel.SelectedItem = FinChargeModel.FinanceCharges.FirstOrDefault(fc => fc.ID == AccountRecordBO.FinChargeID);
            }
        }
        #endregion
    }
    #endregion
}
