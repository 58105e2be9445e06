using System.ComponentModel;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using System;
namespace MELDADEX.APP.Admin.Core
{
    partial class frmConfigSaveAs
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;
        private UltraLabel ultraLabel1;
        private UltraButton btnCancel;
        private UltraButton btnOk;
        private UltraComboEditor cmbConfigSaveAs;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            this.btnCancel = new Infragistics.Win.Misc.UltraButton();
            this.btnOk = new Infragistics.Win.Misc.UltraButton();
            this.cmbConfigSaveAs = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            ((System.ComponentModel.ISupportInitialize)(this.cmbConfigSaveAs)).BeginInit();
            this.SuspendLayout();
            // 
            // ultraLabel1
            // 
            this.ultraLabel1.Location = new System.Drawing.Point(12, 12);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new System.Drawing.Size(314, 23);
            this.ultraLabel1.TabIndex = 1;
            this.ultraLabel1.Text = "Enter new configuration file name to be saved as";
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(290, 81);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 25);
            this.btnCancel.TabIndex = 6;
            this.btnCancel.Text = "Cancel";
            // 
            // btnOk
            // 
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Location = new System.Drawing.Point(209, 81);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 25);
            this.btnOk.TabIndex = 5;
            this.btnOk.Text = "OK";
            // 
            // cmbConfigSaveAs
            // 
            this.cmbConfigSaveAs.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.SuggestAppend;
            this.cmbConfigSaveAs.Location = new System.Drawing.Point(12, 41);
            this.cmbConfigSaveAs.Name = "cmbConfigSaveAs";
            this.cmbConfigSaveAs.Size = new System.Drawing.Size(352, 21);
            this.cmbConfigSaveAs.TabIndex = 7;
            // 
            // frmConfigSaveAs
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(376, 112);
            this.Controls.Add(this.cmbConfigSaveAs);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.ultraLabel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmConfigSaveAs";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Save As";
            ((System.ComponentModel.ISupportInitialize)(this.cmbConfigSaveAs)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        void cmbConfigSaveAs_TextChanged(object sender, EventArgs e)
        {
            this.btnOk.Enabled = this.cmbConfigSaveAs.Text.Length > 0;
        }

        void btnCancel_Click(object sender, EventArgs e)
        {
            // When Cancel button is hit form is cancelled
            this.Close();
        }

        void frmConfigSaveAs_Shown(object sender, EventArgs e)
        {
            // Refresh the file list display ("*.config")
            string[] listFile;

            listFile = System.IO.Directory.GetFiles(System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
                "SelneRia"), "*.config");
            this.cmbConfigSaveAs.ValueList = new Infragistics.Win.ValueList();
            foreach (string text in listFile)
                this.cmbConfigSaveAs.ValueList.ValueListItems.Add(new Infragistics.Win.ValueListItem(text,
                   System.IO.Path.GetFileNameWithoutExtension(System.IO.Path.GetFileName(text))));
        }
    }
}
