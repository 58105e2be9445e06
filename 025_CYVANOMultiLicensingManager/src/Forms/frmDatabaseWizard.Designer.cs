namespace CYVANO.MultiLicensingManager.Forms
{
    partial class frmDatabaseWizard
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            Infragistics.Win.UltraWinEditors.EditorButton editorButton1 = new Infragistics.Win.UltraWinEditors.EditorButton("Select");
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            this.btnCancel = new System.Windows.Forms.Button();
            this.ultraLabel1 = new System.Windows.Forms.Label();
            this.ultraLabel2 = new System.Windows.Forms.Label();
            this.pnlStoreDetails = new System.Windows.Forms.Panel();
            this.txtEditorbtn = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.lblStatus = new Infragistics.Win.Misc.UltraLabel();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.label1 = new System.Windows.Forms.Label();
            this.pnlCustDetails = new System.Windows.Forms.Panel();
            this.lbltempdb = new Infragistics.Win.Misc.UltraLabel();
            this.chkTempDb = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.ultraLabel3 = new Infragistics.Win.Misc.UltraLabel();
            this.chkDiagBKP = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.rdtempdb = new System.Windows.Forms.RadioButton();
            this.rdbkpdb = new System.Windows.Forms.RadioButton();
            this.cmdFinish = new System.Windows.Forms.Button();
            this.cmdNext = new System.Windows.Forms.Button();
            this.cmdBack = new System.Windows.Forms.Button();
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.pnlStoreDetails.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtEditorbtn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.pnlCustDetails.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkTempDb)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDiagBKP)).BeginInit();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.CausesValidation = false;
            this.btnCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCancel.Location = new System.Drawing.Point(390, 265);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(78, 30);
            this.btnCancel.TabIndex = 19;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // ultraLabel1
            // 
            this.ultraLabel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ultraLabel1.Location = new System.Drawing.Point(3, 22);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new System.Drawing.Size(449, 23);
            this.ultraLabel1.TabIndex = 0;
            this.ultraLabel1.Text = "Welcome to the template database wizard";
            this.ultraLabel1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // ultraLabel2
            // 
            this.ultraLabel2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ultraLabel2.Location = new System.Drawing.Point(28, 54);
            this.ultraLabel2.Name = "ultraLabel2";
            this.ultraLabel2.Size = new System.Drawing.Size(398, 37);
            this.ultraLabel2.TabIndex = 1;
            this.ultraLabel2.Text = "Choose one of the following.";
            this.ultraLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // pnlStoreDetails
            // 
            this.pnlStoreDetails.BackColor = System.Drawing.SystemColors.Control;
            this.pnlStoreDetails.Controls.Add(this.txtEditorbtn);
            this.pnlStoreDetails.Controls.Add(this.lblStatus);
            this.pnlStoreDetails.Controls.Add(this.pictureBox1);
            this.pnlStoreDetails.Controls.Add(this.label1);
            this.pnlStoreDetails.Location = new System.Drawing.Point(514, 8);
            this.pnlStoreDetails.Name = "pnlStoreDetails";
            this.pnlStoreDetails.Size = new System.Drawing.Size(460, 256);
            this.pnlStoreDetails.TabIndex = 20;
            // 
            // txtEditorbtn
            // 
            appearance1.BackColor = System.Drawing.Color.White;
            appearance1.Image = global::CYVANO.MultiLicensingManager.Properties.Resources._19_by_15;
            editorButton1.Appearance = appearance1;
            editorButton1.Key = "Select";
            editorButton1.Width = 17;
            this.txtEditorbtn.ButtonsRight.Add(editorButton1);
            this.txtEditorbtn.Location = new System.Drawing.Point(265, 107);
            this.txtEditorbtn.Name = "txtEditorbtn";
            this.txtEditorbtn.Size = new System.Drawing.Size(187, 21);
            this.txtEditorbtn.TabIndex = 27;
            this.txtEditorbtn.EditorButtonClick += new Infragistics.Win.UltraWinEditors.EditorButtonEventHandler(this.txtEditorbtn_EditorButtonClick);
            // 
            // lblStatus
            // 
            this.lblStatus.Location = new System.Drawing.Point(222, 106);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(45, 22);
            this.lblStatus.TabIndex = 26;
            this.lblStatus.Text = "Where:";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::CYVANO.MultiLicensingManager.Properties.Resources.diagnostic_template_database_1_copy;
            this.pictureBox1.Location = new System.Drawing.Point(0, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(216, 256);
            this.pictureBox1.TabIndex = 19;
            this.pictureBox1.TabStop = false;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(222, 53);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(143, 37);
            this.label1.TabIndex = 18;
            this.label1.Text = "Select where you would like to save your file:";
            this.label1.Click += new System.EventHandler(this.label1_Click);
            // 
            // pnlCustDetails
            // 
            this.pnlCustDetails.Controls.Add(this.lbltempdb);
            this.pnlCustDetails.Controls.Add(this.chkTempDb);
            this.pnlCustDetails.Controls.Add(this.ultraLabel3);
            this.pnlCustDetails.Controls.Add(this.chkDiagBKP);
            this.pnlCustDetails.Controls.Add(this.ultraLabel1);
            this.pnlCustDetails.Controls.Add(this.ultraLabel2);
            this.pnlCustDetails.Location = new System.Drawing.Point(11, 7);
            this.pnlCustDetails.Name = "pnlCustDetails";
            this.pnlCustDetails.Size = new System.Drawing.Size(455, 257);
            this.pnlCustDetails.TabIndex = 21;
            // 
            // lbltempdb
            // 
            appearance2.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            appearance2.TextHAlignAsString = "Center";
            appearance2.TextVAlignAsString = "Middle";
            this.lbltempdb.Appearance = appearance2;
            this.lbltempdb.BorderStyleOuter = Infragistics.Win.UIElementBorderStyle.Solid;
            this.lbltempdb.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbltempdb.Location = new System.Drawing.Point(72, 171);
            this.lbltempdb.Name = "lbltempdb";
            this.lbltempdb.Size = new System.Drawing.Size(352, 33);
            this.lbltempdb.TabIndex = 31;
            this.lbltempdb.Text = "Template Database";
            // 
            // chkTempDb
            // 
            this.chkTempDb.Location = new System.Drawing.Point(42, 177);
            this.chkTempDb.Name = "chkTempDb";
            this.chkTempDb.Size = new System.Drawing.Size(21, 20);
            this.chkTempDb.TabIndex = 30;
            this.chkTempDb.CheckedChanged += new System.EventHandler(this.ultraCheckEditor2_CheckedChanged);
            // 
            // ultraLabel3
            // 
            appearance3.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            appearance3.TextHAlignAsString = "Center";
            appearance3.TextVAlignAsString = "Middle";
            this.ultraLabel3.Appearance = appearance3;
            this.ultraLabel3.BorderStyleOuter = Infragistics.Win.UIElementBorderStyle.Solid;
            this.ultraLabel3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ultraLabel3.Location = new System.Drawing.Point(70, 108);
            this.ultraLabel3.Name = "ultraLabel3";
            this.ultraLabel3.Size = new System.Drawing.Size(352, 33);
            this.ultraLabel3.TabIndex = 29;
            this.ultraLabel3.Text = "Diagnostic Backup";
            // 
            // chkDiagBKP
            // 
            this.chkDiagBKP.Location = new System.Drawing.Point(42, 114);
            this.chkDiagBKP.Name = "chkDiagBKP";
            this.chkDiagBKP.Size = new System.Drawing.Size(21, 20);
            this.chkDiagBKP.TabIndex = 28;
            this.chkDiagBKP.CheckedChanged += new System.EventHandler(this.chkDiagBKP_CheckedChanged);
            // 
            // rdtempdb
            // 
            this.rdtempdb.AutoSize = true;
            this.rdtempdb.Location = new System.Drawing.Point(18, 397);
            this.rdtempdb.Name = "rdtempdb";
            this.rdtempdb.Size = new System.Drawing.Size(116, 17);
            this.rdtempdb.TabIndex = 27;
            this.rdtempdb.TabStop = true;
            this.rdtempdb.Text = "Template database";
            this.rdtempdb.UseVisualStyleBackColor = true;
            this.rdtempdb.Visible = false;
            this.rdtempdb.CheckedChanged += new System.EventHandler(this.rdtempdb_CheckedChanged);
            // 
            // rdbkpdb
            // 
            this.rdbkpdb.AutoSize = true;
            this.rdbkpdb.Location = new System.Drawing.Point(11, 374);
            this.rdbkpdb.Name = "rdbkpdb";
            this.rdbkpdb.Size = new System.Drawing.Size(161, 17);
            this.rdbkpdb.TabIndex = 26;
            this.rdbkpdb.Text = "Diagnostic backup database";
            this.rdbkpdb.UseVisualStyleBackColor = true;
            this.rdbkpdb.Visible = false;
            this.rdbkpdb.CheckedChanged += new System.EventHandler(this.rdbkpdb_CheckedChanged);
            // 
            // cmdFinish
            // 
            this.cmdFinish.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmdFinish.Location = new System.Drawing.Point(303, 265);
            this.cmdFinish.Name = "cmdFinish";
            this.cmdFinish.Size = new System.Drawing.Size(81, 30);
            this.cmdFinish.TabIndex = 23;
            this.cmdFinish.Text = "Finish";
            // 
            // cmdNext
            // 
            this.cmdNext.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmdNext.Location = new System.Drawing.Point(216, 265);
            this.cmdNext.Name = "cmdNext";
            this.cmdNext.Size = new System.Drawing.Size(81, 30);
            this.cmdNext.TabIndex = 24;
            this.cmdNext.Text = "Next";
            this.cmdNext.Click += new System.EventHandler(this.cmdNext_Click_1);
            // 
            // cmdBack
            // 
            this.cmdBack.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmdBack.Location = new System.Drawing.Point(263, 462);
            this.cmdBack.Name = "cmdBack";
            this.cmdBack.Size = new System.Drawing.Size(81, 30);
            this.cmdBack.TabIndex = 25;
            this.cmdBack.Text = "Back";
            this.cmdBack.Visible = false;
            // 
            // frmDatabaseWizard
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1079, 588);
            this.Controls.Add(this.cmdBack);
            this.Controls.Add(this.cmdNext);
            this.Controls.Add(this.cmdFinish);
            this.Controls.Add(this.pnlCustDetails);
            this.Controls.Add(this.rdtempdb);
            this.Controls.Add(this.pnlStoreDetails);
            this.Controls.Add(this.rdbkpdb);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmDatabaseWizard";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "frmCustomerRegDetails";
            this.Load += new System.EventHandler(this.frmDatabaseWizard_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmCustomerRegDetails_KeyDown);
            this.pnlStoreDetails.ResumeLayout(false);
            this.pnlStoreDetails.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtEditorbtn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.pnlCustDetails.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chkTempDb)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDiagBKP)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Label ultraLabel1;
        private System.Windows.Forms.Label ultraLabel2;
        private System.Windows.Forms.Panel pnlStoreDetails;
        private System.Windows.Forms.Panel pnlCustDetails;
        private System.Windows.Forms.Button cmdFinish;
        private System.Windows.Forms.Button cmdNext;
        private System.Windows.Forms.Button cmdBack;
        private System.Windows.Forms.RadioButton rdtempdb;
        private System.Windows.Forms.RadioButton rdbkpdb;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.PictureBox pictureBox1;
        private Infragistics.Win.Misc.UltraLabel lbltempdb;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkTempDb;
        private Infragistics.Win.Misc.UltraLabel ultraLabel3;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkDiagBKP;
        private Infragistics.Win.Misc.UltraLabel lblStatus;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtEditorbtn;
    }
}
