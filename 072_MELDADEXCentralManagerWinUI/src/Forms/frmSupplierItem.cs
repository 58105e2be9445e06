#region

using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

#endregion

namespace MELDADEX.Central.Manager.WinUI.Forms
{
    /// <summary>
    ///     Summary description for frmSupplierItem.
    /// </summary>
    public class frmSupplierItem : Form
    {
        /// <summary>
        ///     Required designer variable.
        /// </summary>
        private IContainer components;

        #region constructors

        /// <summary>
        /// InitializeComponent is not called, so the form stays empty and components remains null.
        /// </summary>
        public frmSupplierItem()
        {
        }

        #endregion

        #region dispose

        /// <summary>
        ///     Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components is null here unless InitializeComponent has run, so disposal must
            // tolerate null.
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        #endregion

        #region designer

        /// <summary>
        ///     Required method for Designer support - do not modify
        ///     the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Text = "frmSupplierItem";
        }

        #endregion
    }
}
