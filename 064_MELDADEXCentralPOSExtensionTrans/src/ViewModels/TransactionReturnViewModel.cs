/*
 * Looks up a finished sale on the central server by store ID and transaction number and, when
 * found, starts a return of it in the current POS transaction. Process refuses to run while a
 * customer or items are already on the transaction. It then fetches the JSON through QueryDb and
 * deserializes it into the nested private classes. When the sale carries a customer sync GUID, it
 * makes sure that customer is attached, copying them from central if the local lookup fails. It
 * then switches the transaction to return mode and recalls the purchase history for that number;
 * failures land in ErrorMessage, and the dialog closes only when ErrorMessage stays empty.
 */
using Newtonsoft.Json;
using SelneRia.POS.Core.BaseDialogs;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Commands;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Helpers;
using MELDADEX.Central.POS.Extension.Transaction.Converters;
using MELDADEX.Central.POS.Extension.Transaction.Helpers;
using MELDADEX.Central.POS.Extension.Transaction.Modules;
using MELDADEX.Central.POS.Extension.Transaction.Properties;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.ComponentModel.Composition;
using MELDADEX.Central.POS.Extension.Transaction.Models;

namespace MELDADEX.Central.POS.Extension.Transaction.ViewModels
{
    class TransactionReturnViewModel : RHLookupDialogViewModelBase
    {
        #region Classes to Deserialize Transaction
        /// <summary>
        /// Shape of the API response: the sale sits under a top-level Transaction property, and
        /// only CustomerSyncGuid and TransactionNumber are read by Process.
        /// </summary>
        private class RootObject
        {
            public Transaction Transaction { get; set; }
        }
        private class Transaction
        {
            public int CashierID { get; set; }
            public string CustomerSyncGuid { get; set; }
            public double SalesTax { get; set; }
            public int StoreId { get; set; }
            public DateTime Time { get; set; }
            public double Total { get; set; }
            [JsonConverter(typeof(SingleValueArrayConverter<TransactionEntry>))]
            public List<TransactionEntry> TransactionEntry { get; set; }
            public int TransactionNumber { get; set; }
        }
        private class TransactionEntry
        {
            public string Comment { get; set; }
            public double Commission { get; set; }
            public double Cost { get; set; }
            public double FullPrice { get; set; }
            public int ID { get; set; }
            public string ItemLookUpCode { get; set; }
            public int ItemType { get; set; }
            public double Price { get; set; }
            public double Quantity { get; set; }
            public double SalesTax { get; set; }
            public int Taxable { get; set; }
            public string DiscountReasonCodeName { get; set; }
            [JsonConverter(typeof(SingleValueArrayConverter<TaxEntry>))]
            public List<TaxEntry> TaxEntry { get; set; }
        }
        private class TaxEntry
        {
            public double Tax { get; set; }
            public int Tax_HQID { get; set; }
            public double TaxableAmount { get; set; }
        }
        #endregion Classes to Deserialize

        #region Variables

        /// <summary>
        /// Current POS transaction supplied through the constructor; Process reads its customer and
        /// item state and drives the return through it.
        /// </summary>
        private readonly ITransaction _transaction;
        private string _errorMessage;
        private bool _isLoading;
        private string _storeId;
        private string _transactionNumber;

        #endregion Variables

        #region Commands

        private RelayCommand _closeCommand;
        public ICommand CloseCommand
        {
            get
            {
                if (_closeCommand == null)
                {
                    _closeCommand = new RelayCommand(ExecuteClose);
                }

                return _closeCommand;
            }
        }

        private RelayCommand _closeMessageCommand;
        public ICommand CloseMessageCommand
        {
            get
            {
                if (_closeMessageCommand == null)
                {
                    _closeMessageCommand = new RelayCommand(ExecuteCloseMessage);
                }

                return _closeMessageCommand;
            }
        }
        private void ExecuteCloseMessage(object obj)
        {
            ErrorMessage = "";
        }

        private RelayCommand _processCommand;
        public ICommand ProcessCommand
        {
            get
            {
                if (_processCommand == null)
                {
                    // CanExecuteProcess gates this command, so it cannot start Process until both
                    // StoreId and TransactionNumber hold non-whitespace text.
                    _processCommand = new RelayCommand(ExecuteProcess, CanExecuteProcess);
                }

                return _processCommand;
            }
        }
        private bool CanExecuteProcess(object obj)
        {
            return !string.IsNullOrWhiteSpace(StoreId)
                && !string.IsNullOrWhiteSpace(TransactionNumber);
        }
        private void ExecuteProcess(object obj)
        {
            Process();
        }

        #endregion Commands

        #region Properties

        public string ErrorMessage
        {
            get
            {
                return _errorMessage;
            }
            set
            {
                // Equal values return early, so clearing an already empty message raises no change
                // notification.
                if (_errorMessage == value)
                {
                    return;
                }

                _errorMessage = value;
                NotifyPropertyChanged("ErrorMessage");
            }
        }

        public bool IsLoading
        {
            get
            {
                return _isLoading;
            }
            set
            {
                _isLoading = value;
                NotifyPropertyChanged("IsLoading");
            }
        }

        public string StoreId
        {
            get
            {
                return _storeId;
            }
            set
            {
                if (_storeId != value)
                {
                    _storeId = value;
                    NotifyPropertyChanged("StoreId");
                }
            }
        }

        public string TransactionNumber
        {
            get
            {
                return _transactionNumber;
            }
            set
            {
                if (_transactionNumber != value)
                {
                    _transactionNumber = value;
                    NotifyPropertyChanged("TransactionNumber");
                }
            }
        }

        #endregion Properties

        #region Constructors

