/*
 * Dialog view exported to MEF as IJournalViewerControl with name and id metadata. Its constructor
 * loads the XAML layout and renames the control, and it supplies a NewJournalViewerViewModel.
 */
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.MetaData;
using System.ComponentModel.Composition;
using SelneRia.POS.Core.Shared.Contracts.Views;
using SelneRia.POS.Resources;
using SelneRia.POS.Views.Dialogs.ViewModels;


namespace SelneRia.POS.Views.Dialogs.Views
{
    [Export(typeof(IJournalViewerControl))]
    [ExtensionMetadata("JournalViewerControl", "JournalViewerControl", UniqueId ="F124B2A3-41CB-42DA-8982-C3B607684CB4")]
    public partial class NewJournalViewerControl : BaseRHControl, IJournalViewerControl
    {
        #region Fields
        #endregion Fields

        #region Constructors
        public NewJournalViewerControl()
        {
            InitializeComponent();
            // Set after InitializeComponent, so this value replaces any Name the XAML gave the
            // root; it matches the metadata name, not the class name.
            Name = "JournalViewerControl";
        }
        #endregion Constructors

        #region Overriden Methods
        protected override RHDialogViewModelBase OnCreateViewModel()
        {
            return new NewJournalViewerViewModel();
        }
        #endregion
    }
}
