/*
 * Builds a small modal dialog for a matrix dimension's title and type, and also acts as the view
 * model its controller reads and writes. SetContext stores a row id, and the form's Load handler
 * passes that id to the controller together with this object. If SetContext is not called first,
 * the controller receives the default 0. Initialize creates the controls in code and hooks the Add
 * and Close buttons. Add closes with OK only when the controller's save returns no error message,
 * and Close ends with Cancel.
 */
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using MELDADEX.APP.Resources;
using MELDADEX.Central.Manager.UiControllers;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.WinBase;
using MELDADEX.Central.Manager.WinUI.Forms;
using MELDADEX.Central.Models;
using MELDADEX.Central.Models.Enums;
using MELDADEX.Central.WinUI.Shared.Extensions;
using System;
using System.Windows.Forms;

namespace MELDADEX.Central.Manager.WinUI.ViewManagers
{
    public class MatrixDimPropViewManager : IViewManager<MatrixDimPropForm>,
                                             IMatrixDimPropDetailViewModel
    {
        private MatrixDimPropForm _form;
        private MatrixDimPropDetailContoller _controller;
        /// <summary>
        /// Row id handed to the controller on load; it stays 0 until SetContext changes it.
        /// </summary>
        private int _rowID = 0;
        private UltraPanel pnlMain1;
        private UltraLabel lbltitle;
        private UltraButton btnClose;
        private UltraButton btnAdd;
        private UltraComboEditor cmbType;
        private UltraTextEditor txtTitle;
        private UltraLabel lbltype;


        public MatrixDimPropViewManager(MatrixDimPropDetailContoller controller) => _controller = controller;
        /// <summary>
        /// Returns this so the call can be chained, for example building the manager and calling
        /// SetContext(5) in one expression before the form loads.
        /// </summary>
        public MatrixDimPropViewManager SetContext(int rowID)
        {
            _rowID = rowID;
            return this;
        }
        #region IViewManager<MatrixDimPropForm>

        /// <summary>
        /// Creates the controls, then configures them between SuspendLayout/BeginInit and
        /// EndInit/ResumeLayout so layout and editor initialization run once at the end.
        /// </summary>
        public void Initialize(MatrixDimPropForm form, System.ComponentModel.IContainer container)
        {
            _form = form;
            #region UniControl

            pnlMain1 = new UltraPanel();
            lbltitle = new UltraLabel();

            lbltype = new UltraLabel();

            txtTitle = new UltraTextEditor();

            cmbType = new UltraComboEditor();

            btnAdd = new Infragistics.Win.Misc.UltraButton();
          
            btnClose = new Infragistics.Win.Misc.UltraButton();


            #endregion UniControl
            
            pnlMain1.ClientArea.SuspendLayout();
            pnlMain1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(txtTitle)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(cmbType)).BeginInit();
            _form.SuspendLayout();

            this.pnlMain1.ClientArea.Controls.Add(this.btnClose);
            this.pnlMain1.ClientArea.Controls.Add(this.btnAdd);
            this.pnlMain1.ClientArea.Controls.Add(this.cmbType);
            this.pnlMain1.ClientArea.Controls.Add(this.txtTitle);
            this.pnlMain1.ClientArea.Controls.Add(this.lbltype);
            this.pnlMain1.ClientArea.Controls.Add(this.lbltitle);
            this.pnlMain1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlMain1.Location = new System.Drawing.Point(0, 0);
            this.pnlMain1.Name = "pnlMain1";
            this.pnlMain1.Size = new System.Drawing.Size(280, 126);
            this.pnlMain1.TabIndex = 0;
            // 
            // lbltitle
            // 
            this.lbltitle.AutoSize = true;
            this.lbltitle.Location = new System.Drawing.Point(34, 23);
            this.lbltitle.Name = "lbltitle";
            this.lbltitle.Size = new System.Drawing.Size(32, 14);
            this.lbltitle.TabIndex = 0;
            this.lbltitle.Text = AppResource.RECEIPTFORMAT_LBL_TITLE + ":";
            // 
            // lbltype
            // 
            this.lbltype.AutoSize = true;
            this.lbltype.Location = new System.Drawing.Point(34, 56);
            this.lbltype.Name = "lbltype";
            this.lbltype.Size = new System.Drawing.Size(36, 14);
            this.lbltype.TabIndex = 1;
            this.lbltype.Text = AppResource.COL_CAPTION_TYPE + ":";
            // 
            // txtTitle
            // 
            this.txtTitle.Location = new System.Drawing.Point(108, 22);
            this.txtTitle.Name = "txtTitle";
            this.txtTitle.Size = new System.Drawing.Size(160, 21);
            this.txtTitle.TabIndex = 2;
            //
            // cmbType
            // 
            this.cmbType.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            // DropDownList lets the user only pick an item from the bound list, never type free
            // text.
            this.cmbType.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            this.cmbType.Location = new System.Drawing.Point(108, 53);
            this.cmbType.Name = "cmbType";
            this.cmbType.Size = new System.Drawing.Size(160, 21);
            this.cmbType.TabIndex = 3;
            // Items are bound by their Id and Name members, matching the IdAndName array set
            // through Types; the Id is the value and the Name is the shown text.
            this.cmbType.ValueMember = "Id";
            this.cmbType.DisplayMember = "Name";
            // 
            // btnAdd
            // 
            this.btnAdd.Location = new System.Drawing.Point(108, 89);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(75, 23);
            this.btnAdd.TabIndex = 4;
            this.btnAdd.Text = AppResource.MNU_REC_ADD;
            this.btnAdd.Click += new System.EventHandler(this.BtnAdd_Click);
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(193, 89);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 5;
            this.btnClose.Text = AppResource.CMD_CLOSE;
            this.btnClose.Click += new System.EventHandler(this.BtnClose_Click);
            // 
            // MatrixDimPropForm
            // 
            _form.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            _form.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            _form.ClientSize = new System.Drawing.Size(280, 126);
            _form.ControlBox = false;
            _form.Controls.Add(this.pnlMain1);
            
            _form.Name = "Form2";
            _form.ShowIcon = false;
            _form.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            _form.Text = AppResource.MASK_MATRIX_DIM;
            // The controller starts on Load, by which time SetContext must already have set
            // _rowID.
            _form.Load += new System.EventHandler(this.onFormLoad);
            pnlMain1.ClientArea.ResumeLayout(false);
            pnlMain1.ClientArea.PerformLayout();
            pnlMain1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(txtTitle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(cmbType)).EndInit();

            _form.ResumeLayout(false);
        }

