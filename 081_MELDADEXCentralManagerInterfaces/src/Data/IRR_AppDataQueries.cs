/*
 * Reads app data models as a list or by number, and checks for another record with a given number.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using MELDADEX.Central.Models;

namespace MELDADEX.Central.Manager.Interfaces.Data
{
    public interface IRR_AppDataQueries
    {
        Task<IEnumerable<AppDataModel>> GetAppDataAsync();
        Task<AppDataModel> GetAppDataByNumberAsync(int ID);
        Task<bool> HasOtherAppDataWithNumAsync(int Id);
    }
}
