/*
 * Edits the hub config's main database connection string as a wizard step. Activate loads it from
 * the config, Validate tries it by opening a connection through the shared rule and shows the
 * rule's message on failure, and Save writes it back. The main window calls Save only after
 * Validate passes, so a saved string has opened at least once.
 */
using System.Globalization;
using MELDADEX.Central.Communication.Assistant.Validation;
using MELDADEX.Communication.Flash.Managers;

namespace MELDADEX.Central.Communication.Assistant.ViewModels.Wizards
{
    /// <summary>
    /// The service's main database: a connection string that the program's connection-string rule
    /// accepts.
    /// </summary>
    public class MELDEZOWizardConnectionStringViewModel : MELDEZOWizardStepViewModel, IRMHCWizardConnectionStringViewModel
    {
        private readonly ConnectionStringValidationRule rule;
        private string connectionString;

        public MELDEZOWizardConnectionStringViewModel(IRMHFlashConfigManager configManager, ConnectionStringValidationRule rule) : base(configManager)
        {
            this.rule = rule;
        }

        public override string Title => "Database";

        public string ConnectionString { get => connectionString; set => SetProperty(ref connectionString, value); }

        public override void Activate()
        {
            // This runs every time the step is shown, so coming back to the step reloads the saved
            // value and drops unsaved edits.
            ConnectionString = HubConfig.MainDatabaseConnectionString;
        }

        public override bool Validate()
        {
            var result = rule.Validate(ConnectionString, CultureInfo.CurrentCulture);
            // The message is cleared on success so that an old error doesn't stay on screen after
            // the string is fixed.
            ErrorMessage = result.IsValid ? null : result.ErrorContent?.ToString();
            return result.IsValid;
        }

        public override void Save()
        {
            HubConfig.MainDatabaseConnectionString = ConnectionString;
        }
    }
}
