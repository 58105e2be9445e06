/*
 * Hosts a supplier-discount add form whose controls and behaviour come from a view manager
 * resolved from the service factory. The constructor passes the caller's context to the view
 * manager and then has it initialize this form with a new component container. Callers read the
 * resulting model through getSuppDiscountModel.
 */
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
    ///     Summary description for frmSupplierDiscountAdd.
    /// </summary>
    public class frmSupplierDiscountAdd : Form
    {
        /// <summary>
        ///     Required designer variable.
        /// </summary>
        private IContainer components;

        #region properties

        /// <summary>
        /// Resolved before the constructor body runs, because property initializers execute first,
        /// so ViewManager is already set when the constructor uses it.
        /// </summary>
        private SupplierDiscountAddDetailFormViewManager ViewManager { get; } = ServiceFactory.Default.Resolve<SupplierDiscountAddDetailFormViewManager>();


        #endregion

        #region constructors

        public frmSupplierDiscountAdd(SupplierDiscountDetailContext context)
        {
            // SetContext runs before Initialize, so the context is in place when the form is
            // built. The new container is stored in components so that Dispose releases whatever
            // the view manager adds to it.
            this.ViewManager.SetContext(context)
                .Initialize(this, this.components = new Container());
        }

        public SupplierDiscountViewModel getSuppDiscountModel
        {
            get
            {
                // Reads the view manager's current model on every access; the form keeps no copy
                // of its own.
                return this.ViewManager.getCurrentModel;
            }
        }
        #endregion

        #region dispose

        /// <summary>
        ///     Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The container is disposed only on an explicit Dispose call, not during finalization.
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
            this.Text = "frmSupplierDiscountAdd";
        }

        #endregion
    }
}
