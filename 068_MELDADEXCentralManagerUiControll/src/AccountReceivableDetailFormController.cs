/*
 * Opens the AR module's dialogs from the manager application and copies account edits back to
 * customer records. Construction fills one static ModuleManager, shared by all instances, through
 * Init, which registers a desktop context built from the connection string and adds the core and
 * AR module builders. Every form method then reaches the AR module through ARModuleContext.
 * Account list forms are created once per controller and reused, while cards and wizards are made
 * per call. When an account card is saved, a background task copies the account's custom fields to
 * the matching customer inside a transaction.
 */
using MELDADEX.Central.Manager.ViewModels;
using System;
using System.Threading.Tasks;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.Services.Legacy;
using MELDADEX.APP.Forms;
using MELDADEX.Central.Manager.IoC;
using MELDADEX.APP.Resources;
using System.Windows.Forms;
using MELDADEX.Central.Models.Customer;
using MELDADEX.APP.BO;
using MELDADEX.RMS.AR.Forms;
using MELDADEX.RMS.AR.BO;

namespace MELDADEX.Central.Manager.UiControllers
{
    using ARHelper;

    public class AccountReceivableDetailFormController
    {
        /// <summary>
        /// Static, so the first controller built initializes it and later instances reuse the same
        /// manager and its AR module context.
        /// </summary>
        private static ModuleManager _mmg;

        /// <summary>
        /// Must equal the module number passed to rrappModule in Init, because ARModuleContext
        /// looks the module up by this value.
        /// </summary>
        private const int ARModuleNo = 111;
        private IConnectionStringFactory _csf;
        private readonly IRHSettings _settings;

        public AccountReceivableDetailFormController(IConnectionStringFactory csf, IRHSettings settings)
        {
            _csf = csf;
            _settings = settings;

            if (_mmg == null)
            {
                _mmg = Init();
            }
        }

        /// <summary>
        /// Builds the shared manager if it is still null; since the constructor already sets it,
        /// this normally just returns the existing one.
        /// </summary>
        public ModuleManager ModuleManager
        {
            get
            {
                if (_mmg == null)
                {
                    _mmg = Init();
                }
                return _mmg;
            }
        }

        public IModuleContext ARModuleContext
        {
            // Reads the static field directly rather than through ModuleManager, relying on the
            // constructor having filled it.
            get { return _mmg[ARModuleNo]; }
        }

        private ModuleManager Init()
        {
            // Initialize ModuleManager that is used for opening AR forms
            APP.Common.rrappApplication app = new APP.Common.rrappApplication("MELDADEX.RMS.Forms.ModuleBuilder, MELDADEX.RMS.Forms", "MELDEZO");
            // Declares module 111 by its builder's type name; this number must stay equal to
            // ARModuleNo and is compared with the created builder's descriptor below.
            APP.Common.rrappModule arModule = new APP.Common.rrappModule(111, "AR", "MELDADEX.RMS.AR.Forms.ModuleBuilder, MELDADEX.RMS.AR.Forms", true);
            app.Add(arModule);

            // The connection string from the factory feeds both this context and the AppSettings
            // below; the context is registered with DictionaryRms before the ModuleManager is
            // built on it.
            MELDADEX.RMS.BO.DesktopContext ctx = new MELDADEX.RMS.BO.DesktopContext(_csf.GetConnectionString());

            RMS.BO.DictionaryRms.Register(ctx);
            ModuleManager mgr = new ModuleManager(ctx);
            // ObjectFactory creates the core builder from the type name given to rrappApplication;
            // the as-cast yields null if the object is not an IModuleBuilderCore.
            var rmsCore = APP.BO.ObjectFactory.GetObject(app.Type) as APP.Forms.IModuleBuilderCore;
            var models = new MELDADEX.APP.Core.Shared.Models.ConfigPath();
            var smtp = new MELDADEX.APP.Core.Shared.Models.SMTPConfig();
            // SMTP values are copied one by one from the injected settings; SmtpAuth is converted
            // to its int value for the config.
            smtp.SmtpHost = _settings.SmtpHost;
            smtp.SmtpPort = _settings.SmtpPort;
            smtp.UserName = _settings.SmtpUserName;
            smtp.Password = _settings.SmtpPassword;
            smtp.EmailFrom = _settings.EmailFrom;
            smtp.EmailSubject = _settings.EmailSubject;
            smtp.RequireSecureConnection = _settings.IsRequireSecureConnection;
            smtp.SmtpAuth = (int)_settings.SmtpAuth;

            var appSettings = new APP.Core.Shared.AppSettings(_csf.GetConnectionString(), models, smtp);
            mgr.AddCore(rmsCore);
            var arcore = APP.BO.ObjectFactory.GetObject(arModule.Type) as APP.Forms.IModuleBuilder;
            // The AR builder is added and validated only if it was created, has a descriptor, and
            // that descriptor's number matches the declared module; otherwise the manager is
            // returned with only the core builder added.
            if (arcore != null
                && arcore.Descriptor != null
                && arcore.Descriptor.Number == arModule.Number)
            {
                mgr.Add(arcore).Validate();
            }

            return mgr;
        }

