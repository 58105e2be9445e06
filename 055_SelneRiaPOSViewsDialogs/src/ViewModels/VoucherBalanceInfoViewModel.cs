/*
 * Shows a voucher's balance history, meaning the voucher passed in the dialog's init argument and
 * its entries with the newest transaction selected first. OnInit takes the voucher from the
 * argument and loads its entries through the transaction model. OK closes the dialog with true and
 * hides the transaction dashboard. Cancel clears the selected voucher after the base handling.
 */
using System.Collections.ObjectModel;
using System.Linq;
using SelneRia.POS.Core.BaseDialogs;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Arguments;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Models.Transaction;
using SelneRia.POS.Resources;
using Telerik.Windows.Controls;

namespace SelneRia.POS.Views.Dialogs.ViewModels
{
    public class VoucherBalanceInfoViewModel : RHLookupDialogViewModelBase
    {
        #region fields

        private IVoucher _selectedVoucher;
        private IVoucherEntry _selectedVoucherEntry;
        /// <summary>
        /// Stays null if init receives no voucher, so a bound view sees no collection.
        /// </summary>
        private ObservableCollection<IVoucherEntry> _voucherEntryCollection;
        private string _number;

        #endregion fields

        public VoucherBalanceInfoViewModel()
        {
        }

        #region properties

        public IVoucherEntry SelectedVoucherEntry
        {
            get { return _selectedVoucherEntry; }
            set
            {
                _selectedVoucherEntry = value;
                NotifyPropertyChanged("SelectedVoucherEntry");
            }
        }

        public IVoucher SelectedVoucher
        {
            get { return _selectedVoucher; }
            set
            {
                _selectedVoucher = value;
                NotifyPropertyChanged("SelectedVoucher");
            }
        }

        public ObservableCollection<IVoucherEntry> VoucherEntryCollection
        {
            get { return _voucherEntryCollection; }
            set
            {
                _voucherEntryCollection = value;
                NotifyPropertyChanged("VoucherEntryCollection");
            }
        }

        public string Number
        {
            get { return _number; }
            set
            {
                _number = value;
                NotifyPropertyChanged("Number");
            }
        }

        #endregion properties

        #region methods

        /// <summary>
        /// Manages OK button action
        /// </summary>
        /// <param name="parameter">Command parameter</param>
        protected override void OnExecuteOkCommand(object parameter)
        {
            Close(true);

            // The dashboard flag is turned off only when it is currently on, which avoids a
            // needless set.
            if (TransactionViewModel.IsDashboardVisible)
                TransactionViewModel.IsDashboardVisible = false;
        }

        /// <summary>
        /// Manages Cancel button action
        /// </summary>
        /// <param name="parameter">Command parameter</param>
        protected override void OnExecuteCancelCommand(object parameter)
        {
            base.OnExecuteCancelCommand(parameter);
            // Clearing the voucher after the base cancel lets callers reading SelectedVoucher see
            // that no voucher was confirmed.
            SelectedVoucher = null;
        }

        /// <summary>
        /// Allows a custom implementation to a dialog Init method
        /// </summary>
        /// <param name="argument">Dialog argument</param>
        protected override void OnInit(InitRHDialogArgument argument)
        {
            base.OnInit(argument);

            // Any other argument type is ignored and the dialog opens with no voucher or entries.
            var args = argument as InitVoucherBalanceInfoControlArgs;
            if (args != null)
            {
                SelectedVoucher = args.Voucher;

                if (SelectedVoucher != null)
                {
                    GetVoucherEntriesByVoucherID(SelectedVoucher.ID);
                }
            }
        }

        private void GetVoucherEntriesByVoucherID(int voucherID)
        {
            // Entries are sorted by transaction number from highest to lowest, so numbers 5, 12
            // and 8 become 12, 8, 5.
            VoucherEntryCollection = new ObservableCollection<IVoucherEntry>(Transaction.VoucherEntry_GetCollectionByVoucher(voucherID).OrderByDescending(x => x.TransactionNumber));

            // For a voucher with no entries nothing is selected, and SelectedVoucherEntry keeps
            // whatever value it already had.
            if (VoucherEntryCollection != null && VoucherEntryCollection.Any())
            {
                //The first element of this array corresponds to the last Voucher entry(Transaction)
                SelectedVoucherEntry = VoucherEntryCollection.First();
            }
        }

        #endregion methods
    }
}
