/*
 * Gives the form, a new component container and a worksheet detail controller, instead of a record
 * context, to a view manager from the service factory.
 */
using System.ComponentModel;
using System.Windows.Forms;
using MELDADEX.Central.Manager.IoC;
using MELDADEX.Central.Manager.UiControllers;
using MELDADEX.Central.Manager.WinUI.ViewManagers;

namespace MELDADEX.Central.Manager.WinUI.Forms
{
    /// <summary>
    /// The form is built in code by its view manager; this shell hands itself over to it.
    /// </summary>
    public partial class WorksheetPODetailForm : Form
    {
        private WorksheetPODetailFormViewManager ViewManager { get; } = ServiceFactory.Default.Resolve<WorksheetPODetailFormViewManager>();

        public WorksheetPODetailForm(WorksheetDetailController controller)
        {
            this.components = new Container();
            // The controller is set as the context before Initialize runs, and the container is
            // passed in with the form.
            this.ViewManager.SetContext(controller).Initialize(this, this.components);
        }

        private IContainer components;

        protected override void Dispose(bool disposing)
        {
            // Releases the container only when disposing is true; base.Dispose then runs in every
            // case.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
