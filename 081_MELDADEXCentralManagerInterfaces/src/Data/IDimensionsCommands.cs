/*
 * Declares dimension and dimension-attribute writes inside a caller-supplied transaction context.
 * Inserts return the model and updates return nothing.
 */
using System.Threading.Tasks;
using MELDADEX.Central.Models;

namespace MELDADEX.Central.Manager.Interfaces.Data
{
    public interface IDimensionsCommands
    {
        Task<DimensionModel> InsertDimensionAsync(IMeldadexTransactionContext context, DimensionModel dimension);
        /// <summary>
        /// Attributes have their own insert and update, separate from the dimension itself.
        /// </summary>
        Task<DimensionAttributeModel> InsertDimensionAttributeAsync(IMeldadexTransactionContext context, DimensionAttributeModel dimAttribute);
        Task UpdateDimensionAsync(IMeldadexTransactionContext context, DimensionModel dimension);
        Task UpdateDimensionAttributesAsync(IMeldadexTransactionContext context, DimensionAttributeModel dimAttribute);
    }
}