        /// <summary>
        /// Creates the import business object in the AR context and shows the wizard modally only
        /// if Open succeeds. The same detail object is returned on every path, including cancel and
        /// a failed Open, so the result alone does not show whether an import ran.
        /// </summary>
        public async Task<boRmsCustImport> OpenImportCustomerForm()
        {
            boRmsCustImport detail = ObjectFactory.GetObject<boRmsCustImport>(ARModuleContext.Context);

            using (var frm = new frmRmsCustImportWzrd(ARModuleContext, detail))
            {
                if (frm.Open())
                {
                    if (frm.ShowDialog() != DialogResult.Cancel)
                    {
                        return detail;
                    }

                    // Reached only when the dialog returns Cancel; the using block then disposes
                    // the form.
                    frm.Close();
                }
            }

            return detail;
        }

        public void OpenConfigurationForm()
        {
            using (frmConfiguration frm = new frmConfiguration(ARModuleContext))
            {
                // The handler is attached before Open and ShowDialog so a save made in the dialog
                // raises it; the form is disposed once the dialog closes.
                frm.OnARConfigurationSaved += Frm_OnARConfigurationSaved;
                frm.Open();
                frm.ShowDialog();
            }
        }

        private void Frm_OnARConfigurationSaved(boConfiguration obj)
        {
        }

        #region Account form navigation

        /// <summary>
        /// List forms cached per controller instance: each is created on first use and reused
        /// afterwards, with Prepare called again on every request.
        /// </summary>
        private frmAccountLink _link;
        private frmAccountList _cust;
        private frmAccountStatementList _statement;
        private frmAccountLedgerList _ledger;

