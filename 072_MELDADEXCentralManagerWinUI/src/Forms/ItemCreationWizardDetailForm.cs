using System.ComponentModel;
using System.Windows.Forms;
using MELDADEX.Central.Manager.IoC;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Models.Enums;
using MELDADEX.Central.Models.Item;
using MELDADEX.Central.Manager.WinUI.ViewManagers;

namespace MELDADEX.Central.Manager.WinUI.Forms
{
    /// <summary>
    /// The form is built in code by its view manager; this shell hands itself over to it.
    /// </summary>
    public partial class ItemCreationWizardDetailForm : Form
    {
        private ItemCreationWizardDetailFormViewManager ViewManager { get; } = ServiceFactory.Default.Resolve<ItemCreationWizardDetailFormViewManager>();

        public ItemCreationWizardDetailForm(MaskDetailContex context, OpenFormType openFormType = OpenFormType.OpenFormFromLotMatrix)
        {
            this.components = new Container();
            this.ViewManager.SetContext(context, openFormType).Initialize(this, this.components);
        }

        /// <summary>
        /// The items created when the wizard was opened for a lot matrix or assembly, set when it
        /// closes with OK.
        /// </summary>
        public ItemModel[] itemModel { get; set; }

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
