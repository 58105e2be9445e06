/*
 * Makes a form read-only by walking its control tree recursively and changing only controls that
 * have no children. SetAsReadOnly starts the walk at the form's top-level controls, and
 * LoadControls descends through containers, entering a SplitContainer through its two panels. A
 * control with child controls is never changed itself; only its descendants are. Editors become
 * read-only with their side buttons disabled. Grids cancel header check changes and select rows on
 * click, and trees cancel cell editing. Toolbar dock areas and labels are left alone, and any
 * other control is disabled.
 */
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinTree;
using Infragistics.Win.UltraWinToolbars;
using System.ComponentModel;
using System.Windows.Forms;

namespace MELDADEX.APP.Forms.Helper
{
    public static class FormExtension
    {
        public static void SetAsReadOnly(this Form form)
        {
            foreach (Control ctl in form.Controls)
                LoadControls(ctl);
        }

        private static void LoadControls(Control ctlParent)
        {
            if (ctlParent.Controls != null && ctlParent.Controls.Count > 0)
            {
                if (ctlParent is SplitContainer)
                {
                    LoadControls(((SplitContainer)ctlParent).Panel1);
                    LoadControls(((SplitContainer)ctlParent).Panel2);
                }
                else
                {
                    foreach (Control ctl in ctlParent.Controls)
                        LoadControls(ctl);
                }
            }
            else
            {
                // Late binding through dynamic reaches ReadOnly, ButtonsLeft and ButtonsRight on
                // whichever EditorButtonControlBase subclass this is. A control of any other type
                // yields null here and falls through to the type checks below.
                dynamic obj = ctlParent as EditorButtonControlBase;
                if (obj != null)
                {
                    obj.ReadOnly = true;
                    foreach (EditorButtonBase bt in obj.ButtonsLeft) bt.Enabled = false;
                    foreach (EditorButtonBase bt in obj.ButtonsRight) bt.Enabled = false;
                }
                else if (ctlParent is UltraGrid)
                {
                    UltraGrid grid = ctlParent as UltraGrid;
                    // The handler is added each time, so calling SetAsReadOnly twice attaches it
                    // twice, and each copy cancels the change.
                    grid.BeforeHeaderCheckStateChanged += (s, e) => e.Cancel = true;
                    // A click on a cell selects its whole row.
                    grid.DisplayLayout.Override.CellClickAction = CellClickAction.RowSelect;
                }
                else if (ctlParent is UltraTree)
                {
                    UltraTree tree = ctlParent as UltraTree;
                    tree.BeforeCellEnterEditMode += (s, e) => e.Cancel = true;
                }
                else if (ctlParent is UltraToolbarsDockArea || ctlParent is UltraLabel || ctlParent is Label)
                {

                }
                else ctlParent.Enabled = false;
            }
        }
    }
}
