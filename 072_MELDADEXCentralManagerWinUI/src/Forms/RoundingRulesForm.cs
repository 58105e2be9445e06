/*
 * Opens the rounding rules window, either on its own or with a detail context and a
 * RoundingRulesDetailController supplied by the caller; the resolved view manager receives both
 * before it is initialized with the form and its component container.
 */
using System.ComponentModel;
using System.Windows.Forms;
using MELDADEX.Central.Manager.IoC;
using MELDADEX.Central.Manager.UiControllers;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.WinUI.ViewManagers;

namespace MELDADEX.Central.Manager.WinUI.Forms
{
    /// <summary>
    /// The form is built in code by its view manager; this shell hands itself over to it.
    /// </summary>
    public partial class RoundingRulesForm : Form
    {
        private RoundingRulesDetailFormViewManager ViewManager { get; } = ServiceFactory.Default.Resolve<RoundingRulesDetailFormViewManager>();

        public RoundingRulesForm()
        {
            this.components = new Container();
            // No context or controller is passed on this path; only Initialize runs.
            this.ViewManager.Initialize(this, this.components);
        }

        public RoundingRulesForm(DetailContext context, RoundingRulesDetailController controller)
        {
            this.components = new Container();
            // Context and controller go in together, and then Initialize gets the form.
            this.ViewManager.SetContext(context, controller).Initialize(this, this.components);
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
