/*
 * Drives the tender dialog's grid of tender entries, keeping the selection, the current cell and
 * keyboard focus on the second column of the selected row. The control creates and keeps a
 * TenderViewModel and subscribes to its OK, pay-completed and void-completed events. It reacts to
 * them by pushing uncommitted editor text into the selected entry, committing edits, or re-running
 * Refresh. Refresh selects, scrolls and focuses; SetupControl calls it for the first load, and
 * other handlers pass isInit false so the user's selection is kept.
 */
namespace SelneRia.POS.Views.Dialogs
{
    using System;
    using System.ComponentModel.Composition;
    using System.CodeDom.Compiler;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using Telerik.Windows.Controls;
    using Telerik.Windows.Controls.GridView;
    using SelneRia.POS.Core;
    using SelneRia.POS.Core.Controls;
    using SelneRia.POS.Core.Helpers;
    using SelneRia.POS.Core.Shared.BaseClasses;
    using SelneRia.POS.Core.Shared.Contracts.Arguments;
    using SelneRia.POS.Core.Shared.Contracts.Views;
    using SelneRia.POS.Core.Shared.MetaData;
    using SelneRia.POS.Views.Dialogs.ViewModels;

    /// <summary>
    /// Interaction logic for TenderV2Control.xaml
    /// </summary>
    [Export(typeof(ITenderV2Control))]
    [ExtensionMetadata("TenderV2Control", "TenderV2Control", "SelneRia", "1FEF1B36-9E96-4411-BAF4-319F2E5A4F00", 1, 0, 1)]
    public partial class TenderV2Control : BaseRHControl, ITenderV2Control
    {
        #region Fields

        /// <summary>
        /// The _tender view model.
        /// </summary>
        private TenderViewModel _tenderViewModel;

        #endregion

        #region Constructors and Destructors


        /// <summary>
        /// Initializes a new instance of the <see cref="TenderV2Control" /> class.
        /// </summary>
        public TenderV2Control()
        {
            this.InitializeComponent();
            this.Name = "TenderControl";
            // Replaces the grid's default keyboard handling with a
            // TransactionKeyboardCommandProvider built around this same grid.
            this.TenderGridView.KeyboardCommandProvider = new TransactionKeyboardCommandProvider(this.TenderGridView);
        }

        #endregion

        #region Methods

        /// <summary>
        /// The setup control.
        /// </summary>
        protected override void SetupControl()
        {
            base.SetupControl();
            
            // Uses the default isInit of true, so the first row becomes selected on this initial
            // load.
            this.Refresh();
        }
        /// <summary>
        /// The on create view model.
        /// </summary>
        /// <returns>
        /// The <see cref="RHDialogViewModelBase" />.
        /// </returns>
        protected override RHDialogViewModelBase OnCreateViewModel()
        {
            // Kept in a field because the event wiring, the key and edit handlers and OnUnloaded
            // all reach the view model through it; OnAddEventHandlers dereferences it, so this
            // method must have run first.
            this._tenderViewModel = new TenderViewModel();
            return this._tenderViewModel;
        }
      
        // Event to save changes to Tender Entry!
        void _tenderViewModel_OnOkCommand(object sender, EventArgs e)
        {
            // Save pending changes.
            var presenter = TenderGridView.CurrentCell?.Content as GridViewEditorPresenter;
            // When no cell is current, CurrentCell?.Content gives null and nothing is copied;
            // otherwise a TextBox editor's text is written to AmountText, so a value still being
            // typed reaches the selected entry before the cell commits.
            if (presenter != null)
            {
                var ovValuePopup = presenter.Content as TextBox;
                if (ovValuePopup != null)
                    this._tenderViewModel.SelectedTenderEntry.AmountText = ovValuePopup.Text;
            }
        }
        void _tenderViewModel_OnVoidCompletedCommand(object sender, EventArgs e)
        {
            // Commits the open edit, then refreshes with isInit false so the current selection is
            // kept rather than reset to the first row.
            this.TenderGridView.CurrentCell.CommitEdit();
            Refresh(false);
        }
        void _tenderViewModel_OnPayCompletedCommand(object sender, EventArgs e)
        {
            // After a payment only the pending edit is committed; unlike the void path, no Refresh
            // follows.
            this.TenderGridView.CurrentCell.CommitEdit();
        }
        /// <summary>
        /// The on init.
        /// </summary>
        /// <param name="argument">
        /// The argument.
        /// </param>
        protected override void OnInit(InitRHDialogArgument argument)
        {
            base.OnInit(argument);
            // Marks the start of tendering on the transaction once base initialization has
            // finished.
            this.Transaction.OnTenderEvent_Begin();
        }

