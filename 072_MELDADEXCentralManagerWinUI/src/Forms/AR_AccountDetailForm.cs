using MELDADEX.Central.Manager.IoC;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.WinUI.ViewManagers;

namespace MELDADEX.Central.Manager.WinUI.Forms
{
    /// <summary>
    /// Opens the account card of the AR module for the context's record, as FinanceChargeDetailForm does
    /// for finance charges.
    /// </summary>
    public class AR_AccountDetailForm
    {
        private AccountDetailFormViewManager ViewManager { get; } = ServiceFactory.Default.Resolve<AccountDetailFormViewManager>();

        public AR_AccountDetailForm(DetailContext context)
        {
            this.ViewManager.SetContext(context).Initialize();
        }
    }
}
