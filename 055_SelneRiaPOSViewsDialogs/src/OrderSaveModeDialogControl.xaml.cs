/*
 * Order save mode dialog that loads its XAML and returns a new OrderSaveModeViewModel to the base
 * whenever one is requested; it adds no logic of its own.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Views;
using SelneRia.POS.Core.Shared.MetaData;
using SelneRia.POS.Views.Dialogs.ViewModels;

namespace SelneRia.POS.Views.Dialogs
{
    public partial class OrderSaveModeDialogControl : BaseRHControl, IOrderSaveModeDialogControl
    {
        public OrderSaveModeDialogControl()
        {
            this.InitializeComponent();
        }

        protected override RHDialogViewModelBase OnCreateViewModel()
        {
            return new OrderSaveModeViewModel();
        }
    }
}
