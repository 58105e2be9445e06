/*
 * Lets the user pick a matrix dimension from the left grid (grdStyle) while the right grid
 * (grdDimension) shows the detail rows of the active dimension. The constructor adds a ribbon
 * group with three dimension buttons, and InitForm reshapes the base card toolbar. Dimension
 * buttons open frmMatrixType and the base NEW/EDIT/DELETE buttons open frmMatrixDetail, each
 * modally; afterwards the grids are rebound from BBO.LoadDimension(0) or BBO.LoadDimDetail.
 * Activating a dimension row reloads the details. OK copies the active dimension's title and ID
 * into strTitle for the caller.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.Drawing;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinTabbedMdi;
using MELDADEX.APP.BO;
using MELDADEX.Central.Manager.WinUI.Forms.ItemCreationSetting;
using MELDADEX.APP.Resources;
using MELDADEX.Central.Models;
using MELDADEX.Central.Manager.UiControllers;
using MELDADEX.APP.DB;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.APP.Core;

namespace MELDADEX.Central.Manager.WinUI.Forms
{
    public partial class frmMatrixDimension : frmBaseCard
    {
        /// <summary>
        /// Record object used for InitRec, Load, Delete of a dimension and DeleteDimDetail of a
        /// detail row; it does not feed the grids.
        /// </summary>
        private MatrixDimension BO;
        /// <summary>
        /// Read side used to fetch the DataSets bound to both grids; LoadDimension is always called
        /// with 0 here and LoadDimDetail with a dimension ID.
        /// </summary>
        private MatrixDimensionModel BBO;
        /// <summary>
        /// Filled only by btnOK_Click: index 0 holds the Title and index 1 the ID (as text) of the
        /// active dimension row; stays null when the form closes any other way.
        /// </summary>
        public string[] strTitle = new string[2];
        /// <summary>
        /// Read when the extra ribbon buttons are built and in InitForm to set the Enabled state of
        /// the new, edit and delete tools.
        /// </summary>
        private bool _isEnable = true;

        public frmMatrixDimension()
        {
            InitializeComponent();


            this.Text = AppResource.MASK_MATRIX_DIM;

            // The key "TYPE" is what the IsFirstInGroup lookup below uses to find this group; it
            // is inserted at position 1 of the HOME tab.
            RibbonGroup rGrp = new RibbonGroup("TYPE", CentralResource.LBL_DIMENSION_VALUES);
            this._toolBar.Ribbon.Tabs["HOME"].Groups.Insert(1, rGrp);
          

            ButtonTool tool_View1;
            ButtonTool tool_Edit1;
            ButtonTool tool_Del1;


            tool_View1 = new ButtonTool("FN_NEW1");
            tool_View1.SharedProps.Caption = AppResource.LBL_NEW;
            tool_View1.SharedProps.AppearancesLarge.Appearance.Image = global::MELDADEX.Central.Manager.WinUI.Properties.Resources.Add_new_record_1_48;
            tool_View1.SharedProps.AppearancesSmall.Appearance.Image = global::MELDADEX.Central.Manager.WinUI.Properties.Resources.Add_new_record_1_24;
            tool_View1.SharedProps.Enabled = _isEnable;

            tool_Edit1 = new ButtonTool("FN_EDIT1");
            tool_Edit1.SharedProps.Caption = AppResource.ATN_Edit;
            tool_Edit1.SharedProps.AppearancesLarge.Appearance.Image = global::MELDADEX.Central.Manager.WinUI.Properties.Resources.Edit_record_6_48;
            tool_Edit1.SharedProps.AppearancesSmall.Appearance.Image = global::MELDADEX.Central.Manager.WinUI.Properties.Resources.Edit_record_6_24;
            tool_Edit1.SharedProps.Enabled = _isEnable;

            tool_Del1 = new ButtonTool("FN_DELETE1");
            tool_Del1.SharedProps.Caption = AppResource.ATN_Delete;
            tool_Del1.SharedProps.AppearancesLarge.Appearance.Image = global::MELDADEX.Central.Manager.WinUI.Properties.Resources.delete__record_6_48;
            tool_Del1.SharedProps.AppearancesSmall.Appearance.Image = global::MELDADEX.Central.Manager.WinUI.Properties.Resources.delete__record_6_24;
            tool_Del1.SharedProps.Enabled = _isEnable;

            // Tools must exist in the toolbar's Tools collection before the group can reference
            // them by key; the keys FN_NEW1, FN_EDIT1 and FN_DELETE1 are the cases ToolbarClicked
            // switches on.
            this._toolBar.Tools.AddRange(new ToolBase[]{
                                                        tool_View1,
                                                        tool_Edit1,
                                                        tool_Del1});
            rGrp.Tools.AddToolRange(new string[]{
                                                        "FN_NEW1",
                                                        "FN_EDIT1",
                                                        "FN_DELETE1"});

            this._toolBar.Ribbon.Tabs["HOME"].Groups["TYPE"].Tools["FN_NEW1"].InstanceProps.IsFirstInGroup = true;

            
            

            BO = new MatrixDimension();
            BBO = new MatrixDimensionModel();
            
            // InitializeLayout fires when a grid is bound, so these handlers are attached here,
            // before FillGrid or any toolbar action sets a DataSource.
            grdStyle.InitializeLayout += new InitializeLayoutEventHandler(grdStyle_InitializeLayout);
            grdDimension.InitializeLayout += new InitializeLayoutEventHandler(grdDimension_InitializeLayout);


        }

        /// <summary>
        /// A new record with ID 0 gets a blank BO record and both grids filled by FillGrid; a new
        /// record with a non-zero ID, and every other action, load record ID into BO without
        /// touching the grids.
        /// </summary>
        protected override bool InitRecord(CardFormAction action, int ID)
        {
            bool b;

            if (action == CardFormAction.New)
            {
                if (ID == 0)
                {
                    b = BO.InitRec();
                    FillGrid();
                }
                else
                {
                    b = BO.Load(ID);
                }
            }
            else
            {
                b = BO.Load(ID);
            }

            // On a failed init or load the base InitRecord is skipped and the caller gets false.
            if (!b) return false;

            base.InitRecord(action, ID);
            return b;
        }



        #region Init grid
        
        #region Init grd_StyleControl
        /// <summary>
        /// Only Title and DisType stay visible and editable; every other column, including ID, is
        /// hidden but still read through Cells["ID"] elsewhere. The empty table from FillDimension
        /// has Type rather than DisType, so with it only Title is shown.
        /// </summary>
        private void grdStyle_InitializeLayout(object sender, Infragistics.Win.UltraWinGrid.InitializeLayoutEventArgs e)
        {
            e.Layout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ExtendLastColumn;

            Infragistics.Win.UltraWinGrid.ColumnEnumerator columns = e.Layout.Bands[0].Columns.GetEnumerator();
            while (columns.MoveNext())
            {
                Infragistics.Win.UltraWinGrid.UltraGridColumn gc = columns.Current;
                switch (gc.Key)
                {
                    case "Title":
                        gc.Header.Caption =  MELDADEX.APP.Resources.AppResource.RECEIPTFORMAT_LBL_TITLE;
                        gc.CellActivation = Infragistics.Win.UltraWinGrid.Activation.AllowEdit;
                        break;
                    case "DisType":
                        gc.Header.Caption = MELDADEX.APP.Resources.AppResource.ACCOUNTLISTEDIT_LBL_TYPE;
                        gc.CellActivation = Infragistics.Win.UltraWinGrid.Activation.AllowEdit;                
                        break;
                    default:
                        gc.Hidden = true;
                        break;
                }
                
            }
            
        }

        #endregion
       #region Init grd_DimensionControl
        /// <summary>
        /// Shows Detail, Sequence, Code and Description as editable; ID and DimID are hidden but ID
        /// is read by EDIT and DELETE.
        /// </summary>
        private void grdDimension_InitializeLayout(object sender, Infragistics.Win.UltraWinGrid.InitializeLayoutEventArgs e)
        {
            e.Layout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ExtendLastColumn;

            Infragistics.Win.UltraWinGrid.ColumnEnumerator columns = e.Layout.Bands[0].Columns.GetEnumerator();
            while (columns.MoveNext())
            {
                Infragistics.Win.UltraWinGrid.UltraGridColumn gc = columns.Current;
                switch (gc.Key)
                {
                    case "Detail":
                        gc.Header.Caption = MELDADEX.APP.Resources.AppResource.INVOICEITEMCARD_LBL_DETAILS;
                        gc.CellActivation = Infragistics.Win.UltraWinGrid.Activation.AllowEdit;
                        break;
                    case "Sequence":
                        gc.Header.Caption = MELDADEX.APP.Resources.AppResource.MATRIXDIM_SEQUENCE;
                        gc.CellActivation = Infragistics.Win.UltraWinGrid.Activation.AllowEdit;
                        break;
                    case "Code":
                        gc.Header.Caption = MELDADEX.APP.Resources.AppResource.FRM_SELECT_CODE;
                        gc.CellActivation = Infragistics.Win.UltraWinGrid.Activation.AllowEdit;
                        break;
                    case "Description":
                        gc.Header.Caption = MELDADEX.APP.Resources.AppResource.LBL_GENERAL_DESCRIPTION;
                        gc.CellActivation = Infragistics.Win.UltraWinGrid.Activation.AllowEdit;
                        break;
                    default:
                        gc.Hidden = true;
                        break;
                }

            }

        }
        #endregion
        
     #endregion

       
        #region Init form

        /// <summary>
        /// The base call runs first so the standard tools exist before their visibility is
        /// overridden; readOnly here only decides whether the form appears in the taskbar.
        /// </summary>
        protected override bool InitForm(bool readOnly)
        {
            #region init toolbar
            base.InitForm(readOnly);
            
            this.ShowInTaskbar = !readOnly;
            _toolBar.Tools["REFRESH"].SharedProps.Visible = false;

            // The DATAOPT group holds the base NEW, EDIT and DELETE tools, which in this form act
            // on detail rows, hence the dimension-details caption.
            _toolBar.Ribbon.Tabs["HOME"].Groups["DATAOPT"].Visible = true;
            _toolBar.Ribbon.Tabs["HOME"].Groups["DATAOPT"].Caption = MELDADEX.APP.Resources.AppResource.COL_CAP_DIMENSION_DETAILS;
            
           
            _toolBar.Tools["NEW"].SharedProps.Visible = true;
            _toolBar.Tools["NEW"].SharedProps.Enabled = _isEnable;

            _toolBar.Tools["DELETE"].SharedProps.Visible = true;
            _toolBar.Tools["DELETE"].SharedProps.Enabled = _isEnable;

            _toolBar.Tools["EDIT"].SharedProps.Visible = true;
            _toolBar.Tools["EDIT"].SharedProps.Enabled = _isEnable;

            // Record navigation and saving are hidden; changes are saved inside the child dialogs,
            // not by this form.
            _toolBar.Tools["FIRST"].SharedProps.Visible = false;
            _toolBar.Tools["PREV"].SharedProps.Visible = false ;
            _toolBar.Tools["NEXT"].SharedProps.Visible = false;
            _toolBar.Tools["LAST"].SharedProps.Visible = false ;

            _toolBar.Tools["SAVE1"].SharedProps.Visible = false;
            _toolBar.Tools["SAVE2"].SharedProps.Visible = false;
            _toolBar.Tools["SAVE3"].SharedProps.Visible = false;
            _toolBar.Ribbon.Tabs["HOME"].Groups["SAVE"].Visible = false;

            _toolBar.Tools["CLOSE"].SharedProps.Visible = true;
            _toolBar.Ribbon.Tabs["HOME"].Groups["EXIT"].Visible = true;

            _toolBar.Ribbon.Tabs["HOME"].Groups["NAV"].Visible = false;

            #endregion init toolbar
            
            return true;
        }

        #endregion
        
        #region Fill Function

        /// <summary>
        /// Builds an empty table with the dimension grid's schema, used as a placeholder so the
        /// grid shows headers when no dimension exists.
        /// </summary>
        private DataTable FillDimension()
        {
            System.Data.DataTable table = new DataTable();

            table.Columns.Add("ID", typeof(int));
            table.Columns.Add("Title", typeof(string));
            table.Columns.Add("Type", typeof(int));

            return table;
        }
        /// <summary>
        /// Empty placeholder matching the detail grid's columns, bound whenever the active
        /// dimension has no detail rows, so rows from a previous dimension do not stay visible.
        /// </summary>
        private DataTable FillDetail()
        {
            System.Data.DataTable table = new DataTable();

            table.Columns.Add("ID", typeof(int));
            table.Columns.Add("DimID", typeof(int));
            table.Columns.Add("Detail", typeof(string));
            table.Columns.Add("Sequence", typeof(int));
            table.Columns.Add("Code", typeof(string));
            table.Columns.Add("Description", typeof(string));
          
           
            return table;
        }
        
        #endregion

        #region Load Function

        /// <summary>
        /// Binds all dimensions and then the details of the first returned row, not of any
        /// previously active one. Example: if the dimensions come back with IDs 4 and 7, details
        /// for 4 are loaded. With no dimensions both grids get empty placeholders. Tables[0] is
        /// expected to exist in each returned DataSet.
        /// </summary>
        private void FillGrid()
        {
            DataSet ds = new DataSet();
            DataSet ds1 = new DataSet();
            
            ds = BBO.LoadDimension(0);
            
            if (ds.Tables[0].Rows.Count > 0)
            {
                grdStyle.DataSource = ds.Tables[0];
                int intSel = System.Convert.ToInt32(ds.Tables[0].Rows[0]["ID"]);
                ds1 = BBO.LoadDimDetail(intSel);
                if (ds1.Tables[0].Rows.Count > 0)
                {
                    this.grdDimension.DataSource = ds1.Tables[0];
                }
                else
                {
                    this.grdDimension.DataSource = FillDetail();
                }
            }
            else
            {
                grdStyle.DataSource = FillDimension();
                this.grdDimension.DataSource = FillDetail();
            }

        }

        #endregion //Load Function

        #region Toolbar Function
        /// <summary>
        /// Both child forms are created on every click whether or not the clicked tool needs them.
        /// After each dialog the grid is reloaded regardless of whether the dialog saved anything.
        /// </summary>
        protected override void ToolbarClicked(Infragistics.Win.UltraWinToolbars.ToolClickEventArgs e)
        {
            DataSet ds = new DataSet();
            DataSet ds1 = new DataSet();
            
            frmMatrixType frmCardMx = new frmMatrixType();
            frmMatrixDetail frmCardDim = new frmMatrixDetail();

            switch (e.Tool.Key)
            {
                #region case NEW

                case "NEW":
                    
                    #region New
                    // A new detail needs a parent, so the active dimension's title and ID are
                    // passed to frmMatrixDetail; with no dimensions the click does nothing.
                    if (this.grdStyle.Rows.Count > 0)
                    {
                        frmCardDim.strTitle = System.Convert.ToString(this.grdStyle.ActiveRow.Cells["Title"].Value);
                        frmCardDim.intDimID = System.Convert.ToInt32(this.grdStyle.ActiveRow.Cells["ID"].Value);

                        if (frmCardDim.OpenRecord(CardFormAction.New, 0))
                        {
                            frmCardDim.ShowDialog();
                        }
                        // Reloads the details of the dimension passed to the dialog, even when
                        // OpenRecord returned false. If the reload returns no rows the grid keeps
                        // its previous source.
                        ds1 = BBO.LoadDimDetail(frmCardDim.intDimID);

                        if (ds1.Tables[0].Rows.Count > 0)
                        {
                            this.grdDimension.DataSource = ds1.Tables[0];
                        }
                    }
                    #endregion New

                    break;

                #endregion
                #region case EDIT

                case "EDIT":
                    #region Edit
                    if (this.grdDimension.Rows.Count > 0)
                    {
                        // The detail row's ID selects the record to edit, while the dimension
                        // context still comes from the active grdStyle row.
                        int intSel = System.Convert.ToInt32(this.grdDimension.ActiveRow.Cells["ID"].Value);

                        frmCardDim.strTitle = System.Convert.ToString(this.grdStyle.ActiveRow.Cells["Title"].Value);
                        frmCardDim.intDimID = System.Convert.ToInt32(this.grdStyle.ActiveRow.Cells["ID"].Value);

                        if (frmCardDim.OpenRecord(CardFormAction.Edit, intSel))
                        {
                            frmCardDim.ShowDialog();
                        }
                        ds1 = BBO.LoadDimDetail(frmCardDim.intDimID);

                        if (ds1.Tables[0].Rows.Count > 0)
                        {
                            this.grdDimension.DataSource = ds1.Tables[0];
                        }
                    }
                    #endregion Edit
                    break;

                #endregion
                #region case DELETE

                case "DELETE":

                    // Unlike FN_DELETE1, no confirmation is asked before the detail row is
                    // removed.
                    if (this.grdDimension.Rows.Count > 0)
                    {
                        int intDelSel = System.Convert.ToInt32(this.grdDimension.ActiveRow.Cells["ID"].Value);

                        this.BO.DeleteDimDetail(intDelSel);


                        // Reloads details for the active dimension; when its last detail was
                        // removed the placeholder replaces the stale rows.
                        ds1 = BBO.LoadDimDetail(System.Convert.ToInt32(this.grdStyle.ActiveRow.Cells["ID"].Value));

                        if (ds1.Tables[0].Rows.Count > 0)
                        {
                            this.grdDimension.DataSource = ds1.Tables[0];
                        }
                        else
                        {
                            this.grdDimension.DataSource = FillDetail();
                        }
                    }

                    break;

                #endregion
                #region case FN_NEW1

                case "FN_NEW1":



                    #region New 
                    // Opens the dimension dialog for a new record, then reloads the whole
                    // dimension list.
                    if (frmCardMx.OpenRecord(CardFormAction.New, 0))
                    {
                        frmCardMx.ShowDialog();
                    }

                    ds = BBO.LoadDimension(0);

                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        this.grdStyle.DataSource = ds.Tables[0];
                    }

                    // Setting ActiveRow raises grdStyle_AfterRowActivate, which reloads the detail
                    // grid for the first dimension.
                    if (this.grdStyle.Rows.Count > 0)
                    {
                        this.grdStyle.ActiveRow = this.grdStyle.Rows[0];
                    }
                    #endregion New

                    break;

                #endregion
                #region case FN_EDIT1

                case "FN_EDIT1":

                    #region Edit
                    // Edits the active dimension and rebinds the list; unlike FN_NEW1 no row is
                    // activated afterwards.
                    if (this.grdStyle.Rows.Count > 0)
                    {
                        int intStyleSel = System.Convert.ToInt32(this.grdStyle.ActiveRow.Cells["ID"].Value);


                        if (frmCardMx.OpenRecord(CardFormAction.Edit, intStyleSel))
                        {
                            frmCardMx.ShowDialog();
                        }

                        ds = BBO.LoadDimension(0);

                        if (ds.Tables[0].Rows.Count > 0)
                        {
                            this.grdStyle.DataSource = ds.Tables[0];
                        }
                    }
                    #endregion Edit

                  


                    break;

                #endregion
                #region case FN_DELETE1

                case "FN_DELETE1":



                    #region Delete

                    if (this.grdStyle.Rows.Count > 0)
                    {
                        int intSel1 = System.Convert.ToInt32(this.grdStyle.ActiveRow.Cells["ID"].Value);

                        // The list is reloaded whether the user answered Yes or No; when no
                        // dimension remains both grids switch to empty placeholders.
                        if (MessageBox.Show(AppResource.ATN_Delete, CentralResource.LBL_CENTRAL_OPR_MANAGER, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                        {
                            this.BO.Delete(intSel1);
                           
                        }
                        ds = BBO.LoadDimension(0);

                        if (ds.Tables[0].Rows.Count > 0)
                        {
                            this.grdStyle.DataSource = ds.Tables[0];
                        }
                        else
                        {
                            this.grdStyle.DataSource = FillDimension();
                            this.grdDimension.DataSource = FillDetail();
                        }
                    }

                    #endregion Delete

                    break;

                #endregion
                #region case CLOSE

                case "CLOSE":

                    this.Close();

                    break;
                #endregion
            }
        }
        #endregion Toolbar

        #region Event Handler

        /// <summary>
        /// Each time a dimension row becomes active, its ID is used to load its detail rows; an
        /// empty result binds the placeholder so the previous dimension's details are cleared.
        /// </summary>
        private void grdStyle_AfterRowActivate(object sender, EventArgs e)
        {
            DataSet ds1 = new DataSet();

            int intSty = System.Convert.ToInt32(this.grdStyle.ActiveRow.Cells["ID"].Value);

            ds1 = BBO.LoadDimDetail(intSty);

            if (ds1.Tables[0].Rows.Count > 0)
            {
                this.grdDimension.DataSource = ds1.Tables[0];
            }
            else
            {
                this.grdDimension.DataSource = FillDetail();
            }
        }

        /// <summary>
        /// With at least one dimension the active row's title and ID are returned through strTitle
        /// and DialogResult is OK; with an empty grid the form just closes, so the caller sees a
        /// result other than OK and strTitle stays unset.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            if (this.grdStyle.Rows.Count > 0)
            {
                this.strTitle[0] = System.Convert.ToString(this.grdStyle.ActiveRow.Cells["Title"].Value);
                this.strTitle[1] = System.Convert.ToString(this.grdStyle.ActiveRow.Cells["ID"].Value);
                this.DialogResult = DialogResult.OK;
            }
            
            this.Close();
        }

        /// <summary>
        /// Closes without touching strTitle or setting DialogResult.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
        
            this.Close();
        }

        #endregion



    }
}
