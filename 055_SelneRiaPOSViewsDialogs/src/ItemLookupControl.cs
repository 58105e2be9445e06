/*
 * Item lookup dialog that hands its search box and result grid to the lookup base class and
 * supplies an ItemLookupViewModel. It reuses a view model that is already set, and creates a new
 * one only when none exists. While the base class has its event handlers attached, every change to
 * the grid's cell selection is checked. When more than one item is selected, items whose type is
 * not Standard are dropped from the selection.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Contracts.Views;
using SelneRia.POS.Core.Shared.MetaData;
using SelneRia.POS.Views.Dialogs.ViewModels;
using Telerik.Windows.Controls;
using SelneRia.POS.Core.Shared.BaseClasses;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Data;

namespace SelneRia.POS.Views.Dialogs
{
    [Export(typeof(IItemLookupControl))]
    [ExtensionMetadata("ItemLookupControl", "ItemLookupControl", "SelneRia", "1FEF1B36-9E96-4411-BAF4-319F2E5A4F00", 1, 0, 1)]
    public partial class ItemLookupControl: BaseRHLookupControl, IItemLookupControl
    {
       public ItemLookupControl() : base()
       {
          this.InitializeComponent();
       }

       public override UIElement SearchTextBox
       {
          get { return PART_SearchTextBox; }
       }

       public override RadGridView DataGrid
       {
          get { return this.PART_DataGrid; }
       }

       protected override RHDialogViewModelBase OnCreateViewModel()
       {
          // A view model already set on the base is kept, so creating the view model again returns
          // that same instance.
          return (base.ViewModel == null) 
              ? new ItemLookupViewModel() 
              : base.ViewModel;
       }

       protected override void OnAddEventHandlers()
       {
          base.OnAddEventHandlers();

          // This subscription is undone in OnRemoveEventHandlers, so the two lists of handlers
          // must change together.
          this.DataGrid.SelectedCellsChanged += PART_DataGrid_SelectedCellsChanged;
       }

       protected override void OnRemoveEventHandlers()
       {
          base.OnRemoveEventHandlers();

          this.DataGrid.SelectedCellsChanged -= PART_DataGrid_SelectedCellsChanged;
       }

       private void PART_DataGrid_SelectedCellsChanged(object sender, GridViewSelectedCellsChangedEventArgs e)
       {
          // A single selected item of any type is left alone; trimming starts only with two or
          // more items.
          if (this.PART_DataGrid.SelectedItems.OfType<IBaseItem>().Count() > 1)
          {
             // ToList takes a snapshot first, because the loop removes entries from SelectedItems.
             // Example: with two Standard items and one other item selected, only the other item
             // is deselected, which leaves two.
             foreach (var item in this.PART_DataGrid.SelectedItems.OfType<IBaseItem>().Where(o => o.ItemType != SelneRia.POS.Core.Shared.Enumerations.ItemType.Standard).ToList())
             {
                // GetRowForItem can return null, so the visual row is cleared only when it exists,
                // while the item is always removed from SelectedItems.
                var t = this.PART_DataGrid.GetRowForItem(item);

                if (t != null)
                {
                   t.IsSelected = false;
                }

                this.PART_DataGrid.SelectedItems.Remove(item);
             }
          }
       }
    }
}
