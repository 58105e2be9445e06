/*
 * Shows a customer's purchase history, fetched page by page as JSON from the REST server. Setting
 * Customer calls ReloadData(true). On a BackgroundWorker this first reports the page count through
 * progress, which sets TotalPages and CurrentPageIndex, and then fetches the current page. The
 * completion handler swaps in a new PurchaseHistoryEntries collection. The next and previous
 * commands move CurrentPageIndex by one and reload without recounting. Pages are 1-based, and both
 * commands' enable state is read from currentPageIndex and totalPages, so each change to either
 * re-raises CanExecuteChanged.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Net.Http;
using Newtonsoft.Json;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Extensions;
using SelneRia.POS.Core.Shared.Service.Logging;
using MELDADEX.Central.POS.Extension.Transaction.Models;
using SelneRia.POS.Core.Shared.Commands;
using MELDADEX.Central.POS.Extension.Transaction.Helpers;

namespace MELDADEX.Central.POS.Extension.Transaction.ViewModels
{
    public class GlobalPurchaseHistoryViewModel : RHDialogViewModelBase
    {
        public GlobalPurchaseHistoryViewModel()
            : base("GlobalPurchaseHistoryViewModel")
        {
        }

        private DelegateCommand previousPageCommand;
        private DelegateCommand nextPageCommand;

        /// <summary>
        /// Page count reported by the server. It starts at 1, so both paging commands are disabled
        /// until a count arrives, and a reload can set it to 0.
        /// </summary>
        private int totalPages = 1;
        /// <summary>
        /// 1-based index of the page shown. It becomes 0 only when a load reports zero pages.
        /// </summary>
        private int currentPageIndex = 1;
        private ICustomer customer;
        private ObservableCollection<GlobalPurchaseEntry> purchaseEntries;

        public ObservableCollection<GlobalPurchaseEntry> PurchaseHistoryEntries
        {
            get { return purchaseEntries; }
            set
            {
                if (!ReferenceEquals(purchaseEntries, value))
                {
                    purchaseEntries = value;
                    NotifyPropertyChanged("PurchaseHistoryEntries");
                }
            }
        }

        public ICustomer Customer
        {
            get { return customer; }
            set
            {
                if (!ReferenceEquals(customer, value))
                {
                    customer = value;
                    NotifyPropertyChanged("Customer");
                    // A new customer restarts paging: the reload also fetches the page count,
                    // which moves the index back to the first page.
                    this.ReloadData(true);
                }
            }
        }

        public int CurrentPageIndex
        {
            get { return currentPageIndex; }
            set
            {
                if (currentPageIndex != value)
                {
                    currentPageIndex = value;
                    NotifyPropertyChanged("CurrentPageIndex");
                    // Both CanExecute checks read the backing fields, so they are re-queried once
                    // the value has changed.
                    this.NextPageCommand.RaiseCanExecuteChanged();
                    this.PreviousPageCommand.RaiseCanExecuteChanged();
                }
            }
        }

        public int TotalPages
        {
            get { return totalPages; }
            set
            {
                if (totalPages != value)
                {
                    totalPages = value;
                    NotifyPropertyChanged("TotalPages");
                    this.NextPageCommand.RaiseCanExecuteChanged();
                    this.PreviousPageCommand.RaiseCanExecuteChanged();
                }
            }
        }

        public DelegateCommand NextPageCommand
        {
            get
            {
                if (nextPageCommand == null)
                {
                    nextPageCommand = new DelegateCommand(ExecuteNextPageCommand, CanExecuteNextPageCommand);
                }
                return nextPageCommand;
            }
        }

        public DelegateCommand PreviousPageCommand
        {
            get
            {
                if (previousPageCommand == null)
                {
                    previousPageCommand = new DelegateCommand(ExecutePreviousPageCommand, CanExecutePreviousPageCommand);
                }
                return previousPageCommand;
            }
        }

        private bool CanExecuteNextPageCommand()
        {
            // Example: on page 3 of 3 this is false; on page 2 of 3 it is true.
            return (this.currentPageIndex < this.totalPages);
        }

        private void ExecuteNextPageCommand()
        {
            // The bound is checked again here, and the reload keeps the known total rather than
            // asking the server for it again.
            if (this.CurrentPageIndex < TotalPages)
            {
                this.CurrentPageIndex += 1;
                this.ReloadData(false);
            }
        }

        private void ExecutePreviousPageCommand()
        {
            if (this.CurrentPageIndex > 1)
            {
                this.CurrentPageIndex -= 1;
                this.ReloadData(false);
            }
        }

        private bool CanExecutePreviousPageCommand()
        {
            return this.currentPageIndex > 1;
        }

        private void ReloadData(bool loadTotal)
        {
            try
            {
                this.IsBusy = true;
                // Progress reporting carries the page count to the progress handler before the
                // page itself arrives as the worker result.
                var worker = new BackgroundWorker { WorkerReportsProgress = true };
                worker.DoWork += (s, e) =>
                {
                    if (loadTotal)
                        worker.ReportProgress(1, this.GetPageCount());
                    // With an index of 0 or less there is no page to fetch, so e.Result stays null
                    // and the displayed entries are left as they are.
                    if (this.CurrentPageIndex > 0)
                        e.Result = this.GetPage(this.CurrentPageIndex);
                };
                worker.ProgressChanged += (s, e) =>
                {
                    if (e.ProgressPercentage == 1)
                    {
                        this.TotalPages = (int)e.UserState;
                        // Moves to the first page, or to 0 when the server reports no pages: a
                        // total of 5 gives index 1, and a total of 0 gives index 0.
                        this.CurrentPageIndex = Math.Min(1, this.TotalPages);
                    }
                };
                worker.RunWorkerCompleted += (s, e) =>
                {
                    // Exceptions thrown in DoWork, such as a failed HTTP request, arrive here as
                    // e.Error. They are logged and the current entries stay.
                    if (e.Error != null)
                    {
                        Logger.WriteException(e.Error);
                        this.IsBusy = false;
                        worker.Dispose();
                        return;
                    }

                    // Only a non-null enumerable of entries replaces the list, so a JSON body of
                    // null keeps the previous page on screen.
                    if (e.Result != null && e.Result is IEnumerable<GlobalPurchaseEntry>)
                        this.PurchaseHistoryEntries =
                            new ObservableCollection<GlobalPurchaseEntry>(e.Result as IEnumerable<GlobalPurchaseEntry>);
                    worker.Dispose();
                    // Raised again here because TotalPages and CurrentPageIndex may not have
                    // changed, in which case their setters raised nothing.
                    this.NextPageCommand.RaiseCanExecuteChanged();
                    this.PreviousPageCommand.RaiseCanExecuteChanged();
                    this.IsBusy = false;
                };
                worker.RunWorkerAsync();
            }
            catch (Exception ex)
            {
                // This handler only covers failures while building or starting the worker; errors
                // inside the work are handled in RunWorkerCompleted.
                Logger.WriteException(ex);
                this.IsBusy = false;
            }
        }

        private int GetPageCount()
        {
            var pageCountStr =
                GetJobAsync(string.Format("api/PurchaseHistory/GetTotalPageCount/{0}", this.Customer.GetSyncGuid()));
            var totalPageCount = 0;
            // A non-numeric or empty response parses to 0, which means no pages.
            int.TryParse(pageCountStr, out totalPageCount);
            return totalPageCount;
        }

        private IEnumerable<GlobalPurchaseEntry> GetPage(int page)
        {
            var purchaseHistoryJson =
                GetJobAsync(string.Format("api/PurchaseHistory/GetPage/{0}/{1}", this.Customer.GetSyncGuid(), page));
            // A blank response gives an empty list without calling the deserializer.
            return string.IsNullOrWhiteSpace(purchaseHistoryJson)
                ? new List<GlobalPurchaseEntry>()
                : JsonConvert.DeserializeObject<IEnumerable<GlobalPurchaseEntry>>(purchaseHistoryJson);
        }

        private string GetJobAsync(string url)
        {
            using (var client = new HttpClient())
            {
                // The address is RestServerUrl, a slash and the relative path, for example
                // RestServerUrl + "/api/PurchaseHistory/GetPage/{guid}/2".
                var apmServiceResult = client.GetStringAsync(ApplicationContext.RestServerUrl + "/" + url);
                // Blocks the calling thread until the request ends. This runs on the
                // BackgroundWorker, and a failed request throws out of Wait, which then reaches
                // RunWorkerCompleted as e.Error.
                apmServiceResult.Wait();
                return !ReferenceEquals(apmServiceResult.Result, null) ? apmServiceResult.Result.ToString() : string.Empty;
            }
        }
    }
}
