/*
 * Loads a user by account name and the central configuration; the default-user insert takes no
 * transaction context.
 */
using MELDADEX.Central.Models.Configuration;
using MELDADEX.Central.Models.Security;
using System.Threading.Tasks;

namespace MELDADEX.Central.Manager.Interfaces.Data
{
    public interface IUserLoginQueries
    {
        Task<HQUserModel> GetUserDetailsByAccountNameAsync(string AccountName);
        Task<ConfigurationModel> GetCentralConfiguration();
        Task InsertDefaultUserAsync();

    }
}
