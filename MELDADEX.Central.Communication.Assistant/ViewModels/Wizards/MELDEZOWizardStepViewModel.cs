/*
 * Base of the wizard steps, each working directly on the config manager's hub config, so all steps
 * share one config object. The main window calls Activate when a step is shown, then Validate and
 * Save when leaving it forward. By default a step loads nothing, always passes and saves nothing.
 */
using MELDADEX.Communication.Flash.Components.Services.Configurations;
using MELDADEX.Communication.Flash.Managers;
using MELDADEX.Framework.UI.MVVM;

namespace MELDADEX.Central.Communication.Assistant.ViewModels.Wizards
{
    /// <summary>
    /// Base of the wizard's steps, on the config the wizard edits.
    /// </summary>
    public abstract class MELDEZOWizardStepViewModel : ViewModelBase, IRMHCWizardStepViewModel
    {
        private string errorMessage;

        protected MELDEZOWizardStepViewModel(IRMHFlashConfigManager configManager)
        {
            ConfigManager = configManager;
        }

        public IRMHFlashConfigManager ConfigManager { get; }

        /// <summary>
        /// Read through the manager each time, so a step sees whichever hub config the manager
        /// holds at that moment.
        /// </summary>
        public MELDADEXFlashHubConfig HubConfig => ConfigManager.HubConfig;

        public abstract string Title { get; }

        public string ErrorMessage { get => errorMessage; protected set => SetProperty(ref errorMessage, value); }

        public virtual void Activate()
        {
        }

        public virtual bool Validate()
        {
            ErrorMessage = null;
            return true;
        }

        public virtual void Save()
        {
        }
    }
}
