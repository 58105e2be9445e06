/*
 * Marker for the store hubs step; it adds nothing to the step contract.
 */
namespace MELDADEX.Central.Communication.Assistant.ViewModels.Wizards
{
    public interface IRMHCWizardOutputConfigViewModel : IRMHCWizardStepViewModel
    {
    }
}
