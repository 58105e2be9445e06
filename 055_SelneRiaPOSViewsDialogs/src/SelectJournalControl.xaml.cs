/*
 * Code-behind for a journal lookup dialog, exported under ISelectJournalView, that pairs its XAML
 * with a SelectJournalViewModel. It overrides SearchTextBox and DataGrid to hand the base lookup
 * control the search box and Telerik grid declared in the markup, so the base class can work with
 * those parts.
 */
using System.ComponentModel.Composition;
using Telerik.Windows.Controls;
using SelneRia.POS.Core.Shared;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Views;
using SelneRia.POS.Core.Shared.MetaData;
using SelneRia.POS.Views.Dialogs.ViewModels;
using SelneRia.POS.Resources;

namespace SelneRia.POS.Views.Dialogs
{
    [ExtensionMetadata("SelectJournalControl",
        "SelectJournalControl",
        "SelneRia",
        "C563B35C-DCC5-4F55-B18C-157E52E793CF",
        1,
        0,
        1)]
    [Export(typeof(ISelectJournalView))]
    public partial class SelectJournalControl : BaseRHLookupControl, ISelectJournalView
    {
        public SelectJournalControl()
            : base()
        {
            InitializeComponent();
            // Set after InitializeComponent, so this value replaces any Name the markup assigns.
            this.Name = "SelectJournalControl";
        }

        public override System.Windows.UIElement SearchTextBox
        {
            // PART_ fields are filled by InitializeComponent, so these getters return null if read
            // before the constructor has run it.
            get { return PART_SearchTextBox; }
        }

        public override  RadGridView DataGrid
        {
            get { return PART_DataGrid; }
        }

        protected override RHDialogViewModelBase OnCreateViewModel()
        {
            return new SelectJournalViewModel();
        }
    }
}
