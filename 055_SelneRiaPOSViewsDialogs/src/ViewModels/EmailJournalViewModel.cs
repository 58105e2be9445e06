/*
 * Lets the user email a journal's receipt HTML to an address. OnInit loads the journal by ID
 * through the shared ITransaction, fills in the address from the journal's customer, and stores
 * the printer type and the HTML. The OK command is enabled only for an address that matches the
 * pattern. It checks the mail settings, raises the send events, sends the mail through the
 * transaction, saves a changed customer address and reopens the journal viewer. OnInit must run
 * before OK, because _journal, _journalID and HtmlContent are set only there.
 */
using SelneRia.POS.Core.BaseDialogs;
using SelneRia.POS.Core.Shared;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Arguments;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Services;
using System.Text.RegularExpressions;
using System.Windows;

namespace SelneRia.POS.Views.Dialogs.ViewModels
{
    public class EmailJournalViewModel : RHDialogViewModelBase
    {
        private string _emailAddress;
        private string _htmlContent;
        private int _printerType;
        private ServiceProvider serviceProvider = ServiceProvider.Instance;
        private string EmailAddressValidator = @"^\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*$";
        /// <summary>
        /// Subject for every mail sent from this dialog; when the setting is blank, the constructor
        /// replaces it with the store name.
        /// </summary>
        private string _emailSubject = RHSettings.EmailSubject;

        private int _journalID;
        private IJournal _journal;

        #region Constructors
        public EmailJournalViewModel()
        {
            // Transaction stays null when no ITransaction is registered with the shared provider.
            if (serviceProvider.IsRegistered(typeof(ITransaction)))
            {
                Transaction = (ITransaction)serviceProvider.GetService(typeof(ITransaction));
            }

            if (string.IsNullOrWhiteSpace(_emailSubject))
            {
                _emailSubject = this.Transaction.Configuration.StoreName;
            }
        }
        #endregion Constructors

        #region Properties
        public string EmailAddress
        {
            get
            {
                return _emailAddress;
            }
            set
            {
                _emailAddress = value;
                NotifyPropertyChanged("EmailAddress");
            }
        }

        public string HtmlContent
        {
            get
            {
                return _htmlContent;
            }
            set
            {
                _htmlContent = value;
            }
        }

        public int PrinterType
        {
            get
            {
                return _printerType;
            }
            set
            {
                _printerType = value;
            }
        }

        private ITransaction Transaction { get; set; }
        #endregion Properties

        #region Protected Methods
        protected override void OnExecuteOkCommand(object parameter)
        {
            // Sending needs a sender, a subject and an SMTP host; if any of them is blank, nothing
            // is sent and a message box reports it instead.
            if ((!string.IsNullOrWhiteSpace(RHSettings.EmailFrom))
                && (!string.IsNullOrWhiteSpace(_emailSubject))
                && !string.IsNullOrWhiteSpace(RHSettings.SmtpHost)
                )
            {
                if (_journal != null)
                {
                    Transaction.OnReceiptEmailEvent_SendRequested(_journal.ReferenceID, _printerType);
                    Transaction.OnReceiptEmailEvent_SendRequestedExtend(_journal.ReferenceID, _journal.ID, _printerType);
                }
                // The mail goes out even when no journal was loaded; only the send events and the
                // closing steps depend on _journal.
                this.SendMail();

                // Writes the entered address back to the customer only when it differs, so an
                // unchanged address causes no save.
                if (_journal != null && _journal.Customer != null && EmailAddress != _journal.Customer.EmailAddress)
                {
                    _journal.Customer.EmailAddress = EmailAddress;
                    Transaction.Customer_Save(_journal.Customer, false);
                }

                if (_journal != null)
                {
                    // The dialog closes only when a journal was loaded; the journal viewer then
                    // opens for the same journal ID and batch.
                    Close(true);
                    Transaction.OnTransactionEvent_InvokeJournalViewerDialog(_journalID, _journal.BatchNumber);
                }
            }
            else
            {
                SelvaRel.Show(SharedConstants.ERECEIPT_ACTION_ERECEIPTISNOTCONFIGURED_PROMPT, SharedConstants.ERECEIPT_ACTION_UNABLETOSEND_MESSAGE, MessageBoxButton.OK, MessageBoxImage.Exclamation, false);
            }
        }

        protected override bool OnCanExecuteOkCommand(object parameter)
        {
            return !(string.IsNullOrWhiteSpace(EmailAddress)) && Regex.IsMatch(EmailAddress, EmailAddressValidator);
        }

        protected override void OnExecuteCancelCommand(object parameter)
        {
            base.OnExecuteCancelCommand(parameter);
        }

        protected override void OnInit(InitRHDialogArgument argument)
        {
            base.OnInit(argument);

            var arg = argument as InitEmailJournalControlArgs;
            if (arg == null)
                return;

            _journalID = arg.JournalID;
            _journal = Transaction.Journal_Get(arg.JournalID);
            if (_journal != null)
            {
                // The printer number is stored as text: "2" gives 2, and a null number gives 1.
                _printerType = _journal.PrinterNumber != null ? short.Parse(_journal.PrinterNumber) : 1;
                if (_journal.Customer != null)
                {
                    EmailAddress = _journal.Customer.EmailAddress;
                }
            }
            // Set even when Journal_Get returned null, so the mail body always comes from the
            // arguments, not from the journal.
            HtmlContent = arg.HTMLContent;
        }

        private void SendMail()
        {
            Transaction.ReceipEmail_Send(EmailAddress, HtmlContent, _emailSubject);
        }

        #endregion Protected Methods
    }
}
