using System.ComponentModel;
using System.Windows.Forms;
using MELDADEX.Central.Manager.IoC;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.WinUI.ViewManagers;
using MELDADEX.Central.Models.Item;

namespace MELDADEX.Central.Manager.WinUI.Forms
{
    /// <summary>
    /// The form is built in code by its view manager; this shell hands itself over to it.
    /// </summary>
    public partial class LMAssCompItemSelectionForm : Form
    {
        private LMAssCompItemSelectionFormViewManager ViewManager { get; } = ServiceFactory.Default.Resolve<LMAssCompItemSelectionFormViewManager>();

        public LMAssCompItemSelectionForm(ItemDetailContext context)
        {
            this.components = new Container();
            this.ViewManager.SetContext(context).Initialize(this, this.components);
        }

        /// <summary>
        /// The components picked or created, set when the dialog closes with OK.
        /// </summary>
        public ItemModel[] ComponentItems { get; set; }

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
