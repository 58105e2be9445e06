/*
 * Moves the admin configuration between the settings store and the form. OnFormLoadedAsync builds
 * Config from the current settings, and the check methods then build a connection string from
 * Config.Database. SaveAsync writes a given AdminConfig back into the settings, field by field.
 * The database, path, SMTP and culture groups each map onto separate settings properties.
 */
using System;
using System.Threading.Tasks;
using MELDADEX.Central.Admin.UiControllers.AdminUi;
using MELDADEX.Central.Manager.Interfaces;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.Services.Legacy;
using MELDADEX.Central.Models;
using MELDADEX.Central.Models.Enums;

namespace MELDADEX.Central.Admin.UiControllers
{
    public sealed class ConfigurationFormController : IFormController
    {
        private readonly IDataProvider _data;
        private readonly IRHSettings _settings;

        private readonly IDatabaseManagerCommands _databaseManager;
        private readonly IConnectionStringFactory _csf;

        public ConfigurationFormController(IDataProvider data, IRHSettings settings, IDatabaseManagerCommands databaseManager,
            IConnectionStringFactory csf)
        {
            _data = data;
            _settings = settings;
            _databaseManager = databaseManager;
            _csf = csf;
        }

        /// <summary>
        /// Stays null until OnFormLoadedAsync runs, so ValidateRoleMember and TestDbConnectionAsync
        /// need the load to happen first.
        /// </summary>
        public AdminConfig Config { get; private set; }

        /// <summary>
        /// Each group is read from the settings through an AdminConfigDatabase helper. Database is
        /// built from the stored connection string, and the other groups from the settings object.
        /// Everything runs synchronously and the method returns a finished task.
        /// </summary>
        public Task OnFormLoadedAsync()
        {
            Config = new AdminConfig
            {
                Database = AdminConfigDatabase.GetAdminConfigDatabase(_settings.ConnectionString),
                Path = AdminConfigDatabase.GetAdminConfigPath(_settings),
                Smtp = AdminConfigDatabase.GetAdminSmtp(_settings),
                Settings = AdminConfigDatabase.GetAdminSettings(_settings)
            };
            return Task.FromResult(0);
        }

        /// <summary>
        /// Runs the role check and then the current-user query, one after the other, on the same
        /// connection string. The connection string comes from the form's Config, not from saved
        /// settings, so unsaved edits are what gets checked. The tuple holds the role result first
        /// and the user name second.
        /// </summary>
        public async Task<Tuple<int, string>> ValidateRoleMember()
        {
            var connectionString = AdminConfigDatabase.GetConnectionString(Config.Database);
            var _RoleMember = await _databaseManager.ValidateRoleMember(connectionString);
            var _UserName = await _databaseManager.selectCurrentUser(connectionString);
            return new Tuple<int, string>(_RoleMember, _UserName);
        }
        /// <summary>
        /// Tests the connection described by the edited Config.Database, not the one stored in
        /// settings.
        /// </summary>
        public async Task<MeldadexConnectionStatus> TestDbConnectionAsync()
        {
            return await _data.TestDbConnectionAsync(AdminConfigDatabase.GetConnectionString(Config.Database));
        }

        /// <summary>
        /// Reads only from the configProp argument, not from Config, so the caller chooses which
        /// values are saved.
        /// </summary>
        public Task SaveAsync(AdminConfig configProp)
        {
            // The connection string factory is reset before any connection setting changes.
            _csf.Reset();

            _settings.ConnectionString = AdminConfigDatabase.GetConnectionString(configProp.Database);
            _settings.DatabaseName = configProp.Database.DatabaseName;
            _settings.ServerName = configProp.Database.ServerName;
            _settings.UserName = configProp.Database.Username;
            _settings.Password = configProp.Database.Password;
            _settings.Timeout = configProp.Database.Timeout;
            _settings.UseTrustedConnection = configProp.Database.IsWinAuth;

            _settings.Pictures = configProp.Path.Pictures;
            _settings.ActiveReports = configProp.Path.ActiveReports;
            _settings.Reports = configProp.Path.Reports;
            _settings.SmtpHost = configProp.Smtp.SmtpHost;
            _settings.SmtpPort = configProp.Smtp.SmtpPort;
            _settings.SmtpUserName = configProp.Smtp.UserName;
            _settings.EmailSubject = configProp.Smtp.EmailSubject;
            _settings.EmailFrom = configProp.Smtp.EmailFrom;
            _settings.SmtpPassword = configProp.Smtp.Password;
            // The integer in the SMTP model is cast straight to the enum, so its numbers must
            // match SmtpAuthentication's values.
            _settings.SmtpAuth = (SmtpAuthentication) configProp.Smtp.SmtpAuth;
            _settings.IsRequireSecureConnection = configProp.Smtp.RequireSecureConnection;
            _settings.Culture = configProp.Settings.Culture;

            return Task.FromResult(0);
        }
    }
}
