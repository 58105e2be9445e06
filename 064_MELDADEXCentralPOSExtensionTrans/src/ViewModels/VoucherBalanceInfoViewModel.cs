/*
 * Drives a lookup dialog that shows the entry history of the one voucher passed in at
 * initialisation. OnInit chooses the data source. For a global voucher, the entries are fetched by
 * number from a remote API, then decompressed, deserialized, deduplicated by SyncGuid and filtered
 * to the voucher's online ID. For a local voucher, the entries are read through Transaction and
 * ordered newest first. Either path replaces VoucherEntryCollection and preselects its first
 * entry; OK closes the dialog and hides the transaction dashboard, while cancel clears
 * SelectedVoucher.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Xml.Serialization;
using Newtonsoft.Json;
using SelneRia.POS.Core.GlobalModels;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Arguments;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Enumerations;
using MELDADEX.Central.POS.Extension.Transaction.Helpers;
using MELDADEX.Communication.Core.Helpers;

namespace MELDADEX.Central.POS.Extension.Transaction.ViewModels
{
    public class VoucherBalanceInfoViewModel : RHLookupDialogViewModelBase
    {
        private IVoucher _selectedVoucher;
        private IVoucherEntry _selectedVoucherEntry;
        private ObservableCollection<IVoucherEntry> _voucherEntryCollection;
        private string _number;

        public VoucherBalanceInfoViewModel()
        {

        }

        public IVoucherEntry SelectedVoucherEntry
        {
            get => _selectedVoucherEntry;
            set
            {
                _selectedVoucherEntry = value;
                NotifyPropertyChanged("SelectedVoucherEntry");
            }
        }

        public IVoucher SelectedVoucher
        {
            get => _selectedVoucher;
            set
            {
                _selectedVoucher = value;
                NotifyPropertyChanged("SelectedVoucher");
            }
        }

        public ObservableCollection<IVoucherEntry> VoucherEntryCollection
        {
            get => _voucherEntryCollection;
            set
            {
                _voucherEntryCollection = value;
                NotifyPropertyChanged("VoucherEntryCollection");
            }
        }

        public string Number
        {
            get => _number;
            set
            {
                _number = value;
                NotifyPropertyChanged("Number");
            }
        }

        /// <summary>
        /// Closes with a true result first, then hides the dashboard only if it is currently shown.
        /// </summary>
        protected override void OnExecuteOkCommand(object parameter)
        {
            Close(true);
            if (TransactionViewModel.IsDashboardVisible)
            {
                TransactionViewModel.IsDashboardVisible = false;
            }
        }

        protected override void OnExecuteCancelCommand(object parameter)
        {
            base.OnExecuteCancelCommand(parameter);
            SelectedVoucher = null;
        }

        protected override void OnInit(InitRHDialogArgument argument)
        {
            base.OnInit(argument);

            // An argument of another type, or one carrying a null voucher, leaves the collection
            // and selection unchanged.
            if (argument is InitVoucherBalanceInfoControlArgs input)
            {
                SelectedVoucher = input.Voucher;
                if (SelectedVoucher != null)
                {
                    if (SelectedVoucher.IsGlobalvoucher)
                    {
                        // This async void call is not awaited, so OnInit returns before the remote
                        // entries arrive.
                        GetVoucherEntriesByVoucherID(SelectedVoucher.Number, SelectedVoucher.voucheronlineID);
                    }
                    else
                    {
                        GetLocalVoucherEntriesByVoucherID(SelectedVoucher.ID);
                    }
                }
            }
        }

        private void GetLocalVoucherEntriesByVoucherID(int voucherID)
        {
            // Descending order puts the highest TransactionNumber first, so entries 3, 7 and 5
            // become 7, 5, 3 and entry 7 is preselected.
            VoucherEntryCollection = new ObservableCollection<IVoucherEntry>(Transaction.VoucherEntry_GetCollectionByVoucher(voucherID).OrderByDescending(x => x.TransactionNumber));
            if (VoucherEntryCollection != null && VoucherEntryCollection.Any())
            {
                SelectedVoucherEntry = VoucherEntryCollection.First();
            }
        }

        /// <summary>
        /// Being async void, callers cannot await it; IsBusy is what signals that the query is in
        /// progress.
        /// </summary>
        private async void GetVoucherEntriesByVoucherID(string number, int voucherOnlineId)
        {
            // A blank number returns before IsBusy is set, so no busy state is shown.
            if (string.IsNullOrWhiteSpace(number))
                return;

            IsBusy = true;
            try
            {
                string ret =
                    await ApiConsumerHelper.QueryApi("extension/gv/GetVoucherEntry?number=" + number);

                // An empty response keeps the previous collection; the finally block still resets
                // IsBusy.
                if (string.IsNullOrWhiteSpace(ret))
                {
                    return;
                }

                // The response is compressed JSON; DistinctBy keeps only the first entry seen for
                // each SyncGuid.
                var voucherEntries =
                    JsonConvert.DeserializeObject<List<Models.VoucherEntry>>(DataStringHelper.Decompress(ret)).DistinctBy(x => x.SyncGuid).ToList();

                VoucherEntryCollection = new ObservableCollection<IVoucherEntry>();

                foreach (var voucherEntry in voucherEntries)
                {
                    // The query is by number only, so the online ID narrows the results: with ID
                    // 12, entries for 12 are kept and those for 15 dropped.
                    if (voucherEntry.voucheronlineID == voucherOnlineId)
                    {
                        voucherEntry.ModelState = ModelState.Unknown;
                        VoucherEntryCollection.Add(voucherEntry);
                    }
                }

                if (VoucherEntryCollection != null && VoucherEntryCollection.Any())
                {
                    SelectedVoucherEntry = VoucherEntryCollection.First();
                }
            }
            catch (Exception exception)
            {
                // Query, decompression and parsing failures are logged rather than rethrown,
                // leaving the last assigned collection in place.
                LoggingModule.Log(exception);
            }
            finally
            {
                IsBusy = false;
            }
        }
    }
}
