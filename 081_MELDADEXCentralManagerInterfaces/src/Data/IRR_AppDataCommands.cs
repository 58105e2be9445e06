/*
 * Deletes, updates and inserts app data records within a caller-supplied transaction; insert
 * returns an AppDataModel, and delete takes only an integer id.
 */
using System.Threading.Tasks;
using MELDADEX.Central.Models;

namespace MELDADEX.Central.Manager.Interfaces.Data
{
    public interface IRR_AppDataCommands
    {
        Task DeleteAppDataAsync(IMeldadexTransactionContext context, int reasonCodeId);
        Task UpdateAppDataAsync(IMeldadexTransactionContext context, AppDataModel appdata);
        Task<AppDataModel> InsertAppDataAsync(IMeldadexTransactionContext context, AppDataModel appdata);
    }
}
