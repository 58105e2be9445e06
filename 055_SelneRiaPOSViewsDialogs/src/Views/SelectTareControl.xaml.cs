/*
 * Dialog view exported to MEF as ISelectTareControl with name and id metadata. The constructor
 * loads the XAML layout, and OnCreateViewModel supplies a SelectTareViewModel.
 */
using System.ComponentModel.Composition;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Arguments;
using SelneRia.POS.Core.Shared.Contracts.Views;
using SelneRia.POS.Core.Shared.MetaData;
using SelneRia.POS.Views.Dialogs.ViewModels;

namespace SelneRia.POS.Views.Dialogs.Views
{
    #region Interface

    [ExtensionMetadata("SelectTareControl", "SelectTareControl", UniqueId ="3BA0D5BF-DC8A-4CD7-A88E-87A507BB0C47")]
    [Export(typeof(ISelectTareControl))]
    public partial class SelectTareControl : BaseRHControl, ISelectTareControl
    {
        #endregion

        /// <summary>
        /// Created together with the control, apart from the instance OnCreateViewModel returns;
        /// the two are different objects.
        /// </summary>
        private SelectTareViewModel _viewModel = new SelectTareViewModel();

        public SelectTareControl()
        {
            this.InitializeComponent();

        }

        #region Overriden Methods

        protected override RHDialogViewModelBase OnCreateViewModel()
        {
            return new SelectTareViewModel();
        }
        #endregion
    }
}
