/*
 * The view manager is resolved from ServiceFactory.Default as the instance is created, before the
 * constructor body runs. The constructor passes the detail context to SetContext, then calls
 * Initialize on what that returns, with this form and a new component container.
 */
using System.ComponentModel;
using System.Windows.Forms;
using MELDADEX.Central.Manager.IoC;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.WinUI.ViewManagers;

namespace MELDADEX.Central.Manager.WinUI.Forms
{
    /// <summary>
    /// The form is built in code by its view manager; this shell hands itself over to it.
    /// </summary>
    public partial class ItemCustomPropertyDetailForm : Form
    {
        private ItemCustomPropertyDetailFormViewManager ViewManager { get; } = ServiceFactory.Default.Resolve<ItemCustomPropertyDetailFormViewManager>();

        public ItemCustomPropertyDetailForm(DetailContext context)
        {
            // Created first so Initialize receives a live container, which Dispose releases only
            // when disposing is true.
            this.components = new Container();
            this.ViewManager.SetContext(context).Initialize(this, this.components);
        }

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
