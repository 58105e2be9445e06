/*
 * Customer search lookup that hands its search box and grid to the lookup base class. It creates a
 * new FindCustomerViewModel each time one is requested.
 */
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using SelneRia.POS.Core.Shared.Contracts.Views;
using SelneRia.POS.Core.Shared.MetaData;
using SelneRia.POS.Views.Dialogs.ViewModels;
using Telerik.Windows.Controls;
using SelneRia.POS.Core.Shared.BaseClasses;

namespace SelneRia.POS.Views.Dialogs.Views
{
    public partial class FindCustomerControl: BaseRHLookupControl, IFindCustomerControl
    {
        public FindCustomerControl() : base()
        {
            this.InitializeComponent();
        }

        public override UIElement SearchTextBox
        {
            get { return PART_SearchTextBox; }
        }

        public override RadGridView DataGrid
        {
            get { return this.PART_DataGrid; }
        }

        protected override RHDialogViewModelBase OnCreateViewModel()
        {
            // Always a fresh instance; no view model already set on the base is reused.
            return new FindCustomerViewModel();
        }
    }
}
