using System.ComponentModel;
using System.Windows.Forms;

namespace MELDADEX.Central.Manager.WinUI.Forms
{
    partial class frmRegisterLicense
    {
        private IContainer components = null;
  
        #region Methods

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Text = "frmRegisterLicense";
        }

        #endregion
    }
}
