/*
 * Loads and saves the central (HQ) configuration. InitializeAsync must run first: it copies the HQ
 * fields from the configuration holder into a model and fills the view with the option list,
 * reading each value from the holder's options by byte position. Saving rebuilds the options value
 * from the view's list, stores it in that same model and writes it in a transaction. Item settings
 * are read from the holder and saved on their own.
 */
using MELDADEX.Central.Manager.Interfaces.Data.Configuration;

namespace MELDADEX.Central.Manager.UiControllers
{
   using Central.Manager.Interfaces.Data;
   using Central.Manager.ViewModels;
   using System.Threading.Tasks;

    public sealed class CentralConfigurationController
    {
        private ICentralConfigurationViewModel _view;

        private readonly ICentralConfigurationCommands _commands;
        private readonly ICentralConfigurationHolder _centralConfigurationHolder;
        private readonly IDataProvider _dataProvider;
        private Models.Configuration.CentralConfigurationModel _centralConfig;


        public CentralConfigurationController(ICentralConfigurationHolder configHolder, ICentralConfigurationCommands commands, IDataProvider dataProvider)
        {
            _centralConfigurationHolder = configHolder;
            _commands = commands;
            
            _dataProvider = dataProvider;
        }


        

        public async Task InitializeAsync(ICentralConfigurationViewModel view)
        {
            _view = view;

            _centralConfig = new Models.Configuration.CentralConfigurationModel
            {
                HQOptions = _centralConfigurationHolder.Options.HQOptions,
                HQName = _centralConfigurationHolder.Config.HQName,
                HQAddress1 = _centralConfigurationHolder.Config.HQAddress1,
                HQCity = _centralConfigurationHolder.Config.HQCity,
                HQCountry = _centralConfigurationHolder.Config.HQCountry,
                HQState =_centralConfigurationHolder.Config.HQState,
                HQZip = _centralConfigurationHolder.Config.HQZip
 
            };

            var listCentralConfigurationOptions = Models.Configuration.CentralConfigurationOptions.Options;
            foreach (var option in listCentralConfigurationOptions) {
                // Each option reads its value at its own BytePosition within the holder's packed
                // options.
                option.Value = _centralConfigurationHolder.Options.OptionValueOf((int) option.BytePosition);
            }
            view.options = listCentralConfigurationOptions;
            await Task.FromResult(0);
        }

        public async Task<string> SaveCentralConfigurationOrGetErrorAsync()
        {
            var centralConfigOption = _view.options;

            // Reset to zero first, so the rebuilt value depends only on the options in the view's
            // list.
            _centralConfigurationHolder.Options.HQOptions = 0;
            foreach (var option in centralConfigOption)
            {
                _centralConfigurationHolder.Options.SetValueOf((int)option.BytePosition, option.Value);
            }
            // Only HQOptions is refreshed; the other HQ fields keep the values read in
            // InitializeAsync.
            _centralConfig.HQOptions = _centralConfigurationHolder.Options.HQOptions;
            using (var context = await _dataProvider.StartTransactionContextAsync())
            {
                await _commands.SaveCentralConfigurationAsync(context, _centralConfig);
                // Reached only if the save did not throw. Errors propagate as exceptions and
                // success returns null.
                context.EndTransaction();
            }
            return null;
        }


        public async Task<Models.Configuration.CentralConfigurationModel> GetCentralConfigItemSettingsAsync()
        {
            // The holder's settings are read on a thread-pool thread.
            return await Task.Run(() => 
            {
                var configModel = _centralConfigurationHolder.ConfigItemSettings;
                return configModel;
            });          
        }



        public async Task<string> SaveItemSettingsAsync(Models.Configuration.CentralConfigurationModel config)
        {
            using (var context = await _dataProvider.StartTransactionContextAsync())
            {
                await _commands.SaveItemSettingsAsync(context, config);
                context.EndTransaction();
            }            
            return null;
            
        }

    }
}