        public TransactionReturnViewModel(ITransaction transaction)
        {
            _transaction = transaction;
        }

        #endregion Constructors

        /// <summary>
        /// Formats both values straight into the returns API query string and returns the raw
        /// response text. The call runs inside Task.Run and the method waits on .Result, so it
        /// completes synchronously even though it is declared async.
        /// </summary>
        private static async Task<string> QueryDb(string storeId, string transactionNumber)
        {
            try
            {
                return Task.Run(async () => await ApiConsumerHelper.QueryApi(string.Format("extension/returnsandavailabilty/Transaction?storeID={0}&transactionNumber={1}", storeId, transactionNumber))).Result;
            }
            catch (HttpRequestException)
            {
                throw;
            }
        }

        /// <summary>
        /// Declared async void, so callers cannot await it; it reports its outcome only through
        /// ErrorMessage and by closing the dialog.
        /// </summary>
        public async void Process()
        {
            ErrorMessage = "";

            // A return is refused while the current transaction already has a customer or at least
            // one item: the warning is shown and the dialog closes without querying the server.
            if (_transaction.IsCustomerSelected || (_transaction.TransactionItemCollection != null && _transaction.TransactionItemCollection.Any()))
            {
                SelvaRel.Show(Strings.TransactionReturn_Transaction_Running_Error_Message, Strings.TransactionReturn_Transaction_Running_Error_Title, MessageBoxButton.OK, MessageBoxImage.Warning);
                Close();
                return;
            }

            try
            {

                var returnData = await QueryDb(StoreId, TransactionNumber);

                // A reply shorter than 10 characters, for example an empty body or the 4-character
                // text null, counts as no transaction found; because ErrorMessage is then set, the
                // finally block leaves the dialog open to show it.
                if (string.IsNullOrWhiteSpace(returnData) || returnData.Length < 10)
                {
                    ErrorMessage = Strings.TransactionReturn_NoTransactionFound;
                    return;
                }

                var transactionRoot = JsonConvert.DeserializeObject<RootObject>(returnData);

                // The sync GUID is first mapped to a local account number by SQL; if Customer_Add
                // with that number returns null, the customer is copied from central and added
                // with the account number the copy returns.
                if (!string.IsNullOrWhiteSpace(transactionRoot.Transaction.CustomerSyncGuid))
                {
                    var custAccNumb = GetCustomerAccNumberBySyncGuid(transactionRoot.Transaction.CustomerSyncGuid);
                    var customerData = _transaction.Customer_Add(custAccNumb, false);

                    if (customerData == null)
                    {
                        custAccNumb = await AddCentralCustomerToLocalAsync(transactionRoot.Transaction.CustomerSyncGuid);
                        _transaction.Customer_Add(custAccNumb, false);
                    }
                }

                // Return mode is switched on before the recall call, so it is already set when
                // Transaction_SelectTransactionOnRecallForReturn runs.
                _transaction.Transaction_IsReturnMode = true;
                var purchaseHistory = _transaction.PurchaseHistory_GetByTransactionNumber(transactionRoot.Transaction.TransactionNumber);
                _transaction.Transaction_SelectTransactionOnRecallForReturn(purchaseHistory);
            }
            catch (HttpRequestException)
            {
                // An HTTP failure is reported as a configuration problem; any other exception,
                // including JSON or customer lookup failures, is reported as the server being
                // offline.
                ErrorMessage = Strings.Control_HQAvailability_Error_EnsureConfigCorrect;
            }
            catch (Exception)
            {
                ErrorMessage = Strings.Control_HQAvailability_Error_ServerOffline;
            }
            finally
            {
                // Runs on every path inside the try, including the not-found return; the dialog
                // closes only when no error message was set.
                IsLoading = false;
                if (string.IsNullOrWhiteSpace(ErrorMessage))
                {
                    Close();
                }
            }
        }

        private string GetCustomerAccNumberBySyncGuid(string syncGuid)
        {
            // Single quotes in the GUID are doubled before it goes inside the N'' literal, and
            // TOP(1) yields one account number even if several rows share the GUID.
            string sql = $"SELECT TOP(1) AccountNumber FROM [dbo].[Customer] WHERE [SyncGuid]=N'{syncGuid.Replace("'", "''")}'";

            return SelneRia.POS.Core.Shared.Helpers.DbHelper.ExecuteScalar(RHSettingsBase.ConnectionString, sql);
        }

        /// <summary>
        /// Gives an empty string, without calling the module, when the text is not a valid GUID;
        /// otherwise asks CustomerModule to copy the central customer locally and takes the account
        /// number of the first result.
        /// </summary>
        private async Task<string> AddCentralCustomerToLocalAsync(string syncGuidString)
        {
            Guid syncGuid = Guid.Empty;
            if (Guid.TryParse(syncGuidString, out syncGuid))
            {
                var result = await CustomerModule.Instance.AddCentralCustomerToLocalAsync(new BaseCustomerModel()
                {
                    SyncGuid = syncGuid
                });

                return result.FirstOrDefault().AccountNumber;
            }

            return string.Empty;
        }

        /// <summary>
        /// Fetches the full customer record as a string from the REST server by sync GUID; an HTTP
        /// failure is logged and gives an empty string.
        /// </summary>
        private async Task<string> GetFullCustomerBO(Guid syncGuid)
        {
            try
            {
                var client = new HttpClient();
                return await client.GetStringAsync(ApplicationContext.RestServerUrl + string.Format("/api/LookupCustomer/GetFullCustomerBySyncGuid/{0}", syncGuid));

            }
            catch (HttpRequestException ex)
            {
                LoggingModule.Log(ex);
                return "";
            }
        }

        private void ExecuteClose(object obj)
        {
            Close();
        }
    }
}
