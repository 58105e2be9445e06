/*
 * Code-behind that loads the XAML layout and binds it to a fresh CustomerInfoViewModel.
 */
using System.ComponentModel.Composition;
using SelneRia.POS.Views.InfoPanel.ViewModels;

using SelneRia.POS.Core.Shared.Contracts.Extensions;
using SelneRia.POS.Core.Shared.BaseClasses;

namespace SelneRia.POS.Views.InfoPanel.Views
{
    /// <summary>
    /// Interaction logic for CustomerInfoView.xaml
    /// </summary>
    public partial class CustomerInfoView : IView
    {
        public CustomerInfoView()
        {
            InitializeComponent();

            // Each view owns a separate view model, and each one subscribes to the transaction
            // events on its own.
            this.DataContext = new CustomerInfoViewModel();
        }
    }
}