        #endregion IViewManager<MatrixDimPropForm>

        #region Event Handlers

        /// <summary>
        /// Passes this view model and the stored row id, so the controller can then use Types,
        /// Title, Type and the Add button caption through the properties below.
        /// </summary>
        private async void onFormLoad(object sender, EventArgs e)
        {
            await _controller.InitializeAsync(this, _rowID );
        }
        /// <summary>
        /// A null result from the controller means the save succeeded, and any other value is shown
        /// in an error box while the dialog stays open. Unlike the detail dialog, the fields are
        /// not cleared on success.
        /// </summary>
        private async void BtnAdd_Click(object sender, EventArgs e)
        {
            string errorMessage;
            if ((errorMessage = await _controller.TrySaveOrGetErrorMessageAsync()) != null)
            {
                MessageBox.Show(errorMessage, CentralResource.LBL_CENTRAL_OPR_MANAGER, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            _form.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Sets Cancel and then calls Close explicitly, which also ends the form when it was shown
        /// without ShowDialog.
        /// </summary>
        private void BtnClose_Click(object sender, EventArgs e)
        {
            _form.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            _form.Close();
        }
       
        #endregion Event Handlers

        #region IMatrixDimPropDetailViewModel

        string IMatrixDimPropDetailViewModel.Title 
        { 
            // Convert.ToString turns a null Value into an empty string, so reading Title never
            // returns null.
            get => Convert.ToString(txtTitle.Value);
            set => txtTitle.Value = value;
        }
        DimensionType IMatrixDimPropDetailViewModel.Type 
        { 
            // Read and written through extension methods on the combo, typed as DimensionType and
            // matched against the bound Id values.
            get => cmbType.GetValue<DimensionType>();
            set => cmbType.SetValue<DimensionType>(value);
        }
        IdAndName[] IMatrixDimPropDetailViewModel.Types 
        { 
            // Reading casts DataSource back to IdAndName[], so the cast holds only when the source
            // was set through this setter or left null.
            get => (IdAndName[])cmbType.DataSource;
            set => cmbType.DataSource = value;
        }

        /// <summary>
        /// Write-only, so the controller can replace the Add label that Initialize set from the
        /// resources.
        /// </summary>
        string IMatrixDimPropDetailViewModel.btnAdd_Caption { set => btnAdd.Text = value; }
        #endregion IMatrixDimPropDetailViewModel
    }
}
