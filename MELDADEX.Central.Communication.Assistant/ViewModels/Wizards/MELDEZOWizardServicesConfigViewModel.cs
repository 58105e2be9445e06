/*
 * Wizard step for the service's name, which must not be blank, and its ID, which Save creates only
 * when the config has none, so later runs keep the same ID.
 */
using System;
using MELDADEX.Communication.Flash.Managers;

namespace MELDADEX.Central.Communication.Assistant.ViewModels.Wizards
{
    /// <summary>
    /// The service: the name it is installed under; its ID is the config's, made once.
    /// </summary>
    public class MELDEZOWizardServicesConfigViewModel : MELDEZOWizardStepViewModel, IRMHCWizardServicesConfigViewModel
    {
        private string serviceName;

        public MELDEZOWizardServicesConfigViewModel(IRMHFlashConfigManager configManager) : base(configManager)
        {
        }

        public override string Title => "Service";

        public string ServiceName { get => serviceName; set => SetProperty(ref serviceName, value); }

        /// <summary>
        /// Read straight from the config, so it shows Guid.Empty until Save first runs on a new
        /// config, and no change notification is raised when Save sets it.
        /// </summary>
        public Guid ServiceId => HubConfig.ServiceId;

        public override void Activate()
        {
            ServiceName = HubConfig.ServiceName;
        }

        public override bool Validate()
        {
            ErrorMessage = string.IsNullOrWhiteSpace(ServiceName) ? "Give the service a name." : null;
            return ErrorMessage == null;
        }

        public override void Save()
        {
            HubConfig.ServiceName = ServiceName;
            // An existing ID is never replaced, so running the wizard again over a saved config
            // keeps the service's identity.
            if (HubConfig.ServiceId == Guid.Empty)
            {
                HubConfig.ServiceId = Guid.NewGuid();
            }
        }
    }
}
