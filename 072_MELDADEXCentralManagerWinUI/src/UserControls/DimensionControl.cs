/*
 * Pairs a dimension name, typed into a text box with delete, lookup and save buttons, with an
 * editable grid of attribute and code rows bound to a DataSet. The control implements
 * IDimensionData and passes itself in DimensionEventArgs when raising Search, Delete or Save.
 * Handlers read and change the name and rows through DimensionText and DimensionAttributes. Each
 * time the text changes or data is bound, the grid's add row is switched on or off.
 * ValidateDimension and the grid's before-update and before-deactivate handlers keep blank
 * attributes and codes out.
 */
using Infragistics.Win;

using System;
using System.Data;
using System.Drawing.Design;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Forms;

using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.Misc;

using MELDADEX.APP.Common;
using MELDADEX.Central.Manager.ViewModels;

using Infragistics.Win.UltraWinEditors;


namespace MELDADEX.Central.Manager.WinUI.UserControls
{
    #region Event
    /// <summary>
    /// Carries the dimension data that a button handler works on; the control passes itself as that
    /// data.
    /// </summary>
    public class DimensionEventArgs : EventArgs
	{
        public DimensionEventArgs(IDimensionData dd)
            : base()
        {
        
            Data = dd;
        }

        public IDimensionData Data { get; private set; }
     }
    #endregion
    #region Control
    public partial class DimensionControl : UserControl, IDimensionData
    {
        #region Variables

        /// <summary>
        /// Set by text value changes, row inserts and row updates; only the DimensionChanged setter
        /// clears it.
        /// </summary>
        private bool _blnDimensionChanged;
        public event EventHandler<DimensionEventArgs> Search;
        public event EventHandler<DimensionEventArgs> Delete;
        public event EventHandler<DimensionEventArgs> Save;
        /// <summary>
        /// Field initializers run before the constructor body, so these buttons already exist when
        /// InitializeComponent adds them to the text editor.
        /// </summary>
        public EditorButton btndelete = new EditorButton("delete");
        public EditorButton btnlookup = new EditorButton("lookup");
        public EditorButton btnsave = new EditorButton("save");

        /// <summary>
        /// Names the grid column that holds the attribute text; CheckCodeEmpty and
        /// GrdDimension_BeforeRowUpdate index cells by it.
        /// </summary>
        private string _DynamicColName = String.Empty;

        #endregion
        #region Constructor

        public DimensionControl(string strSource)
        {

            // Binds a default DataSet with ID, Attribute and Code columns, which already applies
            // the column layout and the add-row rule.
            InitializeComponent();
            // Sources other than these two leave the column name at its default.
            if (strSource == "MATRIX")
            {
                _DynamicColName = "Attribute";
            }
            else if (strSource == "ICWMATRIX")
            {
                _DynamicColName = "Detail";
            }
        }

        public Infragistics.Win.UltraWinGrid.UltraGrid Grid
        {
            get { return _grdDimension; }
            set { _grdDimension = value; }
        }

        #endregion
        #region Properties

        public bool DimensionChanged
        {
            get { return _blnDimensionChanged; }
            set { _blnDimensionChanged = value; }
        }

        public bool DeleteVisible
        {
            set { btndelete.Visible = value; }
        }

        public bool SaveVisible
        {
            set { btnsave.Visible = value; }
        }

        #endregion
        #region Events

        #region TextEditor
        private void OnTextOfDimensionValueChanged(object sender, EventArgs e)
        {
            // Flags any edit of the name, even one that is later undone.
            _blnDimensionChanged = true;
        }
      
        private void OnTextOfDimensionTextChanged(object sender, EventArgs e)
        {
            // The add row depends on whether the name is blank, so it is re-evaluated on every
            // keystroke.
            EnableGridEdit();

        }

        private void EnableGridEdit()
        {
            // The add row is hidden only when the name is blank and the grid has no rows; for
            // example, a blank name with two rows still shows it so those rows can be completed.
            if (_txtDimension.Text.Trim().Length == 0)
            {
                if (_grdDimension.Rows.Count == 0)
                    _grdDimension.DisplayLayout.Bands[0].Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
                else
                    _grdDimension.DisplayLayout.Bands[0].Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.FixedAddRowOnTop;

            }
            else
            {
                _grdDimension.DisplayLayout.Bands[0].Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.FixedAddRowOnTop;
            }
        }

