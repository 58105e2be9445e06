/*
 * Matrix item lookup view that moves focus among four grids, the item grid and three dimension
 * grids, and skips any grid that is not visible. Tab moves focus to the next visible grid. A
 * selection change makes the changed grid the focus target. The focused grid gets its first row
 * selected when it has none and is drawn with a highlight border, while the borders of the other
 * grids are cleared. DataGrid is whichever grid last received focus, so it stays null until a grid
 * is focused.
 */
using SelneRia.POS.Core.Controls;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Views;
using SelneRia.POS.Core.Shared.MetaData;
using SelneRia.POS.Resources;
using SelneRia.POS.Views.Dialogs.ViewModels;
using System;
using Telerik.Windows.Controls;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace SelneRia.POS.Views.Dialogs
{
    /// <summary>
    /// Interaction logic for ItemMatrixLookupControl.xaml
    /// </summary>
    [Export(typeof(IItemMatrixLookupControl))]
    [ExtensionMetadata(nameof(ItemMatrixLookupControl), nameof(ItemMatrixLookupControl), "SelneRia", "1FEF1B36-9E96-4411-BAF4-319F2E5A4F00", 1, 0, 1)]
    public partial class ItemMatrixLookupControl : BaseRHLookupControl, IItemMatrixLookupControl
    {
        /// <summary>
        /// Position in _controlList of the grid chosen last; Tab advances it by one.
        /// </summary>
        int index;
        /// <summary>
        /// This list is empty until OnInit fills it, so Tab or selection navigation needs OnInit to
        /// have run first.
        /// </summary>
        List<Control> _controlList = new List<Control>();
        RadGridView _currrentRadGridView;
        public ItemMatrixLookupControl()
        {
            this.InitializeComponent();

            this.Name = "ItemLookupDialog";
        }
        public override RadGridView DataGrid
        {
            get
            {
                return this._currrentRadGridView;
            }
        }

        public override UIElement SearchTextBox
        {
            get
            {
                return this.PART_SearchTextBox;
            }
        }
        protected override void OnInit(Core.Shared.Contracts.Arguments.InitRHDialogArgument argument)
        {
            base.OnInit(argument);
            // The order of this list sets the Tab order: item grid, then dimension grids 1 to 3.
            this._controlList = new List<Control>() { this.ItemGrid, this.Dimension1Grid, this.Dimension2Grid, this.Dimension3Grid };
            index = 0;
        }
        protected override RHDialogViewModelBase OnCreateViewModel()
        {
            return new ItemMatrixLookupViewModel();
        }

        protected override void OnAddEventHandlers()
        {
            base.OnAddEventHandlers();
            this.ItemGrid.SelectionChanged += this.DataGrid_SelectionChanged;
            this.ItemGrid.GotFocus += this.DataGrid_GotFocus;
            this.Dimension1Grid.SelectionChanged += this.DataGrid_SelectionChanged;
            this.Dimension1Grid.GotFocus += this.DataGrid_GotFocus;
            this.Dimension2Grid.SelectionChanged += this.DataGrid_SelectionChanged;
            this.Dimension2Grid.GotFocus += this.DataGrid_GotFocus;
            this.Dimension3Grid.SelectionChanged += this.DataGrid_SelectionChanged;
            this.Dimension3Grid.GotFocus += this.DataGrid_GotFocus;
        }

        protected override void OnRemoveEventHandlers()
        {
            base.OnRemoveEventHandlers();
            this.ItemGrid.SelectionChanged -= this.DataGrid_SelectionChanged;
            this.ItemGrid.GotFocus -= this.DataGrid_GotFocus;
            this.Dimension1Grid.SelectionChanged -= this.DataGrid_SelectionChanged;
            this.Dimension1Grid.GotFocus -= this.DataGrid_GotFocus;
            this.Dimension2Grid.SelectionChanged -= this.DataGrid_SelectionChanged;
            this.Dimension2Grid.GotFocus -= this.DataGrid_GotFocus;
            this.Dimension3Grid.SelectionChanged -= this.DataGrid_SelectionChanged;
            this.Dimension3Grid.GotFocus -= this.DataGrid_GotFocus;
        }
        protected override void OnPreviewKeyDown(System.Windows.Input.KeyEventArgs e)
        {
            base.OnPreviewKeyDown(e);
            // Tab is not marked handled, so the key goes on through normal routing after focus has
            // moved.
            if (e.Key == Key.Tab)
            {
                // Stepping past the last grid, to index 4, is allowed, because
                // GetVisibleRadGridView then starts again from 0.
                index = index + 1;
                FocusOnRadGridView(index);
            }
        }
        private void DataGrid_SelectionChanged(object sender, SelectionChangeEventArgs e)
        {
            var dataControl = sender as RadGridView;
            // The grid whose selection changed becomes the focus target, and keyboard navigation
            // continues from it.
            index = _controlList.IndexOf(dataControl);
            FocusOnRadGridView(index);
        }
        private void DataGrid_GotFocus(object sender, RoutedEventArgs e)
        {
            // DataGrid returns this, so the base class works on the grid that last received focus.
            this._currrentRadGridView = sender as RadGridView;
        }

        private void FocusOnRadGridView(int index)
        {
            var radGridView = this.GetVisibleRadGridView(index);
            if (radGridView == null)
            {
                return;
            }
            // Store the index of the grid actually chosen, which can differ from the one asked for
            // when hidden grids were skipped. Example: asking for 2 while Dimension2Grid is hidden
            // returns Dimension3Grid, so index becomes 3.
            this.index = this._controlList.IndexOf(radGridView);
            if (radGridView is RadGridView)
            {
                var DataGrid = (RadGridView)radGridView;
                // A focused grid gets a current row this way; an empty grid keeps no selection.
                if (DataGrid.SelectedItem == null && DataGrid.Items.Count > 0)
                {
                    DataGrid.SelectedItem = DataGrid.Items[0];
                }
                DataGrid.Items.Refresh();
                DataGrid.UpdateLayout();
            }
            this.Focus();
            FocusManager.SetFocusedElement(this, radGridView);
            radGridView.Focus();
            Keyboard.Focus(radGridView);
            // Borders are cleared on every control before the highlight is drawn, because doing it
            // the other way round would wipe out the new highlight.
            this.RemoveFocusStyle();
            radGridView.BorderBrush = (SolidColorBrush)new BrushConverter().ConvertFrom("#007ACC");
            radGridView.BorderThickness = new Thickness(2);

        }
        private void RemoveFocusStyle()
        {
            foreach (var itemControl in _controlList)
            {
                if (itemControl is RadWatermarkTextBox searchTextBox)
                {

                    itemControl.BorderBrush = (SolidColorBrush)new BrushConverter().ConvertFrom("#808080"); ;
                    itemControl.BorderThickness = new Thickness(1);
                }
                else
                {
                    itemControl.BorderBrush = null;
                    itemControl.BorderThickness = new Thickness(0);
                }
            }
        }
        /// <summary>
        /// Returns the first visible control at or after index, wrapping past the end, or null when
        /// none is visible. An out-of-range index starts the search at 0. Example: for index 3 with
        /// Dimension3Grid hidden, the scan wraps to 0 and returns ItemGrid if it is visible.
        /// </summary>
        private Control GetVisibleRadGridView(int index)
        {

            if (index < 0 || index >= _controlList.Count)
            {
                index = 0;
            }
            var current = _controlList[index];
            var currentIndex = index;

            while (current.Visibility != Visibility.Visible)
            {
                currentIndex++;
                if (currentIndex >= _controlList.Count)
                {
                    currentIndex = 0;
                }
                // Getting back to the start index means every control has been checked and all are
                // hidden.
                if (currentIndex == index)
                {
                    return null;
                }
                current = _controlList[currentIndex];
            }

            return current;
        }
    }
}
