/*
 * Code-behind for the journal-entry application grid. Once loaded, it picks up the
 * AccountTransactionViewModel from DataContext and turns grid row clicks into Apply toggles,
 * refreshing the balance text after each one.
 */
using ARAddin.ARModels;
using ARAddin.ViewModels;
using SelneRia.POS.Core.Controls;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace ARAddin.Views
{
    /// <summary>
    /// Interaction logic for EntryApplicationControl.xaml
    /// </summary>
    public partial class EntryApplicationControl : UserControl
    {
        AccountTransactionViewModel _viewModel { get; set; }
        public EntryApplicationControl()
        {
            InitializeComponent();
            this.Loaded += EntryApplicationControl_Loaded;
        }

        private void EntryApplicationControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Until Loaded fires, or when DataContext is another type, _viewModel is null and
            // selection changes are ignored.
            _viewModel = this.DataContext as AccountTransactionViewModel;
        }

        private void ItemGrid_SelectionChanging(object sender, SelectionChangingEventArgs e)
        {
            var vm = _viewModel;
            if (vm == null)
                return;
            var item = sender as RadGridView;
            if (item == null)
                return;

            // Selection events raised before the grid is loaded only refresh the balance text, so
            // no entry's Apply flag changes.
            if (!item.IsLoaded)
            {
                txtBalance.Text = string.Format("{0:c}", vm.AccTranBaseModel.BOJournalEntry.Balance);
                return;
            }

            if (e.AddedItems.Count > 0)
            {
                var addedItem = (AccountJournalEntry)e.AddedItems[0];
                var amtToApply = vm.AccTranBaseModel.BOJournalEntry.Balance;
                // Clicking an unapplied entry applies it, unless the journal entry has no balance
                // left; in that case its amount is cleared and the selection is cancelled.
                // Clicking an applied entry unapplies it.
                if (!addedItem.Apply)
                {
                    if (amtToApply == 0)
                    {
                        addedItem.AmountToApply = 0;
                        addedItem.Apply = false;
                        e.Cancel = true;
                    }
                    else
                    {
                        addedItem.Apply = true;
                    }
                }
                else
                {
                    addedItem.Apply = false;
                }
            }
            else
            {
                // A pure deselection unapplies the removed entry.
                var removedItem = (AccountJournalEntry)e.RemovedItems[0];
                removedItem.Apply = false;
            }
            txtBalance.Text = string.Format("{0:c}", vm.AccTranBaseModel.BOJournalEntry.Balance);
        }
    }
}
