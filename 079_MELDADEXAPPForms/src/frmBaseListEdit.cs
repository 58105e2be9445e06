/*
 * Makes a list form's grid editable and saves the edits as a batch through the list object. Save
 * commits the grid's pending edit, saves, and reads the list again. Undo only reads it again,
 * which drops unsaved edits. When the user closes the form with unsaved changes, it asks
 * Yes/No/Cancel. A failed save or Cancel keeps the form open.
 */
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolbars;
using MELDADEX.APP.BO;
using MELDADEX.APP.Forms.Common;

namespace MELDADEX.APP.Forms
{
    /// <summary>
    /// A list whose records are edited in the grid and saved together: Save writes the list's
    /// changes, Undo reads the list again, and closing with changes asks whether to save them.
    /// </summary>
    public class frmBaseListEdit : frmBaseList
    {
        /// <summary>
        /// No AfterRowUpdate handler is attached here, so forms created this way never call that
        /// hook.
        /// </summary>
        public frmBaseListEdit()
        {
        }

        public frmBaseListEdit(IModuleContext ctx)
            : base(ctx)
        {
            // Forwards every row update in the grid to the virtual hook that subclasses override.
            ListGrid.AfterRowUpdate += (s, e) => AfterRowUpdate(e);
        }

        private boBaseListEdit EditList
        {
            // The list must be a boBaseListEdit. A list of another type makes this cast throw.
            get { return (boBaseListEdit)_list; }
        }

        protected override void InitForm()
        {
            base.InitForm();
            // Enables the Save tool for this editable list.
            EnableToolBarCommand(ToolbarCommand.Save);
            ListGrid.DisplayLayout.Override.AllowUpdate = DefaultableBoolean.True;
            ListGrid.DisplayLayout.Override.CellClickAction = CellClickAction.EditAndSelectText;
        }

        protected virtual void AfterRowUpdate(RowEventArgs e)
        {
        }

        protected override void ToolbarClicked(ToolClickEventArgs e)
        {
            switch (e.Tool.Key)
            {
                case TOOL_RecSave:
                    SaveList();
                    break;
                // Reading the list again replaces the grid's content and drops edits that were not
                // saved.
                case TOOL_RecUndo:
                    RefreshData();
                    break;
                default:
                    base.ToolbarClicked(e);
                    break;
            }
        }

        /// <summary>
        /// Writes the grid's pending edit and the list's changes.
        /// </summary>
        public void SaveList()
        {
            // Commits the cell being edited into the list first. Otherwise the last value typed
            // would be missing from Save and HasChanges.
            ListGrid.UpdateData();
            EditList.Save();
            // Reads the list again after saving, so the grid shows what was written.
            RefreshData();
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // Only a close by the user asks about changes. Other close reasons, or a form with no
            // list, close without asking.
            if (_list != null && e.CloseReason == CloseReason.UserClosing)
            {
                ListGrid.UpdateData();
                if (EditList.HasChanges)
                {
                    // Yes saves and closes. No falls through and closes without saving. Cancel
                    // keeps the form open.
                    switch (MessageBox.Show(MELDADEX.APP.Common.ResAppText.QuestionSave(), Resources.AppResource.STORE_OPR_MANAGER, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question))
                    {
                        case DialogResult.Yes:
                            try
                            {
                                SaveList();
                            }
                            catch (System.Exception ex)
                            {
                                Dialog.HandleError(this, ex);
                                // If the save fails, the error is shown and the form stays open,
                                // so the edits are not lost.
                                e.Cancel = true;
                            }
                            break;
                        case DialogResult.Cancel:
                            e.Cancel = true;
                            break;
                    }
                }
            }
            base.OnFormClosing(e);
        }
    }
}
