/*
 * Edits the host and port of the hub config's first input gateway and leaves any further input
 * gateways untouched.
 */
using System.Linq;
using MELDADEX.Communication.Flash.Components.Services.Configurations;
using MELDADEX.Communication.Flash.Managers;

namespace MELDADEX.Central.Communication.Assistant.ViewModels.Wizards
{
    /// <summary>
    /// Where the hub listens: its first input gateway.
    /// </summary>
    public class MELDEZOWizardHubConfigViewModel : MELDEZOWizardStepViewModel, IRMHCWizardHubConfigViewModel
    {
        private string host;
        private int port;

        public MELDEZOWizardHubConfigViewModel(IRMHFlashConfigManager configManager) : base(configManager)
        {
        }

        public override string Title => "Hub";

        public string Host { get => host; set => SetProperty(ref host, value); }

        public int Port { get => port; set => SetProperty(ref port, value); }

        public override void Activate()
        {
            // With no gateway configured yet, the fields start from a new gateway with port 8090
            // and whatever host a new gateway has.
            var input = HubConfig.InputGateways.FirstOrDefault() ?? new MELDADEXFlashGatewayConfig { Port = 8090 };
            Host = input.Host;
            Port = input.Port;
        }

        public override bool Validate()
        {
            // The port must fall between 1 and 65535, the TCP port range, so 0 and 70000 both
            // fail, and so does a host that is blank or only whitespace.
            ErrorMessage = string.IsNullOrWhiteSpace(Host) || Port <= 0 || Port > 65535 ? "Give the host and a port (1 to 65535) the hub listens on." : null;
            return ErrorMessage == null;
        }

        public override void Save()
        {
            // Save creates the first gateway when it is missing, so after this step InputGateways
            // always has at least one entry for the finish summary to list.
            if (HubConfig.InputGateways.Count == 0)
            {
                HubConfig.InputGateways.Add(new MELDADEXFlashGatewayConfig());
            }
            HubConfig.InputGateways[0].Host = Host;
            HubConfig.InputGateways[0].Port = Port;
        }
    }
}
