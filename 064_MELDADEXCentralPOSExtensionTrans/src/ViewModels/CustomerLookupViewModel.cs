/*
 * Customer lookup dialog that searches the local store and, on request, the central REST server.
 * GetCustomers runs the local search and keeps a copy of the criteria. The central command reuses
 * that copy, fetches and decompresses JSON from the server, and drops customers whose SyncGuid
 * already exists in the local Customer table. It then fills the transaction's lookup collection
 * with the rest. The _isCentralSearch flag records which source filled the list, so that OK first
 * copies a central customer into the local database before adding it to the transaction. Search,
 * clear and OK reset the flag.
 */
using System;
using System.Net.Http;
using System.Windows;
using SelneRia.POS.Core.BaseDialogs;
using Newtonsoft.Json;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Commands;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Resources;
using System.Threading.Tasks;
using MELDADEX.Central.POS.Extension.Transaction.Models;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using SelneRia.POS.Core.Shared.Helpers;
using MELDADEX.Central.Communication.Helpers;
using MELDADEX.Central.POS.Extension.Transaction.Modules;
using SelneRia.POS.Core.Shared.Services;
using MELDADEX.Central.POS.Extension.Transaction.Helpers;
using System.Windows.Input;
using MELDADEX.Framework;
using MELDADEX.Communication.Core.Helpers;

namespace MELDADEX.Central.POS.Extension.Transaction.ViewModels
{
    public class CustomerLookupViewModel : RHLookupDialogViewModelBase
    {
        /// <summary>
        /// Criteria captured by the last local search; the central search falls back to it so both
        /// searches use the same text.
        /// </summary>
        private string _bkpSearchCriteria;
        private DelegateCommand _findCustomerCommand;
        private DelegateCommand _findCustomerOnCentralCommand;
        /// <summary>
        /// True while the list shows central results. OK reads it to decide whether the selection
        /// must first be copied to the local database.
        /// </summary>
        private bool _isCentralSearch;
        private bool _isJournalCustomerLookup;
        private IBaseCustomer _selectedCustomer;
        public ICommand FindCustomerCommand
        {
            get
            {
                if (_findCustomerCommand == null)
                {
                    _findCustomerCommand = new DelegateCommand(ExecuteFindCustomerCommand);
                }

                return _findCustomerCommand;
            }
        }

        public ICommand FindCustomerOnCentralCommand
        {
            get
            {
                if (_findCustomerOnCentralCommand == null)
                {
                    _findCustomerOnCentralCommand = new DelegateCommand(ExecuteFindCustomerOnCentralCommand, OnCanExecuteFindCentralCustomerCommand);
                }

                return _findCustomerOnCentralCommand;
            }
        }

        /// <summary>
        /// When set, closing the dialog may go on to prompt for a sales representative.
        /// </summary>
        public bool IsForce { get; set; }
        public bool IsJournalCustomerLookup
        {
            get
            {
                return _isJournalCustomerLookup;
            }
            set
            {
                _isJournalCustomerLookup = value;
            }
        }

        public IBaseCustomer SelectedCustomer
        {
            get { return _selectedCustomer; }
            set
            {
                // Null assignments are ignored, so a selection survives a null coming from the
                // grid or from an empty add result. Use ResetCustomer to clear it.
                if (value != null)
                {
                    _selectedCustomer = value as IBaseCustomer;
                    NotifyPropertyChanged("SelectedCustomer");
                }
            }
        }

        public event EventHandler SelectedCustomerChange;

        public CustomerLookupViewModel()
        {
            RequestClose += CustomerLookupViewModel_RequestClose;
        }

        /// <summary>
        /// Copies a central customer into the local store and selects the first record returned. An
        /// empty result leaves the previous selection because the setter ignores null.
        /// </summary>
        public async Task AddCentralCustomerToLocalAsync(BaseCustomerModel customer)
        {
            var customers = await CustomerModule.Instance.AddCentralCustomerToLocalAsync(customer);
            SelectedCustomer = customers.FirstOrDefault();
        }

