using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.Misc;

namespace MELDADEX.Central.Admin.WinUI.Views
{
    partial class frmReindex
    {
        private IContainer components;
        private UltraLabel ultraLabel1;
        private UltraLabel ultraLabel2;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(frmReindex));
            this.ultraLabel1 = new UltraLabel();
            this.ultraLabel2 = new UltraLabel();
            this.SuspendLayout();
            // 
            // ultraLabel1
            // 
            this.ultraLabel1.Location = new Point(54, 25);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new Size(309, 23);
            this.ultraLabel1.TabIndex = 0;
            this.ultraLabel1.Text = "ultraLabel1";
            // 
            // ultraLabel2
            // 
            this.ultraLabel2.Location = new Point(54, 52);
            this.ultraLabel2.Name = "ultraLabel2";
            this.ultraLabel2.Size = new Size(309, 23);
            this.ultraLabel2.TabIndex = 1;
            this.ultraLabel2.Text = "ultraLabel2";
            // 
            // frmReindex
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(428, 112);
            this.ControlBox = false;
            this.Controls.Add(this.ultraLabel2);
            this.Controls.Add(this.ultraLabel1);
            this.Icon = (Icon)resources.GetObject("$this.Icon");
            this.Name = "frmReindex";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "frmReindex";
            this.ResumeLayout(false);
        }
    }
}
