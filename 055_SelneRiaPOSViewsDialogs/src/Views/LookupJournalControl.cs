/*
 * Journal lookup dialog with no view logic of its own. It only supplies a LookupJournalViewModel
 * to the base dialog control.
 */
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using SelneRia.POS.Core.Shared.Contracts.Views;
using SelneRia.POS.Core.Shared.MetaData;
using SelneRia.POS.Views.Dialogs.ViewModels;
using SelneRia.POS.Core.Shared.BaseClasses;

namespace SelneRia.POS.Views.Dialogs.Views
{
    [Export(typeof(ILookupJournalControl))]
    [ExtensionMetadata("LookupJournalControl", "LookupJournalControl", "SelneRia", "09AFB0F3-5865-4A4D-A889-1F7F9411333A", 1, 0, 1)]
    public partial class LookupJournalControl : BaseRHControl, ILookupJournalControl
    {
        public LookupJournalControl()
            : base()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// A new instance is created on every call.
        /// </summary>
        protected override RHDialogViewModelBase OnCreateViewModel()
        {
            return new LookupJournalViewModel();
        }
    }
}