        /// <summary>
        /// The on add event handlers.
        /// </summary>
        protected override void OnAddEventHandlers()
        {
            base.OnAddEventHandlers();

            // Each subscription here has a matching removal in OnRemoveEventHandlers, and the two
            // lists must stay in step.
            this.TenderGridView.SelectionChanged += this.TenderGridView_OnSelectionChanged;
            this.TenderGridView.PreparingCellForEdit += this.TenderGridView_OnPreparingCellForEdit;
            this._tenderViewModel.OnOkCommand += this._tenderViewModel_OnOkCommand;
            this._tenderViewModel.OnPayCompletedCommand += this._tenderViewModel_OnPayCompletedCommand;
            this._tenderViewModel.OnVoidCompletedCommand += this._tenderViewModel_OnVoidCompletedCommand;
        }

        /// <summary>
        /// The on remove event handlers.
        /// </summary>
        protected override void OnRemoveEventHandlers()
        {
            base.OnRemoveEventHandlers();

            this.TenderGridView.SelectionChanged -= this.TenderGridView_OnSelectionChanged;
            this.TenderGridView.PreparingCellForEdit -= this.TenderGridView_OnPreparingCellForEdit;
            this._tenderViewModel.OnOkCommand -= this._tenderViewModel_OnOkCommand;
            this._tenderViewModel.OnPayCompletedCommand -= this._tenderViewModel_OnPayCompletedCommand;
            this._tenderViewModel.OnVoidCompletedCommand -= this._tenderViewModel_OnVoidCompletedCommand;
        }

        /// <summary>
        /// The on unloaded.
        /// </summary>
        protected override void OnUnloaded()
        {
            base.OnUnloaded();

            // The null check makes a repeated unload skip this block; once cleared, the view model
            // can no longer be reached through this control.
            if (this._tenderViewModel != null)
            {
                this._tenderViewModel.Dispose();
                this._tenderViewModel = null;
                System.GC.Collect();
            }
        }
        /// <summary>
        /// The refresh.
        /// </summary>
        private void Refresh(bool isInit = true)
        {
            // With no rows, selection, current-cell setup and scrolling are skipped, but the focus
            // steps below still run. Example: with three entries and isInit true, row 0 is
            // selected and the current cell becomes row 0 in Columns[1].
            if (this.TenderGridView.Items.Count > 0)
            {
                if (isInit)//only set default selected row on initial load 
                {
                    this.TenderGridView.SelectedItem = this.TenderGridView.Items[0];
                }
                // Refresh and the selection handler both pin the current column to index 1, so a
                // change in column order must be made in both places.
                this.TenderGridView.CurrentColumn = this.TenderGridView.Columns[1];
                this.TenderGridView.CurrentCellInfo = new GridViewCellInfo(this.TenderGridView.SelectedItem, this.TenderGridView.CurrentColumn);
                var commandBindingCollection = this.TenderGridView.CurrentCellInfo.Column.CommandBindings;

                if (this._tenderViewModel != null)
                {
                    this._tenderViewModel.NotifyAll();
                }

                this.TenderGridView.Items.Refresh();
                this.TenderGridView.Focus();

                // Scrolling is asynchronous: the callback receives the realized row and focuses
                // its cell in the current column, so focus lands only once the row exists.
                this.TenderGridView.ScrollIntoViewAsync(this.TenderGridView.SelectedItem, this.TenderGridView.CurrentColumn, (f) =>
                {
                    var gridViewRow = f as GridViewRow;
                    if (gridViewRow != null)
                    {
                        gridViewRow.Cells.Cast<GridViewCell>().First(c => c.Column == this.TenderGridView.CurrentColumn).Focus();
                    }
                });
            }

            // Focus is set layer by layer: first the control, then the grid as this scope's
            // focused element and as keyboard focus, then the current cell if one exists, followed
            // by a layout pass.
            this.Focus();
            FocusManager.SetFocusedElement(this, this.TenderGridView);
            this.TenderGridView.Focus();

            Keyboard.Focus(this.TenderGridView);

            if (this.TenderGridView.CurrentCell != null)
            {
                this.TenderGridView.CurrentCell.Focus();
            }
            this.TenderGridView.UpdateLayout();
        }

