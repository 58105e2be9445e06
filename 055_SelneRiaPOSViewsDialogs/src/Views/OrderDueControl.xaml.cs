/*
 * Dialog view implementing IOrderDueControl that loads its XAML layout in the constructor and
 * gives the base class a new OrderDueViewModel each time OnCreateViewModel is called.
 */
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Views;
using SelneRia.POS.Views.Dialogs.ViewModels;

namespace SelneRia.POS.Views.Dialogs.Views
{
    /// <summary>
    /// Interaction logic for OrderDueControl.xaml
    /// </summary>
    public partial class OrderDueControl : BaseRHControl, IOrderDueControl
    {
        public OrderDueControl()
        {
            InitializeComponent();
        }

        protected override RHDialogViewModelBase OnCreateViewModel()
        {
            return new OrderDueViewModel();
        }
    }
}
