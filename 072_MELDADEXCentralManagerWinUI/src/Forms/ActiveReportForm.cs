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
    public partial class ActiveReportForm : Form
    {
        private ActiveReportsViewManager ViewManager { get; } = ServiceFactory.Default.Resolve<ActiveReportsViewManager>();

        public ActiveReportForm(string context)
        {
            this.components = new Container();
            this.ViewManager.SetContext(context).Initialize(this, this.components);
        }

        /// <summary>
        /// Set when the report's filter dialog was cancelled while the form loaded; the form is then closed.
        /// </summary>
        public bool LoadingCancelled { get; set; }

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
