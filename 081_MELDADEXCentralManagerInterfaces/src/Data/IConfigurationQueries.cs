/*
 * Declares configuration reads with no transaction context: one for the ConfigurationModel and one
 * for the ConfigurationExtModel data.
 */
using System.Threading.Tasks;
using MELDADEX.Central.Models.Configuration;
using MELDADEX.Central.Models.ExtendedProperties;

namespace MELDADEX.Central.Manager.Interfaces.Data
{
    public interface IConfigurationQueries
    {
        Task<ConfigurationModel> GetCurrentConfigAsync();
        Task<ConfigurationExtModel> GetConfigurationModelExtData();
    }
}
