namespace SelneRia.POS.Views.Dialogs
{
    using System.ComponentModel.Composition;
    using SelneRia.POS.Core;
    using SelneRia.POS.Core.Shared.BaseClasses;
    using SelneRia.POS.Core.Shared.Contracts.Views;
    using SelneRia.POS.Core.Shared.MetaData;
    using SelneRia.POS.Views.Dialogs.ViewModels;

    /// <summary>
    /// Interaction logic for ItemMatrixViewControl.xaml
    /// </summary>
    [Export(typeof(IItemMatrixViewControl))]
    [ExtensionMetadata("ItemMatrixViewControl", "ItemMatrixViewControl", "SelneRia", "1FEF1B36-9E96-4411-BAF4-319F2E5A4F00", 1, 0, 1)]
    public partial class ItemMatrixViewControl : BaseRHControl, IItemMatrixViewControl
    {

        /// <summary>
        /// Initializes a new instance of the <see cref="ItemMatrixViewControl" /> class. 
        /// </summary>
        public ItemMatrixViewControl()
        {
            // Loads the XAML. This control adds no code-behind behaviour beyond it.
            this.InitializeComponent();
        }

        /// <summary>
        /// The on create view model.
        /// </summary>
        /// <returns>
        /// The <see cref="RHDialogViewModelBase" />.
        /// </returns>
        protected override RHDialogViewModelBase OnCreateViewModel()
        {
            // Returns a new view model on every call. Unlike TenderV2Control, no reference is kept
            // and nothing is disposed here.
            return new ItemMatrixViewModel();
        }
    }
}
