/*
 * Tender entry dialog, exported as ITenderControl, built around a grid of tender entries and a
 * TenderViewModel. On init it tells the transaction that tendering begins. It keeps the grid's
 * current cell on the second column of the selected row and drives focus into that cell. Refresh
 * selects the first row on setup but keeps the current selection after a tender is duplicated.
 * When the view model raises OnOkCommand, the text in an open cell editor is copied into the
 * selected entry. Handlers are paired in the add and remove overrides, and on unload the view
 * model is disposed and released.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows.Input;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Arguments;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Contracts.Views;
using SelneRia.POS.Core.Shared.MetaData;
using SelneRia.POS.Views.Dialogs.ViewModels;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace SelneRia.POS.Views.Dialogs
{
    [Export(typeof(ITenderControl))]
    [ExtensionMetadata("TenderControl", "TenderControl", "SelneRia",
        "1FEF1B36-9E96-4411-BAF4-319F2E5A4F00", 1, 0, 1)]
    public partial class TenderControl : BaseRHControl, ITenderControl
    {
        #region Fields & Properties

        /// <summary>
        /// The view model handed to the base, kept typed for its events and methods; it is cleared
        /// in OnUnloaded.
        /// </summary>
        private TenderViewModel _tenderViewModel;

        #endregion Fields & Properties


        #region Constructor & SetupControl

        public TenderControl()
        {
            this.InitializeComponent();
            this.Name = "TenderControl";
            // Replaces the grid's keyboard command handling with the transaction provider bound to
            // this grid.
            TenderGridView.KeyboardCommandProvider =
                new Core.Helpers.TransactionKeyboardCommandProvider(TenderGridView);
        }

        protected override void SetupControl()
        {
            base.SetupControl();
            // The default argument isInit = true makes the first row the selection.
            Refresh();
        }

        protected override RHDialogViewModelBase OnCreateViewModel()
        {
            _tenderViewModel = new TenderViewModel();
            return _tenderViewModel;
        }

        private void _tenderViewModel_OnOkCommand(object sender, EventArgs e)
        {
            // With no current cell, or a cell that is not being edited, nothing is copied;
            // otherwise text still in the editor reaches the selected entry's AmountText.
            var gridViewEditorPresenter = this.TenderGridView.CurrentCell?.Content as GridViewEditorPresenter;
            if (gridViewEditorPresenter != null)
            {
                var replicatedTextBox = gridViewEditorPresenter.Content as System.Windows.Controls.TextBox;
                if (replicatedTextBox != null)
                {
                    _tenderViewModel.SelectedTenderEntry.AmountText = replicatedTextBox.Text;
                }
            }
        }

        protected override void OnInit(InitRHDialogArgument argument)
        {
            base.OnInit(argument);
            // Runs after base initialisation so the transaction is told that tendering begins once
            // the dialog is set up.
            Transaction.OnTenderEvent_Begin();
        }

        protected override void OnAddEventHandlers()
        {
            base.OnAddEventHandlers();
            TenderGridView.SelectionChanged += TenderGridView_OnSelectionChanged;
            TenderGridView.PreparingCellForEdit += TenderGridView_OnPreparingCellForEdit;
            _tenderViewModel.OnOkCommand += _tenderViewModel_OnOkCommand;
        }

        protected override void OnRemoveEventHandlers()
        {
            base.OnRemoveEventHandlers();
            TenderGridView.SelectionChanged -= TenderGridView_OnSelectionChanged;
            TenderGridView.PreparingCellForEdit -= TenderGridView_OnPreparingCellForEdit;
            _tenderViewModel.OnOkCommand -= _tenderViewModel_OnOkCommand;
        }

        protected override void OnUnloaded()
        {
            base.OnUnloaded();
            if (_tenderViewModel != null)
            {
                // After disposal the field is set to null, so a later unload skips this block.
                _tenderViewModel.Dispose();
                _tenderViewModel = null;
                GC.Collect();
            }
        }

        private void Refresh(bool isInit = true)
        {
            // With an empty grid only the focus steps further down run.
            if (this.TenderGridView.Items.Count > 0)
            {
                if (isInit)
                {
                    // Only the initial refresh forces the first row; Refresh(false) keeps whatever
                    // row is selected.
                    this.TenderGridView.SelectedItem = this.TenderGridView.Items[0];
                }

                // Index 1 is the second column, so the grid must define at least two columns.
                this.TenderGridView.CurrentColumn = this.TenderGridView.Columns[1];
                this.TenderGridView.CurrentCellInfo = new GridViewCellInfo(this.TenderGridView.SelectedItem, this.TenderGridView.CurrentColumn);

                if (_tenderViewModel != null)
                {
                    // The view model raises its notifications before the items view is refreshed,
                    // so the grid re-reads the current values.
                    _tenderViewModel.NotifyAll();
                }
                this.TenderGridView.Items.Refresh();

                // Turn on focus
                this.TenderGridView.Focus();
                // Once the selected row is scrolled into view, the callback focuses that row's
                // cell in the current column.
                this.TenderGridView.ScrollIntoViewAsync(this.TenderGridView.SelectedItem,
                    this.TenderGridView.CurrentColumn, f =>
                  {
                      var row = f as GridViewRow;
                      if (row != null)
                          row.Cells.Cast<GridViewCell>().First(c => c.Column == TenderGridView.CurrentColumn).Focus();
                  });
            }

            // Focus is applied at several levels (the control, the logical focus of its scope,
            // keyboard focus and the current cell) so that keystrokes land in the grid.
            this.Focus();
            FocusManager.SetFocusedElement(this, TenderGridView);
            TenderGridView.Focus();
            Keyboard.Focus(TenderGridView);
            // CurrentCell can be null, for example when the grid has no rows.
            if (this.TenderGridView.CurrentCell != null)
            {
                this.TenderGridView.CurrentCell.Focus();
            }

            TenderGridView.UpdateLayout();
        }

        /// <summary>
        /// Every new selection moves the current cell to the second column of the selected row;
        /// clearing the selection leaves the current cell unchanged.
        /// </summary>
        private void TenderGridView_OnSelectionChanged(object sender, SelectionChangeEventArgs e)
        {
            if (this.TenderGridView.SelectedItem != null)
            {
                this.TenderGridView.CurrentColumn = this.TenderGridView.Columns[1];
                this.TenderGridView.CurrentCellInfo = new GridViewCellInfo(this.TenderGridView.SelectedItem, this.TenderGridView.CurrentColumn);
            }
        }

        private void TenderEntry_AmountCell_OnPreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (!this.TenderGridView.IsFocused)
            {
                this.TenderGridView.CurrentColumn.Focus();
            }

            // Plus keys are swallowed, so a typed '+' never reaches the amount editor.
            if (e.Key == Key.OemPlus || e.Key == Key.Add)
            {
                e.Handled = true;
                return;
            }

            if (e.Key == Key.Up || e.Key == Key.Down)
            {
                // Up and Down commit an open edit first, so the typed amount is saved before the
                // row changes; the key itself is not handled, so navigation still happens.
                if (TenderGridView.CurrentCell.IsInEditMode)
                {
                    TenderGridView.CommitEdit();
                }
            }
        }

        private void DuplicateTender_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // The button's DataContext is the row's tender entry, which is passed to the view
            // model to be duplicated.
            _tenderViewModel.OnDuplicateTender((sender as RadButton).DataContext);
            // false keeps the current selection instead of jumping back to the first row.
            this.Refresh(false);
        }
        #endregion Constructor & SetupControl

        private void TenderGridView_OnPreparingCellForEdit(object sender, GridViewPreparingCellForEditEventArgs e)
        {
            if (e.EditingElement is System.Windows.Controls.TextBox)
            {
                var vm = (e.EditingElement as System.Windows.Controls.TextBox)?.DataContext as ITenderEntry;

                // Editing is cancelled for disabled entries, but only when the editor is a
                // TextBox.
                if (vm != null && vm.IsDisabled)
                {
                    e.Cancel = true;
                }
            }
        }
    }
}
