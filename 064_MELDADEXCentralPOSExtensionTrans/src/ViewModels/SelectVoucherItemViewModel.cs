using System;
using System.Linq;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Arguments;
using System.Collections.ObjectModel;
using SelneRia.POS.Core.Shared.Contracts.Models;
using System.ComponentModel;
using SelneRia;
using SelneRia.POS.Core.Shared;
using System.Windows.Threading;
using SelneRia.POS.Core.Shared.Commands;
using SelneRia.POS.Core;
using System.Windows.Controls;
using Strings = SelneRia.POS.Resources.Strings;

namespace MELDADEX.Central.POS.Extension.Transaction.ViewModels
{
    /// <summary>
    /// Dialog for choosing one voucher item from the list passed in its init arguments. Searching
    /// filters that list locally without any service call.
    /// </summary>
    public class SelectVoucherItemViewModel : RHLookupDialogViewModelBase
    {
        private ObservableCollection<IBaseItem> _voucherItemCollection;
        /// <summary>
        /// Gets or sets Lookup results
        /// </summary>
        public ObservableCollection<IBaseItem> VoucherItemCollection
        {
            get
            {
                return _voucherItemCollection;
            }
            set
            {
                _voucherItemCollection = value;
                NotifyPropertyChanged("VoucherItemCollection");
            }
        }
        private IBaseItem _selectedItem;
        /// <summary>
        /// Gets or sets currently selected Item
        /// </summary>
        public IBaseItem SelectedItem
        {
            get
            {
                return _selectedItem;
            }
            set
            {
                _selectedItem = value;
                NotifyPropertyChanged("SelectedItem");
            }
        }
        /// <summary>
        /// Gets or sets Lookup filter
        /// </summary>
        public ObservableCollection<IBaseItem> AllVoucherItems { get; set; }

        public SelectVoucherItemViewModel()
            : base("SelectVoucherItemViewModel")
        { }

        /// <summary>
        /// Implementation for when Dialog is opened
        /// <para>InitSelectVoucherItemControlArgs need to be passed as INIT argument.</para>
        /// </summary>
        /// <param name="argument"></param>
        protected override void OnInit(InitRHDialogArgument argument)
        {
            base.OnInit(argument);
            // Without InitSelectVoucherItemControlArgs, AllVoucherItems and VoucherItemCollection
            // are left as they were.
            var args = argument as InitSelectVoucherItemControlArgs;
            if (args != null)
            {
                this.AllVoucherItems = args.Vouchers;
                this.RefreshVoucherItemCollection();

            }
        }
        private BackgroundWorker worker = new BackgroundWorker();
        /// <summary>
        /// Implementation for Ok button press.
        /// <para>Closes dialog with selected value</para>
        /// </summary>
        /// <param name="parameter"></param>
        protected override void OnExecuteOkCommand(object parameter)
        {
            if (this.SelectedItem != null)
            {
                // The dialog result is the selected item itself, not a bool.
                this.Close(this.SelectedItem);
            }
        }

        /// <summary>
        /// Implementation to check if Ok button can be pressed
        /// </summary>
        /// <param name="parameter"></param>
        /// <returns></returns>
        protected override bool OnCanExecuteOkCommand(object parameter)
        {
            // OK stays disabled until an item is selected.
            return this.SelectedItem != null;
        }

        /// <summary>
        /// Implementation for search box clear command.
        /// </summary>
        protected override void OnExecuteClearSearchCommand()
        {
            base.OnExecuteClearSearchCommand();
            this.RefreshVoucherItemCollection();
        }

        /// <summary>
        /// Implementation for Search button press. Searches through AllVoucherItems.
        /// </summary>
        protected override void OnExecuteSearchCommand()
        {
            // A blank search leaves the current list as it is, and the clear command restores the
            // full list.
            if (!String.IsNullOrWhiteSpace(this.SearchCriteria))
            {
                // A new collection is assigned instead of clearing the old one, so the setter's
                // change notification rebinds the view.
                this.VoucherItemCollection = new ObservableCollection<IBaseItem>();
                // Case-insensitive substring match on either the description or the lookup code.
                // For example, "gift" matches "Gift Card 50".
                foreach (var item in AllVoucherItems.Where(x => x.Description.ToLower().Contains(this.SearchCriteria.ToLower()) || x.ItemLookupCode.ToLower().Contains(this.SearchCriteria.ToLower())))
                {
                    this.VoucherItemCollection.Add(item);
                }
            }

        }

        /// <summary>
        /// Populates VoucherItemCollection with all voucher items in AllVoucherItems.
        /// </summary>
        private void RefreshVoucherItemCollection()
        {
            // Copies every item so later searches can narrow VoucherItemCollection while
            // AllVoucherItems keeps the full list.
            this.VoucherItemCollection = new ObservableCollection<IBaseItem>();
            foreach (var item in this.AllVoucherItems)
            {
                this.VoucherItemCollection.Add(item);
            }
        }
    }
}
