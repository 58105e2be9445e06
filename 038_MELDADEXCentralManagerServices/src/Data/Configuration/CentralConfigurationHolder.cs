/*
 * Gives synchronous callers the HQConfiguration settings. Config and Options load the row once
 * through the queries object and keep it for the life of this instance, while ConfigItemSettings
 * reads it again on every access. Each load runs on the thread pool and blocks the calling thread
 * until it finishes. After each read, the packed NextNumber text "next;increment" is split into a
 * plain number and IncrementNextNumberBy, falling back to "0" and 1 when a part is missing or does
 * not parse.
 */
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.Interfaces.Data.Configuration;
using MELDADEX.Central.Models.Configuration;

using System.Data.SqlClient;
using System.Numerics;
using System.Threading.Tasks;

namespace MELDADEX.Central.Manager.Services.Data.Configuration
{
    public sealed class CentralConfigurationHolder : ICentralConfigurationHolder
    {
        readonly IConnectionStringFactory _csf;
        readonly ICentralConfigurationQueries _queries;
        /// <summary>
        /// Filled on the first access to Config or Options and never cleared, so later saves are
        /// not seen through Config by this instance.
        /// </summary>
        CentralConfigurationModel _config;
        /// <summary>
        /// Built once from _config.HQOptions. Setting a flag on it changes only that in-memory bit
        /// mask, not the database.
        /// </summary>
        IOptions _options;
        /// <summary>
        /// Replaced on every read of ConfigItemSettings, so it reflects the table at that moment.
        /// </summary>
        CentralConfigurationModel _configItemSettings;

        public CentralConfigurationHolder(IConnectionStringFactory csf,
            ICentralConfigurationQueries configurationQueries)
        {
            _csf = csf;
            _queries = configurationQueries;
        }

        IOptions ICentralConfigurationHolder.Options => GetOptions();

        public CentralConfigurationModel Config
        {
            get
            {
                GetHQConfig();
                return _config;
            }
        }

        IOptions GetOptions()
        {
            if (_options == null)
            {
                GetHQConfig();
                // GetHQConfig must run first because Options is built from _config, which stays
                // null until loaded.
                _options = new Options(_config.HQOptions);
            }
            return _options;
        }
        private void GetHQConfig()
        {
            if (_config == null)
            {
                // Task.Run moves the async load onto the thread pool, so its awaits do not need
                // the caller's synchronization context. GetResult then blocks until the load ends
                // and rethrows its exception unwrapped.
                Task.Run(async () => await LoadCentralConfigurationAsync()).GetAwaiter().GetResult();
            }
        }

        async Task LoadCentralConfigurationAsync()
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();

                // A missing row gives a default model instead of null, so Config never returns
                // null once loaded.
                _config = await _queries.ReadCentralConfigurationOptions() ?? new CentralConfigurationModel();
                string nextNumberDeinfintion = _config.NextNumber ?? string.Empty;

                // Trace: "0042;3" gives NextNumber "42" and step 3, and "abc" gives "0" and 1. An
                // empty string splits into one empty part, so it also gives "0" and 1.
                if (nextNumberDeinfintion.Split(new char[] { ';' }).Length >= 1)
                {
                    BigInteger nextNumber;
                    if (BigInteger.TryParse(nextNumberDeinfintion.Split(new char[] { ';' })[0], out nextNumber))
                    {
                        _config.NextNumber = nextNumber.ToString();
                    }
                    else
                    {
                        _config.NextNumber = "0";
                    }
                }
                else
                {
                    _config.NextNumber = "0";
                }

                // A missing second part, or step text that is not an int, falls back to a step of
                // 1.
                if (nextNumberDeinfintion.Split(new char[] { ';' }).Length >= 2)
                {
                    int incrementBy;
                    if (int.TryParse(nextNumberDeinfintion.Split(new char[] { ';' })[1], out incrementBy))
                    {
                        _config.IncrementNextNumberBy = incrementBy;
                    }
                    else
                    {
                        _config.IncrementNextNumberBy = 1;
                    }
                }
                else
                {
                    _config.IncrementNextNumberBy = 1;
                }
            }
        }


        #region Next Number Code
        public CentralConfigurationModel ConfigItemSettings
        {
            get
            {
                GetHQConfigItemSettings();
                return _configItemSettings;
            }
        }

        private void GetHQConfigItemSettings()
        {
            // Unlike GetHQConfig there is no null check, so every read of ConfigItemSettings
            // queries the database again.
            Task.Run(async () => await LoadCentralConfigurationItemSettingsAsync()).GetAwaiter().GetResult();
        }

        private async Task LoadCentralConfigurationItemSettingsAsync()
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();

                // Applies the same parsing as LoadCentralConfigurationAsync to a separately read
                // model, so edits made through one cache do not reach the other.
                _configItemSettings = await _queries.ReadCentralConfigurationOptions() ?? new CentralConfigurationModel();

                string nextNumberDeinfintion = _configItemSettings.NextNumber ?? string.Empty;

                if (nextNumberDeinfintion.Split(new char[] { ';' }).Length >= 1)
                {
                    BigInteger nextNumber;
                    if (BigInteger.TryParse(nextNumberDeinfintion.Split(new char[] { ';' })[0], out nextNumber))
                    {
                        _configItemSettings.NextNumber = nextNumber.ToString();
                    }
                    else
                    {
                        _configItemSettings.NextNumber = "0";
                    }
                }
                else
                {
                    _configItemSettings.NextNumber = "0";
                }

                if (nextNumberDeinfintion.Split(new char[] { ';' }).Length >= 2)
                {
                    int incrementBy;
                    if (int.TryParse(nextNumberDeinfintion.Split(new char[] { ';' })[1], out incrementBy))
                    {
                        _configItemSettings.IncrementNextNumberBy = incrementBy;
                    }
                    else
                    {
                        _configItemSettings.IncrementNextNumberBy = 1;
                    }
                }
                else
                {
                    _configItemSettings.IncrementNextNumberBy = 1;
                }
            }
        }
        #endregion
    }
}
