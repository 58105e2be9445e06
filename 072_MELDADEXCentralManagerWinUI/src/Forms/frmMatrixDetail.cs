/*
 * Shows a card form for editing one matrix dimension detail record held by a MatrixDimension
 * business object. InitRecord loads or initialises the record through that object and copies its
 * current model into the editors. Toolbar clicks copy the editors back into the same model,
 * validate it, save it and close the form. The caller sets strTitle before the record is
 * initialised, because the title editor is filled from it and then locked.
 */
using Infragistics.Shared;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinToolbars;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MELDADEX.APP.Resources;

namespace MELDADEX.Central.Manager.WinUI.Forms
{
    public class frmMatrixDetail : frmBaseCard
    {
        /// <summary>
        /// Business object whose Current model is shared by loading, binding and saving. It is
        /// created once in the constructor and reused for the form's lifetime.
        /// </summary>
        private MELDADEX.Central.Manager.WinUI.Forms.ItemCreationSetting.MatrixDimension BO;

        private IContainer components;

        private UltraLabel lblDetail;

        private UltraLabel lblSequence;

        private UltraLabel lblCode;

        private UltraLabel lblDescription;

        private UltraLabel lblTitle;

        private UltraTextEditor txtDetail;

        private UltraTextEditor txtCode;

        private UltraTextEditor txtDescription;

        private UltraTextEditor txtTitle;

        private UltraNumericEditor txtSequence;

        /// <summary>
        /// Shown read-only in the title editor. Nothing here writes it back to the model.
        /// </summary>
        public string strTitle
        {
            get;
            set;
        }

        /// <summary>
        /// Written into Current.DimID on both save paths, so the value it holds at click time is
        /// the one that gets stored.
        /// </summary>
        public int intDimID
        {
            get;
            set;
        }

        public frmMatrixDetail()
        {
            this.InitializeComponent();
            this.AssignLabel();
            this.BO = new MELDADEX.Central.Manager.WinUI.Forms.ItemCreationSetting.MatrixDimension();
        }

		private void AssignLabel()
		{
			this.lblDetail.Text = AppResource.INVOICEITEMCARD_LBL_DETAILS;
			this.lblSequence.Text = AppResource.MATRIXDIM_SEQUENCE;
			this.lblCode.Text = AppResource.FRM_SELECT_CODE;
			this.lblDescription.Text = AppResource.LBL_GENERAL_DESCRIPTION;
			this.lblTitle.Text = AppResource.RECEIPTFORMAT_LBL_TITLE;
		}

		protected override bool InitForm(bool readOnly)
        {
            base.InitForm(readOnly);
            // A read-only card is kept off the taskbar, while an editable one shows there.
            base.ShowInTaskbar = !readOnly;
            // Hides refresh and record navigation, leaving this card without
            // first/previous/next/last browsing.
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
            if (action == CardFormAction.ADD)
            {
                base.ActiveControl = this.txtTitle;
            }
            // Chooses the loader. Non-ADD actions use LoadDetailByID(ID), ADD with a non-zero ID
            // calls LoadDetail(ID), and ADD with ID 0 starts an empty record via InitRec. A false
            // result returns before the base initialisation and binding.
            bool flag;
            if (action != CardFormAction.ADD)
            {
                flag = this.BO.LoadDetailByID(ID);
            }
            else if (ID != 0)
            {
                flag = this.BO.LoadDetail(ID);
            }
            else
            {
                flag = this.BO.InitRec();
                txtTitle.Value = this.strTitle;
            }
            if (!flag)
            {
                return false;
            }
            base.InitRecord(action, ID);
            base.ActiveControl = this.txtTitle;
            this.SetMatrixDetail(this.BO.Current);
            return flag;
        }

        /// <summary>
        /// Fills the editors from the model, except the title, which always comes from strTitle and
        /// is disabled.
        /// </summary>
        private void SetMatrixDetail(MELDADEX.Central.Manager.WinUI.Forms.ItemCreationSetting.MatrixDimensionModel matrixDimensionModel)
        {
            this.txtDetail.Value = matrixDimensionModel.Detail;
            this.txtSequence.Value = matrixDimensionModel.Sequence;
            this.txtCode.Value = matrixDimensionModel.Code;
            this.txtDescription.Value = matrixDimensionModel.Description;
            this.txtTitle.Value = this.strTitle;
            this.txtTitle.Enabled = false;
        }
		
