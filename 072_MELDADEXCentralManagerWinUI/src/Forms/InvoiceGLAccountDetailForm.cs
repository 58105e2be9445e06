using System.ComponentModel;
using System.Windows.Forms;
using MELDADEX.Central.Manager.IoC;
using MELDADEX.Central.Models;
using MELDADEX.Central.Manager.WinUI.ViewManagers;

namespace MELDADEX.Central.Manager.WinUI.Forms
{
    /// <summary>
    /// The form is built in code by its view manager; this shell hands itself over to it.
    /// </summary>
    public partial class InvoiceGLAccountDetailForm : Form
    {
        private InvoiceGLAccountDetailFormViewManager ViewManager { get; } = ServiceFactory.Default.Resolve<InvoiceGLAccountDetailFormViewManager>();

        public InvoiceGLAccountDetailForm()
        {
            this.components = new Container();
            this.ViewManager.Initialize(this, this.components);
        }

        /// <summary>The invoice GL account the dialog shows, and the one it gives back with OK.</summary>
        public Invoice_GLAccountModel Result { get; set; }

        private IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
