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
    public partial class ChooseStoresForm : Form
    {
        private ChooseStoresViewManager ViewManager { get; } = ServiceFactory.Default.Resolve<ChooseStoresViewManager>();

        public ChooseStoresForm()
        {
            this.components = new Container();
            this.ViewManager.Initialize(this, this.components);
        }

        /// <summary>
        /// Opens on the stores a worksheet already has ticked; the stores chosen are in <see cref="SelectedStores"/> after OK.
        /// </summary>
        public ChooseStoresForm(int[] worksheetStores)
        {
            this.components = new Container();
            this.ViewManager.SetContext(worksheetStores).Initialize(this, this.components);
        }

        public IdAndName[] SelectedStores { get { return ViewManager.SelectedStores; } }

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
