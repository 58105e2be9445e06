/*
 * Opens the dimension set name window, with or without a dimension detail context; the view
 * manager, resolved from the service factory, receives the form and a container created for its
 * components.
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
    public partial class DimensionSetNameForm : Form
    {
        private DimensionSetNameViewManager ViewManager { get; } = ServiceFactory.Default.Resolve<DimensionSetNameViewManager>();

        public DimensionSetNameForm()
        {
            this.components = new Container();
            this.ViewManager.Initialize(this, this.components);
        }

        public DimensionSetNameForm(DimensionDetailContext context)
        {
            this.components = new Container();
            // Called before Initialize, the same order every constructor here keeps: context
            // first, then the form.
            this.ViewManager.SetContext(context);
            this.ViewManager.Initialize(this, this.components);
        }

        private IContainer components;

        protected override void Dispose(bool disposing)
        {
            // Only a disposing call releases the container; a finalizer call, with disposing
            // false, leaves the container alone and goes straight to the base class.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
