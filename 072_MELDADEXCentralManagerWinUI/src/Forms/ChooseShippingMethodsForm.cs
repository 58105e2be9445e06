using System.ComponentModel;
using System.Windows.Forms;
using MELDADEX.Central.Manager.IoC;
using MELDADEX.Central.Manager.WinUI.ViewManagers;

namespace MELDADEX.Central.Manager.WinUI.Forms
{
    /// <summary>
    /// The form is built in code by its view manager; this shell hands itself over to it.
    /// </summary>
    public partial class ChooseShippingMethodsForm : Form
    {
        private ChooseShippingMethodsFormViewManager ViewManager { get; } = ServiceFactory.Default.Resolve<ChooseShippingMethodsFormViewManager>();

        public ChooseShippingMethodsForm()
        {
            this.components = new Container();
            this.ViewManager.Initialize(this, this.components);
        }

        /// <summary>
        /// The shipping method chosen with OK (the worksheet's order card reads it).
        /// </summary>
        public MELDADEX.Central.Models.Item.ShippingMethodsModel ShippingMethodsSelected => this.ViewManager.ShippingMethodsSelected;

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
