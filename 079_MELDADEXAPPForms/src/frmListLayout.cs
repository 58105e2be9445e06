/*
 * Lets the user edit the first band's columns of a list layout in a table: whether each column is
 * visible, whether it is fixed, and its width. Each column becomes one row, in band order, with
 * the caption read-only. OK first calls ReadForm, which writes the rows back to the columns by
 * index. The modal form then closes with OK. Cancel writes nothing.
 */
using System.Windows.Forms;
using MELDADEX.APP.Resources;

namespace MELDADEX.APP.Forms
{
    /// <summary>
    /// The list's column layout: each column's place, visibility, width and whether it is fixed,
    /// edited in a table; OK writes them into the layout the list then applies.
    /// </summary>
    public class frmListLayout : Form
    {
        private readonly rrListLayoutExt _layout;
        private readonly DataGridView grid;

        public frmListLayout(rrListLayoutExt layout)
        {
            _layout = layout;
            Text = AppResource.FRM_LISTVIEW;
            ClientSize = new System.Drawing.Size(420, 320);
            StartPosition = FormStartPosition.CenterParent;
            // Rows cannot be added or deleted, so row i always stands for column i of the first
            // band.
            grid = new DataGridView { Dock = DockStyle.Top, Height = 280, AllowUserToAddRows = false, AllowUserToDeleteRows = false, RowHeadersVisible = false };
            grid.Columns.Add(new DataGridViewTextBoxColumn { Name = "Caption", HeaderText = AppResource.FORMAT_COL_CAPTION, ReadOnly = true });
            grid.Columns.Add(new DataGridViewCheckBoxColumn { Name = "Visible", HeaderText = "Visible" });
            grid.Columns.Add(new DataGridViewCheckBoxColumn { Name = "Fixed", HeaderText = "Fixed" });
            // ValueType int makes the grid parse what is typed as a number.
            grid.Columns.Add(new DataGridViewTextBoxColumn { Name = "Width", HeaderText = "Width", ValueType = typeof(int) });
            // A layout with no band gives an empty table.
            if (_layout.Bands > 0)
            {
                foreach (rrGridColumnExt col in _layout[0])
                {
                    // A column without a caption shows its name instead.
                    grid.Rows.Add(col.Caption ?? col.Name, col.Visible, col.Fixed, col.Width);
                }
            }
            var ok = new Button { Text = AppResource.CMD_OK, Left = 254, Top = 290, Width = 75, DialogResult = DialogResult.OK };
            var cancel = new Button { Text = AppResource.CMD_CANCEL, Left = 337, Top = 290, Width = 75, DialogResult = DialogResult.Cancel };
            // This handler runs on the OK click, before the modal form closes with OK.
            ok.Click += (s, e) => ReadForm();
            AcceptButton = ok;
            CancelButton = cancel;
            Controls.AddRange(new Control[] { grid, ok, cancel });
        }

        /// <summary>
        /// Copies the table's values back into the layout's columns, in the table's order.
        /// </summary>
        public void ReadForm()
        {
            // Commits a cell still being edited. Without this, the last change would not be read
            // below.
            grid.EndEdit();
            if (_layout.Bands == 0) return;
            // Stops at whichever is shorter, the rows or the columns. Row i is written to column
            // i, and the caption is never written back.
            for (int i = 0; i < grid.Rows.Count && i < _layout[0].Count; i++)
            {
                rrGridColumnExt col = _layout[0][i];
                DataGridViewRow row = grid.Rows[i];
                // These cells were filled with bool values, so a direct cast is enough.
                col.Visible = (bool)row.Cells["Visible"].Value;
                col.Fixed = (bool)row.Cells["Fixed"].Value;
                // Converts what the Width cell holds, for example the int 120, to an int.
                col.Width = System.Convert.ToInt32(row.Cells["Width"].Value);
            }
        }
    }
}
