namespace MELDADEX.APP.Forms
{
    partial class frmRandomWeightEAN13
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private Infragistics.Win.UltraWinToolTip.UltraToolTipManager ultraToolTipManager1;
        private Infragistics.Win.Misc.UltraLabel lblNoteDescriptionCodeRandomWeightEAN13;
        private Infragistics.Win.Misc.UltraLabel lblNoteEAN13;
        private Infragistics.Win.UltraWinEditors.UltraComboEditor cmbConfigRandomWeightEAN13;
        private Infragistics.Win.Misc.UltraLabel lblNoteCodeRandomWeightEAN13;
        private Infragistics.Win.Misc.UltraLabel lblRandomWeightEAN13;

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
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmRandomWeightEAN13));
            this.ultraToolTipManager1 = new Infragistics.Win.UltraWinToolTip.UltraToolTipManager(this.components);
            this.cmbConfigRandomWeightEAN13 = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.lblRandomWeightEAN13 = new Infragistics.Win.Misc.UltraLabel();
            this.lblNoteCodeRandomWeightEAN13 = new Infragistics.Win.Misc.UltraLabel();
            this.lblNoteEAN13 = new Infragistics.Win.Misc.UltraLabel();
            this.lblNoteDescriptionCodeRandomWeightEAN13 = new Infragistics.Win.Misc.UltraLabel();
            this.pnlCard.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.recSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbConfigRandomWeightEAN13)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlCard
            // 
            this.pnlCard.Controls.Add(this.lblNoteDescriptionCodeRandomWeightEAN13);
            this.pnlCard.Controls.Add(this.lblNoteEAN13);
            this.pnlCard.Controls.Add(this.cmbConfigRandomWeightEAN13);
            this.pnlCard.Controls.Add(this.lblNoteCodeRandomWeightEAN13);
            this.pnlCard.Controls.Add(this.lblRandomWeightEAN13);
            this.pnlCard.Location = new System.Drawing.Point(8, 151);
            this.pnlCard.Size = new System.Drawing.Size(588, 263);
            // 
            // ultraToolTipManager1
            // 
            this.ultraToolTipManager1.ContainingControl = this;
            // 
            // cmbConfigRandomWeightEAN13
            // 
            this.cmbConfigRandomWeightEAN13.Location = new System.Drawing.Point(160, 43);
            this.cmbConfigRandomWeightEAN13.Name = "cmbConfigRandomWeightEAN13";
            this.cmbConfigRandomWeightEAN13.Size = new System.Drawing.Size(405, 21);
            this.cmbConfigRandomWeightEAN13.TabIndex = 10;
            this.cmbConfigRandomWeightEAN13.SelectionChanged += new System.EventHandler(this.cmbConfigRandomWeightEAN13_SelectionChanged);
            // 
            // lblRandomWeightEAN13
            // 
            appearance1.TextHAlignAsString = "Left";
            appearance1.TextVAlignAsString = "Middle";
            this.lblRandomWeightEAN13.Appearance = appearance1;
            this.lblRandomWeightEAN13.Location = new System.Drawing.Point(15, 42);
            this.lblRandomWeightEAN13.Name = "lblRandomWeightEAN13";
            this.lblRandomWeightEAN13.Size = new System.Drawing.Size(142, 23);
            this.lblRandomWeightEAN13.TabIndex = 9;
            this.lblRandomWeightEAN13.Text = "Random Weight EAN13:";
            // 
            // lblNoteCodeRandomWeightEAN13
            // 
            appearance2.TextHAlignAsString = "Left";
            appearance2.TextVAlignAsString = "Middle";
            this.lblNoteCodeRandomWeightEAN13.Appearance = appearance2;
            this.lblNoteCodeRandomWeightEAN13.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblNoteCodeRandomWeightEAN13.Location = new System.Drawing.Point(17, 144);
            this.lblNoteCodeRandomWeightEAN13.Name = "lblNoteCodeRandomWeightEAN13";
            this.lblNoteCodeRandomWeightEAN13.Size = new System.Drawing.Size(179, 105);
            this.lblNoteCodeRandomWeightEAN13.TabIndex = 9;
            this.lblNoteCodeRandomWeightEAN13.Text = "4I-V-5P (IIIIVPPPPP)\r\n5I-V-4P (IIIIIVPPPP)\r\n6I-4P (IIIIIIPPPP)\r\n5I-5P (IIIIIPPPPP)\r\n4I-6P (IIIIPPPPPP)\r\n3I-7P (IIIPPPPPPP)\r\n2I-8P (IIPPPPPPPP)";
            // 
            // lblNoteEAN13
            // 
            appearance3.TextHAlignAsString = "Left";
            appearance3.TextVAlignAsString = "Middle";
            this.lblNoteEAN13.Appearance = appearance3;
            this.lblNoteEAN13.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblNoteEAN13.Location = new System.Drawing.Point(17, 80);
            this.lblNoteEAN13.Name = "lblNoteEAN13";
            this.lblNoteEAN13.Size = new System.Drawing.Size(563, 67);
            this.lblNoteEAN13.TabIndex = 11;
            this.lblNoteEAN13.Text = "Note:\r\n\r\nWhere I is Item Lookup Code (PLU) and P is Price.\r\n";
            // 
            // lblNoteDescriptionCodeRandomWeightEAN13
            // 
            appearance4.TextHAlignAsString = "Left";
            appearance4.TextVAlignAsString = "Middle";
            this.lblNoteDescriptionCodeRandomWeightEAN13.Appearance = appearance4;
            this.lblNoteDescriptionCodeRandomWeightEAN13.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblNoteDescriptionCodeRandomWeightEAN13.Location = new System.Drawing.Point(202, 144);
            this.lblNoteDescriptionCodeRandomWeightEAN13.Name = "lblNoteDescriptionCodeRandomWeightEAN13";
            this.lblNoteDescriptionCodeRandomWeightEAN13.Size = new System.Drawing.Size(378, 105);
            this.lblNoteDescriptionCodeRandomWeightEAN13.TabIndex = 12;
            this.lblNoteDescriptionCodeRandomWeightEAN13.Text = resources.GetString("lblNoteDescriptionCodeRandomWeightEAN13.Text");
            // 
            // frmRandomWeightEAN13
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(604, 422);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmRandomWeightEAN13";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.pnlCard.ResumeLayout(false);
            this.pnlCard.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.recSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbConfigRandomWeightEAN13)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
