/*
 * Insert, update and delete of tare configurations in a caller's transaction; insert returns the
 * model and delete needs only the id.
 */
using MELDADEX.Central.Models;
using System.Threading.Tasks;
namespace MELDADEX.Central.Manager.Interfaces.Data.Tares
{
    public interface ITaresCommands
    {
        Task<WaM_TareConfigModel> InsertTaresAsync(IMeldadexTransactionContext context, WaM_TareConfigModel taresModel);
        Task UpdateTaresAsync(IMeldadexTransactionContext context, WaM_TareConfigModel taresModel);
        Task DeleteTaresAsync(IMeldadexTransactionContext context, int taresID);
    }
}