        private void OnTextOfDimensionEditorButtonClick(object sender, EditorButtonEventArgs e)
        {

            // Matches on a substring of the button key, so any key containing the word triggers
            // that action.
            if (e.Button.Key.Contains("lookup"))
            {

                Search?.Invoke(this, new DimensionEventArgs(this));
            }
            else if (e.Button.Key.Contains("delete"))
            {
                Delete?.Invoke(this, new DimensionEventArgs(this));
                // Delete handlers may clear the text or rows, so the add-row rule is applied again
                // afterwards.
                EnableGridEdit();
            }
            else if (e.Button.Key.Contains("save"))
            {
                Save?.Invoke(this, new DimensionEventArgs(this));

            }
        }
        #endregion
        #endregion

        #region IDimensionData Members

        public string DimensionText
        {
            get
            {
                // The getter trims but the setter stores the value as given; setting it raises
                // TextChanged and so re-runs EnableGridEdit.
                return _txtDimension.Text.Trim();
            }
            set
            {
                _txtDimension.Text = value;
            }
        }

        public DataSet DimensionAttributes
        {
            get
            {
                // The cast assumes the grid was bound through this property; binding anything else
                // makes this getter throw.
                return (DataSet)_grdDimension.DataSource;
            }

            set
            {
                _grdDimension.DataSource = value;
                _grdDimension.Refresh();
                // Runs after binding because the band's columns exist only once a data source is
                // set.
                SetDimensionDesign();

            }
        }

        private void SetDimensionDesign()
        {
            EnableGridEdit();
            _grdDimension.Refresh();

            // Bookkeeping columns are hidden, the attribute column is shown first and Code second;
            // columns not named here keep the grid defaults.
            foreach (UltraGridColumn col in _grdDimension.DisplayLayout.Bands[0].Columns)
            {
                switch (col.Key)
                {
                    case "ID":
                    case "DisplayOrder":
                    case "ItemClassID":
                    case "Dimension":
                    case "DimensionID":
                    case "SyncGuid":
                    case "DimID":
                    case "Sequence":
                    case "HQID":
                    case "Description": //consider 'code' is already description
                        col.Hidden = true;
                        break;
                   
                    case "Attribute":
                    case "Detail":
                        col.Header.Caption = APP.Resources.AppResource.CONCAT_COL_ATTR;
                        col.Header.VisiblePosition = 1;
                        col.Hidden = false;
                        // Limits input to 30 characters for attributes and 5 for codes.
                        col.MaxLength = 30;
                        break;
                    case "Code":
                        col.Header.Caption = APP.Resources.AppResource.CONCAT_COL_CODES;
                        col.Header.VisiblePosition = 2;
                        col.MaxLength = 5;
                        col.Hidden = false;
                        break;
                }
            }
        }

        public int SelectedDimensionAttributeID
        {
            get
            {
                // Returns 0 when there is no active row or the row is not backed by a DataRowView.
                DataRowView rv = _grdDimension?.ActiveRow?.ListObject as DataRowView;
                if (rv == null)
                    return 0;
                return ((int)rv["ID"]);
            }
        }
        #endregion
        #region Public Functions

