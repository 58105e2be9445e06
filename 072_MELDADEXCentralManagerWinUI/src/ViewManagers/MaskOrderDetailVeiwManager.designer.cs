namespace MELDADEX.Central.Manager.WinUI.ViewManagers
{
    using System;

    using Infragistics.Win.Misc;

    using MELDADEX.Central.Manager.UiControllers;
    using MELDADEX.Central.Manager.WinUI.Forms;
    using MELDADEX.Central.Manager.WinUI.Properties;

    public partial class MaskOrderDetailVeiwManager
    {
        #region Fields

        /// <summary>
        /// Represents the component.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Represents the Cancel button.
        /// </summary>
        private UltraButton cmdCancel;

        /// <summary>
        /// Represents the Ok button.
        /// </summary>
        private UltraButton cmdOk;

        /// <summary>
        /// Represents the Help button.
        /// </summary>
        private UltraButton cmdHelp;

        /// <summary>
        /// Represents the Label1.
        /// </summary>
        private UltraLabel ultraLabel1;

        /// <summary>
        /// Represents the Separator combo.
        /// </summary>
        private System.Windows.Forms.ComboBox cmbSeparator;

        /// <summary>
        /// Represents the ShowMask label.
        /// </summary>
        private System.Windows.Forms.Label lblShowMask;

        /// <summary>
        /// Represents the Label2.
        /// </summary>
        private UltraLabel ultraLabel2;

        /// <summary>
        /// Represents the Example Mask label.
        /// </summary>
        private System.Windows.Forms.Label lblExample;

        /// <summary>
        /// Represents the Label3.
        /// </summary>
        private UltraLabel ultraLabel3;

        /// <summary>
        /// Represents the Down Mask button.
        /// </summary>
        private UltraButton cmdDown;

        /// <summary>
        /// Represents the Up Mask button.
        /// </summary>
        private UltraButton cmdUp;

        /// <summary>
        /// Represents the tool tip manager.
        /// </summary>
        private Infragistics.Win.UltraWinToolTip.UltraToolTipManager ultraToolTipManager1;

        /// <summary>
        /// Represents the upper half panel.
        /// </summary>
        private UltraPanel ultraPanel2;

        /// <summary>
        /// Represents the lower half panel.
        /// </summary>
        private UltraPanel ultraPanel1;

        /// <summary>
        /// Represents the mask data grid.
        /// </summary>
        private Infragistics.Win.UltraWinGrid.UltraGrid grdMask;
        #endregion

        #region Public Methods

        /// <summary>
        /// Initializes this instance.
        /// </summary>
        /// <param name="form">
        /// The form.
        /// </param>
        /// <param name="container"></param>
        public void Initialize(MaskOrderForm form, System.ComponentModel.IContainer container)
        {
            this._form = form;
            this.components = new System.ComponentModel.Container();
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(MaskOrderForm));
            this.cmdDown = new Infragistics.Win.Misc.UltraButton();
            this.cmdUp = new Infragistics.Win.Misc.UltraButton();
            this.lblExample = new System.Windows.Forms.Label();
            this.ultraLabel3 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel2 = new Infragistics.Win.Misc.UltraLabel();
            this.cmbSeparator = new System.Windows.Forms.ComboBox();
            this.lblShowMask = new System.Windows.Forms.Label();
            this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            this.cmdCancel = new Infragistics.Win.Misc.UltraButton();
            this.cmdOk = new Infragistics.Win.Misc.UltraButton();
            this.cmdHelp = new Infragistics.Win.Misc.UltraButton();
            this.ultraPanel1 = new Infragistics.Win.Misc.UltraPanel();
            this.ultraPanel2 = new Infragistics.Win.Misc.UltraPanel();
            this.grdMask = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.ultraPanel1.ClientArea.SuspendLayout();
            this.ultraPanel1.SuspendLayout();
            this.ultraPanel2.ClientArea.SuspendLayout();
            this.ultraPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdMask)).BeginInit();
            this._form.SuspendLayout();

            // 
            // cmdDown
            // 
            this.cmdDown.Location = new System.Drawing.Point(286, 3);
            this.cmdDown.Name = "cmdDown";
            this.cmdDown.Size = new System.Drawing.Size(76, 26);
            this.cmdDown.TabIndex = 5;
            this.cmdDown.Text = global::MELDADEX.APP.Resources.CentralResource.LBL_DOWN;
            this.cmdDown.Click += new System.EventHandler(this.cmdDownClick);
            // 
            // cmdUp
            // 
            this.cmdUp.Location = new System.Drawing.Point(204, 3);
            this.cmdUp.Name = "cmdUp";
            this.cmdUp.Size = new System.Drawing.Size(76, 27);
            this.cmdUp.TabIndex = 4;
            this.cmdUp.Text = global::MELDADEX.APP.Resources.CentralResource.LBL_UP;
            this.cmdUp.Click += new System.EventHandler(this.cmdUpClick);
            // 
            // lblExample
            // 
            this.lblExample.BackColor = System.Drawing.SystemColors.InactiveBorder;
            this.lblExample.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblExample.ForeColor = System.Drawing.Color.Red;
            this.lblExample.Location = new System.Drawing.Point(85, 59);
            this.lblExample.Name = "lblExample";
            this.lblExample.Size = new System.Drawing.Size(528, 24);
            this.lblExample.TabIndex = 2;
            // 
            // ultraLabel3
            // 
            this.ultraLabel3.Location = new System.Drawing.Point(3, 60);
            this.ultraLabel3.Name = "ultraLabel3";
            this.ultraLabel3.Size = new System.Drawing.Size(76, 24);
            this.ultraLabel3.TabIndex = 23;
            this.ultraLabel3.Text = global::MELDADEX.APP.Resources.AppResource.LBL_EXAM;
            // 
            // ultraLabel2
            // 
            this.ultraLabel2.Location = new System.Drawing.Point(3, 32);
            this.ultraLabel2.Name = "ultraLabel2";
            this.ultraLabel2.Size = new System.Drawing.Size(76, 24);
            this.ultraLabel2.TabIndex = 22;
            this.ultraLabel2.Text = global::MELDADEX.APP.Resources.AppResource.LBL_MASK;
            // 
            // cmbSeparator
            // 
            this.cmbSeparator.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSeparator.FormattingEnabled = true;
            this.cmbSeparator.Location = new System.Drawing.Point(85, 3);
            this.cmbSeparator.Name = "cmbSeparator";
            this.cmbSeparator.Size = new System.Drawing.Size(118, 21);
            this.cmbSeparator.TabIndex = 0;
            this.cmbSeparator.SelectedValueChanged += new System.EventHandler(this.cmbSeparatorValueChanged);
            // 
            // lblShowMask
            // 
            this.lblShowMask.BackColor = System.Drawing.SystemColors.InactiveBorder;
            this.lblShowMask.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblShowMask.ForeColor = System.Drawing.Color.Red;
            this.lblShowMask.Location = new System.Drawing.Point(85, 31);
            this.lblShowMask.Name = "lblShowMask";
            this.lblShowMask.Size = new System.Drawing.Size(528, 24);
            this.lblShowMask.TabIndex = 1;
            // 
            // ultraLabel1
            // 
            this.ultraLabel1.Location = new System.Drawing.Point(3, 4);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new System.Drawing.Size(76, 24);
            this.ultraLabel1.TabIndex = 18;
            this.ultraLabel1.Text = global::MELDADEX.APP.Resources.CentralResource.LBL_SEPERATOR;
            // 
            // cmdCancel
            // 
            this.cmdCancel.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVista;
            this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmdCancel.Location = new System.Drawing.Point(537, 3);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(76, 26);
            this.cmdCancel.TabIndex = 7;
            this.cmdCancel.Text = global::MELDADEX.APP.Resources.AppResource.CMD_CANCEL;
            this.cmdCancel.Click += new System.EventHandler(this.cmdCancelClick);
            // 
            // cmdOk
            // 
            this.cmdOk.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVista;
            this.cmdOk.Location = new System.Drawing.Point(455, 3);
            this.cmdOk.Name = "cmdOk";
            this.cmdOk.Size = new System.Drawing.Size(76, 26);
            this.cmdOk.TabIndex = 6;
            this.cmdOk.Text = global::MELDADEX.APP.Resources.AppResource.CMD_OK;
            this.cmdOk.Click += new System.EventHandler(this.cmdOkClick);
            // 
            // cmdHelp
            // 
            this.cmdHelp.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVista;
            this.cmdHelp.Location = new System.Drawing.Point(3, 3);
            this.cmdHelp.Name = "cmdHelp";
            this.cmdHelp.Size = new System.Drawing.Size(76, 26);
            this.cmdHelp.TabIndex = 8;
            this.cmdHelp.Text = global::MELDADEX.APP.Resources.AppResource.MNU_HELP;
            this.cmdHelp.Visible = false;
            // 
            // ultraPanel1
            // 
            // 
            // ultraPanel1.ClientArea
            // 
            this.ultraPanel1.ClientArea.Controls.Add(this.ultraLabel1);
            this.ultraPanel1.ClientArea.Controls.Add(this.ultraLabel2);
            this.ultraPanel1.ClientArea.Controls.Add(this.ultraLabel3);
            this.ultraPanel1.ClientArea.Controls.Add(this.lblExample);
            this.ultraPanel1.ClientArea.Controls.Add(this.cmbSeparator);
            this.ultraPanel1.ClientArea.Controls.Add(this.lblShowMask);
            this.ultraPanel1.Location = new System.Drawing.Point(5, 5);
            this.ultraPanel1.Name = "ultraPanel1";
            this.ultraPanel1.Size = new System.Drawing.Size(620, 90);
            this.ultraPanel1.TabIndex = 2;
            // 
            // ultraPanel2
            // 
            // 
            // ultraPanel2.ClientArea
            // 
            this.ultraPanel2.ClientArea.Controls.Add(this.cmdUp);
            this.ultraPanel2.ClientArea.Controls.Add(this.cmdHelp);
            this.ultraPanel2.ClientArea.Controls.Add(this.cmdDown);
            this.ultraPanel2.ClientArea.Controls.Add(this.cmdOk);
            this.ultraPanel2.ClientArea.Controls.Add(this.cmdCancel);
            this.ultraPanel2.Location = new System.Drawing.Point(5, 260);
            this.ultraPanel2.Name = "ultraPanel2";
            this.ultraPanel2.Size = new System.Drawing.Size(620, 34);
            this.ultraPanel2.TabIndex = 3;
            // 
            // grdMask
            // 
            this.grdMask.Location = new System.Drawing.Point(5, 101);
            this.grdMask.Name = "grdMask";
            this.grdMask.Size = new System.Drawing.Size(620, 155);
            this.grdMask.TabIndex = 4;
            this.grdMask.AfterCellUpdate += new Infragistics.Win.UltraWinGrid.CellEventHandler(this.grdMaskAfterCellUpdate);
            this.grdMask.BeforeCellUpdate += new Infragistics.Win.UltraWinGrid.BeforeCellUpdateEventHandler(this.grdMaskBeforeCellUpdate);
            // 
            // MaskOrderForm
            // 
            this._form.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this._form.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this._form.ClientSize = new System.Drawing.Size(631, 300);
            this._form.Controls.Add(this.grdMask);
            this._form.Controls.Add(this.ultraPanel2);
            this._form.Controls.Add(this.ultraPanel1);
            this._form.Name = global::MELDADEX.APP.Resources.CentralResource.LBL_MASKORDER;
            this._form.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this._form.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this._form.Load += new System.EventHandler(this.OnFormLoadAsync);
            this._form.Icon = Resources.Mask;
            this.ultraPanel1.ClientArea.ResumeLayout(false);
            this.ultraPanel1.ResumeLayout(false);
            this.ultraPanel2.ClientArea.ResumeLayout(false);
            this.ultraPanel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdMask)).EndInit();
            this._form.ResumeLayout(false);
        }
        #endregion
    }
}