        /// <summary>
        /// Prompts for a sales rep on close only when all of these hold: customer prompting is
        /// configured, IsForce is set, sales-rep prompting is configured, and the transaction has
        /// no sales rep yet. The list is loaded before the lookup is invoked.
        /// </summary>
        private void CustomerLookupViewModel_RequestClose(object sender, object e)
        {
            if (!this.Transaction.Configuration.ConfigurationOptions.Customer_PromptForCustomerSelection)
                return;

            if (!IsForce)
                return;

            if (!Transaction.Configuration.ConfigurationOptions.POS_PromptForSalesRepresentative)
                return;

            // prompt for sales person if system config is enabled.
            if (Transaction.SalesRep != null)
                return;

            Transaction.SalesRep_GetAllForLookup();
            Transaction.SalesRep_InvokeLookup(true);
        }

        private void ExecuteFindCustomerCommand()
        {
            // Opens the transaction's own find dialog. This lookup closes with a false result only
            // when that dialog reports success.
            if (Transaction.OnCustomerEvent_InvokeFindDialog(string.Empty))
            {
                if (TransactionViewModel.IsDashboardVisible)
                {
                    TransactionViewModel.IsDashboardVisible = false;
                }

                this.Close(false);
            }
        }

        private void ExecuteFindCustomerOnCentralCommand()
        {
            _isCentralSearch = true;
            SearchBaseCustomerByCriteria(_bkpSearchCriteria);
        }

        /// <summary>
        /// Reads every SyncGuid from the local Customer table. The central search uses them to hide
        /// customers that already exist locally.
        /// </summary>
        private List<Guid> GetLocalSyncGuids()
        {
            string commandText = "SELECT [SyncGuid] FROM [dbo].[Customer]";
            var syncGuids = new List<Guid>();

            using (var connection = RHSqlConnectionHelper.CreateSqlConnection(RHSettingsBase.ConnectionString))
            {
                using (var command = RHSqlConnectionHelper.CreateCommand(connection))
                {
                    command.CommandText = commandText;

                    connection.Open();
                    using (var reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            syncGuids.Add(reader.GetGuid(0));
                        }
                    }

                    connection.Close();
                }
            }

            return syncGuids;
        }

        /// <summary>
        /// Sends the store ID as a header and escapes the whole URL, criteria included. An HTTP
        /// failure is logged and turned into an empty string, which the caller treats as no result.
        /// Other exceptions reach the caller's catch.
        /// </summary>
        private async Task<string> QueryDb(string criteria)
        {
            try
            {
                var httpClient = new HttpClient()
                {
                    DefaultRequestHeaders = {{"StoreID", Configuration.StoreID.ToString()}}
                };

                string message = await httpClient.GetStringAsync(Uri.EscapeUriString(ApplicationContext.RestServerUrl + "/api/LookupCustomer/FindByCriteria/" + criteria));
                return message;
            }
            catch (HttpRequestException ex)
            {
                LoggingModule.Log(ex);
                return "";
            }
        }

        /// <summary>
        /// Returns the server's raw response for one customer, or an empty string after logging an
        /// HTTP failure. Unlike QueryDb, it sends no StoreID header.
        /// </summary>
        private async Task<string> GetFullCustomerBO(Guid syncGuid)
        {
            try
            {
                var httpCLient = new HttpClient();
                string message = await httpCLient.GetStringAsync(ApplicationContext.RestServerUrl + string.Format("/api/LookupCustomer/GetFullCustomerBySyncGuid/{0}", syncGuid));
                return message;
            }
            catch (HttpRequestException ex)
            {
                LoggingModule.Log(ex);
                return "";
            }
        }

        private async Task<bool> ResolveCustomerAccountRecord(Guid customerSyncGuid)
        {
            try
            {
                var httpClient = new HttpClient();
                string message = await httpClient.GetStringAsync(
                    ApplicationContext.RestServerUrl
                    + "/api/LookupCustomer/ResolveCustomerAccountRecord/"
                    + customerSyncGuid.ToString());
                // The response body must be a number that fits Int16. A value above zero means an
                // account record exists. A non-numeric body throws a format error, which this
                // method does not catch.
                return Convert.ToInt16(message) > 0;
            }
            catch (HttpRequestException ex)
            {
                LoggingModule.Log(ex);
                return false;
            }
        }

