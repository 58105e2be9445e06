/*
 * Backs the e-receipt send dialog. The constructor takes the current transaction and transaction
 * view model from the shared ServiceProvider, prefills the email address from the customer and,
 * when no subject is configured, uses the store name. Each command records an EReceiptPrintType on
 * the transaction and closes the dialog. OK and email-and-print also send mail through
 * EmailReceipt, SendMail and SendEmailWithHtmlWrapper, one email per ticked printer. The printer
 * properties read Transaction.Configuration on every get, so they depend on a registered
 * transaction.
 */
using System.Linq;
using System.Windows.Input;
using System.Windows;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Services;
using SelneRia.POS.Core.Shared.Commands;
using System.Reflection;
using SelneRia.POS.Core.Shared.Enumerations;
using SelneRia.POS.Core.Shared.Service.Logging;
using System.Windows.Media.Animation;
using System.Text.RegularExpressions;
using SelneRia.POS.Core.BaseDialogs;
using SelneRia.POS.Core.Shared;
using SelneRia.POS.Core.Shared.Contracts.ViewModels;

namespace SelneRia.POS.Extensions.EReceipt.ViewModels
{
    public class eReceiptViewModel : BaseViewModel
    {

        private ServiceProvider serviceProvider = null;


        private RelayCommand _OKCommand;
        private RelayCommand printReceiptCommand;
        private RelayCommand _emailAndPrintReceiptCommand;
        private RelayCommand _cancelCommand;
        private string _emailAddress;
        private bool _usePrinter1Receipt;
        private bool _usePrinter2Receipt;

        /// <summary>
        /// Starts from the configured subject; the constructor replaces a blank value with the
        /// store name.
        /// </summary>
        private string _emailSubject = RHSettings.EmailSubject;

        //Store Transaction
        private ITransaction Transaction { get; set; }
        /// <summary>
        /// Accepts word characters optionally joined by single -, +, . or ' separators, then @,
        /// then a host made of word-character parts that must contain at least one dot; a host with
        /// no dot fails.
        /// </summary>
        private string EmailAddressValidator = @"^\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*$";

        private ITransactionViewModel _transactionViewModel;
        public ITransactionViewModel TransactionViewModel
        {
            get
            {
                return _transactionViewModel;
            }
            set
            {
                // Raises a change notification so bindings to the transaction view model refresh
                // when it is replaced.
                _transactionViewModel = value;
                this.NotifyPropertyChanged("TransactionViewModel");

            }
        }

        public eReceiptViewModel()
        {


            
                serviceProvider = ServiceProvider.Instance;

                //Register transaction
                if (serviceProvider.IsRegistered(typeof(SelneRia.POS.Core.Shared.Contracts.Models.ITransaction)))
                {
                    this.Transaction = (ITransaction)serviceProvider.GetService(typeof(SelneRia.POS.Core.Shared.Contracts.Models.ITransaction));


                    // A transaction without a customer leaves EmailAddress null, so the email
                    // commands stay disabled until an address is typed.
                    if (this.Transaction.Customer != null)
                    {
                        this.EmailAddress = this.Transaction.Customer.EmailAddress;

                    }

                }

                if (serviceProvider.IsRegistered(typeof(ITransactionViewModel)))
                {
                    this.TransactionViewModel = (ITransactionViewModel)serviceProvider.GetService(typeof(ITransactionViewModel));
                }
            // The subject falls back to the store name because EmailReceipt refuses to send with a
            // blank subject.
            if (string.IsNullOrWhiteSpace(_emailSubject))
            {
                _emailSubject = Transaction.Configuration.StoreName;
            }

            // The printer flags are computed and have no setters, so one notification per property
            // is raised here to refresh every binding after the constructor has filled the state.
            this.NotifyAll();

        }


        #region Commands

        //Save Command
        public ICommand OKCommand
        {
            get
            {
                if (this._OKCommand == null)
                {
                    // Built on first access and cached, so the view always binds to the same
                    // command instance.
                    this._OKCommand = new RelayCommand(
                        param => this.OnOK(param),
                        param => this.CanExecuteOK(param)
                        );
                }
                return _OKCommand;
            }
        }


        private void OnOK(object parameter)
        {
            if (this.Transaction != null)
            {

                // Only the e-receipt outcome is recorded, with no print. EmailReceipt also closes
                // the dialog with true.
                this.Transaction.EReceiptPrintTypeResult = EReceiptPrintType.EReceipt;
                this.EmailReceipt();

            }
            this.Close(true);

        }