        /// <summary>
        /// Loads the account by id before looking at actionKey, so a failed load affects every
        /// action, and an unknown key loads the account but shows nothing. Only
        /// APP.Core.ValidationException is caught and shown as a warning box; other exceptions
        /// reach the caller.
        /// </summary>
        public void OpenAccountActivity(int id, string actionKey)
        {
            try
            {
                borAccount obj = new boAccount(ARModuleContext.Context).Get(id, borAccountViewMode.None);

                switch (actionKey)
                {
                    case "ACCOUNT_LINK":
                        if (_link == null)
                        {
                            _link = FormFactory.CreateList<frmAccountLink>(ARModuleContext);
                        }
                        _link.Prepare(obj);
                        if (_link.Open())
                        {
                            _link.ShowDialog();
                        }
                        break;

                    case "ACCOUNT_CUST":
                        if (_cust == null)
                        {
                            _cust = FormFactory.CreateList<frmAccountList>(ARModuleContext);
                        }
                        _cust.Prepare(obj);
                        if (_cust.Open())
                        {
                            _cust.ShowDialog();
                        }
                        break;

                    case "ACCOUNT_STATEMENT":
                        if (_statement == null)
                        {
                            _statement = FormFactory.CreateList<frmAccountStatementList>(ARModuleContext);
                        }
                        _statement.Prepare(obj);
                        if (_statement.Open())
                        {
                            _statement.ShowDialog();
                        }
                        break;

                    case "ACCOUNT_REGISTER":
                        // Unlike the list forms, the register wizard is created and disposed on
                        // each call; the cast to the concrete RMS.AR.Forms.ModuleContext throws if
                        // the module context is of another type.
                        using (frmRegisterLedgerWizard frm = new frmRegisterLedgerWizard((RMS.AR.Forms.ModuleContext)ARModuleContext))
                        {
                            if (frm.Open(obj.ID))
                            {
                                frm.ShowDialog();
                            }
                        }
                        break;

                    case "ACCOUNT_LEDGER":
                        if (_ledger == null)
                        {
                            _ledger = FormFactory.CreateList<frmAccountLedgerList>(ARModuleContext);
                        }
                        // The ledger list is prepared in detail and print-detail mode; ShowDialog
                        // runs only if Open returns true.
                        _ledger.Prepare(obj, isDetail: true, isPrintDetail: true);
                        if (_ledger.Open())
                        {
                            _ledger.ShowDialog();
                        }
                        break;
                }
            }
            catch (APP.Core.ValidationException ex)
            {
                MessageBox.Show(ex.Message, AppResource.LBL_MELDADEX_CENTRAL, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        #endregion Account form navigation

        #region View Card form

        /// <summary>
        /// Returns without doing anything when id is 0 and no owner is given, so adding a record
        /// needs an owner. An id of 0 opens the card in Add mode, any other id in Edit mode for
        /// that record.
        /// </summary>
        public void OpenCardForm<T>(int id, IAccountDetailFormViewModel owner = null) where T : APP.Forms.frmBaseCard
        {
            if (id == 0
                && owner == null)
            {
                return;
            }

            var card = FormFactory.CreateCard<T>(ARModuleContext);

            if (id == 0)
            {
                card.OpenRecord(CardFormAction.Add, 0);
            }
            else
            {
                card.OpenRecord(CardFormAction.Edit, id);
            }

            // Compares the exact runtime type, so a subclass of frmAccountCard takes the else
            // branch and gets no handler; a new card is created per call, so each card gets the
            // handler once.
            if (card.GetType() == typeof(frmAccountCard))
            {
                var accountCard = card as frmAccountCard;
                accountCard.OnAccountEditedAfter += FrmAccountCard_OnAccountEditedAfter;
                accountCard.ShowDialog();
            }
            else
            {
                card.ShowDialog();
            }
        }

        /// <summary>
        /// Runs the sync on a thread-pool task that is not awaited, so the card's event returns at
        /// once. The customer is found by the account's Number, and it is updated only when the AR
        /// account linked to that customer has the edited account's ID; with no matching customer,
        /// or a link to another account, nothing is written.
        /// </summary>
        private void FrmAccountCard_OnAccountEditedAfter(borAccountEdit accountEdit)
        {
            var customerQueries = ServiceFactory.Default.Resolve<ICustomerQueries>();
            var arQueries = ServiceFactory.Default.Resolve<IARAccountQueries>();

            Task.Run(async () =>
            {
                CustomerModel customer = await customerQueries.GetFullModelByAccountNumberAsync(accountEdit.Number);

                if (customer != null)
                {
                    var id = await arQueries.GetARAccount(customer.AutoID);
                    if (id == accountEdit.ID)
                    {
                        SetCustomerAdditionalInfo(customer, accountEdit);

                        var customerCommand = ServiceFactory.Default.Resolve<ICustomerCommands>();

                        // EndTransactionAsync is reached only if the update succeeds; on failure
                        // the exception is stored on the context and rethrown inside the task.
                        using (IMeldadexTransactionContext context = await ServiceFactory.Default.Resolve<IDataProvider>().StartTransactionContextAsync())
                        {
                            try
                            {
                                await customerCommand.UpdateCustomerAsync(context, customer);

                                await context.EndTransactionAsync();
                            }
                            catch (Exception exc)
                            {
                                context.Error = exc;
                                throw;
                            }
                        }
                    }
                }
            });
        }

        /// <summary>
        /// Creates a new card from the AR context and asks it to open its current record in Edit
        /// mode; the dialog appears only if that call returns true.
        /// </summary>
        public void OpenCurrent<T>(T form, IAccountDetailFormViewModel owner) where T : APP.Forms.frmBaseCard
        {
            var card = FormFactory.CreateCard<T>(ARModuleContext);
            if (card.OpenCurrent(CardFormAction.Edit))
            {
                card.ShowDialog();
            }
        }

        #endregion View Card form

        public void OpenCloseBillingCycleForm()
        {
            // The wizard is shown modally whatever Open returns and is disposed when closed.
            using (wzdCloseBillingCycle frm = new wzdCloseBillingCycle(ARModuleContext))
            {
                frm.Open();
                frm.ShowDialog();
            }
        }

        public void OpenPrintStatement()
        {
            // Same pattern as the billing cycle wizard: shown modally regardless of Open's result,
            // then disposed.
            using (wzdPrintStatement frm = new wzdPrintStatement(ARModuleContext))
            {
                frm.Open();
                frm.ShowDialog();
            }
        }

        /// <summary>
        /// Overwrites the customer's five text, five date and five number custom fields with the
        /// account's values, so the customer ends up holding exactly what the account holds.
        /// </summary>
        private void SetCustomerAdditionalInfo(CustomerModel customer, borAccountEdit accountEdit)
        {
            customer.CustomText1 = accountEdit.CustomText1;
            customer.CustomText2 = accountEdit.CustomText2;
            customer.CustomText3 = accountEdit.CustomText3;
            customer.CustomText4 = accountEdit.CustomText4;
            customer.CustomText5 = accountEdit.CustomText5;
            customer.CustomDate1 = accountEdit.CustomDate1;
            customer.CustomDate2 = accountEdit.CustomDate2;
            customer.CustomDate3 = accountEdit.CustomDate3;
            customer.CustomDate4 = accountEdit.CustomDate4;
            customer.CustomDate5 = accountEdit.CustomDate5;
            customer.CustomNumber1 = accountEdit.CustomNumber1;
            customer.CustomNumber2 = accountEdit.CustomNumber2;
            customer.CustomNumber3 = accountEdit.CustomNumber3;
            customer.CustomNumber4 = accountEdit.CustomNumber4;
            customer.CustomNumber5 = accountEdit.CustomNumber5;
        }
    }
}
