/*
 * Dialog that asks for one customer alias and hands it to subscribers. OK trims the text, rejects
 * blanks, wraps the text in a new CustomerAliasModel and raises AddCustAlias synchronously. A
 * subscriber that rejects the alias sets the public invalidAlias flag during that call; the dialog
 * then stays open with focus back in the text box, and otherwise it closes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using MELDADEX.Central.Models;

using MELDADEX.Central.Models.Customer;
using MELDADEX.Central.Manager.WinUI.Properties;
using MELDADEX.APP.Resources;
using MELDADEX.RMSPOP.Forms;

namespace MELDADEX.Central.Manager.WinUI.Forms
{
    public class frmCustomerAlias : Form
    {
        CustomerAliasModel _customerAlias;

        public bool invalidAlias;
        public event AddCustAliasHandler AddCustAlias;
        public delegate void AddCustAliasHandler(CustomerAliasModel borCustomerAlias);
        public frmCustomerAlias()
        {
            InitializeComponent();
            // Captions are reassigned from AppResource after InitializeComponent, replacing the
            // texts it set.
            this.Text = AppResource.MNU_REC_ADD + " " + AppResource.LBL_ALIAS;
            this.ultraLabel1.Text = AppResource.LBL_ALIAS;
            this.btnOk.Text = AppResource.CMD_OK;
            this.btnCancel.Text = AppResource.CMD_CANCEL;

        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            _customerAlias = new CustomerAliasModel();
            // Whitespace-only input counts as blank, so "   " is rejected before any model is
            // sent.
            if (this.txtAlias.Text.Trim().Length == 0)
            {
                GlobalRMS.HandleValidation("Alias cannot be blank, or contain only spaces!");
                this.txtAlias.Focus();
                return;
            }

            _customerAlias.AccountAlias = this.txtAlias.Text.Trim();
            // With no subscriber the alias goes nowhere, and the dialog closes unless invalidAlias
            // was already true.
            if (AddCustAlias != null)
            {
                AddCustAlias(_customerAlias);
            }
            // invalidAlias is read right after the event returns, and this form never resets it,
            // so a true value left from an earlier attempt keeps the dialog open.
            if (invalidAlias)
            {
                this.txtAlias.Focus();
                return;
            }
            else
                Close();
        }

        private void frmCustomerAlias_Load(object sender, EventArgs e)
        {
            this.txtAlias.Text = "";
            this.ActiveControl = this.txtAlias;
            this.txtAlias.Focus();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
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
            this.Text = "Add Customer Alias";
            this.btnOk = new Infragistics.Win.Misc.UltraButton();
            this.btnCancel = new Infragistics.Win.Misc.UltraButton();
            this.txtAlias = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            ((System.ComponentModel.ISupportInitialize)(this.txtAlias)).BeginInit();
            this.SuspendLayout();
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(178, 50);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(81, 27);
            this.btnOk.TabIndex = 5;
            this.btnOk.Text = AppResource.BTN_OK;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(265, 50);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(81, 27);
            this.btnCancel.TabIndex = 6;
            this.btnCancel.Text = AppResource.BTN_CANCEL;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // txtAlias
            // 
            this.txtAlias.Location = new System.Drawing.Point(1, 25);
            this.txtAlias.Name = "txtAlias";
            this.txtAlias.Size = new System.Drawing.Size(345, 21);
            this.txtAlias.TabIndex = 3;
            // 
            // ultraLabel1
            // 
            this.ultraLabel1.Location = new System.Drawing.Point(1, 3);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new System.Drawing.Size(321, 18);
            this.ultraLabel1.TabIndex = 4;
            this.ultraLabel1.Text = "Alias:";
            // 
            // frmCustomerAlias
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(350, 81);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.txtAlias);
            this.Controls.Add(this.ultraLabel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmCustomerAlias";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Icon = Resources.Customer_Form_Icon;
            this.Load += new System.EventHandler(this.frmCustomerAlias_Load);
            ((System.ComponentModel.ISupportInitialize)(this.txtAlias)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.ComponentModel.IContainer components;
        private Infragistics.Win.Misc.UltraButton btnOk;
        private Infragistics.Win.Misc.UltraButton btnCancel;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtAlias;
        private Infragistics.Win.Misc.UltraLabel ultraLabel1;
    }
}
