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
    public partial class CopyStoreAccountDetailFormViewManager : Form
    {
        private CopyStoreAccountFormVeiwManager ViewManager { get; } = ServiceFactory.Default.Resolve<CopyStoreAccountFormVeiwManager>();

        public CopyStoreAccountDetailFormViewManager(DetailContext context, StoreAndStoreGroupListModel[] storeList)
        {
            this.components = new Container();
            this.ViewManager.SetContext(context, storeList).Initialize(this, this.components);
        }

        /// <summary>The stores chosen, set by the view manager before the dialog closes with OK.</summary>
        public IdAndName[] copyStoreList;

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
