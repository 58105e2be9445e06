/*
 * Dialog view exported to MEF under the IDropControl contract and tagged with name and id
 * metadata. Its constructor loads the XAML layout, and its OnCreateViewModel override gives the
 * base class a DropViewModel.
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

    [ExtensionMetadata("DropControl", "DropControl", UniqueId = "D7645DCE-7A94-4C13-A59A-FB9F665B9199")]
    [Export(typeof(IDropControl))]
    public partial class DropControl : BaseRHControl, IDropControl
    {
        #endregion

        public DropControl()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Returns a new DropViewModel on every call, so no view model state is shared between
        /// instances of this control.
        /// </summary>
        protected override RHDialogViewModelBase OnCreateViewModel()
        {
            return new DropViewModel();
        }

        #region Overriden Methods
        #endregion
    }
}
