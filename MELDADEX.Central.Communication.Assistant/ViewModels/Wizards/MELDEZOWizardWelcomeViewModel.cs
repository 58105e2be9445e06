/*
 * The opening step only has a title; it keeps the base defaults, so it always validates and saves
 * nothing.
 */
using MELDADEX.Communication.Flash.Managers;

namespace MELDADEX.Central.Communication.Assistant.ViewModels.Wizards
{
    public class MELDEZOWizardWelcomeViewModel : MELDEZOWizardStepViewModel, IRMHCWizardWelcomeViewModel
    {
        public MELDEZOWizardWelcomeViewModel(IRMHFlashConfigManager configManager) : base(configManager)
        {
        }

        public override string Title => "Welcome";
    }
}