        private void EmailReceipt()
        {
            // Sending needs a sender address, a subject and an SMTP host, all non-blank; if any is
            // blank, a not-configured prompt is shown and no mail goes out.
            if (!string.IsNullOrWhiteSpace(RHSettings.EmailFrom)
                && !string.IsNullOrWhiteSpace(_emailSubject)
                && !string.IsNullOrWhiteSpace(RHSettings.SmtpHost))
            {
                //Send Email
                SendMail();
                //Update the email address if it has changed.
                if (this.Transaction.Customer != null && this.Transaction.Customer.EmailAddress != EmailAddress)
                {
                    // An address the user typed over the customer's stored one is written back and
                    // saved through Customer_Save with false.
                    this.Transaction.Customer.EmailAddress = EmailAddress;
                    this.Transaction.Customer_Save(this.Transaction.Customer, false);
                }
            }
            else
            {
                //Unable to send e-mail prompt
                SelvaRel.Show(SharedConstants.ERECEIPT_ACTION_ERECEIPTISNOTCONFIGURED_PROMPT, SharedConstants.ERECEIPT_ACTION_UNABLETOSEND_MESSAGE, MessageBoxButton.OK, MessageBoxImage.Exclamation, false);
            }
            //Close the dialog after selecting OK
            this.Close(true);
        }
        private bool CanExecuteOK(object parameter)
        {
            // Enabled only for a non-blank address that matches the pattern and when at least one
            // printer's receipt is ticked. The non-short-circuit | gives the same result as || on
            // two bools.
            return (!string.IsNullOrWhiteSpace(this.EmailAddress) && Regex.IsMatch(EmailAddress, EmailAddressValidator) && (UsePrinter1Receipt | UsePrinter2Receipt));

        }




        //Print Receipt Command
        public ICommand PrintReceiptCommand
        {
            get
            {
                if (this.printReceiptCommand == null)
                {
                    this.printReceiptCommand = new RelayCommand(
                        param => this.ExecutePrintReceiptCommand(param),
                        param => this.CanExecutePrintReceiptCommand(param)
                        );
                }
                return printReceiptCommand;
            }
        }


        private void ExecutePrintReceiptCommand(object parameter)
        {
            if (this.Transaction != null)
            {
                // Records a paper-only outcome; no email is sent on this path.
                this.Transaction.EReceiptPrintTypeResult = EReceiptPrintType.PrintReceipt;
            }
            //Close the dialog after selecting print
            this.Close(true);

            // After closing, the dashboard is hidden if it is showing.
            if(TransactionViewModel.IsDashboardVisible)
            TransactionViewModel.IsDashboardVisible = false;
        }
        private bool CanExecutePrintReceiptCommand(object parameter)
        {
            // Enabled when either register printer has an option other than None; the ticked
            // receipt boxes do not matter here.
            return (this.IsPrinter1Enabled | this.IsPrinter2Enabled);
        }




        //Email And Print Command
        public ICommand EmailAndPrintReceiptCommand
        {
            get
            {
                if (this._emailAndPrintReceiptCommand == null)
                {
                    this._emailAndPrintReceiptCommand = new RelayCommand(
                        param => this.ExecuteEmailAndPrintReceiptCommand(param),
                        param => this.CanEmailAndPrintReceiptCommand(param)
                        );
                }
                return _emailAndPrintReceiptCommand;
            }
        }


        private void ExecuteEmailAndPrintReceiptCommand(object parameter)
        {
            if (this.Transaction != null)
            {
                // Records the combined outcome, then sends mail exactly as OK does.
                this.Transaction.EReceiptPrintTypeResult = EReceiptPrintType.EReceiptPrintReceipt;

                this.EmailReceipt();

            }
            //Close the dialog after selecting email and print
            this.Close(true);

            if (TransactionViewModel.IsDashboardVisible)
                TransactionViewModel.IsDashboardVisible = false;
        }
        private bool CanEmailAndPrintReceiptCommand(object parameter)
        {
            // Requires OK's conditions plus at least one printer with an option other than None.
            return (!string.IsNullOrWhiteSpace(this.EmailAddress) && Regex.IsMatch(EmailAddress, EmailAddressValidator) && (UsePrinter1Receipt | UsePrinter2Receipt) && (this.IsPrinter1Enabled | this.IsPrinter2Enabled));
        }






        //Cancel Command
        public ICommand CancelCommand
        {
            get
            {
                if (this._cancelCommand == null)
                {
                    this._cancelCommand = new RelayCommand(
                        param => this.OnCancel(param),
                        param => this.CanExecuteCancel(param)
                        );
                }
                return _cancelCommand;
            }
        }


        private void OnCancel(object parameter)
        {

            // Records that neither an e-receipt nor a print was chosen.
            this.Transaction.EReceiptPrintTypeResult = EReceiptPrintType.None;
            

            //Close the dialog after selecting cancel
            this.Close(false);

        }

        private bool CanExecuteCancel(object parameter)
        {
            // Cancel is always available, so the dialog can always be left.
            return true;

        }


