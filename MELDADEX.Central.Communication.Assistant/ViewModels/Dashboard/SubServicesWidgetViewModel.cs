/*
 * Lists every gateway in the assistant config as a label and address pair on each dashboard
 * refresh, without reading the dashboard data itself.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MELDADEX.Central.Communication.Models;

namespace MELDADEX.Central.Communication.Assistant.ViewModels.Dashboard
{
    /// <summary>
    /// The service's gateways: the addresses it listens on, and the store hubs it connects to.
    /// </summary>
    public class SubServicesWidgetViewModel : DashboardWidgetViewModel
    {
        private List<KeyValuePair<string, string>> subServices;

        public List<KeyValuePair<string, string>> SubServices { get => subServices; set => SetProperty(ref subServices, value); }

        protected override Task OnNotifyDataChanged(MELDEZODashboardDataPackage dashboardData)
        {
            var config = AssistantContext.Config;
            // Input gateways come first, each labelled "Input", then output gateways labelled by
            // store, so store 12 gives ("Store 12", its URL); repeated labels are all kept because
            // the pairs go into a list.
            SubServices = config.InputGateways.Select(o => new KeyValuePair<string, string>("Input", o.FullUrl))
                .Concat(config.OutputGateways.Select(o => new KeyValuePair<string, string>($"Store {o.StoreID}", o.FullUrl))).ToList();
            return base.OnNotifyDataChanged(dashboardData);
        }
    }
}
