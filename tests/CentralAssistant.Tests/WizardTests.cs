/*
 * Tests the setup wizard's connection-string step and the config-file check behind its no-wait
 * mode, using databases made by CentralFixture. The step is built by reflection with the central
 * validation rule and must accept only the fixture's central database. ValidateConfigFile is
 * checked on a missing file, on a file whose database has no central schema, on one with no input
 * gateways, and on a complete one on the central database.
 */
using System;
using System.IO;
using MELDADEX.Central.Communication.Assistant.ViewModels.Wizards;
using MELDADEX.Central.Communication.Central.Managers;
using MELDADEX.Central.Communication.Central.Wizard.Validation;
using MELDADEX.Central.Communication.Resources;
using Xunit;

namespace CentralAssistant.Tests
{
    /// <summary>
    /// The setup wizard (029): its connection-string step with the central rule it registers, and
    /// the check that lets it run without asking.
    /// </summary>
    [Collection("central")]
    public class WizardTests
    {
        private readonly CentralFixture central;

        public WizardTests(CentralFixture central)
        {
            this.central = central;
        }

        [Fact]
        public void The_connection_string_step_takes_a_head_office_database_only()
        {
            // As the wizard's components are made: the step gets the rule registered for
            // ConnectionStringValidationRule, the central one.
            var rule = Activator.CreateInstance(typeof(CentralConnectionStringValidationRule));
            // Built through Activator, with the config manager and the central rule as constructor
            // arguments.
            var step = (MELDEZOWizardConnectionStringViewModel)Activator.CreateInstance(typeof(MELDEZOWizardConnectionStringViewModel), MELDEZOCentralConfigManager.Instance, rule);

            step.ConnectionString = central.ConnectionString;
            Assert.True(step.Validate());

            // A database made without the schema: a working connection, but not a central
            // database.
            step.ConnectionString = CentralFixture.CreateDatabase("Plain", false);
            Assert.False(step.Validate());
            Assert.Equal(Strings.Message_NotCentralDatabase, step.ErrorMessage);

            // Without "=" the string cannot be parsed, and the rule reports it with the
            // invalid-connection text.
            step.ConnectionString = "Data Source 127.0.0.1";
            Assert.False(step.Validate());
            // Formatting with an empty string keeps only the message's fixed part, so the check
            // holds whatever detail follows it.
            Assert.StartsWith(string.Format(Strings.Message_InvalidConnectionString, ""), step.ErrorMessage);
        }

        [Fact]
        public void With_nowait_the_wizard_runs_silently_only_on_a_complete_config_whose_database_answers()
        {
            var config = Path.Combine(central.Folder, "wizard.config");
            var manager = MELDEZOCentralConfigManager.Instance;
            // The file does not exist yet, so validation with the second argument true reports
            // errors.
            Assert.NotEmpty(manager.ValidateConfigFile(config, true));

            File.WriteAllText(config, $@"{{ ""ServiceId"": ""{Guid.NewGuid()}"", ""MainDatabaseConnectionString"": ""{CentralFixture.CreateDatabase("Plain", false)}"",
  ""InputGateways"": [ {{ ""StoreID"": 0, ""Host"": ""127.0.0.1"", ""Port"": 8123 }} ] }}");
            // Without the database check this file passes; with it, the schema-less database
            // fails.
            Assert.Empty(manager.ValidateConfigFile(config));
            Assert.NotEmpty(manager.ValidateConfigFile(config, true));

            // Emptying InputGateways alone is enough to fail even the check without the database.
            File.WriteAllText(config, File.ReadAllText(config).Replace(@"""InputGateways"": [ { ""StoreID"": 0, ""Host"": ""127.0.0.1"", ""Port"": 8123 } ]", @"""InputGateways"": []"));
            Assert.NotEmpty(manager.ValidateConfigFile(config));

            File.WriteAllText(config, $@"{{ ""ServiceId"": ""{Guid.NewGuid()}"", ""MainDatabaseConnectionString"": ""{central.ConnectionString}"",
  ""InputGateways"": [ {{ ""StoreID"": 0, ""Host"": ""127.0.0.1"", ""Port"": 8123 }} ] }}");
            // A complete config on the central database gives no errors even when the database is
            // checked.
            Assert.Empty(manager.ValidateConfigFile(config, true));
        }
    }
}
