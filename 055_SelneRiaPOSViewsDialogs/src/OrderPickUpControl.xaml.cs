/*
 * Order pick-up dialog whose "select all" checkbox is kept in step with the IsAllItemChecked flag
 * on an OrderPickupViewModel. The Loaded and Unloaded handlers attach and detach the Checked and
 * Unchecked handlers each time the checkbox enters or leaves the visual tree.
 */
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Views;
using SelneRia.POS.Views.Dialogs.ViewModels;
using System.Windows;
using System.Windows.Controls;

namespace SelneRia.POS.Views.Dialogs
{
    public partial class OrderPickUpControl : BaseRHControl, IOrderPickUpControl
    {
        /// <summary>
        /// This is null when ViewModel is not an OrderPickupViewModel, and the checkbox handlers
        /// use it without checking.
        /// </summary>
        private OrderPickupViewModel _viewModel
        {
            get { return this.ViewModel as OrderPickupViewModel; }
        }

        public OrderPickUpControl()
        {
            this.InitializeComponent();
        }

        protected override RHDialogViewModelBase OnCreateViewModel()
        {
            return new OrderPickupViewModel();
        }

        private void SelectAllCheckBox_Checked(object sender, RoutedEventArgs e)
        {
            _viewModel.IsAllItemChecked = true;
        }

        private void SelectAllCheckBox_Unchecked(object sender, RoutedEventArgs e)
        {
            _viewModel.IsAllItemChecked = false;
        }

        /// <summary>
        /// Detaching here keeps repeated loads from stacking duplicate handlers.
        /// </summary>
        private void SelectAllCheckBox_Unloaded(object sender, RoutedEventArgs e)
        {
            CheckBox checkBox = sender as CheckBox;
            if (checkBox != null)
            {
                checkBox.Checked -= this.SelectAllCheckBox_Checked;
                checkBox.Unchecked -= this.SelectAllCheckBox_Unchecked;
            }
        }

        private void SelectAllCheckBox_Loaded(object sender, RoutedEventArgs e)
        {
            CheckBox checkBox = sender as CheckBox;
            if (checkBox != null)
            {
                // IsChecked is set before the handlers are attached, so restoring the saved state
                // does not write back to the view model.
                checkBox.IsChecked = _viewModel.IsAllItemChecked;
                checkBox.Checked += this.SelectAllCheckBox_Checked;
                checkBox.Unchecked += this.SelectAllCheckBox_Unchecked;
            }
        }
    }
}