        #endregion Commands




      
        public string EmailAddress
        {
            get { return this._emailAddress; }
            set
            {
                this._emailAddress = value;
                this.NotifyPropertyChanged("EmailAddress");
            }
        }
        
        
        public bool IsPrinter1Enabled
        {
            get
            {
                // Any printer option other than None counts as enabled.
                if (Transaction.Configuration.Register.Printer1OptionsEnum == PrinterOptions.None)
                {
                    return false;
                }
                return true;
            }
            
        }
        public bool IsPrinter1TemplateEnabled
        {
            get
            {
                // Reports only whether a receipt template is set; its content is not checked.
                if (this.Transaction.Configuration.Register.Receipt1Template != null )
                {
                    return true;
                }
                return false;
            }

        }
        public bool IsPrinter2Enabled
        {

            get
            {
                if (Transaction.Configuration.Register.Printer2OptionsEnum == PrinterOptions.None)
                {
                    return false;
                }
                return true;
            }

        }

        public bool IsPrinter2TemplateEnabled
        {
            get
            {
                if (this.Transaction.Configuration.Register.Receipt2Template != null)
                {
                    return true;
                }
                return false;
            }

        }
        public bool UsePrinter1Receipt
        {
            // Chooses whether printer 1's receipt HTML is emailed. SendMail sends a separate email
            // for each ticked printer, so ticking both gives two emails.
            get { return this._usePrinter1Receipt; }
            set
            {
                this._usePrinter1Receipt = value;
                this.NotifyPropertyChanged("UsePrinter1Receipt");
            }
        }

        public bool UsePrinter2Receipt
        {
            get { return this._usePrinter2Receipt; }
            set
            {
                this._usePrinter2Receipt = value;
                this.NotifyPropertyChanged("UsePrinter2Receipt");
            }
        }
        #region Sending Emails





        private void SendMail()
        {
            // Journals are looked up by the transaction number unless the number is 0 and the
            // transaction was saved as an order that has an order record. For example, number 0
            // with a saved order whose ID is 57 looks up journals under 57.
            int transID= Transaction.Transaction_Number;
            if (Transaction.Transaction_Number == 0 && Transaction.OrderSaveType == OrderSaveType.Save && Transaction.Order_RecbraneNiader != null)
            {
                transID = Transaction.Order_RecbraneNiader.ID;
            }
            // Sorted newest first, so each FirstOrDefault below picks the latest journal for that
            // printer.
            IOrderedEnumerable<IJournal> journalWithOutPrinterNumber = Transaction.Journal_GetCollectionByReferenceId(Transaction.Transaction_TransactionType, transID).OrderByDescending(x => x.Time);
            if (UsePrinter1Receipt)
            {
                // The send request is raised with printer number 1 even when no journal exists;
                // the extended event is raised only if a journal with PrinterNumber "1" is found.
                Transaction.OnReceiptEmailEvent_SendRequested(Transaction.Transaction_Number, 1);
                IJournal IJournalPrinter1 = journalWithOutPrinterNumber.FirstOrDefault(o => o.PrinterNumber == "1");
                if (IJournalPrinter1 != null)
                {
                    Transaction.OnReceiptEmailEvent_SendRequestedExtend(Transaction.Transaction_Number, IJournalPrinter1.ID, 1);
                }
                // The email uses printer 1's receipt HTML and the same address and subject as
                // printer 2's.
                SendEmailWithHtmlWrapper(Transaction.Receipt_EmailHtmlForPrinter1);
            }
            if (UsePrinter2Receipt)
            {
                Transaction.OnReceiptEmailEvent_SendRequested(Transaction.Transaction_Number, 2);
                IJournal IJournalPrinter2 = journalWithOutPrinterNumber.FirstOrDefault(o => o.PrinterNumber == "2");
                if (IJournalPrinter2 != null)
                {
                    Transaction.OnReceiptEmailEvent_SendRequestedExtend(Transaction.Transaction_Number, IJournalPrinter2.ID, 2);
                }
                SendEmailWithHtmlWrapper(Transaction.Receipt_EmailHtmlForPrinter2);
            }

        }

        /// <summary>
        /// Joins the pages in order with no separator. A null wrapper still sends, with an empty
        /// body.
        /// </summary>
        private void SendEmailWithHtmlWrapper(IReceiptHtmlWrapper htmlWrapper)
        {
            string receipt = string.Empty;
            if(htmlWrapper != null)
            {
                for(int i=0; i < htmlWrapper.HtmlPages.Count;i++)
                {
                    receipt += htmlWrapper.HtmlPages[i];
                }
            }
            Transaction.ReceipEmail_Send(EmailAddress, receipt, _emailSubject);
        }

        private void NotifyAll()
        {
            // GetProperties without flags returns the public properties, so every bindable
            // property is notified.
            System.Reflection.PropertyInfo[] propertyInfos = this.GetType().GetProperties();
            foreach(PropertyInfo property in propertyInfos)
            {
                this.NotifyPropertyChanged(property.Name);
            }
        }

        #endregion
    }
}
