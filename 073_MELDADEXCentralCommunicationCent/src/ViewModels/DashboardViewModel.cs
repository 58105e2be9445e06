/*
 * Dashboard view model for the central assistant, registered for IRMHCAssistantDashboardViewModel.
 * Its only override supplies the list of widget views to load: service, sub-services, stores,
 * jobs, worksheet and oversea hub status.
 */
using MELDADEX.Central.Communication.Assistant.ViewModels;
using MELDADEX.Central.Communication.Assistant.Views.Dashboard;
using MELDADEX.Central.Communication.Central.Assistant.Views;
using MELDADEX.Framework.MVVM.Attributes;

namespace MELDADEX.Central.Communication.Central.Assistant.ViewModels
{
    public class DashboardViewModel : MELDEZOAssistantDashboardV2ViewModel
    {
        protected override void LoadWidgets()
        {
            LoadWidget<ServiceWidgetView>();
            LoadWidget<SubServicesWidgetView>();
            LoadWidget<StoresWidgetView>();
            LoadWidget<JobsWidgetView>();
            LoadWidget<WorksheetWidgetView>();
            LoadWidget<OverseaHubStatusWidgetView>();
        }
    }
}
