/*
 * Builds and runs a small modal dialog for editing one matrix dimension detail, and also acts as
 * the view model its controller reads and writes. Initialize creates the Infragistics controls in
 * code, places them on a docked panel, and hooks the two buttons and the form's Load event. On
 * Load, the record in the form's Result is handed to the controller together with this object.
 * From then on the controller works through the interface properties, each of which maps to one
 * control. Add closes with OK only when the controller reports no error, while Close ends the
 * dialog with Ignore.
 */
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using MELDADEX.APP.Resources;
using MELDADEX.Central.Manager.UiControllers;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.WinBase;
using MELDADEX.Central.Manager.WinUI.Forms;
using MELDADEX.Central.Models;
using System;
using System.Windows.Forms;

namespace MELDADEX.Central.Manager.WinUI.ViewManagers
{
    /// <summary>
    /// Serves as both the view builder and the view model the controller talks to, so the
    /// controller reaches the controls only through the interface properties at the end of the
    /// class.
    /// </summary>
    public sealed class MatrixDimDetailsPropFormViewManager : IViewManager<MatrixDimDetailsPropForm>,
                                                               IMatrixDimDetailsPropDetailViewModel
    {
        private MatrixDimDetailsPropForm _form;
        /// <summary>
        /// Set from the form's Result in onFormLoad and passed to the controller; it stays null
        /// until the form has loaded.
        /// </summary>
        public ICW_DimDetailModel _DimDetails;
        /// <summary>
        /// Supplied by the constructor; InitializeAsync on load and TrySaveOrGetErrorMessageAsync
        /// on Add are the calls made on it here.
        /// </summary>
        private MatrixDimDetailsPropDetailContoller _controller;
        private UltraPanel pnlMain1;
        private UltraLabel lblDetails;
        private UltraButton btnClose;
        private UltraButton btnAdd;
        private UltraTextEditor txtDetail;
        private UltraLabel lblSeq;
        private UltraLabel lblCode;
        private UltraTextEditor txtCode;
        private UltraNumericEditor txtSeq;
        private UltraLabel lblTitle;
        private UltraTextEditor txtTitle;
        private UltraLabel lblDescrip;
        private UltraTextEditor txtDesc;
        public MatrixDimDetailsPropFormViewManager(MatrixDimDetailsPropDetailContoller controller) => _controller = controller;

        #region IViewManager<MatrixDimDetailsPropForm>

        /// <summary>
        /// Creates every control first, then sets its properties between SuspendLayout/BeginInit
        /// and EndInit/ResumeLayout. This makes layout and editor initialization run once at the
        /// end instead of after each property. Initialize must run before the form loads, because
        /// the handlers and properties below all use these controls.
        /// </summary>
        public void Initialize(MatrixDimDetailsPropForm form, System.ComponentModel.IContainer container)
        {
            _form = form;
            #region UniControl

            pnlMain1 = new UltraPanel();

            btnClose = new UltraButton();
            btnAdd = new UltraButton();
            txtDetail = new UltraTextEditor();

            lblSeq = new UltraLabel();

            lblDetails = new UltraLabel();


            txtSeq = new UltraNumericEditor();

            txtCode = new UltraTextEditor();

            lblCode = new UltraLabel();
            lblDescrip = new UltraLabel();
            txtDesc = new UltraTextEditor();
            lblTitle = new UltraLabel();
            txtTitle = new UltraTextEditor();



            #endregion UniControl
            
            // Layout and editor initialization are paused here and resumed at the end of the
            // method, and each BeginInit is matched by an EndInit on the same editor.
            pnlMain1.ClientArea.SuspendLayout();
            pnlMain1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(txtDetail)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(txtSeq)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(txtCode)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(txtDesc)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(txtTitle)).BeginInit();
            _form.SuspendLayout();

            //
            //pnlMain1
            //
            this.pnlMain1.ClientArea.Controls.Add(this.lblTitle);
            this.pnlMain1.ClientArea.Controls.Add(this.txtTitle);
            this.pnlMain1.ClientArea.Controls.Add(this.lblDescrip);
            this.pnlMain1.ClientArea.Controls.Add(this.txtDesc);
            this.pnlMain1.ClientArea.Controls.Add(this.lblCode);
            this.pnlMain1.ClientArea.Controls.Add(this.txtCode);
            this.pnlMain1.ClientArea.Controls.Add(this.txtSeq);
            this.pnlMain1.ClientArea.Controls.Add(this.btnClose);
            this.pnlMain1.ClientArea.Controls.Add(this.btnAdd);
            this.pnlMain1.ClientArea.Controls.Add(this.txtDetail);
            this.pnlMain1.ClientArea.Controls.Add(this.lblSeq);
            this.pnlMain1.ClientArea.Controls.Add(this.lblDetails);
            // Fill docking makes the panel cover the whole client area. The child controls live in
            // its ClientArea, not in the panel itself.
            this.pnlMain1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlMain1.Location = new System.Drawing.Point(0, 0);
            this.pnlMain1.Name = "pnlMain1";
            this.pnlMain1.Size = new System.Drawing.Size(280, 199);
            this.pnlMain1.TabIndex = 0;
            //
            //btnClose
            //
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            // With Bottom and Right anchoring, both buttons keep their distance from the
            // lower-right corner if the form's size changes.
            this.btnClose.Location = new System.Drawing.Point(193, 164);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 7;
            this.btnClose.Text = AppResource.CMD_CLOSE;
            // Close goes to BtnClose_Click, which ends the dialog with Ignore and does not involve
            // the controller.
            this.btnClose.Click += new System.EventHandler(this.BtnClose_Click);
            //
            //btnAdd
            //
            this.btnAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAdd.Location = new System.Drawing.Point(108, 164);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(75, 23);
            this.btnAdd.TabIndex = 6;
            this.btnAdd.Text = AppResource.MNU_REC_ADD;
            this.btnAdd.Click += new System.EventHandler(this.BtnAdd_Click);
            //
            //txtDetail
            //
            this.txtDetail.Location = new System.Drawing.Point(108, 22);
            this.txtDetail.Name = "txtDetail";
            this.txtDetail.Size = new System.Drawing.Size(160, 21);
            this.txtDetail.TabIndex = 1;
            //
            //lblSeq
            //
            this.lblSeq.AutoSize = true;
            this.lblSeq.Location = new System.Drawing.Point(34, 53);
            this.lblSeq.Name = "lblSeq";
            this.lblSeq.Size = new System.Drawing.Size(61, 14);
            this.lblSeq.TabIndex = 1;
            this.lblSeq.Text = AppResource.MATRIXDIM_SEQUENCE + ":";
            //
            //lblDetails
            //
            this.lblDetails.AutoSize = true;
            this.lblDetails.Location = new System.Drawing.Point(34, 26);
            this.lblDetails.Name = "lblDetails";
            this.lblDetails.Size = new System.Drawing.Size(39, 14);
            this.lblDetails.TabIndex = 0;
            this.lblDetails.Text = AppResource.COL_DETAIL + ":";
            //
            //txtSeq
            //
            this.txtSeq.Location = new System.Drawing.Point(108, 49);
            // Sequence accepts -99999 to 99999. With SpinWrap on, spinning up from 99999 wraps to
            // -99999, and spinning down from -99999 wraps to 99999.
            this.txtSeq.MaxValue = 99999;
            this.txtSeq.MinValue = -99999;
            this.txtSeq.Name = "txtSeq";
            this.txtSeq.PromptChar = ' ';
            this.txtSeq.Size = new System.Drawing.Size(90, 21);
            this.txtSeq.SpinButtonDisplayStyle = Infragistics.Win.ButtonDisplayStyle.Always;
            this.txtSeq.SpinWrap = true;
            this.txtSeq.TabIndex = 2;
            // The editor starts at 1 until the controller sets Sequence, and ClearAll later resets
            // it to 0.
            this.txtSeq.Value = 1;
            //
            //txtCode
            //
            this.txtCode.Location = new System.Drawing.Point(108, 76);
            this.txtCode.Name = "txtCode";
            this.txtCode.Size = new System.Drawing.Size(90, 21);
            this.txtCode.TabIndex = 3;
            //
            //lblCode
            //
            this.lblCode.AutoSize = true;
            this.lblCode.Location = new System.Drawing.Point(34, 80);
            this.lblCode.Name = "lblCode";
            this.lblCode.Size = new System.Drawing.Size(37, 14);
            this.lblCode.TabIndex = 30;
            this.lblCode.Text = AppResource.REC_USER_CODE + ":";
            //
            //lblDescrip
            //
            this.lblDescrip.AutoSize = true;
            this.lblDescrip.Location = new System.Drawing.Point(34, 107);
            this.lblDescrip.Name = "lblDescrip";
            this.lblDescrip.Size = new System.Drawing.Size(67, 14);
            this.lblDescrip.TabIndex = 32;
            this.lblDescrip.Text = AppResource.FLD_ITEM_DESC + ":";
            //
            //txtDesc
            //
            this.txtDesc.Location = new System.Drawing.Point(108, 103);
            this.txtDesc.Name = "xtDesc";
            this.txtDesc.Size = new System.Drawing.Size(160, 21);
            this.txtDesc.TabIndex = 4;
            //
            //lblTitle
            //
            this.lblTitle.AutoSize = true;
            this.lblTitle.Location = new System.Drawing.Point(34, 134);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(32, 14);
            this.lblTitle.TabIndex = 34;
            this.lblTitle.Text = AppResource.RECEIPTFORMAT_LBL_TITLE + ":";
            //
            //txtTitle
            //
            this.txtTitle.Enabled = false;
            // The title box is disabled so the user cannot type in it. It changes only through the
            // Title property, and its Tag holds the DimID value.
            this.txtTitle.Location = new System.Drawing.Point(108, 130);
            this.txtTitle.Name = "txtTitle";
            this.txtTitle.Size = new System.Drawing.Size(160, 21);
            this.txtTitle.TabIndex = 5;
            //
            //MatrixDimDetailsPropForm
            //
            _form.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            _form.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            _form.ClientSize = new System.Drawing.Size(280, 199);
            // With no control box there is no title-bar close button, so the two buttons are the
            // visible way to end the dialog.
            _form.ControlBox = false;
            _form.Controls.Add(this.pnlMain1);
            _form.Name = "Form2";
            _form.ShowIcon = false;
            _form.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            _form.ControlBox = false;
            _form.Text = AppResource.LBL_MATRIX_DIM_FIELD;
            // The controller starts only once the form is loading, after Initialize has built
            // every control the view-model properties use.
            _form.Load += new System.EventHandler(this.onFormLoad);

            pnlMain1.ClientArea.ResumeLayout(false);
            pnlMain1.ClientArea.PerformLayout();
            pnlMain1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(txtDetail)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(txtSeq)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(txtCode)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(txtDesc)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(txtTitle)).EndInit();
            _form.ResumeLayout(false);
        }

        #endregion IViewManager<MatrixDimDetailsPropForm>

        #region Event Handlers
        /// <summary>
        /// Asks the controller to save. If it reports an error, the dialog stays open with the
        /// user's input untouched. On success the fields are cleared, and then DialogResult OK ends
        /// a modal dialog.
        /// </summary>
        private async void BtnAdd_Click(object sender, EventArgs e)
        {
            string errorMessage;
            // The controller returns null when the save succeeds and an error message otherwise,
            // which is shown in an error box.
            if ((errorMessage = await _controller.TrySaveOrGetErrorMessageAsync()) != null)
            {
                MessageBox.Show(errorMessage, CentralResource.LBL_CENTRAL_OPR_MANAGER, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            ClearAll();
            _form.DialogResult = DialogResult.OK;
        }
        /// <summary>
        /// Resets every field the view model exposes, including the Tag that carries DimID, and
        /// puts the sequence at 0.
        /// </summary>
        private void ClearAll()
        {
            txtDetail.Text = "";
            txtSeq.Value = 0;
            txtCode.Text = "";
            txtDesc.Text = "";
            txtTitle.Text = "";
            txtTitle.Tag = "";
        }
        private async void onFormLoad(object sender, EventArgs e)
        {
            // The sender is the form itself, so its Result is the record that gets stored and
            // passed with this view model to the controller.
            _DimDetails = ((MatrixDimDetailsPropForm)sender).Result;
            await _controller.InitializeAsync(this, _DimDetails);
        }

        /// <summary>
        /// Ends the dialog with Ignore, which callers can tell apart from the OK set after a
        /// successful save. For a modal form, setting DialogResult also closes it.
        /// </summary>
        private void BtnClose_Click(object sender, EventArgs e)
        {
            _form.DialogResult = DialogResult.Ignore;
        }
        #endregion Event Handlers

        #region IMatrixDimDetailsPropDetailViewModel

        /// <summary>
        /// Each property below maps one interface member to one control, so the controller reads
        /// exactly what is currently on screen.
        /// </summary>
        string IMatrixDimDetailsPropDetailViewModel.Details
        {
            get => txtDetail.Text;
            set => txtDetail.Text = value;
        }

        int IMatrixDimDetailsPropDetailViewModel.Sequence
        {
            // A null Value converts to 0, and the editor's ±99999 range always fits in an int.
            get => Convert.ToInt32(txtSeq.Value);
            set => txtSeq.Value = value;
        }

        string IMatrixDimDetailsPropDetailViewModel.Code
        {
            get => txtCode.Text;
            set => txtCode.Text = value;
        }


        string IMatrixDimDetailsPropDetailViewModel.Description
        {
            get => txtDesc.Text;
            set => txtDesc.Text = value;
        }

        string IMatrixDimDetailsPropDetailViewModel.Title
        {
            // This is the only place that writes the disabled title box.
            get => txtTitle.Text;
            set => txtTitle.Text = value;
        }

        int IMatrixDimDetailsPropDetailViewModel.DimID
        {
            // DimID is kept in the title box's Tag rather than in a field. Reading it converts
            // through Int16, so the stored number must lie within -32768 to 32767; for example, a
            // Tag of 42 reads back as 42.
            get => Convert.ToInt16(txtTitle.Tag);
            set => txtTitle.Tag = value;
        }
        #endregion IMatrixDimDetailsPropDetailViewModel
    }
}
