/*
 * Marker for the wizard's finishing step; it adds nothing to the step contract.
 */
namespace MELDADEX.Central.Communication.Assistant.ViewModels.Wizards
{
    public interface IRMHCWizardFinalizeViewModel : IRMHCWizardStepViewModel
    {
    }
}
