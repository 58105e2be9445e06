using MELDADEX.Central.Manager.IoC;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.WinUI.ViewManagers;

namespace MELDADEX.Central.Manager.WinUI.Forms
{
    /// <summary>
    /// Opens the finance charge card of the AR module for the context's record, as frmAccountGroupDetailFrom does
    /// for account groups.
    /// </summary>
    public class FinanceChargeDetailForm
    {
        private FinanceChargeDetailFormViewManager ViewManager { get; } = ServiceFactory.Default.Resolve<FinanceChargeDetailFormViewManager>();

        public FinanceChargeDetailForm(DetailContext context)
        {
            this.ViewManager.SetContext(context).Initialize();
        }
    }
}
