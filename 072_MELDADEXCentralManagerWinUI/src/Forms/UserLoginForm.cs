using System.ComponentModel;
using System.Windows.Forms;
using MELDADEX.Central.Manager.IoC;
using MELDADEX.Central.Manager.WinUI.ViewManagers;

namespace MELDADEX.Central.Manager.WinUI.Forms
{
    /// <summary>
    /// The form is built in code by its view manager; this shell hands itself over to it.
    /// </summary>
    public partial class UserLoginForm : Form
    {
        private UserLoginDetailFormViewManager ViewManager { get; } = ServiceFactory.Default.Resolve<UserLoginDetailFormViewManager>();

        public UserLoginForm()
        {
            this.components = new Container();
            this.ViewManager.Initialize(this, this.components);
        }

        /// <summary>The user who signed in; set by the view manager, read by the main window.</summary>
        public MELDADEX.Central.Models.Security.HQUserModel LoggedUser { get; set; }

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
