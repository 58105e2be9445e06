/*
 * Lookup dialog view exported to MEF as ISelectBatch with name and id metadata, deriving from
 * BaseRHLookupControl rather than BaseRHControl. It exposes the XAML-named PART_SearchTextBox and
 * PART_DataGrid through the SearchTextBox and DataGrid overrides so the base lookup class can
 * reach them. It also supplies a SelectBatchViewModel.
 */
using System.Windows; 
using System.Windows.Controls; 
using SelneRia.POS.Core.Controls;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Arguments;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Contracts.Views;
using SelneRia.POS.Core.Shared.MetaData;
using SelneRia.POS.Resources;
using SelneRia.POS.Views.Dialogs.ViewModels;
using System.ComponentModel.Composition;
using Telerik.Windows.Controls;

namespace SelneRia.POS.Views.Dialogs.Views
{
    [Export(typeof(ISelectBatch))]
    [ExtensionMetadata("SelectBatchControl", "SelectBatchControl", UniqueId = "F9491338-326F-4764-8A61-94E8F92CEF5D")]
    public partial class SelectBatchControl :BaseRHLookupControl, ISelectBatch
    {
        #region Constructors
        public SelectBatchControl()
        {
            this.InitializeComponent();
        }
        #endregion Constructors

        #region BaseRHLookupControl overrides
        /// <summary>
        /// Typed as UIElement, so callers get no text box members without a cast.
        /// </summary>
        public override UIElement SearchTextBox
        {
            get
            {
                return PART_SearchTextBox;
            }
        }
        public override RadGridView DataGrid
        {
            get { return PART_DataGrid; }
        }
        protected override RHDialogViewModelBase OnCreateViewModel()
        {
            return new SelectBatchViewModel();
        }
        #endregion BaseRHLookupControl overrides
    }
}
