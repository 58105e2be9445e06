#region

using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.IoC;
using MELDADEX.Central.Manager.WinUI.ViewManagers;

#endregion

namespace MELDADEX.Central.Manager.WinUI.Forms
{
    /// <summary>
    ///     Summary description for frmSupplierDiscount.
    /// </summary>
    public class frmSupplierDiscount : Form
    {
        /// <summary>
        ///     Required designer variable.
        /// </summary>
        private IContainer components;

        #region properties

        /// <summary>
        /// Property initializers run before the constructor body, so the manager is already
        /// resolved when the constructor calls SetContext.
        /// </summary>
        private SupplierDiscountDetailFormViewManager ViewManager { get; } = ServiceFactory.Default.Resolve<SupplierDiscountDetailFormViewManager>();

        #endregion

        #region constructors

        public frmSupplierDiscount(SupplierDiscountDetailContext context)
        {
            // The container is created here because InitializeComponent is never called. The
            // context is set before Initialize runs, and whatever the manager adds to this
            // container is released in Dispose.
            this.ViewManager.SetContext(context)
                .Initialize(this, this.components = new Container());
        }

        #endregion

        #region dispose

        /// <summary>
        ///     Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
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
            this.Text = "frmSupplierDiscount";
        }

        #endregion
    }
}
