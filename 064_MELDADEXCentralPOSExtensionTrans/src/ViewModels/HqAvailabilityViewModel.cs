/*
 * Lists one item's stock availability per store by asking the REST API with the item's lookup code
 * and deserializing the JSON answer. The constructor sets the loading flag, creates the empty
 * ResultList and starts Process without awaiting it, so the object is returned while the query is
 * still running. Process either fills ResultList or sets ErrorMessage, and it clears IsLoading on
 * every path.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using System.Web;
using System.Windows.Input;
using Newtonsoft.Json;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Commands;
using MELDADEX.Central.POS.Extension.Transaction.Helpers;
using MELDADEX.Central.POS.Extension.Transaction.Models;
using MELDADEX.Central.POS.Extension.Transaction.Properties;

namespace MELDADEX.Central.POS.Extension.Transaction.ViewModels
{
    internal class HqAvailabilityViewModel : BaseViewModel
    {
        private bool _isLoading;
        private string _itemLookupCode;
        private ObservableCollection<HqAvalaibilityModel> _resultList;
        private RelayCommand _closeCommand;
        private string _errorMessage;

        public string ErrorMessage
        {
            get { return _errorMessage; }
            set
            {
                if (_errorMessage == value)
                {
                    return;
                }

                _errorMessage = value;
                NotifyPropertyChanged("ErrorMessage");
            }
        }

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

        public HqAvailabilityViewModel(String itemLookupCode)
            : base("HqAvailabilityViewModel")
        {
            IsLoading = true;
            ResultList = new ObservableCollection<HqAvalaibilityModel>();
            ItemLookupCode = itemLookupCode;
            // Process is async void, so its failures become ErrorMessage inside it and are not
            // thrown to the constructor's caller.
            Process();
        }

        public string ItemLookupCode
        {
            get { return _itemLookupCode; }
            set
            {
                _itemLookupCode = value;
                NotifyPropertyChanged("ItemLookupCode");
            }
        }

        public bool IsLoading
        {
            get { return _isLoading; }
            set
            {
                _isLoading = value;
                NotifyPropertyChanged("IsLoading");
            }
        }

        public ObservableCollection<HqAvalaibilityModel> ResultList
        {
            get { return _resultList; }
            set
            {
                _resultList = value;
                NotifyPropertyChanged("ResultList");
            }
        }

        /// <summary>
        /// Currency format string for the current thread's culture, for example "C2" where currency
        /// uses two decimals.
        /// </summary>
        public string CurrencyDecimalPointsFormatter => $"C{Thread.CurrentThread.CurrentCulture.NumberFormat.CurrencyDecimalDigits}";

        private void ExecuteClose(object obj)
        {
            Close();
        }

        private async void Process()
        {
            try
            {
                var queryDbResult = await QueryDb(ItemLookupCode);
                // A JSON body of null yields a null list, and the loop then throws, which ends in
                // the general catch below.
                var list = JsonConvert.DeserializeObject<List<HqAvalaibilityModel>>(queryDbResult);
                foreach (var hqAvalaibilityModel in list)
                {
                    ResultList.Add(hqAvalaibilityModel);
                }
            }
            catch (HttpRequestException)
            {
                // This message is chosen only for an HttpRequestException that reaches this point.
                // QueryDb rethrows its own HttpRequestException as HttpException, which falls
                // through to the general catch.
                ErrorMessage = Strings.Control_HQAvailability_Error_EnsureConfigCorrect;
            }
            catch (Exception)
            {
                // Every other failure, including deserialization errors and the HttpException from
                // QueryDb, shows the server-offline message.
                ErrorMessage = Strings.Control_HQAvailability_Error_ServerOffline;
            }
            finally
            {
                // Runs on success and on both error paths, so the loading indicator always stops.
                IsLoading = false;
            }

        }

        private static async Task<String> QueryDb(string itemLookupCode)
        {

            try
            {
                // Runs the API call on the thread pool. The lookup code is appended to the query
                // string exactly as it is.
                return await Task.Run(async () =>
                {
                    var queryResult = await ApiConsumerHelper.QueryApi("extension/returnsandavailabilty/StoreAvailability?ilc=" + itemLookupCode);
                    return queryResult;
                });
            }
            catch (HttpRequestException)
            {
                // Replaces the HttpRequestException with a new HttpException that has no message
                // and no inner exception.
                throw new HttpException();
            }
        }
    }
}
