/*
 * Loads the central configuration options as one CentralConfigurationModel, asynchronously and
 * without a transaction context.
 */
using MELDADEX.Central.Models.Configuration;
using System.Threading.Tasks;

namespace MELDADEX.Central.Manager.Interfaces.Data.Configuration
{
  public interface ICentralConfigurationQueries
  {
    Task<CentralConfigurationModel> ReadCentralConfigurationOptions();
  }
}
