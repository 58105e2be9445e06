using System.ComponentModel;
using System.Windows.Forms;
using MELDADEX.Central.Manager.IoC;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Models;
using MELDADEX.Central.Models.Enums;
using MELDADEX.Central.Models.Item;
using MELDADEX.Central.Manager.WinUI.ViewManagers;

namespace MELDADEX.Central.Manager.WinUI.Forms
{
    /// <summary>
    /// The form is built in code by its view manager; this shell hands itself over to it.
    /// </summary>
    public partial class frmItemPreview : Form
    {
        private ItemPreviewFormViewManager ViewManager { get; } = ServiceFactory.Default.Resolve<ItemPreviewFormViewManager>();

        public frmItemPreview()
        {
            this.components = new Container();
            this.ViewManager.Initialize(this, this.components);
        }

        /// <summary>
        /// The preview of the items the wizard's entry makes (its item, child item, matrix class and
        /// dimensions).
        /// </summary>
        public frmItemPreview(MaskDetailContex context, ItemCreationWizardModel itemModel, ItemCreationWizardModel itemModel2, ICW_ItemClassModel itemClass, DimensionsICWContext dimensionContext, OpenFormType openFormType)
        {
            this.components = new Container();
            this.ViewManager.SetContext(context, itemModel, itemModel2, itemClass, dimensionContext, openFormType).Initialize(this, this.components);
        }

        /// <summary>
        /// The lookup codes of the items saved from the preview, set when it closes with OK.
        /// </summary>
        public string[] strItemLookupCodes { get; set; }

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
