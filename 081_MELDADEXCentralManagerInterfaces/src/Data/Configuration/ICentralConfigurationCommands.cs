/*
 * Write side of the central configuration, where every method takes an IMeldadexTransactionContext
 * first so callers can group several saves into one transaction. Two of the saves return an int
 * result and the others return nothing.
 */
using MELDADEX.Central.Models.Configuration;
using System.Threading.Tasks;

namespace MELDADEX.Central.Manager.Interfaces.Data.Configuration
{
  public interface ICentralConfigurationCommands
  {
    Task SaveCentralConfigurationAsync(IMeldadexTransactionContext context, CentralConfigurationModel centralConfiguration);
    Task<int> SaveItemSettingsAsync(IMeldadexTransactionContext context, CentralConfigurationModel centralConfiguration);
    /// <summary>
    /// Takes the new next-number value as a plain string rather than as a configuration model.
    /// </summary>
    Task<int> UpdateNextNumberItemSettings(IMeldadexTransactionContext context, string nextNumberUpdate);
    Task SaveCentralUserPasswordPolicyAsync(IMeldadexTransactionContext context, CentralConfigurationModel centralConfiguration);
  }
}
