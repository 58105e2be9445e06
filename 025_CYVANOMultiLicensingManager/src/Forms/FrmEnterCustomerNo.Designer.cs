namespace CYVANO.MultiLicensingManager.Forms
{
    partial class FrmEnterCustomerNo
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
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
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            ultraPanel1 = new Infragistics.Win.Misc.UltraPanel();
            btncancel = new Infragistics.Win.Misc.UltraButton();
            btnOk = new Infragistics.Win.Misc.UltraButton();
            ultraTextEditor1 = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            ultraPanel1.ClientArea.SuspendLayout();
            ultraPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)ultraTextEditor1).BeginInit();
            SuspendLayout();
            // 
            // ultraPanel1
            // 
            appearance1.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            ultraPanel1.Appearance = appearance1;
            // 
            // ultraPanel1.ClientArea
            // 
            ultraPanel1.ClientArea.Controls.Add(btncancel);
            ultraPanel1.ClientArea.Controls.Add(btnOk);
            ultraPanel1.ClientArea.Controls.Add(ultraTextEditor1);
            ultraPanel1.ClientArea.Controls.Add(ultraLabel1);
            ultraPanel1.Location = new System.Drawing.Point(0, -1);
            ultraPanel1.Name = "ultraPanel1";
            ultraPanel1.Size = new System.Drawing.Size(349, 193);
            ultraPanel1.TabIndex = 0;
            // 
            // btncancel
            // 
            appearance3.ForeColor = System.Drawing.Color.Black;
            btncancel.Appearance = appearance3;
            btncancel.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            btncancel.Location = new System.Drawing.Point(225, 155);
            btncancel.Name = "btncancel";
            btncancel.Size = new System.Drawing.Size(115, 28);
            btncancel.TabIndex = 2;
            btncancel.Text = "Cancel";
            btncancel.Click += btncancel_Click;
            // 
            // btnOk
            // 
            appearance2.ForeColor = System.Drawing.Color.Black;
            btnOk.Appearance = appearance2;
            btnOk.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            btnOk.Location = new System.Drawing.Point(104, 155);
            btnOk.Name = "btnOk";
            btnOk.Size = new System.Drawing.Size(115, 28);
            btnOk.TabIndex = 1;
            btnOk.Text = "Ok";
            btnOk.Click += btnVerify_Click;
            // 
            // ultraTextEditor1
            // 
            ultraTextEditor1.AutoSize = false;
            ultraTextEditor1.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            ultraTextEditor1.Location = new System.Drawing.Point(181, 30);
            ultraTextEditor1.Name = "ultraTextEditor1";
            ultraTextEditor1.Size = new System.Drawing.Size(159, 28);
            ultraTextEditor1.TabIndex = 0;
            ultraTextEditor1.Leave += ultraTextEditor1_Leave;
            // 
            // ultraLabel1
            // 
            appearance4.TextHAlignAsString = "Left";
            appearance4.TextVAlignAsString = "Middle";
            ultraLabel1.Appearance = appearance4;
            ultraLabel1.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            ultraLabel1.Location = new System.Drawing.Point(3, 29);
            ultraLabel1.Name = "ultraLabel1";
            ultraLabel1.Size = new System.Drawing.Size(163, 31);
            ultraLabel1.TabIndex = 0;
            ultraLabel1.Text = "Customer number";
            // 
            // FrmEnterCustomerNo
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(348, 191);
            Controls.Add(ultraPanel1);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "FrmEnterCustomerNo";
            StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            Text = "Enter customer number";
            Load += FrmEnterCustomerNo_Load;
            ultraPanel1.ClientArea.ResumeLayout(false);
            ultraPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)ultraTextEditor1).EndInit();
            ResumeLayout(false);
        }

        #endregion

        private Infragistics.Win.Misc.UltraPanel ultraPanel1;
        private Infragistics.Win.Misc.UltraButton btnOk;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor ultraTextEditor1;
        private Infragistics.Win.Misc.UltraLabel ultraLabel1;
        private Infragistics.Win.Misc.UltraButton btncancel;
    }
}