        public bool ValidateDimension(int dimCount)
        {
            // A dimension is partly filled when only one of name and rows is present; for example,
            // dimCount 2 with name "Size" and zero rows warns and returns false.
            if (IsValidDimension == false)
            {
                if (_txtDimension.Text.Trim().Length > 0 && _grdDimension.Rows.Count == 0)
                {

				  MessageBox.Show(APP.Resources.AppResource.LBL_DIMENSION + Convert.ToString(Convert.ToInt32(dimCount)) + APP.Resources.AppResource.VAL_SHOULD_HAVE_ONE_ATTR_CODE, APP.Resources.CentralResource.LBL_CENTRAL_OPR_MANAGER, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);

                    return false;
                }
                else if (_grdDimension.Rows.Count > 0 && _txtDimension.Text.Trim().Length == 0)
                {
                    MessageBox.Show(APP.Resources.AppResource.LBL_DIMENSION + Convert.ToString(Convert.ToInt32(dimCount)) + APP.Resources.AppResource.VAL_DESC_NOT_BLANK, APP.Resources.CentralResource.LBL_CENTRAL_OPR_MANAGER, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                    return false;
                }
                else if (dimCount == 1)
                {
                    MessageBox.Show(APP.Resources.AppResource.VAL_ATLEAST_FIRST_DIM, APP.Resources.CentralResource.LBL_CENTRAL_OPR_MANAGER, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                    return false;
                }
                else if (_grdDimension.Rows.Count == 0 || _txtDimension.Text.Trim().Length == 0)
                    return true;
            }
            else if (_grdDimension.Rows.Count > 0)
            {
                if (CheckCodeEmpty() == false)
                    return false;
            }

            return true;
        }
        private bool IsValidDimension
        {
            get
            {
                if (_txtDimension.Text.Trim().Length == 0) 
                    return false;

                if (_grdDimension.Rows.Count <= 0)
                    return false;
                return true;
            }
        }

        public bool CheckCodeEmpty()
        {
            // Stops at the first row whose attribute is filled but whose code is empty, shows one
            // message and returns false.
            for (int j = 0; j <= _grdDimension.Rows.Count - 1; j++)
            {
                UltraGridRow row = _grdDimension.Rows[j];
                if (String.IsNullOrEmpty(row.Cells[_DynamicColName].Value.ToString()) == false && String.IsNullOrEmpty(Convert.ToString(row.Cells["Code"].Value.ToString())))
                {
                    System.Windows.Forms.MessageBox.Show(APP.Resources.AppResource.VAL_CELL_CANNOT_BLANK, APP.Resources.CentralResource.LBL_CENTRAL_OPR_MANAGER);
                    return false;
                }
            }
            return true;
        }
        #endregion
        #region Private Events

        private void GrdDimension_BeforeCellDeactivate(object sender, System.ComponentModel.CancelEventArgs e)
        {

            // Commits the pending edit so the cell's value reflects what was typed.
            _grdDimension.PerformAction(UltraGridAction.ExitEditMode);
            if (_grdDimension.ActiveCell.Row.Index == _grdDimension.Rows.Count)
                return;
            if (_grdDimension.ActiveRow.IsTemplateAddRow)
                return;

            // Keeps focus in a committed cell left empty, so the user must fill it before moving
            // on.
            if (_grdDimension.ActiveCell.Value == DBNull.Value) e.Cancel = true;
        }

        private void GrdDimension_AfterRowInsert(object sender, Infragistics.Win.UltraWinGrid.RowEventArgs e)
        {
            _grdDimension.PerformAction(UltraGridAction.ExitEditMode);
            _blnDimensionChanged = true;
            // Rows with more than two cells get ID 0, marking them as new rows.
            if (e.Row.Cells.Count > 2) 
                e.Row.Cells["ID"].Value = 0;

        }
        private void GrdDimension_AfterRowUpdate(object sender, Infragistics.Win.UltraWinGrid.RowEventArgs e)
        {
            _grdDimension.PerformAction(UltraGridAction.ExitEditMode);
            _blnDimensionChanged = true;
        }
        private void GrdDimension_InitializeLayout1(object sender, InitializeLayoutEventArgs e)
        {

            // Overrides the designer layout: row selectors shown, all columns resized to fit, and
            // a vertical band view instead of the group-by view.
            e.Layout.Override.RowSelectors = DefaultableBoolean.True;
            e.Layout.AutoFitStyle = AutoFitStyle.ResizeAllColumns;
            _grdDimension.DisplayLayout.ViewStyleBand = ViewStyleBand.Vertical;
        }

        public virtual void GrdDimension_BeforeRowUpdate(object sender, CancelableRowEventArgs e)
        {
            // An add row is kept from committing while its attribute or code is blank after
            // trimming, so the grid holds no half-entered rows.
            if (e.Row.IsAddRow)
            {
                e.Cancel = (string.IsNullOrEmpty(Convert.ToString(e.Row.Cells[_DynamicColName].Value).Trim())
                    || string.IsNullOrEmpty(Convert.ToString(e.Row.Cells["Code"].Value).Trim()));
            }
        }

        private void GrdDimension_BeforeRowsDeleted(object sender, Infragistics.Win.UltraWinGrid.BeforeRowsDeletedEventArgs e)
        {
            // Turns off the grid's own confirmation prompt, so selected rows are deleted without
            // asking.
            e.DisplayPromptMsg = false;
        }

        #endregion
    }
    #endregion
}
