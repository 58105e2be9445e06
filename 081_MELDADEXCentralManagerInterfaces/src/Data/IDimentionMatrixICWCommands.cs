/*
 * Declares writes for ICW_DimensionModel and ICW_DimDetailModel inside a caller-supplied
 * transaction context. None of them returns a value.
 */
using System.Threading.Tasks;
using MELDADEX.Central.Models;

namespace MELDADEX.Central.Manager.Interfaces.Data
{
    public interface IDimentionMatrixICWCommands
    {
        Task InsertDimAsync(IMeldadexTransactionContext context, ICW_DimensionModel Dim);
        Task UpdateDimAsync(IMeldadexTransactionContext context, ICW_DimensionModel Dim);
        /// <summary>
        /// Deletes the dimension by the integer DID.
        /// </summary>
        Task DeleteDimAsync(IMeldadexTransactionContext context, int DID);
        Task InsertDimDetailsAsync(IMeldadexTransactionContext context, ICW_DimDetailModel DimDetails);
        Task UpdateDimDetailsAsync(IMeldadexTransactionContext context, ICW_DimDetailModel DimDetails);
        /// <summary>
        /// Unlike DeleteDimAsync, this delete takes the whole detail model rather than an id.
        /// </summary>
        Task DeleteDimDetailsByIDAsync(IMeldadexTransactionContext context, ICW_DimDetailModel DimDetails);
    }
}
