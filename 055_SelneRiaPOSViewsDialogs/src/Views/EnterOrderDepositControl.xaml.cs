/*
 * Dialog view implementing IOrderDepositControl, with no MEF export on this class. It loads its
 * XAML layout and supplies an EnterOrderDepositViewModel through OnCreateViewModel.
 */
using System.ComponentModel.Composition;
using System.Windows;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Arguments;
using SelneRia.POS.Core.Shared.Contracts.Views;
using SelneRia.POS.Core.Shared.MetaData;
using SelneRia.POS.Views.Dialogs.ViewModels;

namespace SelneRia.POS.Views.Dialogs.Views
{
    #region Interface

    public partial class EnterOrderDepositControl : BaseRHControl, IOrderDepositControl
    {
        #endregion

        public EnterOrderDepositControl()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Each call returns a new view model, so the control holds no cached instance.
        /// </summary>
        protected override RHDialogViewModelBase OnCreateViewModel()
        {
            return new EnterOrderDepositViewModel();
        }

        #region Overriden Methods
        #endregion
    }
}
