/*
 * Runs a lookup dialog for choosing a voucher item. OnInit takes the full list from
 * InitSelectVoucherItemControlArgs, and VoucherItemCollection shows either that list or a filtered
 * subset. OK closes the dialog with the selected item as its result. Searching and clearing the
 * search both replace VoucherItemCollection with a new collection built from AllVoucherItems,
 * which this class sets only in OnInit.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using SelneRia.POS.Core.Shared;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Arguments;
using SelneRia.POS.Core.Shared.Contracts.Models;

namespace SelneRia.POS.Views.Dialogs.ViewModels
{
    public class SelectVoucherItemViewModel : RHLookupDialogViewModelBase
    {
        private BackgroundWorker worker = new BackgroundWorker();

        #region Properties

        private ObservableCollection<IBaseItem> _voucherItemCollection;
        public ObservableCollection<IBaseItem> VoucherItemCollection
        {
            get { return _voucherItemCollection; }
            set
            {
                _voucherItemCollection = value;
                NotifyPropertyChanged("VoucherItemCollection");
            }
        }

        private IBaseItem _selectedItem;
        public IBaseItem SelectedItem
        {
            get { return _selectedItem; }
            set
            {
                _selectedItem = value;
                NotifyPropertyChanged("SelectedItem");
            }
        }

        public ObservableCollection<IBaseItem> AllVoucherItems { get; set; }

        #endregion

        /// <summary>
        /// Closes with SelectedItem as the result. With nothing selected it does nothing, matching
        /// the OK guard below.
        /// </summary>
        protected override void OnExecuteOkCommand(object parameter)
        {
            if (SelectedItem != null)
            {
                this.Close(SelectedItem);
                return;
            }
        }
        protected override bool OnCanExecuteOkCommand(object parameter) 
        {
            if (SelectedItem == null)
            {
                return false;
            }
            return true;
        }

        protected override void OnExecuteClearSearchCommand()
        {
            base.OnExecuteClearSearchCommand();
            RefreshVoucherItemCollection();
        }

        /// <summary>
        /// Matches the criteria as a case-insensitive substring of the description or the lookup
        /// code. Blank criteria leave the current list unchanged rather than restoring every item.
        /// Example: criteria "gift" matches the description "Gift Card 50".
        /// </summary>
        protected override void OnExecuteSearchCommand()
        {
            if (!string.IsNullOrWhiteSpace(SearchCriteria))
            {
                // A new collection instance raises the VoucherItemCollection change notification,
                // so the view rebinds to the filtered list.
                this.VoucherItemCollection = new ObservableCollection<IBaseItem>();
                var items = AllVoucherItems
                    .Where(x => x.Description.ToLower().Contains(SearchCriteria.ToLower()) || x.ItemLookupCode.ToLower().Contains(SearchCriteria.ToLower()));
                foreach (var item in items)
                {
                    this.VoucherItemCollection.Add(item);
                }
            }
        }

        #region Initialization
        protected override void OnInit(InitRHDialogArgument argument)
        {
            base.OnInit(argument);

            // Any other argument type leaves both lists unset.
            if (argument is InitSelectVoucherItemControlArgs)
            {
                InitSelectVoucherItemControlArgs args = argument as InitSelectVoucherItemControlArgs;
                AllVoucherItems = args.Vouchers;
                RefreshVoucherItemCollection();
            }
        }

        /// <summary>
        /// Copies every item into a fresh collection, so later filtering never alters
        /// AllVoucherItems.
        /// </summary>
        private void RefreshVoucherItemCollection()
        {
            this.VoucherItemCollection = new ObservableCollection<IBaseItem>();
            foreach (var item in AllVoucherItems)
            {
                this.VoucherItemCollection.Add(item);
            }
        }

        #endregion
    }
}
