using System.ComponentModel;
using System.Windows.Forms;
using MELDADEX.Central.Manager.IoC;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Models.Enums;
using MELDADEX.Central.Manager.WinUI.ViewManagers;

namespace MELDADEX.Central.Manager.WinUI.Forms
{
    /// <summary>
    /// The form is built in code by its view manager; this shell hands itself over to it.
    /// </summary>
    public partial class ChooseItemForm : Form
    {
        private ChooseItemFormViewManager ViewManager { get; } = ServiceFactory.Default.Resolve<ChooseItemFormViewManager>();

        /// <summary>
        /// The picked row goes to entityPicker (TryPickEntityAsync) with related; a title of null
        /// keeps the controller's, a parentItemID above 0 and an excludeState of 0 or more narrow
        /// the items listed.
        /// </summary>
        public ChooseItemForm(IEntityPickerViewModel entityPicker, RelatedEntity related = RelatedEntity.None, string strFormTitle = null, int parentItemID = 0, int excludeState = -1)
        {
            this.components = new Container();
            this.ViewManager.SetItemPicker(entityPicker, related, strFormTitle, parentItemID, excludeState).Initialize(this, this.components);
        }

        /// <summary>
        /// True once a row was picked and taken; false when the dialog was closed without a pick.
        /// </summary>
        public bool EntityPicked { get; set; }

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