        /// <summary>
        /// Runs as async void, so every failure has to be caught and logged here. The existing
        /// lookup collection is then left unchanged.
        /// </summary>
        private async void SearchBaseCustomerByCriteria(string searchCriteria)
        {
                try
                {
                    // The central command passes the saved criteria. If that is blank, the box's
                    // current text is used instead.
                    if (string.IsNullOrWhiteSpace(searchCriteria) && !string.IsNullOrWhiteSpace(SearchCriteria))
                    {
                        searchCriteria = SearchCriteria;
                    }
                    
                    var customerString = await QueryDb(searchCriteria);

                    // The server can answer with this marker instead of data; the comparison
                    // ignores case. Both this case and an empty reply switch back to local mode so
                    // OK will not try a central import.
                    if (customerString.ToLower() == "Resource-REST_CUSTOMER_ONLINE_LOOKUP_MESSAGE".ToLower())
                    {
                        _isCentralSearch = false;
                        SelvaRel.Show(Strings.REST_CUSTOMER_ONLINE_LOOKUP_MESSAGE, Strings.GLOBAL_RMHPOS_TITLE, MessageBoxButton.OK, MessageBoxImage.Warning);
                        return;
                    }
                    else
                        if (string.IsNullOrWhiteSpace(customerString))
                    {
                        _isCentralSearch = false;
                        return;
                    }

                    // Duplicates by SyncGuid are collapsed before the local ones are removed. For
                    // example, a reply of A, A, B, C with B already local leaves A and C in the
                    // list.
                    var customers = JsonConvert.DeserializeObject<List<BaseCustomerModel>>(DataStringHelper.Decompress(customerString)).DistinctBy(x => x.SyncGuid).ToList();

                    var localSyncGuids = GetLocalSyncGuids();
                    if (localSyncGuids != null && localSyncGuids.Any())
                    {
                        foreach (var syncGuid in localSyncGuids)
                        {
                            customers.RemoveAll(x => x.SyncGuid == syncGuid);
                        }
                    }
                    Transaction.CustomerLookupCollection = new ObservableCollection<IBaseCustomer>(customers);
                }
                catch (Exception ex)
                {
                    LoggingModule.Log(ex);
                }
        }

        /// <summary>
        /// Enables the central search command unless the criteria is exactly the empty string.
        /// </summary>
        protected bool OnCanExecuteFindCentralCustomerCommand()
        {
            return SearchCriteria != string.Empty;
        }

        protected override bool OnCanExecuteOkCommand(object parameter)
        {
            return SelectedCustomer != null;
        }

        protected override void OnDispose()
        {
            base.OnDispose();
            RequestClose -= CustomerLookupViewModel_RequestClose;
        }

        protected override void OnExecuteCancelCommand(object parameter)
        {
            Close(false);
        }

        /// <summary>
        /// Clearing returns to local mode and reruns the local search, which also refreshes the
        /// saved criteria.
        /// </summary>
        protected override void OnExecuteClearSearchCommand()
        {
            base.OnExecuteClearSearchCommand();
            _isCentralSearch = false;
            GetCustomers();
        }

        // Add to local DB from the central DB.
        protected override async void OnExecuteOkCommand(object parameter)
        {
            if (TransactionViewModel.IsDashboardVisible)
            {
                TransactionViewModel.IsDashboardVisible = false;
            }

            if (_isCentralSearch)
            {
                await AddCentralCustomerToLocalAsync(_selectedCustomer as BaseCustomerModel);
            }
            
            if(!IsJournalCustomerLookup)
            {
                Transaction.Customer_Add(SelectedCustomer.AccountNumber, true);
            }

            SearchCriteria = string.Empty;
            _isCentralSearch = false;
            Close(true);
        }

        protected override void OnExecuteSearchCommand()
        {
            _isCentralSearch = false;
            GetCustomers();
        }

        public void ResetCustomer()
        {
            _selectedCustomer = null;
            NotifyPropertyChanged("SelectedCustomer");
        }

        /// <summary>
        /// Runs the search on a worker thread while IsBusy is set. The search text is also copied
        /// into Filter and into the saved criteria that a later central search reuses.
        /// </summary>
        public async void GetCustomers()
        {
            IsBusy = true;
            Filter = SearchCriteria;
            _bkpSearchCriteria = SearchCriteria;
            await Task.Run(() =>
            {
                Transaction.Customer_LookupSearch(this.SearchCriteria);
            }
            );
            IsBusy = false;
        }

    }
}
