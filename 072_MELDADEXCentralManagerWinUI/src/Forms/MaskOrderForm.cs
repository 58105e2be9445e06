/*
 * The view manager is resolved from ServiceFactory.Default before the constructor body runs. The
 * constructor passes the mask and its order type to SetContext, then calls Initialize on what that
 * returns, with this form and a new component container.
 */
using System.ComponentModel;
using System.Windows.Forms;
using MELDADEX.Central.Manager.IoC;
using MELDADEX.Central.Manager.WinUI.ViewManagers;
using MELDADEX.Central.Models;
using MELDADEX.Central.Models.Enums;

namespace MELDADEX.Central.Manager.WinUI.Forms
{
    /// <summary>
    /// The form is built in code by its view manager; this shell hands itself over to it.
    /// </summary>
    public partial class MaskOrderForm : Form
    {
        private MaskOrderDetailVeiwManager ViewManager { get; } = ServiceFactory.Default.Resolve<MaskOrderDetailVeiwManager>();

        public MaskOrderForm(MaskViewModel mask, MaskOrderType orderType)
        {
            // Must exist before Initialize, which is handed it; Dispose frees it only when
            // disposing is true.
            this.components = new Container();
            this.ViewManager.SetContext(mask, orderType).Initialize(this, this.components);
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
