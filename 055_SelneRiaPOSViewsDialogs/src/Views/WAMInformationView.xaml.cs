/*
 * Exported through MEF as the IWAMInformationView implementation and tagged with extension
 * metadata. It is backed by a WAMInformationViewModel that it creates itself.
 */
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Views;
using SelneRia.POS.Core.Shared.MetaData;
using SelneRia.POS.Views.Dialogs.ViewModels;
using System.ComponentModel.Composition;

namespace SelneRia.POS.Views.Dialogs.Views
{
    /// <summary>
    /// Interaction logic for WAMInformationView.xaml
    /// </summary>
    [Export(typeof(IWAMInformationView))]
    [ExtensionMetadata("WAMInformationView", "WAMInformationView", "SelneRia", "20E0DDEB-B8C5-4236-B532-9B4FDADE9635", 1, 0, 1)]
    public partial class WAMInformationView : BaseRHControl, IWAMInformationView
    {
        #region Constructor

        public WAMInformationView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Supplies a new WAMInformationViewModel on every call to the base control's view-model
        /// hook.
        /// </summary>
        protected override RHDialogViewModelBase OnCreateViewModel()
        {
            return new WAMInformationViewModel();
        }
        #endregion
    }
}
