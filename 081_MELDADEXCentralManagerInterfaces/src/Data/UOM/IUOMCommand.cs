/*
 * Updates or inserts a unit of measure within a transaction, and only the insert returns the
 * model.
 */
using MELDADEX.Central.Models;
using System.Threading.Tasks;

namespace MELDADEX.Central.Manager.Interfaces.Data.UOM
{
    public interface IUOMCommand
    {
        Task UpdateUnitOfMeasures(IMeldadexTransactionContext context, POA_UOMModel unitOfMeasure);
        Task<POA_UOMModel> InsertUnitOfMeasuresAsync(IMeldadexTransactionContext context, POA_UOMModel unitOfMeasure);
    }
}
