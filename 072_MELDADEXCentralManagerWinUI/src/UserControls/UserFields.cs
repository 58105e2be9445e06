/*
 * Shows a profile's user-defined fields in a grid and controls which cells of each row can be
 * edited, based on the row's field type. A caller stores the profile id with LoadProfileUserFields
 * and then calls LoadUserField, which loads the UserField model, builds the attribute title list,
 * and binds and lays out the grid. SaveRecord later commits any open edit, then validates and
 * saves the model inside the caller's SQL transaction. ChangeFieldType is the one place that sets
 * per-row editability and shading; it runs for the first five rows at load and again from the
 * grid's before and after cell-update events. On Attributes rows, the Format1 cell button opens a
 * matrix dimension dialog and writes the chosen title back into the cell.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using MELDADEX.APP.Resources;
using MELDADEX.Central.Manager.WinUI.Forms.ItemCreationSetting;
using MELDADEX.RMSPOP.Forms;

namespace MELDADEX.Central.Manager.WinUI.UserControls
{
    public class UserFields : UserControl
    {
        /// <summary>
        /// Attribute titles keyed by ID, rebuilt on each LoadUserField and shared by the Format1
        /// cell of every Attributes row.
        /// </summary>
        private Infragistics.Win.ValueList Attributes;
        /// <summary>
        /// Created anew by LoadUserField; SaveRecord and the grid binding both use this instance,
        /// so LoadUserField must run before SaveRecord.
        /// </summary>
        private MELDADEX.Central.Manager.WinUI.Forms.ItemCreationSetting.UserField _UserField;
        /// <summary>
        /// Set by LoadProfileUserFields and read only by LoadUserField; if it is never set, it
        /// stays 0.
        /// </summary>
        private int _profileID;
        private System.ComponentModel.IContainer components = null;
        private UltraGrid grdUserField;
        public UserFields()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Leaving edit mode first pushes any value still in an open cell editor into the bound
        /// data, so Validate and Save see the user's last entry; validation runs before the save,
        /// within the same transaction.
        /// </summary>
        public void SaveRecord(System.Data.SqlClient.SqlTransaction tran)
        {
            grdUserField.PerformAction(Infragistics.Win.UltraWinGrid.UltraGridAction.ExitEditMode);
            _UserField.Validate();
            _UserField.Save(tran);
        }
        /// <summary>
        /// Only records the id; nothing is loaded until LoadUserField is called.
        /// </summary>
        public void LoadProfileUserFields(int profileID)
        {
            _profileID = profileID;
        }
        public void LoadUserField()
        {
            // The model must be loaded before GetTitle, which queries titles through it, and the
            // title list must exist before LoadUserFields hands it to Attributes rows.
            _UserField = new UserField();
            _UserField.Load(_profileID);
            Attributes = GetTitle();
            LoadUserFields();
        }
        /// <summary>
        /// Runs after a cell value is committed, so the rules are reapplied with the row's new
        /// FieldType; ChangeFieldType changes only activation, style and colour, never values.
        /// </summary>
        private void grdUserFields_AfterCellUpdate(object sender, Infragistics.Win.UltraWinGrid.CellEventArgs e)
        {
            ChangeFieldType(grdUserField.ActiveRow);
        }
        private void LoadUserFields()
        {
            // Clearing the source first makes the grid drop the previous binding before the new
            // model's data is attached and laid out.
            this.grdUserField.DataSource = null;
            this.grdUserField.DataSource = _UserField.DataSource;
            LayoutGrid();
            // Applies the type rules to the first five rows, so the bound data must hold at least
            // five rows; later rows keep the column defaults until one of their cells is updated
            // while the row is active.
            for (int i = 0; i < 5; i++)
            {
                ChangeFieldType(grdUserField.Rows[i]);
            }
        }
        /// <summary>
        /// Rules per FieldType: Integer enables FieldName, MaxLength, Format1 as a format
        /// drop-down, and Format2; Text enables FieldName and MaxLength; Attributes enables
        /// FieldName and Format1 as an edit button over the title list; Dimension enables FieldName
        /// only; List enables FieldName and ListValue; any other value makes all five read-only.
        /// Read-only cells are shaded Gainsboro and editable ones White, except FieldName, whose
        /// colour is never changed here.
        /// </summary>
        private void ChangeFieldType(UltraGridRow activeRow)
        {
            // The cell value is converted to Int16 and cast, so a number outside the listed cases
            // falls to the default branch and every cell becomes read-only.
            var type = (enumFieldType)Convert.ToInt16(activeRow.Cells["FieldType"].Value);
            switch (type)
            {
                case enumFieldType.Integer:
                case enumFieldType.Text:
                case enumFieldType.Dimension:
                case enumFieldType.Attributes:
                case enumFieldType.List:
                    activeRow.Cells["FieldName"].Activation = Activation.AllowEdit;
                    break;
                default:
                    activeRow.Cells["FieldName"].Activation = Activation.NoEdit;
                    break;
            }
            if ((type == enumFieldType.Integer) || (type == enumFieldType.Text))
            {
                activeRow.Cells["MaxLength"].Activation = Activation.AllowEdit;
                activeRow.Cells["MaxLength"].Appearance.BackColor = System.Drawing.Color.White;
            }
            else
            {
                activeRow.Cells["MaxLength"].Activation = Activation.NoEdit;
                activeRow.Cells["MaxLength"].Appearance.BackColor = System.Drawing.Color.Gainsboro;
            }
            if ((type == enumFieldType.Integer) || (type == enumFieldType.Attributes))
            {
                activeRow.Cells["Format1"].Activation = Activation.AllowEdit;
                if (type == enumFieldType.Integer)
                {
                    activeRow.Cells["Format1"].Style = Infragistics.Win.UltraWinGrid.ColumnStyle.DropDownList;
                    // A fresh format list is built for each Integer row every time the rules run.
                    activeRow.Cells["Format1"].ValueList = GetFormat();
                }
                else if (type == enumFieldType.Attributes)
                {
                    activeRow.Cells["Format1"].Style = Infragistics.Win.UltraWinGrid.ColumnStyle.EditButton;
                    activeRow.Cells["Format1"].ValueList = Attributes;
                }
                // Removing before adding keeps exactly one AfterCellUpdate subscription, because
                // InitializeComponent already attached this handler and ChangeFieldType runs many
                // times.
                this.grdUserField.AfterCellUpdate -= new Infragistics.Win.UltraWinGrid.CellEventHandler(this.grdUserFields_AfterCellUpdate);
                this.grdUserField.AfterCellUpdate += new Infragistics.Win.UltraWinGrid.CellEventHandler(this.grdUserFields_AfterCellUpdate);
                activeRow.Cells["Format1"].Appearance.BackColor = System.Drawing.Color.White;
            }
            else
            {
                activeRow.Cells["Format1"].Activation = Activation.NoEdit;
                activeRow.Cells["Format1"].Appearance.BackColor = System.Drawing.Color.Gainsboro;
            }
            if (type == enumFieldType.Integer)
            {
                activeRow.Cells["Format2"].Activation = Activation.AllowEdit;
                activeRow.Cells["Format2"].Appearance.BackColor = System.Drawing.Color.White;
            }
            else
            {
                activeRow.Cells["Format2"].Activation = Activation.NoEdit;
                activeRow.Cells["Format2"].Appearance.BackColor = System.Drawing.Color.Gainsboro;
            }
            if (type == enumFieldType.List)
            {
                activeRow.Cells["ListValue"].Activation = Activation.AllowEdit;
                activeRow.Cells["ListValue"].Appearance.BackColor = System.Drawing.Color.White;
            }
            else
            {
                activeRow.Cells["ListValue"].Activation = Activation.NoEdit;
                activeRow.Cells["ListValue"].Appearance.BackColor = System.Drawing.Color.Gainsboro;
            }
        }
        private void LayoutGrid()
        {
            // Only the listed keys stay visible; Format and any unlisted column are hidden.
            foreach (Infragistics.Win.UltraWinGrid.UltraGridColumn oColumn in this.grdUserField.DisplayLayout.Bands[0].Columns)
            {
                switch (oColumn.Key)
                {
                    case "ID":
                        oColumn.Header.Caption = "";
                        oColumn.CellAppearance.BackColor = System.Drawing.Color.Gainsboro;
                        break;
                    case "FieldType":
                        oColumn.Header.Caption = AppResource.ACCOUNTLISTEDIT_LBL_TYPE;
                        oColumn.Style = Infragistics.Win.UltraWinGrid.ColumnStyle.DropDownList;
                        oColumn.ValueList = GetFieldTypeList();
                        // Setting MinWidth and MaxWidth to the width fixes the column size; the
                        // width is also kept in Tag.
                        oColumn.Width = 90;
                        oColumn.MinWidth = oColumn.Width;
                        oColumn.MaxWidth = oColumn.Width;
                        oColumn.Tag = oColumn.Width;
                        oColumn.Header.VisiblePosition = 1;
                        break;
                    case "FieldName":
                        oColumn.Header.Caption = AppResource.FRM_SELECT_NAME;
                        oColumn.CellActivation = Activation.AllowEdit;
                        oColumn.Nullable = Infragistics.Win.UltraWinGrid.Nullable.EmptyString;
                        oColumn.Header.VisiblePosition = 2;
                        oColumn.MaxLength = 30;
                        break;
                    case "MaxLength":
                        oColumn.Header.Caption = AppResource.USER_FIELD_MAXLENGTH;
                        oColumn.Style = Infragistics.Win.UltraWinGrid.ColumnStyle.IntegerNonNegative;
                        // Limits MaxLength to a non-negative integer from 0 to 30, the same 30
                        // used as the FieldName length limit.
                        oColumn.MinValue = 0;
                        oColumn.MaxValue = 30;
                        oColumn.Width = 70;
                        oColumn.MinWidth = oColumn.Width;
                        oColumn.MaxWidth = oColumn.Width;
                        oColumn.Tag = oColumn.Width;
                        break;
                    case "Format":
                        oColumn.Hidden = true;
                        break;
                    case "Format1":
                        oColumn.Header.Caption = AppResource.USER_FIELD_FORMAT;
                        oColumn.Width = 130;
                        oColumn.MinWidth = oColumn.Width;
                        oColumn.MaxWidth = oColumn.Width;
                        oColumn.Tag = oColumn.Width;
                        break;
                    case "Format2":
                        oColumn.Header.Caption = AppResource.USER_FIELD_ALLOWSPACE;
                        oColumn.Width = 80;
                        oColumn.MinWidth = oColumn.Width;
                        oColumn.MaxWidth = oColumn.Width;
                        oColumn.Tag = oColumn.Width;
                        oColumn.Style = Infragistics.Win.UltraWinGrid.ColumnStyle.CheckBox;
                        break;
                    case "ListValue":
                        oColumn.Header.Caption = AppResource.USER_FIELD_LISTVAL;
                        oColumn.Style = Infragistics.Win.UltraWinGrid.ColumnStyle.RichText;
                        oColumn.Nullable = Infragistics.Win.UltraWinGrid.Nullable.EmptyString;
                        oColumn.Width = 100;
                        oColumn.MinWidth = oColumn.Width;
                        oColumn.MaxWidth = oColumn.Width;
                        oColumn.Tag = oColumn.Width;
                        oColumn.Hidden = false;
                        oColumn.MaxLength = 150;
                        break;
                    default:
                        oColumn.Hidden = true;
                        break;
                }
            }
        }
        /// <summary>
        /// Builds the attribute list from the first table returned by LoadTitle, with ID as the
        /// stored value and Title as the display text; the empty DataSet created first is replaced
        /// by that result.
        /// </summary>
        private Infragistics.Win.ValueList GetTitle()
        {
            Infragistics.Win.ValueList ValueList;
            ValueList = new Infragistics.Win.ValueList();
            DataSet ds = new DataSet();
            ds = _UserField.LoadTitle();
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                ValueList.ValueListItems.Add(Convert.ToInt32(dr["ID"]), dr["Title"].ToString());
            }
            return ValueList;
        }
        /// <summary>
        /// Stores the enum values themselves and displays their names, in the order None, Integer,
        /// Text, Attributes, Dimension, List.
        /// </summary>
        private Infragistics.Win.ValueList GetFieldTypeList()
        {
            Infragistics.Win.ValueList ValueList;
            ValueList = new Infragistics.Win.ValueList();
            ValueList.ValueListItems.Add(enumFieldType.None, Convert.ToString(enumFieldType.None));
            ValueList.ValueListItems.Add(enumFieldType.Integer, Convert.ToString(enumFieldType.Integer));
            ValueList.ValueListItems.Add(enumFieldType.Text, Convert.ToString(enumFieldType.Text));
            ValueList.ValueListItems.Add(enumFieldType.Attributes, Convert.ToString(enumFieldType.Attributes));
            ValueList.ValueListItems.Add(enumFieldType.Dimension, Convert.ToString(enumFieldType.Dimension));
            ValueList.ValueListItems.Add(enumFieldType.List, Convert.ToString(enumFieldType.List));
            return ValueList;
        }
        /// <summary>
        /// Stored values are Int16 format codes and display texts come from resources, so Format1
        /// of an Integer row holds a short code.
        /// </summary>
        private Infragistics.Win.ValueList GetFormat()
        {
            Infragistics.Win.ValueList ValueList;
            ValueList = new Infragistics.Win.ValueList();
            ValueList.ValueListItems.Add(Convert.ToInt16(EnumFormat.SPP_CMN_Frmt_None), AppResource.TXT_ACTION_NONE);
            ValueList.ValueListItems.Add(Convert.ToInt16(EnumFormat.UppercaseAZ), AppResource.CTLUSERFIELD_UPPERCASE_AZ);
            ValueList.ValueListItems.Add(Convert.ToInt16(EnumFormat.LowercaseAZ), AppResource.CTLUSERFIELD_LOWERCASE_az);
            ValueList.ValueListItems.Add(Convert.ToInt16(EnumFormat.NUMBERS0_9), AppResource.CTLUSERFIELD_NUMBERS_09);
            ValueList.ValueListItems.Add(Convert.ToInt16(EnumFormat.UppercaseAlphaNumAZ0_9), AppResource.CTLUSERFIELD_UPPERCASE_ALPHANUM_AZ_09);
            ValueList.ValueListItems.Add(Convert.ToInt16(EnumFormat.LowercaseAlphaNumAZ0_9), AppResource.CTLUSERFIELD_LOWERCASE_ALPHANUM_AZ_09);
            ValueList.ValueListItems.Add(Convert.ToInt16(EnumFormat.AlphaNumAZaz0_9), AppResource.CTLUSERFIELD_ALPHANUM_AZ__az_09);
            return ValueList;
        }
        /// <summary>
        /// Fires before the new value is written, so the rules applied here still follow the row's
        /// current FieldType; the after-update handler then applies the new one.
        /// </summary>
        private void grdUserField_BeforeCellUpdate(object sender, Infragistics.Win.UltraWinGrid.BeforeCellUpdateEventArgs e)
        {
            ChangeFieldType(grdUserField.ActiveRow);
        }
        private void grdUserField_ClickCellButton(object sender, Infragistics.Win.UltraWinGrid.CellEventArgs e)
        {
            // Format1 shows an edit button only on Attributes rows, but the type is checked again
            // before the dialog opens.
            if (grdUserField.ActiveCell != null && grdUserField.ActiveCell.Column.Key == "Format1")
            {
                if (Convert.ToInt16(grdUserField.ActiveRow.Cells["FieldType"].Value) == (int)enumFieldType.Attributes)
                {
                    MELDADEX.Central.Manager.WinUI.Forms.frmMatrixDimension frm = new MELDADEX.Central.Manager.WinUI.Forms.frmMatrixDimension();
                    // The dialog is shown only when OpenRecord succeeds in Add mode with id 0.
                    if (frm.OpenRecord(CardFormAction.Add, 0) == true)
                    {
                        frm.ShowDialog();
                    }
                    // strTitle is read whether or not the dialog was shown; when its first entry
                    // is set, its second entry becomes the Format1 value.
                    if (frm.strTitle[0] != null)
                    {
                        grdUserField.ActiveRow.Cells["Format1"].Value = frm.strTitle[1];
                    }
                }
            }
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Wires the three grid events; the AfterCellUpdate link set here is the one
        /// ChangeFieldType detaches and reattaches.
        /// </summary>
        private void InitializeComponent()
        {
            this.grdUserField = new Infragistics.Win.UltraWinGrid.UltraGrid();
            ((System.ComponentModel.ISupportInitialize)(this.grdUserField)).BeginInit();
            this.SuspendLayout();
            // 
            // grdUserField
            // 
            this.grdUserField.Location = new System.Drawing.Point(5, 0);
            this.grdUserField.Name = "grdUserField";
            this.grdUserField.Size = new System.Drawing.Size(656, 257);
            this.grdUserField.TabIndex = 1;
            this.grdUserField.AfterCellUpdate += new Infragistics.Win.UltraWinGrid.CellEventHandler(this.grdUserFields_AfterCellUpdate);
            this.grdUserField.ClickCellButton += new Infragistics.Win.UltraWinGrid.CellEventHandler(this.grdUserField_ClickCellButton);
            this.grdUserField.BeforeCellUpdate += new Infragistics.Win.UltraWinGrid.BeforeCellUpdateEventHandler(this.grdUserField_BeforeCellUpdate);
            // 
            // ctlUserFields
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.grdUserField);
            this.Name = "ctlUserFields";
            this.Size = new System.Drawing.Size(664, 260);
            ((System.ComponentModel.ISupportInitialize)(this.grdUserField)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
