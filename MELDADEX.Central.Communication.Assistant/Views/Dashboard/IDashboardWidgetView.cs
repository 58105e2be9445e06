using MELDADEX.Framework.UI.MVVM;

namespace MELDADEX.Central.Communication.Assistant.Views.Dashboard
{
    /// <summary>
    /// A widget of the dashboard; its ViewModel attribute names a DashboardWidgetViewModel.
    /// </summary>
    public interface IDashboardWidgetView : IView
    {
    }
}
