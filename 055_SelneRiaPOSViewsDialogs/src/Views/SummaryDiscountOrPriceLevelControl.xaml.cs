/*
 * Dialog view implementing ISummaryDiscountOrPriceLevelControl, with no MEF export on this class.
 * It loads its XAML layout and supplies a SummaryDiscountOrPriceLevelViewModel.
 */
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Views;
using SelneRia.POS.Core.Shared.MetaData;
using SelneRia.POS.Views.Dialogs.ViewModels;
using Telerik.Windows.Controls;

namespace SelneRia.POS.Views.Dialogs.Views
{
    public partial class SummaryDiscountOrPriceLevelControl : BaseRHControl, ISummaryDiscountOrPriceLevelControl
    {
        public SummaryDiscountOrPriceLevelControl()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Builds a new view model on each call rather than reusing one.
        /// </summary>
        protected override RHDialogViewModelBase OnCreateViewModel()
        {
            return new SummaryDiscountOrPriceLevelViewModel();

        }

    }
}
