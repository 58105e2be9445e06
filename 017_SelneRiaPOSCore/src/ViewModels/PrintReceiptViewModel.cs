using System;
using System.Linq;
using System.Windows.Input;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Commands;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Helpers;
using SelneRia.POS.Core.Shared.Service.Logging;
using SelneRia.POS.Core.Shared.Services;

namespace SelneRia.POS.Core.ViewModels
{
    /// <summary>
    /// Print Receipt View Model
    /// </summary>
    public class PrintReceiptViewModel : BaseViewModel
    {
        private ServiceProvider serviceProvider;
        private ITransaction transaction;
        private IReceiptPrintService _printService;
        
        private int _currentPage;
        private int _totalPage;
        private bool _isGiftReceipt;
        private string _htmlContent;
        private double _pageWidth;
        private double _pageHeight;

        /// <summary>
        /// Initializes a new instance of the <see cref="PrintReceiptViewModel" /> class.
        /// </summary>
        public PrintReceiptViewModel()
        {
            // Either service may be unregistered, which leaves its field null. Init then skips
            // loading the receipt.
            this.serviceProvider = ServiceProvider.Instance;
            if (this.serviceProvider.IsRegistered(typeof(ITransaction)))
            {
                this.transaction = (ITransaction)this.serviceProvider.GetService(typeof(ITransaction));
            }
            if (this.serviceProvider.IsRegistered(typeof(IReceiptPrintService)))
            {
                this._printService = (IReceiptPrintService)this.serviceProvider.GetService(typeof(IReceiptPrintService));
            }
        }

        /// <summary>
        /// Gets or sets the Receipt html content
        /// </summary>
        public string HtmlContent
        {
            get
            {
                return this._htmlContent;
            }
            set
            {
                this._htmlContent = value;
                NotifyPropertyChanged("HtmlContent");
            }
        }

        /// <summary>
        /// Gets or sets the width of the page to disply
        /// </summary>
        public double PageWidth
        {
            get
            {
                return this._pageWidth;
            }
            set
            {
                this._pageWidth = value;
                NotifyPropertyChanged("PageWidth");
            }
        }

        /// <summary>
        /// Gets or sets the height of the page to disply
        /// </summary>
        public double PageHeight
        {
            get
            {
                return this._pageHeight;
            }
            set
            {
                this._pageHeight = value;
                NotifyPropertyChanged("PageHeight");
            }
        }
        
        private RelayCommand _moveToPageCommand;

        /// <summary>
        /// Gets the command to move to next or previous page
        /// </summary>
        public ICommand MoveToPageCommand
        {
            get
            {
                if (this._moveToPageCommand == null)
                {
                    this._moveToPageCommand = new RelayCommand(this.ExecuteMoveToPageCommand);
                }
                return this._moveToPageCommand;
            }
        }

        /// <summary>
        /// Executes the move to next or previous page command
        /// </summary>
        /// <param name="obj">Command parameter: Next or Previous page</param>
        private void ExecuteMoveToPageCommand(object obj)
        {
            // Any parameter other than the string "Next", including null, is treated as Previous.
            bool isNextPageActon = Convert.ToString(obj) == "Next";
            if (isNextPageActon)
            {
                // Pages run from 1 to _totalPage, and a move past either end does nothing. When
                // Init found no service, or never ran, both checks return early, so GetHtmlOnPage
                // is not reached.
                if (this._currentPage >= this._totalPage)
                {
                    return;
                }
            }
            else
            {
                if (this._currentPage < 2)
                {
                    return;
                }
            }
            // Needed only as the out argument. The line count written back is not used here.
            int numberOfLinesPerPage = 0;
            this._currentPage = isNextPageActon ? this._currentPage + 1 : this._currentPage - 1;
            this.HtmlContent = this._printService.GetHtmlOnPage(this._currentPage, false, out numberOfLinesPerPage);
            NotifyPropertyChanged("Page");
        }

        /// <summary>
        /// Initializes the view model for the especified printer for receipt printing
        /// </summary>
        /// <param name="printer">Printer to use 1 or 2</param>
        /// <param name="batchNumber">Transaction Batch Number</param>
        /// <param name="isGiftReceipt">Whether or not a gift Receipt</param>
        public void Init(short printer, int batchNumber, bool isGiftReceipt)
        {
            // Resets to page 1 of 1 first. A missing service or transaction then leaves paging
            // disabled, and HtmlContent keeps its previous value.
            this._isGiftReceipt = isGiftReceipt;
            this._currentPage = 1;
            this._totalPage = 1;
            if (this._printService != null && this.transaction != null)
            {
                IBatch batch = this.transaction.Batch_GetByBatchNumber(batchNumber);
                this._printService.Init(batch, printer, isGiftReceipt);
                this._totalPage = this._printService.GetTotalPage();
                // Page 1 is taken from the transaction's stored HTML for the chosen printer, while
                // later pages come from GetHtmlOnPage. Any printer value other than 1 uses printer
                // 2's pages.
                if (printer == 1)
                {
                    // An empty page list shows an empty string, not null.
                    if (this.transaction.Receipt_HtmlForPrinter1.HtmlPages.Any())
                    {
                        this.HtmlContent = this.transaction.Receipt_HtmlForPrinter1.HtmlPages.FirstOrDefault();
                    }
                    else
                    {
                        this.HtmlContent = string.Empty;
                    }
                }
                else
                {
                    if (this.transaction.Receipt_HtmlForPrinter2.HtmlPages.Any())
                    {
                        this.HtmlContent = this.transaction.Receipt_HtmlForPrinter2.HtmlPages.FirstOrDefault();
                    }
                    else
                    {
                        this.HtmlContent = string.Empty;
                    }
                }
            }
        }
    }
}
