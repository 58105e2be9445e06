/*
 * Declares configuration writes, each inside a caller-supplied transaction context. Two take a
 * ConfigurationModel and two take a ConfigurationExtModel from the ExtendedProperties models.
 */
using System.Threading.Tasks;
using MELDADEX.Central.Models.Configuration;
using MELDADEX.Central.Models.ExtendedProperties;

namespace MELDADEX.Central.Manager.Interfaces.Data
{
    public interface IConfigurationCommands
    {
        Task UpdateConfigurationAsync(IMeldadexTransactionContext context, ConfigurationModel configuration);
        Task UpdateNextAutoAccountNumberAsync(IMeldadexTransactionContext context, ConfigurationModel configuration);
        /// <summary>
        /// Unlike the other methods here, this one returns a bool, so callers can see an outcome
        /// without an exception.
        /// </summary>
        Task<bool> SaveConfigurationExtRandomWeightXmlDataAsync(IMeldadexTransactionContext context, ConfigurationExtModel configurationModelExt);
        Task UpdateSynchronizableEntityAsyncV2(IMeldadexTransactionContext context, ConfigurationExtModel configurationModelExt);
    }
}
