/*
 * Dialog view exported to MEF as IEnterAmountToPayControl with name and id metadata. The
 * constructor loads the XAML layout, and OnCreateViewModel gives the base class an
 * EnterAmountToPayViewModel.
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

    [ExtensionMetadata("EnterAmountToPayControl", "EnterAmountToPayControl", UniqueId = "D7645DCE-7A94-4C13-A59A-FB9F665B9199")]
    [Export(typeof(IEnterAmountToPayControl))]
    public partial class EnterAmountToPayControl : BaseRHControl, IEnterAmountToPayControl
    {
        #endregion

        public EnterAmountToPayControl()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Returns a new EnterAmountToPayViewModel on each call; this class keeps no reference to
        /// it.
        /// </summary>
        protected override RHDialogViewModelBase OnCreateViewModel()
        {
            return new EnterAmountToPayViewModel();
        }

        #region Overriden Methods
        #endregion
    }
}
