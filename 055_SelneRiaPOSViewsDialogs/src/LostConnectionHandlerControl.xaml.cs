/*
 * Exports a lookup dialog control under the ILostConnectionHandlerControl contract. After loading
 * its XAML, the control supplies a new LostConnectionHandlerViewModel each time OnCreateViewModel
 * is called, and leaves all other dialog behaviour to BaseRHLookupControl.
 */
namespace SelneRia.POS.Views.Dialogs
{
    using System.CodeDom.Compiler;
    using System.ComponentModel.Composition;
    using SelneRia.POS.Core.Shared.BaseClasses;
    using SelneRia.POS.Core.Shared.Contracts.Views;
    using SelneRia.POS.Core.Shared.MetaData;
    using SelneRia.POS.Views.Dialogs.ViewModels;

    /// <summary>
    /// Interaction logic for LostConnectionHandlerControl.xaml
    /// </summary>
    [Export(typeof(ILostConnectionHandlerControl))]
    [ExtensionMetadata("LostConnectionHandlerControl", "LostConnectionHandlerControl", "SelneRia", "1FEF1B36-9E96-4411-BAF4-319F2E5A4F00", 1, 0, 1)]
    public partial class LostConnectionHandlerControl : BaseRHLookupControl, ILostConnectionHandlerControl
    {
        public LostConnectionHandlerControl()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Creates a new view model instance on every call; the control keeps no reference to it.
        /// </summary>
        protected override RHDialogViewModelBase OnCreateViewModel()
        {
            return new LostConnectionHandlerViewModel();
        }
    }
}
