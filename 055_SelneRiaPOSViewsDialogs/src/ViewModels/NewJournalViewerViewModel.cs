/*
 * Backs three point-of-sale dialogs: a journal viewer that pages through the stored receipts of
 * one batch, a receipt preview that pages through the current receipt, and a voucher lookup that
 * shows balances. The journal viewer is driven by a chain of reactions in its
 * NotifyPropertyChanged override. Loading journal IDs sets the count, moving the index loads a
 * journal, a new journal rebuilds the preview pages, and new pages reset the current page. Receipt
 * rendering goes through an IReceiptPrintService taken from the service provider. Printing,
 * emailing, searching and switching batches close the dialog first and then raise an event on
 * Transaction so the next dialog can take over.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Xml.Linq;

using SelneRia.POS.Core.BaseDialogs;
using SelneRia.POS.Core.Shared;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Commands;
using SelneRia.POS.Core.Shared.Contracts.Arguments;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Enumerations;

namespace SelneRia.POS.Views.Dialogs.ViewModels
{
    /// <summary>
    /// Shows one stored journal receipt at a time as preview pages and lets the user step through
    /// the receipts of one batch and through the pages of the current receipt. Navigation state
    /// lives in CurrentJournalIndex, which is 1-based into JournalIds, and CurrentPage, which is
    /// 1-based into PreviewPages.
    /// </summary>
    public class NewJournalViewerViewModel
        : RHDialogViewModelBase
    {
        #region Fields

        private UICommand moveToPageCommand;
        private UICommand searchCommand;
        private IReceiptPrintService receiptPrintService;
        private int totalJournals = 0;
        /// <summary>
        /// IDs of the journals in BatchNumber, filled in the background after the dialog loads;
        /// null until then.
        /// </summary>
        private List<int> journalIds = null;
        /// <summary>
        /// 1-based position into journalIds; it starts at 1 even before the IDs arrive.
        /// </summary>
        private int currentJournalIndex = 1;
        private int batchNumber = 0;
        /// <summary>
        /// 1-based page within previewPages; 0 until a journal is loaded.
        /// </summary>
        private int currentPage = 0;
        private int totalPage = 0;
        private IList<UIElement> previewPages = null;
        private UIElement currentPreviewPage = null;
        private IJournal journal = null;
        /// <summary>
        /// True when the current journal's receipt text contains a gift sub-template; this gates
        /// the gift print command.
        /// </summary>
        private bool isGiftReceipt = false;

        private UICommand moveToReceiptCommand;
        private UICommand printCommand;
        private UICommand printGiftReceiptCommand;
        private UICommand reprintWithTemplateCommand;
        private UICommand emailReceiptCommand;
        private UICommand selectBatchCommand;

        #endregion

        #region Public Properties

        public UICommand SearchCommand
        {
            get
            {
                return searchCommand ?? (searchCommand = new UICommand(this.ExecuteSearchCommand));
            }
        }
        public UICommand MoveToPageCommand
        {
            get
            {
                return moveToPageCommand
                    ?? (moveToPageCommand = new UICommand(ExecuteMoveToPageCommand, CanExecuteMoveToPageCommand));
            }
        }
        public UICommand MoveToReceiptCommand
        {
            get
            {
                return moveToReceiptCommand
                    ?? (moveToReceiptCommand = new UICommand(ExecuteMoveToReceiptCommand, CanExecuteMoveToReceiptCommand));
            }
        }
        public UICommand PrintCommand
        {
            get
            {
                return printCommand
                    ?? (printCommand = new UICommand(ExecutePrintCommand, CanExecutePrintCommand));
            }
        }
        public UICommand PrintGiftReceiptCommand
        {
            get
            {
                return printGiftReceiptCommand
                    ?? (printGiftReceiptCommand = new UICommand(ExecutePrintGiftReceiptCommand, CanExecutePrintGiftReceiptCommand));
            }
        }
        public UICommand ReprintWithTemplateCommand
        {
            get
            {
                return reprintWithTemplateCommand
                    ?? (reprintWithTemplateCommand = new UICommand(ExecuteReprintWithTemplateCommand, CanExecuteReprintWithTemplateCommand));
            }
        }
        public UICommand EmailReceiptCommand
        {
            get
            {
                return emailReceiptCommand
                    ?? (emailReceiptCommand = new UICommand(ExecuteEmailReceiptCommand, CanExecuteEmailReceiptCommand));
            }
        }
        public UICommand SelectBatchCommand
        {
            get
            {
                return selectBatchCommand
                    ?? (selectBatchCommand = new UICommand(this.ExecuteSelectBatchCommand));
            }
        }
        /// <summary>
        /// Resolved on first use and cached. It stays null when the provider has no
        /// IReceiptPrintService registered, and in that case it is looked up again on the next get.
        /// The preview and print paths check for null and do nothing without it.
        /// </summary>
        public IReceiptPrintService ReceiptPrintService
        {
            get
            {
                if (receiptPrintService == null)
                {
                    if (this.ServiceProvider.IsRegistered(typeof(IReceiptPrintService)))
                    {
                        receiptPrintService = this.ServiceProvider.GetService(typeof(IReceiptPrintService)) as IReceiptPrintService;
                    }
                }
                return receiptPrintService;
            }
        }

        /// <summary>
        /// Setting this loads JournalIds[value - 1] as the Journal, or clears Journal when the
        /// value is outside 1..TotalJournals; see NotifyPropertyChanged.
        /// </summary>
        public int CurrentJournalIndex
        {
            get { return currentJournalIndex; }
            set
            {
                if (currentJournalIndex != value)
                {
                    currentJournalIndex = value;
                    this.NotifyPropertyChanged("CurrentJournalIndex");
                }
            }
        }
        public int TotalJournals
        {
            get { return totalJournals; }
            set
            {
                if (totalJournals != value)
                {
                    totalJournals = value;
                    this.NotifyPropertyChanged("TotalJournals");
                }
            }
        }
        /// <summary>
        /// Assigning a new list recomputes TotalJournals. Changing the existing list in place
        /// raises nothing, because only a change of reference is detected.
        /// </summary>
        public List<int> JournalIds
        {
            get { return journalIds; }
            set
            {
                if (journalIds != value)
                {
                    journalIds = value;
                    this.NotifyPropertyChanged("JournalIds");
                }
            }
        }
        public int BatchNumber
        {
            get { return batchNumber; }
            set
            {
                if (batchNumber != value)
                {
                    batchNumber = value;
                    this.NotifyPropertyChanged("BatchNumber");
                }
            }
        }
        public int TotalPage
        {
            get { return totalPage; }
            set
            {
                if (totalPage != value)
                {
                    totalPage = value;
                    this.NotifyPropertyChanged("TotalPage");
                }
            }
        }
        public int CurrentPage
        {
            get { return currentPage; }
            set
            {
                if (currentPage != value)
                {
                    currentPage = value;
                    this.NotifyPropertyChanged("CurrentPage");
                }
            }
        }
        /// <summary>
        /// Assigning a list resets CurrentPage to 1 and recomputes TotalPage and CurrentPreviewPage
        /// in NotifyPropertyChanged.
        /// </summary>
        public IList<UIElement> PreviewPages
        {
            get { return previewPages; }
            set
            {
                if (previewPages != value)
                {
                    previewPages = value;
                    this.NotifyPropertyChanged("PreviewPages");
                }
            }
        }
        public UIElement CurrentPreviewPage
        {
            get { return currentPreviewPage; }
            set
            {
                if (currentPreviewPage != value)
                {
                    currentPreviewPage = value;
                    this.NotifyPropertyChanged("CurrentPreviewPage");
                }
            }
        }
        /// <summary>
        /// Assigning a different journal rebuilds the preview and refreshes the enabled state of
        /// the print, gift print, reprint and email commands.
        /// </summary>
        public IJournal Journal
        {
            get { return journal; }
            set
            {
                if (journal != value)
                {
                    journal = value;
                    this.NotifyPropertyChanged("Journal");
                }
            }
        }
        public bool IsGiftReceipt
        {
            get { return isGiftReceipt; }
            set
            {
                if (isGiftReceipt != value)
                {
                    isGiftReceipt = value;
                    this.NotifyPropertyChanged("IsGiftReceipt");
                }
            }
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// The argument is expected to be InitJournalViewerControlArgs. A positive JournalID opens
        /// that journal; otherwise the journal returned by Journal_GetLatestByBatchNumber for the
        /// batch is loaded.
        /// </summary>
        protected override void OnInit(InitRHDialogArgument argument)
        {
            base.OnInit(argument);

            InitJournalViewerControlArgs Args = argument as InitJournalViewerControlArgs;

            BatchNumber = Args.BatchNumber;
            if (Args.JournalID > 0)
            {
                Journal = Transaction.Journal_Get(Args.JournalID);
            }
            else
            {
                Journal = Transaction.Journal_GetLatestByBatchNumber(Args.BatchNumber);
            }
            if (Journal != null)
            {
                // Setting Journal above already rebuilt the preview through NotifyPropertyChanged;
                // this sets page 1 and builds the preview again from the loaded journal.
                CurrentPage = 1;
                BuildReceiptPreview();
            }
        }

        /// <summary>
        /// The base notification goes out first so bindings see the new value, then each case
        /// updates dependent state. The cases chain: JournalIds sets TotalJournals,
        /// CurrentJournalIndex sets Journal, Journal rebuilds PreviewPages, and PreviewPages sets
        /// CurrentPage. One assignment can therefore cascade through several properties.
        /// </summary>
        protected override void NotifyPropertyChanged(string propertyName)
        {
            base.NotifyPropertyChanged(propertyName);

            switch (propertyName)
            {
                case "PreviewPages":
                    // A new set of pages always starts at page 1.
                    CurrentPage = 1;
                    if (PreviewPages != null && Journal != null)
                    {
                        // Voucher transactions are limited to one page even if the service returns
                        // more. For example, a voucher journal with 3 preview pages gets TotalPage
                        // 1, so NEXT stays disabled.
                        TotalPage = (Journal.TransactionType == TransactionType.VoucherCash ||
                                            Journal.TransactionType == TransactionType.VoucherCheck ||
                                            Journal.TransactionType == TransactionType.VoucherCreditcard ||
                                            Journal.TransactionType == TransactionType.VoucherCreditcardLocal ||
                                            Journal.TransactionType == TransactionType.VoucherTransfer) ?
                                            1 : PreviewPages.Count;
                        // An empty page list leaves CurrentPreviewPage unchanged instead of
                        // indexing into it.
                        if (TotalPage > 0)
                        {
                            CurrentPreviewPage = PreviewPages[CurrentPage - 1];
                        }
                    }
                    MoveToPageCommand.NotifyCanExecuteChanged();
                    break;
                case "CurrentPage":
                    // The PREVIOUS and NEXT commands keep CurrentPage within 1..TotalPage, so
                    // CurrentPage - 1 is the 0-based list index.
                    if (PreviewPages != null && CurrentPage <= TotalPage)
                    {
                        CurrentPreviewPage = PreviewPages[CurrentPage - 1];
                    }
                    MoveToPageCommand.NotifyCanExecuteChanged();
                    break;
                case "Journal":
                    BuildReceiptPreview();

                    EmailReceiptCommand.NotifyCanExecuteChanged();
                    PrintCommand.NotifyCanExecuteChanged();
                    PrintGiftReceiptCommand.NotifyCanExecuteChanged();
                    ReprintWithTemplateCommand.NotifyCanExecuteChanged();
                    break;
                case "CurrentJournalIndex":
                    // With JournalIds [10, 11, 12], index 3 loads journal 12. An index of 0 or
                    // above TotalJournals clears Journal, which leaves the preview as it was
                    // because BuildReceiptPreview needs a journal.
                    if (CurrentJournalIndex > 0 && CurrentJournalIndex <= TotalJournals)
                    {
                        Journal = Transaction.Journal_Get(JournalIds[CurrentJournalIndex - 1]);
                    }
                    else
                    {
                        Journal = null;
                    }
                    MoveToReceiptCommand.NotifyCanExecuteChanged();
                    break;
                case "TotalJournals":
                    MoveToReceiptCommand.NotifyCanExecuteChanged();
                    break;
                case "JournalIds":
                    // A null list, including a result that failed the cast in GetAllJournalIDs,
                    // counts as zero journals and disables receipt navigation.
                    TotalJournals = JournalIds != null ? JournalIds.Count : 0;
                    break;
                default: break;
            }
        }

        protected override void OnDialogLoaded()
        {
            base.OnDialogLoaded();

            // Journal IDs are fetched only once the dialog is loaded, so receipt navigation stays
            // disabled until the background query finishes.
            GetAllJournalIDs();
        }

        /// <summary>
        /// Closing with false cancels the dialog; the transaction dashboard is also hidden if it is
        /// showing.
        /// </summary>
        protected override void OnExecuteCancelCommand(object parameter)
        {
            this.Close(false);

            if (TransactionViewModel.IsDashboardVisible)
            {
                TransactionViewModel.IsDashboardVisible = false;
            }
        }

        #endregion

        #region Command Methods

        /// <summary>
        /// Buttons pass their direction as the command parameter, and a null or blank parameter
        /// disables the button. PREVIOUS needs a page before the current one and NEXT a page after
        /// it; on page 2 of 2, only PREVIOUS is enabled.
        /// </summary>
        private bool CanExecuteMoveToPageCommand(object arg)
        {
            string CurrentButton = string.Empty;
            if (arg != null)
            {
                CurrentButton = arg.ToString();
            }

            if (string.IsNullOrWhiteSpace(CurrentButton))
            {
                return false;
            }

            switch (CurrentButton)
            {
                case "PREVIOUS":
                    return CurrentPage > 1;
                case "NEXT":
                    return CurrentPage < TotalPage;
                default: return false;
            }
        }
        private void ExecuteMoveToPageCommand(object arg)
        {
            string CurrentButton = string.Empty;
            if (arg != null)
            {
                CurrentButton = arg.ToString();
            }

            if (string.IsNullOrWhiteSpace(CurrentButton))
            {
                return;
            }

            switch (CurrentButton)
            {
                case "PREVIOUS":
                    // Math.Max and Math.Min clamp again, so the page stays in range even if the
                    // command runs without a prior CanExecute check.
                    CurrentPage = Math.Max(1, CurrentPage - 1);
                    break;
                case "NEXT":
                    CurrentPage = Math.Min(TotalPage, CurrentPage + 1);
                    break;
                default: break;
            }
        }

        /// <summary>
        /// Closes with a positive result, then asks the transaction layer to open the journal
        /// selection control.
        /// </summary>
        private void ExecuteSearchCommand(object parameter)
        {
            this.Close(true);
            Transaction.OnReceiptEvent_InvokeSelectJournalControl();
        }

        /// <summary>
        /// Receipt direction runs opposite to the index: PREVIOUS and FIRST move toward
        /// TotalJournals, while NEXT and LAST move toward 1. With 5 journals at index 1, only
        /// PREVIOUS and FIRST are enabled.
        /// </summary>
        private bool CanExecuteMoveToReceiptCommand(object arg)
        {
            string CurrentButton = string.Empty;
            if (arg != null)
            {
                CurrentButton = arg.ToString();
            }

            if (string.IsNullOrWhiteSpace(CurrentButton))
            {
                return false;
            }

            switch (CurrentButton)
            {
                case "PREVIOUS":
                case "FIRST":
                    return CurrentJournalIndex < TotalJournals;
                case "NEXT":
                case "LAST":
                    return CurrentJournalIndex > 1;
                default: return false;
            }
        }
        private void ExecuteMoveToReceiptCommand(object arg)
        {
            string CurrentButton = string.Empty;
            if (arg != null)
            {
                CurrentButton = arg.ToString();
            }

            if (string.IsNullOrWhiteSpace(CurrentButton))
            {
                return;
            }

            switch (CurrentButton)
            {
                // PREVIOUS raises the index by one, capped at TotalJournals. NEXT lowers it,
                // floored at 1. FIRST and LAST jump to the ends. Each change reloads Journal
                // through NotifyPropertyChanged.
                case "PREVIOUS":
                    CurrentJournalIndex = Math.Min(TotalJournals, CurrentJournalIndex + 1);
                    break;
                case "NEXT":
                    CurrentJournalIndex = Math.Max(1, CurrentJournalIndex - 1);
                    break;
                case "FIRST":
                    CurrentJournalIndex = TotalJournals;
                    break;
                case "LAST":
                    CurrentJournalIndex = 1;
                    break;
                default: break;
            }
        }

        /// <summary>
        /// Printing needs both a loaded journal and a resolved print service.
        /// </summary>
        private bool CanExecutePrintCommand(object arg)
        {
            return Journal != null && ReceiptPrintService != null;
        }
        private void ExecutePrintCommand(object arg)
        {
            if (Journal != null && ReceiptPrintService != null)
            {
                // The dialog closes before printing starts, and the choice of printer is left to
                // the select-printer dialog event.
                this.Close(true);
                // PrinterNumber is a string parsed with Int16.Parse, which throws on non-numeric
                // text; a null value falls back to printer 1. The third argument follows the
                // configuration option for marking journal receipts as duplicates.
                ReceiptPrintService.Init(journal.PrinterNumber != null ? Int16.Parse(journal.PrinterNumber) : 1, false, this.Configuration.ConfigurationOptions.General_MarkJournalReceiptsAsDuplicate);

                // IsGift is cleared on the journal object itself so the printer dialog prints the
                // regular receipt.
                Journal.IsGift = false;
                Transaction.OnReceiptEvent_InvokeSelectReceiptPrinterDialog(journal);
            }
        }

        private bool CanExecutePrintGiftReceiptCommand(object arg)
        {
            // The gift button is enabled only when the receipt template contains a gift
            // sub-template, as recorded in IsGiftReceipt.
            return Journal != null && IsGiftReceipt && ReceiptPrintService != null;
        }
        private void ExecutePrintGiftReceiptCommand(object arg)
        {
            if (Journal != null && ReceiptPrintService != null)
            {
                this.Close(true);
                // Same flow as a normal print, but the service is initialized for a gift receipt
                // and the journal is flagged IsGift before the printer dialog is raised. No
                // duplicate-marking option is passed here.
                ReceiptPrintService.Init(journal.PrinterNumber != null ? Int16.Parse(journal.PrinterNumber) : 1, true);
                Journal.IsGift = true;
                Transaction.OnReceiptEvent_InvokeSelectReceiptPrinterDialog(journal);
            }
        }

        private bool CanExecuteReprintWithTemplateCommand(object arg)
        {
            // Template reprint is offered only for these five transaction types; other journals,
            // such as vouchers, keep the button disabled.
            return Journal != null &&
                    (
                        Journal.TransactionType == TransactionType.Sales
                        || Journal.TransactionType == TransactionType.SalesReturn
                        || Journal.TransactionType == TransactionType.Recalls
                        || Journal.TransactionType == TransactionType.SalesOrder
                        || Journal.TransactionType == TransactionType.TipPayout
                    );
        }
        private void ExecuteReprintWithTemplateCommand(object arg)
        {
            if (Journal != null)
            {
                this.Close(true);
                // The reprint works from the journal ID alone; the print service is not needed on
                // this path.
                Transaction.Receipt_ReprintWithTemplate(Journal.ID);
            }
        }

        /// <summary>
        /// Enabled whenever a journal is loaded, but the execute handler also needs the print
        /// service and does nothing without it.
        /// </summary>
        private bool CanExecuteEmailReceiptCommand(object arg)
        {
            return Journal != null;
        }
        private void ExecuteEmailReceiptCommand(object arg)
        {
            if (Journal != null && ReceiptPrintService != null)
            {
                this.Close(true);
                int totalPages = 0;
                string xml = Journal.ReceiptText;
                // Only page 1 is rendered to HTML, using the transaction type name and the gift
                // flag, with the receipt XML passed by reference. The HTML and the journal ID then
                // go to the email event.
                string html = ReceiptPrintService.GetHtmlOnPage(1, ref xml, Journal.TransactionType.ToString(), IsGiftReceipt, true, out totalPages);
                Transaction.OnTransactionEvent_InvokeEmailJournal(Journal.ID, html);
            }
        }

        private void ExecuteSelectBatchCommand(object arg)
        {
            // Closes this viewer and opens the batch selection dialog, starting from the current
            // batch number.
            this.Close(true);
            Transaction.OnBatchEvent_InvokeSelectBatchDialog(BatchNumber);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Rebuilds the preview for Journal and returns without effect when either the journal or
        /// the print service is missing. The steps run in order: detect the gift template, set
        /// Journal.Number from ReferenceID, initialize the service for the printer, parse and
        /// date-correct the receipt XML, render the pages, then report the journal as viewed.
        /// </summary>
        private void BuildReceiptPreview()
        {
            if (Journal != null && ReceiptPrintService != null)
            {
                IsGiftReceipt = CheckReceiptTemplateIsGift(Journal);
                // Number is overwritten on the journal object itself, so later print and email
                // paths see the reference ID as its number.
                Journal.Number = Journal.ReferenceID.ToString();
                ReceiptPrintService.Init(journal.PrinterNumber != null ? Int16.Parse(journal.PrinterNumber) : 1, IsGiftReceipt, this.Configuration.ConfigurationOptions.General_MarkJournalReceiptsAsDuplicate);
                string receiptTemplate = Journal.ReceiptText;
                // XDocument.Parse throws XmlException when ReceiptText is not well-formed XML. The
                // exception propagates out of whichever property change triggered the rebuild.
                XDocument xdoc = XDocument.Parse(receiptTemplate);
                ReceiptPrintService.ValidateAndCorrectDateFormat(xdoc);
                // The corrected document is turned back into a string because GetPreview takes the
                // template as text.
                receiptTemplate = xdoc.ToString();
                // Assigning PreviewPages resets to page 1 and recomputes TotalPage.
                PreviewPages = ReceiptPrintService.GetPreview(receiptTemplate, Journal.TransactionType);

                // Raised on every rebuild, so viewing the same journal again reports it again.
                Transaction.OnReceiptEvent_InvokeJournalViewed(Journal.ReferenceID);
            }
        }

        /// <summary>
        /// Any transaction type other than Sales is never treated as a gift receipt. For Sales, the
        /// receipt counts as gift when a direct child of the XML root has local name SUB and a name
        /// attribute that contains "gift" in any letter case, for example &lt;SUB
        /// name="GiftFooter"/&gt;. SUB elements nested deeper are not searched.
        /// </summary>
        private bool CheckReceiptTemplateIsGift(IJournal journal)
        {
            if (journal != null && journal.TransactionType != TransactionType.Sales)
            { return false; }

            bool result = false;
            XDocument xdoc = XDocument.Parse(journal.ReceiptText);
            if (xdoc.Root != null)
            {
                XElement elem = xdoc.Root.Elements().FirstOrDefault(x => x.Name.LocalName == "SUB" && x.Attribute("name") != null && x.Attribute("name").Value.ToLower().Contains("gift"));
                if (elem != null) { result = true; }
            }

            return result;
        }

        private void GetAllJournalIDs()
        {
            // The ID query runs on a worker thread. RunWorkerCompleted is raised on the
            // synchronization context that started the worker, which is the UI thread when this is
            // called from OnDialogLoaded, so JournalIds and its cascade update bindings there.
            BackgroundWorker worker = new BackgroundWorker();
            worker.DoWork += (s, e) =>
            {
                e.Result = Transaction.Journal_GetAllIDByBatchNumber(BatchNumber);
            };
            worker.RunWorkerCompleted += (s, e) =>
            {
                // A result that is not a List<int> becomes null, which TotalJournals treats as
                // zero.
                JournalIds = e.Result as List<int>;
            };
            worker.RunWorkerAsync();
        }

        #endregion

    }

    /// <summary>
    /// Previews the receipt currently held by the print service, one page at a time, for the
    /// transaction type given at init. Unlike the journal viewer, it keeps currentPage and
    /// totalPage in plain fields and rebuilds the whole page list on every page move.
    /// </summary>
    public class NewReceiptPreviewViewModel
        : RHDialogViewModelBase
    {
        #region Fields

        private int pageWidth;
        private int currentPage = 1;
        private int totalPage = 0;
        private IReceiptPrintService receiptPrintService;
        private IList<UIElement> previewPages = null;
        private UIElement currentPreviewPage = null;
        private string htmlContent = string.Empty;

        private TransactionType currentTransactionType;

        #endregion

        /// <summary>
        /// The print service is resolved once, at construction. If it is not registered, every
        /// later preview call returns early and the dialog closes itself on load.
        /// </summary>
        public NewReceiptPreviewViewModel()
        {
            if (this.ServiceProvider.IsRegistered(typeof(IReceiptPrintService)))
            {
                receiptPrintService = this.ServiceProvider.GetService(typeof(IReceiptPrintService)) as IReceiptPrintService;
            }
        }

        #region Overriden Methods

        protected override void OnExecuteCancelCommand(object parameter)
        {
            base.Close(false);
        }

        #region Commands

        #region MoveToPageCommand

        private RelayCommand moveToPageCommand;
        public ICommand MoveToPageCommand
        {
            get
            {
                if (moveToPageCommand == null)
                {
                    moveToPageCommand = new RelayCommand(
                        new Action<object>(ExecuteMoveToPage),
                        new Predicate<object>(CanExecuteMoveToPage));
                }
                return moveToPageCommand;
            }
        }
        /// <summary>
        /// Only the exact string "Next" moves forward; any other parameter, including the empty
        /// string from OnPreviousPage, moves back. Moves past either end return without change, so
        /// a backward move on page 1 is ignored. Otherwise GetReceipt regenerates the page list and
        /// shows the new page.
        /// </summary>
        private void ExecuteMoveToPage(object parameter)
        {
            bool isNext = (Convert.ToString(parameter) == "Next");
            if (isNext && currentPage >= totalPage) { return; }
            if (!isNext && currentPage < 2) { return; }
            currentPage = isNext ? currentPage + 1 : currentPage - 1;
            GetReceipt();
        }
        /// <summary>
        /// Always enabled; bounds are enforced inside ExecuteMoveToPage and by the dedicated
        /// previous and next commands.
        /// </summary>
        private bool CanExecuteMoveToPage(object parameter)
        {
            return true;
        }

        #endregion

        #region PreviousPageCommand

        private RelayCommand previousPageCommand;

        public ICommand PreviousPageCommand
        {
            get
            {
                if (previousPageCommand == null)
                {
                    previousPageCommand = new RelayCommand(
                        new Action<object>(OnPreviousPage),
                        new Predicate<object>(CanExecutePreviousPage));
                }

                return previousPageCommand;
            }
        }
        public void OnPreviousPage(object parameter)
        {
            ExecuteMoveToPage("");
        }

        /// <summary>
        /// Enabled only for multi-page receipts past the first page.
        /// </summary>
        private bool CanExecutePreviousPage(object parameter)
        {
            return totalPage > 1 && currentPage > 1;
        }

        #endregion

        #region NextPageCommand

        private RelayCommand nextPageCommand;

        public ICommand NextPageCommand
        {
            get
            {
                if (nextPageCommand == null)
                {
                    nextPageCommand = new RelayCommand(
                        new Action<object>(OnNextPage),
                        new Predicate<object>(CanExecuteNextPage));
                }
                return nextPageCommand;
            }
        }

        public void OnNextPage(object parameter)
        {
            ExecuteMoveToPage("Next");
        }

        /// <summary>
        /// Enabled only for multi-page receipts before the last page, for example on page 2 of 3.
        /// </summary>
        private bool CanExecuteNextPage(object parameter)
        {
            return totalPage > 1 && currentPage < totalPage;
        }

        #endregion

        #endregion

        public string HtmlContent
        {
            get { return htmlContent; }
            set
            {
                if (htmlContent != value)
                {
                    htmlContent = value;
                    NotifyPropertyChanged("HtmlContent");
                }
            }
        }

        public int PageWidth
        {
            get { return pageWidth; }
            set
            {
                if (pageWidth != value)
                {
                    pageWidth = value;
                    NotifyPropertyChanged("PageWidth");
                }
            }
        }
        public IList<UIElement> PreviewPages
        {
            get { return previewPages; }
            set
            {
                if (previewPages != value)
                {
                    previewPages = value;
                    NotifyPropertyChanged("PreviewPages");
                }
            }
        }

        public UIElement CurrentPreviewPage
        {
            get { return currentPreviewPage; }
            set
            {
                if (currentPreviewPage != value)
                {
                    currentPreviewPage = value;
                    NotifyPropertyChanged("CurrentPreviewPage");
                }
            }
        }
        /// <summary>
        /// True when a print service exists and returns non-empty receipt XML; checked on load to
        /// decide whether the dialog stays open.
        /// </summary>
        public bool IsExistTemplate
        {
            get { return receiptPrintService != null && !string.IsNullOrEmpty(receiptPrintService.GetXmlReceipt()); }
        }

        #region Protected Methods

        /// <summary>
        /// Does nothing when the argument is not InitReceiptViewControlArgs. The transaction type
        /// is stored for later page rebuilds.
        /// </summary>
        protected override void OnInit(InitRHDialogArgument argument)
        {
            base.OnInit(argument);

            InitReceiptViewControlArgs Args = argument as InitReceiptViewControlArgs;

            if (Args != null)
            {

                currentTransactionType = Args.TransactionType;

                IReceiptHtmlWrapper receiptHtml;
                // X reports take their HTML wrapper from Receipt_HtmlForXReport. Other types
                // choose by printer number, and numbers other than 1 or 2 match no case.
                if (Args.TransactionType == TransactionType.XReport)
                {
                    receiptHtml = Transaction.Receipt_HtmlForXReport;
                }
                else
                {
                    switch (Args.PrinterNumber)
                    {
                        case 1:
                            receiptHtml = Transaction.Receipt_HtmlForPrinter1;
                            break;
                        case 2:
                            receiptHtml = Transaction.Receipt_HtmlForPrinter2;
                            break;
                        default: break;
                    }
                }
                // Builds the first preview right away, so pages exist before the dialog loads.
                GetReceipt();
            }
        }

        protected override void OnDialogLoaded()
        {
            base.OnDialogLoaded();

            // Without receipt XML there is nothing to preview, so the dialog closes itself with a
            // negative result.
            if (!IsExistTemplate)
            {
                this.Close(false);
            }
        }

        #endregion
        /// <summary>
        /// Renders all pages of the service's current XML receipt and shows the page at
        /// currentPage, with IsBusy raised during rendering. currentPage is clamped to the new
        /// count: page 3 with a 2-page result becomes page 2, and a 0-page result makes it 0 with
        /// no page shown.
        /// </summary>
        private void GetReceipt()
        {
            if (receiptPrintService == null) { return; }
            this.IsBusy = true;
            PreviewPages = receiptPrintService.GetPreview(receiptPrintService.GetXmlReceipt(), currentTransactionType);
            totalPage = PreviewPages.Count;
            currentPage = Math.Min(currentPage, totalPage);
            CurrentPreviewPage = totalPage > 0 ? PreviewPages[currentPage - 1] : null;
            this.IsBusy = false;
        }

        #endregion
    }

    /// <summary>
    /// Lookup dialog that finds vouchers by number and opens a balance information dialog for the
    /// chosen one.
    /// </summary>
    public class VoucherBalanceCheckViewModel : RHLookupDialogViewModelBase
    {
        private IVoucher _selectedVoucher;
        private ObservableCollection<IVoucher> _voucherCollection;

        /// <summary>
        /// The typed number is first normalized by Voucher_CheckVoucherNumber. The search box is
        /// rewritten only when the normalized form differs, and the search then uses the normalized
        /// value.
        /// </summary>
        protected override void OnExecuteSearchCommand()
        {
            base.OnExecuteSearchCommand();

            string formattedNumber = Transaction.Voucher_CheckVoucherNumber(SearchCriteria);
            if (formattedNumber != SearchCriteria)
            {
                SearchCriteria = formattedNumber;
            }

            SearchWithNumber(formattedNumber);
        }

        /// <summary>
        /// OK hands the selected voucher to the balance info dialog handler without closing this
        /// lookup.
        /// </summary>
        protected override void OnExecuteOkCommand(object parameter)
        {
            if (SelectedVoucher != null)
            {
                Transaction.OnVoucherEvent_InvokeBalanceInfoDialogHandler(SelectedVoucher);
            }
        }

        /// <summary>
        /// OK is enabled only while a voucher is selected.
        /// </summary>
        protected override bool OnCanExecuteOkCommand(object parameter)
        {
            return SelectedVoucher != null;
        }

        /// <summary>
        /// Cancel clears the selection before closing, then hides the transaction dashboard if it
        /// is showing.
        /// </summary>
        protected override void OnExecuteCancelCommand(object parameter)
        {
            SelectedVoucher = null;
            this.Close(false);

            if (TransactionViewModel.IsDashboardVisible)
            {
                TransactionViewModel.IsDashboardVisible = false;
            }
        }

        public VoucherBalanceCheckViewModel()
        {
            VoucherCollection = new ObservableCollection<IVoucher>();
        }

        /// <summary>
        /// Notifies on every assignment, even when the same voucher is set again.
        /// </summary>
        public IVoucher SelectedVoucher
        {
            get { return _selectedVoucher; }
            set
            {
                _selectedVoucher = value;
                NotifyPropertyChanged("SelectedVoucher");
            }
        }

        public ObservableCollection<IVoucher> VoucherCollection
        {
            get { return _voucherCollection; }
            set
            {
                _voucherCollection = value;
                NotifyPropertyChanged("VoucherCollection");
            }
        }

       

        #region Private Methods

        /// <summary>
        /// Replaces the whole collection with the lookup result. A non-empty result has its
        /// expiration dates standardized and its first voucher preselected, which enables OK. A
        /// null or empty result shows the not-found message and leaves the previous selection in
        /// place.
        /// </summary>
        private void SearchWithNumber(string number)
        {
            VoucherCollection = Transaction.Voucher_GetCollectionByNumber(number);

            if (VoucherCollection != null && VoucherCollection.Any())
            {
                StandardizeVoucherListWithCorrectExpirationDate(VoucherCollection);
                SelectedVoucher = VoucherCollection.First();
            }
            else
            {
                SelvaRel.Show(SharedConstants.VOUCHER_NOTFOUND, SharedConstants.GLOBAL_RMHPOS_TITLE, MessageBoxButton.OK, MessageBoxImage.Exclamation, false);
            }
        }

        /// <summary>
        /// When the configured VoucherExpirationDays is 0, ExpirationDate is set to null on each
        /// voucher object in the list; any other value leaves the dates untouched.
        /// </summary>
        private void StandardizeVoucherListWithCorrectExpirationDate(ObservableCollection<IVoucher> vouchers)
        {
            if (Transaction.Configuration.VoucherExpirationDays == 0)
            {
                foreach (IVoucher voucher in vouchers)
                {
                    voucher.ExpirationDate = null;
                }
            }
        }

        #endregion
    }
}
