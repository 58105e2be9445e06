using MELDADEX.Central.Manager.IoC;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.WinUI.ViewManagers;

namespace MELDADEX.Central.Manager.WinUI.Forms
{
    /// <summary>
    /// Opens the AR reason code card of the AR module for the context's record, as frmAccountGroupDetailFrom does
    /// for account groups.
    /// </summary>
    public class ARReasonCodeDetailForm
    {
        private ARReasonCodeDetailFormViewManager ViewManager { get; } = ServiceFactory.Default.Resolve<ARReasonCodeDetailFormViewManager>();

        public ARReasonCodeDetailForm(DetailContext context)
        {
            this.ViewManager.SetContext(context).Initialize();
        }
    }
}
