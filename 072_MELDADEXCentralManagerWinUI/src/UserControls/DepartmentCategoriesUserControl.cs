/*
 * Lays out a department editor at fixed pixel positions: labelled code and name text editors at x
 * 90, with the categories grid below them at y 66. Each control is exposed as a get-only property
 * so a caller can bind and read it.
 */
using System.Windows.Forms;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;

namespace MELDADEX.Central.Manager.WinUI.UserControls
{
    /// <summary>
    /// A department's code and name above the grid of its categories.
    /// </summary>
    public class DepartmentCategoriesUserControl : UserControl
    {
        /// <summary>
        /// Each editor is created once, when the control is constructed. The properties are
        /// get-only, so callers always reach the same instance the constructor adds to Controls.
        /// </summary>
        public UltraTextEditor InputCode { get; } = new UltraTextEditor { Name = "txtCode", Location = new System.Drawing.Point(90, 8), Size = new System.Drawing.Size(120, 21) };
        public UltraTextEditor InputName { get; } = new UltraTextEditor { Name = "txtName", Location = new System.Drawing.Point(90, 36), Size = new System.Drawing.Size(300, 21) };
        public UltraGrid CategoriesGrid { get; } = new UltraGrid { Name = "grdCategories", Location = new System.Drawing.Point(8, 66), Size = new System.Drawing.Size(460, 160) };

        public DepartmentCategoriesUserControl()
        {
            Controls.Add(new Label { Text = "Code", Location = new System.Drawing.Point(8, 10), AutoSize = true });
            Controls.Add(new Label { Text = "Name", Location = new System.Drawing.Point(8, 38), AutoSize = true });
            Controls.Add(InputCode);
            Controls.Add(InputName);
            Controls.Add(CategoriesGrid);
        }
    }
}
