using System.ComponentModel;
using System.Windows.Forms;
using MELDADEX.Central.Manager.IoC;
using MELDADEX.Central.Manager.UiControllers;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Models.Enums;
using MELDADEX.Central.Manager.WinUI.ViewManagers;

namespace MELDADEX.Central.Manager.WinUI.Forms
{
    /// <summary>
    /// The form is built in code by its view manager; this shell hands itself over to it.
    /// </summary>
    public partial class QuickScanForm : Form
    {
        private QuickScanDetailFormViewManager ViewManager { get; } = ServiceFactory.Default.Resolve<QuickScanDetailFormViewManager>();

        /// <summary>
        /// A code is added to the worksheet through controller, or else to the inventory wizard
        /// through viewModel; an excludeState of 0 or more narrows the items the chooser lists.
        /// </summary>
        public QuickScanForm(RelatedEntity related, DetailContext context, WorksheetDetailController controller, InventoryWizardViewModel viewModel, int excludeState = -1)
        {
            this.components = new Container();
            this.ViewManager.SetItemPicker(related, context, controller, viewModel, excludeState).Initialize(this, this.components);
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
