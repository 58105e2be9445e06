/*
 * Reads the configuration extension data and saves its random-weight EAN-13 XML part. When the
 * save reports a change, it queues a command for global distribution. Saving happens in a
 * transaction, and the distribution command is queued only after that transaction is committed.
 * Any failure along the way is recorded on the context, logged and rethrown to the caller.
 */
using System.Threading.Tasks;
using System;

using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.Interfaces;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Models.ExtendedProperties;
using MELDADEX.Central.Models;
using MELDADEX.Central.FlashBridge.Components;
using MELDADEX.Communication.Core.Models;
namespace MELDADEX.Central.Manager.UiControllers
{
    public class RandomWeightEAN13Controller : BaseDetailController<DetailContext>
    {
        private readonly IDataProvider _data;
        private readonly IConfigurationQueries _configQueries;
        private readonly IConfigurationCommands _configCommands;
        private readonly IMeldadexLogger _logger;

        public RandomWeightEAN13Controller(IDataProvider data,
            IConfigurationQueries configQueries,
            IConfigurationCommands configCommands,
            IMeldadexLogger logger)
        {
            _data = data;
            _configQueries = configQueries;
            _configCommands = configCommands;
            _logger = logger;

        }

        public async Task<ConfigurationExtModel> GetConfigurationModelExtData()
        {
            // Passes the query result straight through, with no transaction and no change to the
            // data.
            return await _configQueries.GetConfigurationModelExtData();
        }

        public async Task SaveConfigurationExtRandomWeightXmlData(ConfigurationExtModel configurationModelExt)
        {
            using (var context = await _data.StartTransactionContextAsync())
                try
                {
                    // The save command reports whether anything actually changed. That result
                    // alone decides whether the change is sent out.
                    var hasUpdate = await _configCommands.SaveConfigurationExtRandomWeightXmlDataAsync(context, configurationModelExt);
                    // The commit comes before the command is queued. An exception while queuing
                    // still reaches the catch block below, which logs it and rethrows it.
                    await context.EndTransactionAsync();

                    if (hasUpdate)
                    {
                        var param = new RandomWeightEAN13Parameter()
                        {
                            CodeRandomWeightEAN13 = configurationModelExt.CodeRandomWeightEAN13,
                            SyncGuid = configurationModelExt.SyncGuid
                        };

                        // The command is keyed by CommandName and sent to global distribution. The
                        // SyncGuid travels inside the parameter and is also passed separately.
                        await MELDADEXFlashBridge.Instance.AddCommandToHolder(RandomWeightEAN13Parameter.CommandName, param, Destination.GlobalDistribution, param.SyncGuid);
                    }
                }
                catch (Exception ex)
                {
                    context.Error = ex;
                    await _logger.LogErrorAsync(ex);
                    throw ex;
                }
        }
    }
}
