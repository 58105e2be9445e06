/*
 * The last wizard step only shows a summary of the config it will set up; it saves nothing itself.
 */
using MELDADEX.Communication.Flash.Managers;

namespace MELDADEX.Central.Communication.Assistant.ViewModels.Wizards
{
    /// <summary>
    /// What Finish will set up.
    /// </summary>
    public class MELDEZOWizardFinalizeViewModel : MELDEZOWizardStepViewModel, IRMHCWizardFinalizeViewModel
    {
        private string summary;

        public MELDEZOWizardFinalizeViewModel(IRMHFlashConfigManager configManager) : base(configManager)
        {
        }

        public override string Title => "Finish";

        public string Summary { get => summary; set => SetProperty(ref summary, value); }

        public override void Activate()
        {
            // Built on each activation, after the earlier steps have saved, so the name, ID and
            // every input URL match what they wrote; with no input gateways, the list part is
            // empty.
            Summary = $"{HubConfig.ServiceName} ({HubConfig.ServiceId}), listening on {string.Join(", ", HubConfig.InputGateways.ConvertAll(o => o.FullUrl))}";
        }
    }
}
