/*
 * Gives lookup dialogs shared keyboard handling for a search box and a Telerik grid, which
 * subclasses expose through SearchTextBox and DataGrid. Navigation keys pressed anywhere in the
 * visible control move the grid's selection or send focus into the grid. Other keys pull focus
 * back to the search box unless a text box already has it. SetupControl puts the first focus on
 * the search box, or on the grid when there is no search box.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace SelneRia.POS.Core.Shared.BaseClasses
{
    public class BaseRHLookupControl : BaseRHControl
    {
        public virtual UIElement SearchTextBox
        {
            get
            {                
                return null;
            }
        }

        public virtual RadGridView DataGrid
        {
            get
            {                
                return null;
            }
        }

        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            base.OnPreviewKeyDown(e);
            if (IsVisible)
            {
                if (e.Key == Key.Up ||
                     e.Key == Key.Down ||
                     e.Key == Key.PageUp ||
                     e.Key == Key.PageDown ||
                     e.Key == Key.Home ||
                     e.Key == Key.End)
                {
                    if (DataGrid != null)
                    {
                        if (DataGrid.Items.Count > 0)
                        {
                            if(e.Key == Key.Home)
                            {
                                DataGrid.BringIndexIntoView(0);
                                DataGrid.SelectedItem = DataGrid.Items[0];
                                // The current cell is placed in column 0, so the grid must have at
                                // least one column whenever it has rows.
                                DataGrid.CurrentCellInfo = new GridViewCellInfo(DataGrid.Items[0],DataGrid.Columns[0]);
                                DataGrid.UpdateLayout();
                                return;
                            }
                            else if (e.Key == Key.End)
                            {
                                // End targets the last index; with 5 rows that is Items[4]. Home
                                // and End return without marking the key handled, so it still
                                // reaches the grid.
                                DataGrid.BringIndexIntoView(DataGrid.Items.Count - 1);
                                DataGrid.SelectedItem = DataGrid.Items[DataGrid.Items.Count-1];
                                DataGrid.CurrentCellInfo = new GridViewCellInfo(DataGrid.Items[DataGrid.Items.Count-1], DataGrid.Columns[0]);
                                DataGrid.UpdateLayout();
                                return;
                            }                            
                            else if (DataGrid.SelectedItem == null)
                            {
                                DataGrid.BringIndexIntoView(0);
                                DataGrid.SelectedItem = DataGrid.Items[0];
                                DataGrid.CurrentCellInfo = new GridViewCellInfo(DataGrid.Items[0], DataGrid.Columns[0]);
                                DataGrid.UpdateLayout();
                                // Only this case marks the key handled, so the first press with
                                // nothing selected lands on row 0 and does not also move the
                                // selection on.
                                e.Handled = true;
                                return;
                            }
                            // With a selection already present the key is left unhandled and
                            // continues to the grid, which now has focus.
                            Keyboard.Focus(DataGrid);
                        }                        
                    }

                    return;
                }
                else
                {
                    if (SearchTextBox != null)
                    {
                        if (!SearchTextBox.IsKeyboardFocusWithin)
                        {
                            // Focus stays in any other text box the user is typing in; only keys
                            // pressed elsewhere redirect to the search box.
                            if (!(Keyboard.FocusedElement is TextBoxBase))
                            {
                                Keyboard.Focus(SearchTextBox);
                            }
                        }
                    }
                }
            }
        
        }

        protected internal override void SetupControl()
        {
            base.SetupControl();
            if (SearchTextBox != null)
            {
                Keyboard.Focus(SearchTextBox);
            }
            else
            {
                if (DataGrid != null)
                {
                    Keyboard.Focus(DataGrid);
                }
            }
        }
    }
}
