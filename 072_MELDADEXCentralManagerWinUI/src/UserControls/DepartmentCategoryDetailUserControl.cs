/*
 * Lays out a category editor at fixed pixel positions: code and name text editors and a department
 * combo box, each with a label to its left. The editors are exposed as get-only properties for a
 * caller to fill and read.
 */
using System.Windows.Forms;
using Infragistics.Win.UltraWinEditors;

namespace MELDADEX.Central.Manager.WinUI.UserControls
{
    /// <summary>
    /// A category's code and name and the department it belongs to.
    /// </summary>
    public class DepartmentCategoryDetailUserControl : UserControl
    {
        public UltraTextEditor CategoryCodeText { get; } = new UltraTextEditor { Name = "txtCode", Location = new System.Drawing.Point(90, 8), Size = new System.Drawing.Size(120, 21) };
        public UltraTextEditor CategoryNameText { get; } = new UltraTextEditor { Name = "txtName", Location = new System.Drawing.Point(90, 36), Size = new System.Drawing.Size(300, 21) };
        /// <summary>
        /// The value and display members are set to Id and Name, so every item in a list bound to
        /// this combo needs members with those names.
        /// </summary>
        public UltraComboEditor DepartmentCombo { get; } = new UltraComboEditor { Name = "cmbDepartment", ValueMember = "Id", DisplayMember = "Name", Location = new System.Drawing.Point(90, 64), Size = new System.Drawing.Size(300, 21) };

        public DepartmentCategoryDetailUserControl()
        {
            // Each label's top is 2 pixels below its editor's (10 against 8, 38 against 36, 66
            // against 64), so the text lines up with the row.
            Controls.Add(new Label { Text = "Code", Location = new System.Drawing.Point(8, 10), AutoSize = true });
            Controls.Add(new Label { Text = "Name", Location = new System.Drawing.Point(8, 38), AutoSize = true });
            Controls.Add(new Label { Text = "Department", Location = new System.Drawing.Point(8, 66), AutoSize = true });
            Controls.Add(CategoryCodeText);
            Controls.Add(CategoryNameText);
            Controls.Add(DepartmentCombo);
        }
    }
}
