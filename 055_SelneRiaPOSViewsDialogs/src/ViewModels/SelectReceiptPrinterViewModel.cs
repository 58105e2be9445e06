/*
 * Drives the dialog that sends a receipt to register printer 1, register printer 2 or the Windows
 * default printer. OnInit reads the init argument to choose between printing a journal's receipt
 * text and reprinting. On a reprint it loads the journals recorded for each printer, and in every
 * mode it builds the three printer choices with their enabled state. OnExecuteOkCommand routes by
 * mode and by the selected choice's Description to the receipt print service, raises the
 * transaction's printed event, closes the dialog and, outside plain reprints, opens the journal
 * viewer. OnInit must run before OK, since it resolves the print service and fills the journals.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Linq;
using SelneRia.POS.Core.BaseDialogs;
using SelneRia.POS.Core.Shared;
using SelneRia.POS.Core.Shared.BaseClasses;
using Enumerations = SelneRia.POS.Core.Shared.Enumerations;
using SelneRia.POS.Core.Shared.Contracts.Arguments;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Services;
using SelneRia.POS.Core.Shared.Service.Logging;
using SelneRia.POS.Resources;
using System.Collections.ObjectModel;

namespace SelneRia.POS.Views.Dialogs.ViewModels
{
    public class SelectReceiptPrinterViewModel : RHDialogViewModelBase
    {
        /// <summary>
        /// Service locator used to resolve the receipt print service and to check that a
        /// transaction is registered before the printed event is raised.
        /// </summary>
        ServiceProvider serviceProvider = ServiceProvider.Instance;
        #region Variables
        /// <summary>
        /// Resolved in OnInit; every print path in OnExecuteOkCommand goes through it.
        /// </summary>
        private IReceiptPrintService printService;
        private List<ReceiptPrinterModel> _printersItemSource;
        private ReceiptPrinterModel selectedPrinterModel;
        private Enumerations.TransactionType _transactionType;
        /// <summary>
        /// Receipt text taken from the journal in non-reprint mode and passed to the print service
        /// unchanged.
        /// </summary>
        private string _xmlValue;
        private bool _isGift;
        private bool _isReprint;
        /// <summary>
        /// Journal rows for the same transaction recorded for printer 1 and printer 2. They are
        /// filled only in reprint mode and are null when no such row exists.
        /// </summary>
        private IJournal _journalForPrinter1;
        private IJournal _journalForPrinter2;
        private int _transactionNumber;
        private ObservableCollection<IReceipt> _receiptCollection;
        /// <summary>
        /// When true together with IsRePrint, the reprint rebuilds the receipt from
        /// SelectedReceiptTemplate instead of using the stored receipt text.
        /// </summary>
        private bool _isSelectTemplate;
        private IReceipt _selectedReceiptTemplate;
        /// <summary>
        /// Backing field of JournalID; OnExecuteOkCommand and OnInit read it directly as well as
        /// through the property.
        /// </summary>
        private int journalID;
        #endregion

        #region Constructors
        public SelectReceiptPrinterViewModel()
        {
        }
        #endregion

        #region Propterties

        public List<ReceiptPrinterModel> PrintersItemSource
        {
            get { return _printersItemSource; }
            set
            {
                _printersItemSource = value;
                NotifyPropertyChanged("PrintersItemSource");
            }
        }

        /// <summary>
        /// Choice bound to the printer list. Its Description, not its reference, decides the print
        /// route.
        /// </summary>
        public ReceiptPrinterModel SelectedPrinterModel
        {
            get { return selectedPrinterModel; }
            set
            {
                selectedPrinterModel = value;
                NotifyPropertyChanged("SelectedPrinterModel");
            }
        }

        public Enumerations.TransactionType TransactionType
        {
            get { return _transactionType; }
            set { _transactionType = value; }
        }

        public bool IsGift
        {
            get { return _isGift; }
            set { _isGift = value; }
        }

        public string XmlValue
        {
            get { return _xmlValue; }
            set { _xmlValue = value; }
        }

        public bool IsRePrint
        {
            get { return _isReprint; }
            set { _isReprint = value; }
        }

        public ObservableCollection<IReceipt> ReceiptCollection
        {
            get { return _receiptCollection; }
            set
            {
                if (_receiptCollection != value)
                {
                    _receiptCollection = value;
                    this.NotifyPropertyChanged("ReceiptCollection");
                }
            }
        }


        public bool IsSelectTemplate
        {
            get { return _isSelectTemplate; }
            set
            {
                if (_isSelectTemplate != value)
                {
                    _isSelectTemplate = value;
                    this.NotifyPropertyChanged("IsSelectTemplate");
                }
            }
        }

        public IReceipt SelectedReceiptTemplate
        {
            get { return _selectedReceiptTemplate; }
            set
            {
                if (_selectedReceiptTemplate != value)
                {
                    _selectedReceiptTemplate = value;
                    this.NotifyPropertyChanged("SelectedReceiptTemplate");
                }
            }
        }
        public int JournalID
        {
            get { return journalID; }
            set
            {
                if (journalID != value)
                {
                    journalID = value;
                    this.NotifyPropertyChanged("JournalID");
                }
            }
        }

        public int TransactionNumber
        {
            get { return _transactionNumber; }
            set { _transactionNumber = value; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Prints by one of three paths. A plain reprint sends the stored receipt text of the
        /// selected printer's journal. A template reprint re-renders the journal given by journalID
        /// with the template matching its transaction type. Otherwise XmlValue is printed as a new
        /// receipt. Exceptions are logged and swallowed, so a failure before Close leaves the
        /// dialog open.
        /// </summary>
        protected override void OnExecuteOkCommand(object parameter)
        {
            IJournal _journal = null;
            try
            {
                // Plain reprint: each branch raises the before-reprint event first. It then
                // initialises the service with the printer number, the gift flag and the option to
                // mark journal receipts as duplicates, and prints that journal's receipt text.
                // Nothing is printed when the chosen printer has no journal.
                if (IsRePrint && !IsSelectTemplate)
                {
                    //reprint
                    if (SelectedPrinterModel.Description == SharedConstants.RECEIPT_ACTION_RECEIPTPRINTER2_MESSAGE)
                    {
                        if (_journalForPrinter2 != null)
                        {
                            Transaction.OnReceiptEvent_BeforeReprint(_journalForPrinter2);

                            printService.Init(2, IsGift, Configuration.ConfigurationOptions.General_MarkJournalReceiptsAsDuplicate);
                            // The last argument is true only when printer 2 is configured as an
                            // HTML printer.
                            printService.PrintReceiptToPrinter(Configuration.Register.Printer2Name, Configuration.Register.Printer2Type, _journalForPrinter2.ReceiptText, _journalForPrinter2.TransactionType, IsGift, Configuration.Register.Printer2Type == Enumerations.PrinterType.HTML);
                        }
                    }
                    else if (SelectedPrinterModel.Description == SharedConstants.RECEIPT_ACTION_RECEIPTPRINTER1_MESSAGE)
                    {
                        if (_journalForPrinter1 != null)
                        {
                            Transaction.OnReceiptEvent_BeforeReprint(_journalForPrinter1);

                            printService.Init(1, IsGift, Configuration.ConfigurationOptions.General_MarkJournalReceiptsAsDuplicate);
                            printService.PrintReceiptToPrinter(Configuration.Register.Printer1Name, Configuration.Register.Printer1Type, _journalForPrinter1.ReceiptText, _journalForPrinter1.TransactionType, IsGift, Configuration.Register.Printer1Type == Enumerations.PrinterType.HTML);
                        }
                    }
                    else
                    {
                        //print to window printer
                        string defaultWindowsPrinterName = GetDefaultWindowPrinterName();
                        // With no Windows default printer found, the reprint falls back to
                        // register printer 1's name while still rendering as HTML.
                        if (string.IsNullOrEmpty(defaultWindowsPrinterName))
                        {
                            defaultWindowsPrinterName = Configuration.Register.Printer1Name;
                        }
                        // The Windows printer route reuses printer 1's journal, so it prints
                        // nothing when printer 1 has no journal for this transaction.
                        if (_journalForPrinter1 != null)
                        {
                            Transaction.OnReceiptEvent_BeforeReprint(_journalForPrinter1);
                            printService.Init(1, IsGift, Configuration.ConfigurationOptions.General_MarkJournalReceiptsAsDuplicate);
                            printService.PrintReceiptToPrinter(defaultWindowsPrinterName, Enumerations.PrinterType.HTML, _journalForPrinter1.ReceiptText, _journalForPrinter1.TransactionType, IsGift, true);
                        }
                    }
                }
                else if (IsRePrint && IsSelectTemplate)
                {
                    // A template reprint needs a stored journal ID. With 0 or less nothing is
                    // printed, but the printed event, Close and journal viewer steps below still
                    // run.
                    if (journalID > 0)
                    {
                        _journal = Transaction.Journal_Get(journalID);

                        if (_journal != null)
                        {
                            string ReceiptTemplateContent = GetReceiptTemplateContentByTransactionType(_journal.TransactionType, SelectedReceiptTemplate);
                            // An empty template for this transaction type ends the method without
                            // closing the dialog; a warning is shown only for sales.
                            if (!string.IsNullOrEmpty(ReceiptTemplateContent))
                            {
                                IJournal _newJournal = null;

                                // These defaults serve the Windows printer route: printer number 1
                                // and HTML type.
                                short _printerNumber = 1;
                                string _printerName = "";
                                Enumerations.PrinterType _printerType = Enumerations.PrinterType.HTML;

                                if (SelectedPrinterModel.Description == SharedConstants.RECEIPT_ACTION_RECEIPTPRINTER1_MESSAGE)
                                {
                                    _printerName = Configuration.Register.Printer1Name;
                                    _printerType = Configuration.Register.Printer1Type;
                                    _newJournal = _journalForPrinter1;
                                    _printerNumber = 1;
                                }
                                else if (SelectedPrinterModel.Description == SharedConstants.RECEIPT_ACTION_RECEIPTPRINTER2_MESSAGE)
                                {
                                    _printerName = Configuration.Register.Printer2Name;
                                    _printerType = Configuration.Register.Printer2Type;
                                    _newJournal = _journalForPrinter2;
                                    _printerNumber = 2;
                                }
                                else
                                {
                                    //print to window printer
                                    _printerName = GetDefaultWindowPrinterName();
                                    if (string.IsNullOrEmpty(_printerName))
                                    {
                                        _printerName = Configuration.Register.Printer1Name;
                                    }
                                }
                                // When the selected printer has no journal of its own, as on the
                                // Windows printer route, the journal loaded by ID is reprinted.
                                if (_newJournal == null)
                                {
                                    _newJournal = _journal;
                                }
                                // The before-reprint event always receives the journal loaded by
                                // ID, including when a printer-specific journal is the one
                                // reprinted.
                                Transaction.OnReceiptEvent_BeforeReprint(_journal);
                                // Sets the journal's TransactionNumber to its ReferenceID before
                                // the journal is handed to the service.
                                _newJournal.TransactionNumber = _newJournal.ReferenceID;
                                printService.InitReprintWithTemplate(_newJournal, _printerNumber, IsGift, ReceiptTemplateContent);
                                printService.Reprint_PrintReceiptToPrinter(_printerName, _printerType, _printerNumber, IsGift, false);
                            }
                            else
                            {
                                if (_journal.TransactionType == Enumerations.TransactionType.Sale)
                                {
                                    SelvaRel.Show(SharedConstants.TRANSACTION_ACTION_RECEIPTTEMPLATEMISSING_PROMPT, SharedConstants.GLOBAL_RMHPOS_TITLE, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Warning);

                                }
                                return;
                            }
                        }
                    }

                }
                else if (SelectedPrinterModel.Description == SharedConstants.RECEIPT_ACTION_RECEIPTPRINTER1_MESSAGE)
                {
                    // New print paths send XmlValue with the transaction type and gift flag
                    // captured in OnInit.
                    printService.PrintReceiptToPrinter(Configuration.Register.Printer1Name, Configuration.Register.Printer1Type, XmlValue, TransactionType, IsGift);
                }
                else if (SelectedPrinterModel.Description == SharedConstants.RECEIPT_ACTION_RECEIPTPRINTER2_MESSAGE)
                {
                    printService.PrintReceiptToPrinter(Configuration.Register.Printer2Name, Configuration.Register.Printer2Type, XmlValue, TransactionType, IsGift);
                }
                else
                {
                    //print to window printer
                    string defaultWindowsPrinterName = GetDefaultWindowPrinterName();
                    // Unlike the reprint paths, a new print with no Windows default printer prints
                    // nothing and has no printer 1 fallback. The printed event and Close below
                    // still run.
                    if (!string.IsNullOrEmpty(defaultWindowsPrinterName))
                    {
                        printService.PrintReceiptToPrinter(defaultWindowsPrinterName, Enumerations.PrinterType.HTML, XmlValue, TransactionType, IsGift, true);
                    }
                }

                // Raised for every path that reaches this point, reprints included, with
                // TransactionNumber. In reprint mode OnInit does not set that property, so it
                // keeps its earlier value.
                if (serviceProvider.IsRegistered(typeof(ITransaction))) // Check ITransaction is registered
                {
                    if (Transaction != null)
                    {
                        Transaction.OnReceiptEvent_Printed(TransactionNumber);
                    }
                }

                Close(true);

                // The journal viewer opens after new prints and template reprints, not after plain
                // reprints. Its batch number comes from the journal when one is found, otherwise
                // from the current batch.
                if (!IsRePrint || (IsRePrint && IsSelectTemplate))
                {
                    if (_journal == null)
                    {
                        _journal = Transaction.Journal_Get(journalID);
                    }
                    Transaction.OnTransactionEvent_InvokeJournalViewerDialog(JournalID, _journal != null ? _journal.BatchNumber : Transaction.BatchCurrent.BatchNumber);
                }
            }
            catch (Exception ex)
            {
                Logger.WriteException(ex);
            }
        }

        /// <summary>
        /// OK is available once any printer choice with a non-empty Description is selected.
        /// </summary>
        protected override bool OnCanExecuteOkCommand(object parameter)
        {
            return !string.IsNullOrEmpty(selectedPrinterModel?.Description);
        }

        /// <summary>
        /// Walks the installed printers with one reused PrinterSettings and returns the name
        /// flagged as default. If none is flagged, it returns an empty string, which callers treat
        /// as not found.
        /// </summary>
        private static string GetDefaultWindowPrinterName()
        {
            var defaultPrinter = "";
            var fullPrinterNames = PrinterSettings.InstalledPrinters;
            var p = new PrinterSettings();
            foreach (string printer in fullPrinterNames)
            {
                p.PrinterName = printer;
                if (p.IsDefaultPrinter)
                {
                    defaultPrinter = printer;
                }
            }

            return defaultPrinter;
        }


        /// <summary>
        /// Cancel closes with a false result. After a new print the journal viewer still opens for
        /// the current batch, while a cancelled reprint just closes.
        /// </summary>
        protected override void OnExecuteCancelCommand(object parameter)
        {
            Close(false);
            //invoke journal viewer
            if (!IsRePrint)
                Transaction.OnTransactionEvent_InvokeJournalViewerDialog(JournalID, Transaction.BatchCurrent.BatchNumber);
        }

        /// <summary>
        /// Sets the mode from the argument type. InitSelectReceiptPrinterControlArgs copies type,
        /// text, gift flag, reference ID and journal ID from the supplied journal for a new print.
        /// InitSelectReceiptPrinterControlForReprintArgs gives reprint mode with a journal ID and
        /// template flag. Any other argument leaves the earlier values in place.
        /// </summary>
        protected override void OnInit(InitRHDialogArgument argument)
        {
            base.OnInit(argument);

            var model = argument as InitSelectReceiptPrinterControlArgs;

            if (model != null)
            {
                IsRePrint = false;
                TransactionType = model.Journal.TransactionType;
                XmlValue = model.Journal.ReceiptText;
                IsGift = model.Journal.IsGift;
                TransactionNumber = model.Journal.ReferenceID;
                JournalID = model.Journal.ID;
                IsSelectTemplate = false;
            }
            else
            {
                var isReprintModel = argument as InitSelectReceiptPrinterControlForReprintArgs;
                if (isReprintModel != null)
                {
                    IsRePrint = true;
                    IsGift = isReprintModel.IsGift;
                    JournalID = isReprintModel.JournalID;
                    IsSelectTemplate = isReprintModel.IsSelectTemplate;
                }
            }
            if (IsSelectTemplate)
            {
                // Receipt templates are loaded only when the user is to pick one.
                ReceiptCollection = Transaction.Receipt_GetAll();
            }
            printService = (IReceiptPrintService)serviceProvider.GetService(typeof(IReceiptPrintService));

            PrintersItemSource = new List<ReceiptPrinterModel>();
            var printer1Receipt = new ReceiptPrinterModel();
            var printer2Receipt = new ReceiptPrinterModel();
            var windowPrinter = new ReceiptPrinterModel();
            printer1Receipt.Description = SharedConstants.RECEIPT_ACTION_RECEIPTPRINTER1_MESSAGE;
            // Register printers are offered only when their names are configured; the Windows
            // printer is always enabled.
            printer1Receipt.IsEnabled = !string.IsNullOrWhiteSpace(Configuration.Register.Printer1Name);
            printer2Receipt.Description = SharedConstants.RECEIPT_ACTION_RECEIPTPRINTER2_MESSAGE;
            printer2Receipt.IsEnabled = !string.IsNullOrWhiteSpace(Configuration.Register.Printer2Name);
            windowPrinter.Description = SharedConstants.RECEIPT_ACTION_WINDOWPRINTER_MESSAGE;
            windowPrinter.IsEnabled = true;
            //Get journal for Reprint option
            if (IsRePrint)
            {
                IJournal journalForReprint;
                // A journal ID of 0 or less means the latest journal of the current batch is
                // reprinted.
                if (JournalID > 0)
                {
                    journalForReprint = Transaction.Journal_Get(journalID);
                }
                else
                {
                    journalForReprint = Transaction.Journal_GetLatestByBatchNumber(Transaction.BatchCurrent.BatchNumber);
                }

                if (journalForReprint != null)
                {
                    // Fetches all journals for the transaction's type and reference ID. The
                    // per-printer rows are picked by their PrinterNumber strings "1" and "2", and
                    // a printer without a row is disabled.
                    var journalCollection = Transaction.Journal_GetCollectionByReferenceId(journalForReprint.TransactionType, journalForReprint.ReferenceID);

                    _journalForPrinter1 = journalCollection.FirstOrDefault(o => o.PrinterNumber == "1");
                    if (_journalForPrinter1 == null)
                    {
                        printer1Receipt.IsEnabled = false;
                    }
                    _journalForPrinter2 = journalCollection.FirstOrDefault(o => o.PrinterNumber == "2");
                    if (_journalForPrinter2 == null)
                    {
                        printer2Receipt.IsEnabled = false;
                    }
                }
            }

            // Order is fixed: printer 1, printer 2, then the Windows printer.
            PrintersItemSource.Add(printer1Receipt);
            PrintersItemSource.Add(printer2Receipt);
            PrintersItemSource.Add(windowPrinter);
        }

        /// <summary>
        /// Maps a transaction type to the template text used for it. PickUp uses the work order
        /// template, Void and Return share the cancel template, and XChange, XReport, ZChange and
        /// ZReport share the report template. Any unlisted type falls back to the sale template. A
        /// null or empty result makes the caller stop the reprint.
        /// </summary>
        private string GetReceiptTemplateContentByTransactionType(Enumerations.TransactionType transactionType, IReceipt receiptTemplate)
        {
            string receiptContent = "";
            switch (transactionType)
            {
                case Enumerations.TransactionType.Sale:
                    receiptContent = receiptTemplate.TemplateSale;
                    break;
                case Enumerations.TransactionType.PosterWorkOrder:
                    receiptContent = receiptTemplate.TemplateWorkOrder;
                    break;
                case Enumerations.TransactionType.Quote:
                    receiptContent = receiptTemplate.TemplateQuote;
                    break;
                case Enumerations.TransactionType.PickUp:
                    receiptContent = receiptTemplate.TemplateWorkOrder;
                    break;
                case Enumerations.TransactionType.Layaway:
                    receiptContent = receiptTemplate.TemplateLayaway;
                    break;
                case Enumerations.TransactionType.Drop:
                    receiptContent = receiptTemplate.TemplateDrop;
                    break;
                case Enumerations.TransactionType.PaidOut:
                    receiptContent = receiptTemplate.TemplatePayout;
                    break;
                case Enumerations.TransactionType.Void:
                    receiptContent = receiptTemplate.TemplateCancel;
                    break;
                case Enumerations.TransactionType.Return:
                    receiptContent = receiptTemplate.TemplateCancel;
                    break;
                case Enumerations.TransactionType.Payment:
                    receiptContent = receiptTemplate.TemplatePayment;
                    break;
                case Enumerations.TransactionType.XChange:
                    receiptContent = receiptTemplate.TemplateReport;
                    break;
                case Enumerations.TransactionType.XReport:
                    receiptContent = receiptTemplate.TemplateReport;
                    break;
                case Enumerations.TransactionType.ZChange:
                    receiptContent = receiptTemplate.TemplateReport;
                    break;
                case Enumerations.TransactionType.ZReport:
                    receiptContent = receiptTemplate.TemplateReport;
                    break;
                default:
                    receiptContent = receiptTemplate.TemplateSale;
                    break;
            }
            return receiptContent;
        }

        #endregion
    }

    #region Receipt Printer object

#pragma warning disable S101 // Types should be named in PascalCase
    /// <summary>
    /// One entry of the printer choice list. Description is compared with the shared printer
    /// message constants to pick the print route, so an entry matching neither printer constant
    /// goes to the Windows printer. IsEnabled marks whether the choice can be used.
    /// </summary>
    public class ReceiptPrinterModel : BaseValidationModel
#pragma warning restore S101 // Types should be named in PascalCase
    {
        #region Variables
        private string _description;
        private bool _isEnabled;
        #endregion

        #region Properties
        public string Description
        {
            get { return _description; }
            set
            {
                _description = value;
                NotifyPropertyChanged("Description");
            }
        }

        public bool IsEnabled
        {
            get { return _isEnabled; }
            set
            {
                _isEnabled = value;
                NotifyPropertyChanged("IsEnabled");
            }
        }
        #endregion
    }
    #endregion
}
