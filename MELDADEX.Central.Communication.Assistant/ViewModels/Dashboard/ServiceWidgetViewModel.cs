/*
 * Fills the service widget from the assistant's config and never reads the dashboard package,
 * re-reading the config on every data change so that config edits show up.
 */
using System.Threading.Tasks;
using MELDADEX.Central.Communication.Models;

namespace MELDADEX.Central.Communication.Assistant.ViewModels.Dashboard
{
    /// <summary>
    /// The service: its name and address, and whether it answers.
    /// </summary>
    public class ServiceWidgetViewModel : DashboardWidgetViewModel
    {
        private string serviceName;
        private string url;

        public string ServiceName { get => serviceName; set => SetProperty(ref serviceName, value); }

        public string Url { get => url; set => SetProperty(ref url, value); }

        protected override Task OnNotifyDataChanged(MELDEZODashboardDataPackage dashboardData)
        {
            ServiceName = AssistantContext.Config.ServiceName;
            // Only the first input gateway's address is shown; with no input gateways, the URL is
            // null.
            Url = AssistantContext.Config.InputGateways.Count > 0 ? AssistantContext.Config.InputGateways[0].FullUrl : null;
            return base.OnNotifyDataChanged(dashboardData);
        }
    }
}
