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
    public partial class ItemFilter : Form
    {
        private ItemFilterDetailSubviewManager ViewManager { get; } = ServiceFactory.Default.Resolve<ItemFilterDetailSubviewManager>();

        public ItemFilter(DetailContext context)
        {
            this.components = new Container();
            this.ViewManager.SetContext(context).Initialize(this, this.components);
        }

        /// <summary>
        /// The conditions the dialog starts from and, after OK, the ones chosen.
        /// </summary>
        public MELDADEX.APP.DB.rrFilterConditionsEdit _filters;

        /// <summary>
        /// The chosen conditions as text, for the list's filter notice.
        /// </summary>
        public string FilterDispText => this.ViewManager.FilterText;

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