        /// <summary>
        /// Copies editor values into BO.Current. Convert turns an empty editor into an empty
        /// string, or into 0 for the sequence, so a blank sequence saves as 0.
        /// </summary>
        public void SetDimensionDetail()
        {
            this.BO.Current.DimID = this.intDimID;
            this.BO.Current.Code = Convert.ToString(this.txtCode.Value);
            this.BO.Current.Detail = Convert.ToString(this.txtDetail.Value);
            this.BO.Current.Sequence = Convert.ToInt32(txtSequence.Value);
            this.BO.Current.Description = Convert.ToString(this.txtDescription.Value);
        }

        /// <summary>
        /// Keys are lowercased before matching, so a tool keyed "Save1" is handled like "save1",
        /// and unmatched keys are ignored. Both save1 and edit copy the editors into the model and
        /// call SaveDetail only when DetailValidation returns false; either way the form closes.
        /// </summary>
        protected override void ToolbarClicked(ToolClickEventArgs e)
		{
			string key = e.Tool.Key.ToLower();
			if (key != null)
			{
				if (!(key == "save1"))
				{
					if (!(key == "edit"))
					{
						if (key == "close")
						{
							base.Close();
						}
					}
					else
					{
						this.SetDimensionDetail();
						if (!this.BO.Current.DetailValidation())
						{
							this.BO.SaveDetail(this.BO.Current);
						}
						base.Close();
					}
				}
				else
				{
					this.SetDimensionDetail();
					if (this.BO.Current.DetailValidation())
					{
						base.Close();
					}
					else
					{
						this.BO.SaveDetail(this.BO.Current);
						base.Close();
					}
				}
			}
		}

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls. The editors' MaxLength values cap the detail and description at 30
        /// characters, the code at 10 and the title at 20.
        /// </summary>
        private void InitializeComponent()
        {
            Infragistics.Win.Appearance appearance = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            this.lblDetail = new UltraLabel();
            this.lblSequence = new UltraLabel();
            this.lblCode = new UltraLabel();
            this.lblDescription = new UltraLabel();
            this.lblTitle = new UltraLabel();
            this.txtDetail = new UltraTextEditor();
            this.txtCode = new UltraTextEditor();
            this.txtDescription = new UltraTextEditor();
            this.txtTitle = new UltraTextEditor();
            this.txtSequence = new UltraNumericEditor();
            ((ISupportInitialize)this.ultraTB).BeginInit();
            ((ISupportInitialize)this.txtDetail).BeginInit();
            ((ISupportInitialize)this.txtCode).BeginInit();
            ((ISupportInitialize)this.txtDescription).BeginInit();
            ((ISupportInitialize)this.txtTitle).BeginInit();
            ((ISupportInitialize)this.txtSequence).BeginInit();
            base.SuspendLayout();
            this.ultraTB.MenuSettings.ForceSerialization = true;
            appearance.Image = "SelneRia_Large 32.ico";
            this.ultraTB.Ribbon.ApplicationMenu2010.ContentArea.Settings.Appearance = appearance;
            appearance2.Image = "SelneRia_Large 32.ico";
            this.ultraTB.Ribbon.ApplicationMenu2010.HeaderAppearance = appearance2;
            this.ultraTB.Ribbon.Visible = true;
            this.ultraTB.ToolbarSettings.ForceSerialization = true;
            this.lblDetail.Location = new Point(0x1a, 0xa6);
            this.lblDetail.Name = "lblDetail";
            this.lblDetail.Size = new Size(0x53, 0x17);
            this.lblDetail.TabIndex = 9;
            this.lblDetail.Text = "Detail";
            this.lblSequence.Location = new Point(0x1a, 0xc6);

			this.lblSequence.Name = "lblSequence";

			this.lblSequence.Size = new Size(0x53, 0x17);

			this.lblSequence.TabIndex = 10;

			this.lblSequence.Text = "Sequence";

			this.lblCode.Location = new Point(0x1a, 0xe6);

			this.lblCode.Name = "lblCode";

			this.lblCode.Size = new Size(0x53, 0x17);

			this.lblCode.TabIndex = 11;

			this.lblCode.Text = "Code";

			this.lblDescription.Location = new Point(0x1a, 0x106);

			this.lblDescription.Name = "lblDescription";

			this.lblDescription.Size = new Size(0x53, 0x17);

			this.lblDescription.TabIndex = 12;

			this.lblDescription.Text = "Description";

			this.lblTitle.Location = new Point(0x1a, 0x126);

			this.lblTitle.Name = "lblTitle";

			this.lblTitle.Size = new Size(0x53, 0x17);

			this.lblTitle.TabIndex = 13;

			this.lblTitle.Text = "Title";

			this.txtDetail.Location = new Point(0x7c, 0xa6);

			this.txtDetail.MaxLength = 30;

			this.txtDetail.Name = "txtDetail";

			this.txtDetail.Size = new Size(0xc9, 0x15);

			this.txtDetail.TabIndex = 0;

			this.txtCode.Location = new Point(0x7c, 0xdd);

			this.txtCode.MaxLength = 10;

			this.txtCode.Name = "txtCode";

			this.txtCode.Size = new Size(100, 0x15);

			this.txtCode.TabIndex = 2;

			this.txtDescription.Location = new Point(0x7c, 0xf9);

			this.txtDescription.MaxLength = 30;

			this.txtDescription.Name = "txtDescription";

			this.txtDescription.Size = new Size(0xc9, 0x15);

			this.txtDescription.TabIndex = 3;

			this.txtTitle.Location = new Point(0x7c, 0x115);

			this.txtTitle.MaxLength = 20;

			this.txtTitle.Name = "txtTitle";

			this.txtTitle.Size = new Size(0xc9, 0x15);

			this.txtTitle.TabIndex = 4;

			this.txtSequence.Location = new Point(0x7c, 0xc2);

			this.txtSequence.Name = "txtSequence";

			this.txtSequence.PromptChar = ' ';

			this.txtSequence.Size = new Size(100, 0x15);

			this.txtSequence.SpinButtonDisplayStyle = Infragistics.Win.ButtonDisplayStyle.OnMouseEnter;

			this.txtSequence.TabIndex = 1;

			base.AutoScaleDimensions = new SizeF(6f, 13f);

			base.AutoScaleMode = AutoScaleMode.Font;

			base.ClientSize = new Size(0x170, 0x144);

			base.Controls.Add(this.txtSequence);

			base.Controls.Add(this.txtTitle);

			base.Controls.Add(this.txtDescription);

			base.Controls.Add(this.txtDetail);

			base.Controls.Add(this.lblDetail);

			base.Controls.Add(this.lblSequence);

			base.Controls.Add(this.lblCode);

			base.Controls.Add(this.lblDescription);

			base.Controls.Add(this.txtCode);

			base.Controls.Add(this.lblTitle);

			base.Name = "frmMatrixDetail";

			this.Text = "frmMatrixDetail";

			base.Controls.SetChildIndex(this.lblTitle, 0);

			base.Controls.SetChildIndex(this.txtCode, 0);

			base.Controls.SetChildIndex(this.lblDescription, 0);

			base.Controls.SetChildIndex(this.lblCode, 0);

			base.Controls.SetChildIndex(this.lblSequence, 0);

			base.Controls.SetChildIndex(this.lblDetail, 0);

			base.Controls.SetChildIndex(this.txtDetail, 0);

			base.Controls.SetChildIndex(this.txtDescription, 0);

			base.Controls.SetChildIndex(this.txtTitle, 0);

			base.Controls.SetChildIndex(this.txtSequence, 0);

			((ISupportInitialize)this.ultraTB).EndInit();

			((ISupportInitialize)this.txtDetail).EndInit();

			((ISupportInitialize)this.txtCode).EndInit();

			((ISupportInitialize)this.txtDescription).EndInit();

			((ISupportInitialize)this.txtTitle).EndInit();

			((ISupportInitialize)this.txtSequence).EndInit();

			base.ResumeLayout(false);

			base.PerformLayout();
		}
    }
}
