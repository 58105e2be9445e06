/*
 * Lets the user edit the hub's output gateways through an observable copy of the config's list,
 * which Save writes back to the config as a new list.
 */
using System.Collections.ObjectModel;
using System.Linq;
using MELDADEX.Communication.Flash.Components.Services.Configurations;
using MELDADEX.Communication.Flash.Managers;

namespace MELDADEX.Central.Communication.Assistant.ViewModels.Wizards
{
    /// <summary>
    /// The other hubs this hub connects to: store, host and port of each.
    /// </summary>
    public class MELDEZOWizardOutputConfigViewModel : MELDEZOWizardStepViewModel, IRMHCWizardOutputConfigViewModel
    {
        public MELDEZOWizardOutputConfigViewModel(IRMHFlashConfigManager configManager) : base(configManager)
        {
        }

        public override string Title => "Store hubs";

        public ObservableCollection<MELDADEXFlashGatewayConfig> OutputGateways { get; } = new ObservableCollection<MELDADEXFlashGatewayConfig>();

        public override void Activate()
        {
            // Cleared and refilled on each activation, so returning to the step drops unsaved
            // additions and removals. The items are the config's own gateway objects, so editing
            // their fields changes the config even before Save.
            OutputGateways.Clear();
            foreach (var gateway in HubConfig.OutputGateways)
            {
                OutputGateways.Add(gateway);
            }
        }

        public override void Save()
        {
            HubConfig.OutputGateways = OutputGateways.ToList();
        }
    }
}
