/*
 * Backs a paged receipt preview. The constructor pulls the shared transaction and transaction view
 * model from the service locator. One of the Init overloads then loads the HTML to show. The
 * paging commands move a one-based page cursor through the chosen printer's HtmlPages list and put
 * that page into HtmlContent. Init(int) is the only overload that sets the page count and the
 * printer number that paging later reads, so paging works only after it. Cancel closes the dialog
 * with a false result and hides the dashboard if it is shown.
 */
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Commands;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Contracts.ViewModels;
using SelneRia.POS.Core.Shared.Services;
using System;
using System.Linq;
using System.Windows.Input;

namespace SelneRia.POS.Views.Dialogs.ViewModels
{
#pragma warning disable S101
    public class ReceiptPreViewViewModel : BaseViewModel
#pragma warning restore S101
    {
        /// <summary>
        /// Process-wide service locator, used only in the constructor to resolve the transaction
        /// objects.
        /// </summary>
        ServiceProvider serviceProvider = ServiceProvider.Instance;
        #region Variables

        /// <summary>
        /// Number of HTML pages for the selected printer. It stays 0 unless Init(int) found pages,
        /// which keeps the Previous and Next commands disabled.
        /// </summary>
        private int _totalPage;
        /// <summary>
        /// One-based index of the page shown; GetHtml reads HtmlPages[_currentPage - 1].
        /// </summary>
        private int _currentPage = 1;
        /// <summary>
        /// Printer chosen in Init(int). GetHtml only handles printers 1 and 2, so any other value
        /// leaves HtmlContent unchanged when paging.
        /// </summary>
        private int _printerNumber;
        private string _htmlContent = string.Empty;

        #endregion Variables

        #region Constructors

        public ReceiptPreViewViewModel()
        {
            // Each dependency is resolved only when registered, so either property may stay null.
            // Init and ExecuteCancel use them directly, so they need these registrations.
            if(serviceProvider.IsRegistered(typeof(ITransaction)))
            {
                Transaction = (ITransaction)serviceProvider.GetService(typeof(ITransaction));
            }

            if (serviceProvider.IsRegistered(typeof(ITransactionViewModel)))
            {
                TransactionViewModel = (ITransactionViewModel)serviceProvider.GetService(typeof(ITransactionViewModel));
            }
        }

        #endregion Constructors

        #region Commands

        #region Move to page Command

        RelayCommand moveToPageCommand;
        public ICommand MoveToPageCommand
        {
            get
            {
                if (moveToPageCommand == null)
                {
                    moveToPageCommand = new RelayCommand(
                        param => ExecuteMoveToPage(param),
                        param => CanExecuteMoveToPage(param));
                }
                return moveToPageCommand;
            }
        }

        /// <summary>
        /// Shared paging step: the parameter "Next" moves forward, and any other value moves back,
        /// including the empty string sent by OnPreviousPage. Bounds are checked here as well as in
        /// the CanExecute methods because MoveToPageCommand always reports itself executable.
        /// </summary>
        private void ExecuteMoveToPage(object parameter)
        {
            var isNextPage = Convert.ToString(parameter) == "Next";
            // Example: with 3 pages, Next on page 3 returns without change, while Next on page 2
            // moves to page 3 and loads HtmlPages[2].
            if (isNextPage && _currentPage >= _totalPage)
            {
                return;
            }

            // Going back from page 1 is ignored, so the cursor does not drop below 1 through this
            // method.
            if (!isNextPage && _currentPage < 2)
            {
                return;
            }

            _currentPage = isNextPage ? ++_currentPage : --_currentPage;

            GetHtmlReceipt();
        }

        private bool CanExecuteMoveToPage(object parameter)
        {
            return true;
        }
        #endregion

        #region Cancel Command

        RelayCommand cancelCommand;
        public ICommand CancelCommand
        {
            get
            {
                if (cancelCommand == null)
                {
                    cancelCommand = new RelayCommand(
                        param => ExecuteCancel(param),
                        param => CanExecuteCancel(param));
                }
                return cancelCommand;
            }
        }

        private void ExecuteCancel(object parameter)
        {
            Close(false);

            if (TransactionViewModel.IsDashboardVisible)
            {
                TransactionViewModel.IsDashboardVisible = false;
            }
        }

        private bool CanExecuteCancel(object parameter)
        {
            return true;
        }

        #endregion Cancel Command

        #region Previous Page Command

        RelayCommand previousPageCommand;
        /// <summary>
        /// Created lazily on first access and reused afterwards; the ?? keeps the same command
        /// instance for bindings.
        /// </summary>
        public ICommand PreviousPageCommand => previousPageCommand = previousPageCommand ??
                    new RelayCommand(OnPreviousPage, CanExecutePreviousPage);

        public void OnPreviousPage(object parameter)
        {
            ExecuteMoveToPage("");
        }

        private bool CanExecutePreviousPage(object parameter)
        {
            // Enabled only for multi-page receipts when the first page is not showing.
            return _totalPage > 1 && _currentPage > 1;
        }

        #endregion Previous Page Command

        #region Next Page Command

        RelayCommand nextPageCommand;
        public ICommand NextPageCommand => nextPageCommand = nextPageCommand ??
                    new RelayCommand(OnNextPage, CanExecuteNextPage);

        public void OnNextPage(object parameter)
        {
            ExecuteMoveToPage("Next");
        }

        private bool CanExecuteNextPage(object parameter)
        {
            // Enabled only for multi-page receipts before the last page; with 3 pages, page 2
            // gives true and page 3 gives false.
            return _totalPage > 1 && _currentPage < _totalPage;
        }

        #endregion Next Page Command

        #endregion Commands

        #region Propterties

        public ITransaction Transaction
        {
            get;
            set;
        }

        public ITransactionViewModel TransactionViewModel
        {
            get;
            set;
        }

        public string HtmlContent
        {
            get { return _htmlContent; }

            set
            {
                _htmlContent = value;
                NotifyPropertyChanged("HtmlContent");
            }
        }

        private int _pageWidth;
        public int PageWidth
        {
            get { return _pageWidth; }
            set
            {
                _pageWidth = value;
                NotifyPropertyChanged("PageWidth");
            }
        }

        private bool _isBusy;
        public bool IsBusy
        {
            get { return _isBusy; }
            set
            {
                _isBusy = value;
                NotifyPropertyChanged("IsBusy");
            }
        }

        #endregion Propterties

        /// <summary>
        /// Loads page one of printer 1's or printer 2's HTML receipt, records the page count and
        /// page width, and remembers the printer number for later paging. With no pages,
        /// HtmlContent is cleared and the previous page count and width stay as they were. Printer
        /// numbers other than 1 and 2 change only _printerNumber.
        /// </summary>
        public void Init(int printerNumber)
        {
            _printerNumber = printerNumber;
            switch (printerNumber)
            {
                case 1:
                    if (Transaction.Receipt_HtmlForPrinter1.HtmlPages.Any())
                    {
                        HtmlContent = Transaction.Receipt_HtmlForPrinter1.HtmlPages.FirstOrDefault();
                        _totalPage = Transaction.Receipt_HtmlForPrinter1.HtmlPages.Count();
                        PageWidth = Transaction.Receipt_HtmlForPrinter1.PageWidth;
                    }
                    else
                    {
                        HtmlContent = string.Empty;
                    }
                    break;
                case 2:
                    if (Transaction.Receipt_HtmlForPrinter2.HtmlPages.Any())
                    {
                        HtmlContent = Transaction.Receipt_HtmlForPrinter2.HtmlPages.FirstOrDefault();
                        _totalPage = Transaction.Receipt_HtmlForPrinter2.HtmlPages.Count();
                        PageWidth = Transaction.Receipt_HtmlForPrinter2.PageWidth;
                    }
                    else
                    {
                        HtmlContent = string.Empty;
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Shows caller-supplied HTML directly. It sets neither page count nor printer, so paging
        /// stays disabled unless an earlier Init(int) set them.
        /// </summary>
        public void Init(string htmlContent, int pageWidth)
        {
            HtmlContent = htmlContent;
            PageWidth = pageWidth;
        }

        /// <summary>
        /// Shows the first page of the X report HTML. The page count is left as it was, so paging
        /// depends on any earlier Init(int).
        /// </summary>
        public void Init()
        {
            if (Transaction.Receipt_HtmlForXReport.HtmlPages.Any())
            {
                HtmlContent = Transaction.Receipt_HtmlForXReport.HtmlPages.FirstOrDefault();
                PageWidth = Transaction.Receipt_HtmlForXReport.PageWidth;
            }
            else
            {
                HtmlContent = string.Empty;
            }
        }
        #region Helper
        /// <summary>
        /// Flags IsBusy around the synchronous page swap so bound views can react to the change.
        /// </summary>
        private void GetHtmlReceipt()
        {
            IsBusy = true;
            GetHtml();
            IsBusy = false;
        }
        /// <summary>
        /// Copies the page at the current cursor into HtmlContent for the printer chosen in
        /// Init(int). ExecuteMoveToPage keeps the cursor within 1.._totalPage before calling it.
        /// </summary>
        private void GetHtml()
        {
            switch (_printerNumber)
            {
                case 1:
                    if (Transaction.Receipt_HtmlForPrinter1.HtmlPages.Any())
                    {
                        HtmlContent = Transaction.Receipt_HtmlForPrinter1.HtmlPages[_currentPage - 1];
                    }
                    else
                    {
                        HtmlContent = string.Empty;
                    }
                    break;
                case 2:
                    if (Transaction.Receipt_HtmlForPrinter2.HtmlPages.Any())
                    {
                        HtmlContent = Transaction.Receipt_HtmlForPrinter2.HtmlPages[_currentPage - 1];
                    }
                    else
                    {
                        HtmlContent = string.Empty;
                    }
                    break;
            }


        }
        #endregion
    }
}
