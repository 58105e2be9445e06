/*
 * Hosts a supplier-item edit form that, like the supplier-discount forms, is built by a resolved
 * view manager; the constructor never calls the local InitializeComponent. The constructor gives
 * the view manager a SupplierDiscountDetailContext and has it initialize this form with a new
 * container, which Dispose later releases.
 */
#region

using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.WinUI.ViewManagers;
using MELDADEX.Central.Manager.IoC;

#endregion

namespace MELDADEX.Central.Manager.WinUI.Forms
{
    /// <summary>
    ///     Summary description for frmSupplierItemEdit.
    /// </summary>
    public class frmSupplierItemEdit : Form
    {
        /// <summary>
        ///     Required designer variable.
        /// </summary>
        private IContainer components;

        #region properties

        /// <summary>
        /// Resolved from the service factory before the constructor body runs, because property
        /// initializers execute first.
        /// </summary>
        private SupplierItemEditDetailFormViewManager ViewManager { get; } = ServiceFactory.Default.Resolve<SupplierItemEditDetailFormViewManager>();

        #endregion

        #region constructors

        public frmSupplierItemEdit(SupplierDiscountDetailContext context)
        {
            // Context first, then Initialize. Assigning the container to components inside the
            // call ties its lifetime to this form.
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
            // Disposes the container only when called through Dispose, leaving finalization to the
            // base class.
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
            this.SuspendLayout();
            // 
            // frmSupplierItemEdit
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(410, 450);
            this.Name = "frmSupplierItemEdit";
            this.Text = "frmSupplierItemEdit";
            this.ResumeLayout(false);
        }

        #endregion
    }
}
