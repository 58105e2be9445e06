/*
 * Dialog control for choosing sales taxes: it creates a SelectSalesTaxesViewModel as its view
 * model and puts the tax grid into edit mode as soon as a cell is selected.
 */
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Views;
using SelneRia.POS.Core.Shared.MetaData;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace SelneRia.POS.Views.Dialogs
{
    /// <summary>
    /// Interaction logic for SelectSalesTaxesControl.xaml
    /// </summary>
    [Export(typeof(ISelectSalesTaxesControl))]
    [ExtensionMetadata("ISelectSalesTaxesControl", "ISelectSalesTaxesControl", "SelneRia", "1FEF1B36-9E96-4411-BAF4-319F2E5A4F00", 1, 0, 1)]
    public partial class SelectSalesTaxesControl : BaseRHControl, ISelectSalesTaxesControl
    {
        public SelectSalesTaxesControl()
        {
            this.InitializeComponent();
        }

        #region Override methods

        protected override RHDialogViewModelBase OnCreateViewModel()
        {
            return new ViewModels.SelectSalesTaxesViewModel();
        }

        #endregion

        #region Events

        private void ItemTaxGridView_OnSelectedCellsChanged(object sender, Telerik.Windows.Controls.GridView.GridViewSelectedCellsChangedEventArgs e)
        {
            // Edit mode starts only when at least one cell was added to the selection, so
            // deselection alone does not start an edit.
            if (e.AddedCells.FirstOrDefault() != null)
            {
                ItemTaxGridView.BeginEdit();
            }
        }

        #endregion
    }
}
