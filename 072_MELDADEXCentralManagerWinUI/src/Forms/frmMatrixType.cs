/*
 * Card form for editing one matrix dimension entry: a title of up to 20 characters and a type of
 * none, dimension or attribute. The constructor fills the type list and creates the business
 * object. InitRecord initialises or loads BO.Current and copies its values into the controls. The
 * save and edit toolbar actions copy the controls back into BO.Current, pass it to BO.Save
 * depending on the result of Validation, and then close the form.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using MELDADEX.Central.Manager.WinUI.Forms.ItemCreationSetting;
using MELDADEX.APP.Resources;

namespace MELDADEX.Central.Manager.WinUI.Forms
{
    public partial class frmMatrixType : frmBaseCard
    {
        MatrixDimension BO;
        MatrixDimensionModel BBO;
        /// <summary>
        /// The values match the positions of the combo items added in FillType, so a stored Type
        /// can be used directly as a SelectedIndex.
        /// </summary>
        private enum EnumType
        {
            none = 0,
            Dimension = 1,
            Attribute = 2
        }
        public frmMatrixType()
        {
            InitializeComponent();
            this.Text = AppResource.MASK_MATRIX_DIM;
            this.AssignLabel();
            this.FillType();
            this.BO = new MatrixDimension();
            this.BBO = new MatrixDimensionModel();
        }

        private void AssignLabel()
        {
            this.lblTitle.Text = AppResource.RECEIPTFORMAT_LBL_TITLE;
            this.lblType.Text = AppResource.ACCOUNTLISTEDIT_LBL_TYPE;
        }

        /// <summary>
        /// Hides the record-navigation and refresh tools because the card works on a single record,
        /// and shows the form in the taskbar only when it is editable.
        /// </summary>
        protected override bool InitForm(bool readOnly)
        {
            base.InitForm(readOnly);
            this.ShowInTaskbar = !readOnly;

            this._toolBar.Tools["REFRESH"].SharedProps.Visible = false;
            this._toolBar.Tools["FIRST"].SharedProps.Visible = false;
            this._toolBar.Tools["PREV"].SharedProps.Visible = false;
            this._toolBar.Tools["NEXT"].SharedProps.Visible = false;
            this._toolBar.Tools["LAST"].SharedProps.Visible = false;
            this._toolBar.Ribbon.Tabs["HOME"].Groups["NAV"].Visible = false;
            return true;
        }

        protected override bool InitRecord(CardFormAction action, int ID)
        {
            if (action == CardFormAction.Add)
            {
                this.ActiveControl = this.txtTitle;
            }
            bool ret;
            // For Add, an ID of 0 starts a blank record through InitRec, and any other ID loads
            // that record through LoadStyle. Every other action loads by ID.
            if (action == CardFormAction.Add)
            {
                if (ID == 0)
                    ret = this.BO.InitRec();
                else
                    ret = this.BO.LoadStyle(ID);
            }
            else
            {
                ret = this.BO.LoadStyle(ID);
            }
            // If loading fails, the method returns before the base card is initialised and before
            // any control is filled.
            if (!ret)
                return false;
            base.InitRecord(action, ID);
            this.ActiveControl = this.txtTitle;
            this.SetMatrixDimension(this.BO.Current);
            return ret;
        }

        private void FillType()
        {
            this.cmbType.Items.AddRange(
                new Infragistics.Win.ValueListItem[] {
                 new Infragistics.Win.ValueListItem(EnumType.none, AppResource.TXT_ACTION_NONE),
                 new Infragistics.Win.ValueListItem(EnumType.Dimension, AppResource.LBL_DIMENSION),
                 new Infragistics.Win.ValueListItem(EnumType.Attribute, AppResource.LBL_ATTR1)});
            // The items must already exist here, because SetMatrixDimension selects one by index.
            this.cmbType.SelectedIndex = 0;
        }

        private void SetMatrixDimension(MatrixDimensionModel matrixDimensionModel)
        {
            this.txtTitle.Value = matrixDimensionModel.Title;
            // The numeric Type is used as the list position. For example, Type 2 selects the third
            // item, the attribute entry.
            this.cmbType.SelectedIndex = matrixDimensionModel.Type;
        }

        protected override void ToolbarClicked(Infragistics.Win.UltraWinToolbars.ToolClickEventArgs e)
        {
            int type;
            // The tool key is lowercased, so keys match regardless of case.
            switch (e.Tool.Key.ToLower())
            {
                case "save1":
                    type = this.cmbType.SelectedIndex;
                    if (this.cmbType.SelectedIndex == 1)
                        type = (int)EnumType.Dimension;
                    this.BO.Current.Title = Convert.ToString(this.txtTitle.Value);
                    this.BO.Current.Type = type;
                    if (!this.BO.Current.Validation())
                    {
                        this.BO.Save(this.BO.Current);
                    }
                    // The form closes after the save step whatever Validation returned.
                    this.Close();
                    break;
                case "edit":
                    this.BO.Current.Title = Convert.ToString(this.txtTitle.Value);
                    this.BO.Current.Type = this.cmbType.SelectedIndex;
                
                    if (!this.BO.Current.Validation())
                    {
                        this.BO.Save(this.BO.Current);
                    }
                    this.Close();
                    break;
                case "close":
                    this.Close();
                    break;
                default:
                    break;
            }
        }
    }
}
