using System.ComponentModel;
using System.Windows.Forms;
using MELDADEX.Central.Manager.IoC;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Models;
using MELDADEX.Central.Manager.WinUI.ViewManagers;

namespace MELDADEX.Central.Manager.WinUI.Forms
{
    /// <summary>
    /// The form is built in code by its view manager; this shell hands itself over to it.
    /// </summary>
    public partial class ShippingServiceDetailForm : Form
    {
        private ShippingServiceDetailFormViewManager ViewManager { get; } = ServiceFactory.Default.Resolve<ShippingServiceDetailFormViewManager>();

        public ShippingServiceDetailForm(ShippingServiceDetailContext context)
        {
            this.components = new Container();
            this.ViewManager.SetContext(context).Initialize(this, this.components);
        }

        /// <summary>
        /// The service the last save wrote (set by the view manager).
        /// </summary>
        public ShippingServiceModel Result { get; set; }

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