        void TenderGridView_OnSelectionChanged(object sender, SelectionChangeEventArgs e)
        {
            // When the selection is cleared, the current cell is left as it was; otherwise it
            // follows the new row into Columns[1].
            if (this.TenderGridView.SelectedItem != null)
            {
                this.TenderGridView.CurrentColumn = this.TenderGridView.Columns[1];
                this.TenderGridView.CurrentCellInfo = new GridViewCellInfo(this.TenderGridView.SelectedItem, this.TenderGridView.CurrentColumn);
            }
        }    

        private void TenderEntry_AmountCell_OnPreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (!this.TenderGridView.IsFocused)
                this.TenderGridView.CurrentColumn.Focus();

            if (e.Key == Key.OemPlus || e.Key == Key.Add)
            {
                // Prevent exit of the edit mode.
                e.Handled = true;
            }

            if (e.Key == Key.Up || e.Key == Key.Down)
            {
                // Commit or save changes in edit mode 
                if (TenderGridView.CurrentCell.IsInEditMode)
                {
                    TenderGridView.CommitEdit();
                }
            }
            if (e.Key == Key.Return)
            {
                // Return pays only when an entry is selected and its Amount is not zero, so an
                // entry with Amount 0 ignores Return.
                if (this._tenderViewModel.SelectedTenderEntry != null && this._tenderViewModel.SelectedTenderEntry.Amount != 0)
                {
                    this._tenderViewModel.PayCommand.Execute(null);
                }
            }
        }
        private void DuplicateTender_Click(object sender, RoutedEventArgs e)
        {
            // The clicked button's DataContext is the row item handed to the view model for
            // duplication; Refresh(false) then keeps the selection instead of reselecting row 0.
            this._tenderViewModel.OnDuplicateTender((sender as RadButton).DataContext);
            Refresh(false);
        }
        private void TenderGridView_OnPreparingCellForEdit(object sender, GridViewPreparingCellForEditEventArgs e)
        {
            // Only TextBox editors are checked. Editing is cancelled when the editor's DataContext
            // is an ITenderEntry whose IsDisabled is true; other editor types start editing
            // normally.
            if (e.EditingElement is TextBox)
            {
                var selectedItem = (e.EditingElement as TextBox)?.DataContext as Core.Shared.Contracts.Models.ITenderEntry;
                if (selectedItem != null && selectedItem.IsDisabled)
                {
                    e.Cancel = true;
                }
            }
        }

        private void TenderGridView_CellEditEnded(object sender, GridViewCellEditEndedEventArgs e)
        {
            // When editing ends on a selected Spend entry with a non-zero amount, that amount is
            // reset to 0; for example, a Spend entry edited to 25 becomes 0, while other pay types
            // keep their value.
            if (this._tenderViewModel.SelectedTenderEntry != null && this._tenderViewModel.SelectedTenderEntry.Amount != 0 && this._tenderViewModel.SelectedTenderEntry.PayType == Core.Shared.Enumerations.TenderEntryPayType.Spend)
            {
                this._tenderViewModel.SelectedTenderEntry.Amount = 0;
            }
        }


        #endregion
    }
}
