/*
 * Builds an account group detail view by resolving its view manager from the service factory,
 * giving it the detail context and only then initializing it.
 */
using MELDADEX.Central.Manager.IoC;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.WinUI.ViewManagers;
using System.Windows.Forms;

namespace MELDADEX.Central.Manager.WinUI.Forms.Account
{
    public class frmAccountGroupDetailFrom
    {
        private AccountGroupsDetailFormViewManager viewManager { get; } = ServiceFactory.Default.Resolve<AccountGroupsDetailFormViewManager>();
        public frmAccountGroupDetailFrom(DetailContext detailContext)
        {
            this.viewManager.SetContext(detailContext).Initialize();
        }
    }
}
