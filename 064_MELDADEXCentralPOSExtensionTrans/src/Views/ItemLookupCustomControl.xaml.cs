/*
 * An item lookup dialog control built on the shared lookup base. It exposes its named search box
 * and grid, and supplies an ItemLookupViewModel unless one already exists. Its Init and ShowDialog
 * hide the base members with new and only forward to them.
 */
using System.ComponentModel.Composition;
using System.Windows;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Views;
using SelneRia.POS.Core.Shared.MetaData;
using MELDADEX.Central.POS.Extension.Transaction.ViewModels;

namespace MELDADEX.Central.POS.Extension.Transaction.Views
{
    /// <summary>
    /// Interaction logic for ItemLookupCustomControl.xaml
    /// </summary>
    public partial class ItemLookupCustomControl : BaseRHLookupControl, IItemLookupControl
    {
        public ItemLookupCustomControl()
        {
            InitializeComponent();
            Loaded += ItemLookupCustomControl_Loaded;
        }

        void ItemLookupCustomControl_Loaded(object sender, RoutedEventArgs e)
        {
        }

        public override System.Windows.UIElement SearchTextBox
        {
            get { return PART_SearchTextBox; }
        }

        public override Telerik.Windows.Controls.RadGridView DataGrid
        {
            get { return PART_DataGrid; }
        }

        protected override RHDialogViewModelBase OnCreateViewModel()
        {
            // Returns the existing ViewModel when there is one, so a repeated creation call keeps
            // the same instance and its state.
            if (this.ViewModel == null)
            {
                return new ItemLookupViewModel();
            }
            else
            {
                return this.ViewModel;
            }
        }

        /// <summary>
        /// Because this uses new rather than override, callers holding a base-typed reference call
        /// the base Init directly. The outcome is the same, since this method only forwards.
        /// </summary>
        public new void Init(SelneRia.POS.Core.Shared.Contracts.Arguments.InitRHDialogArgument argument)
        {
            base.Init(argument);
        }

        public new void ShowDialog()
        {
            base.ShowDialog();
        }
    }
}
