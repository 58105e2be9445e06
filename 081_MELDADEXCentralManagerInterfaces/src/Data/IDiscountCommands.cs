/*
 * Declares writes for QuantityDiscountModel inside a caller-supplied transaction context. Insert
 * returns a model and delete takes an integer id.
 */
using MELDADEX.Central.Models.Item;
using System.Threading.Tasks;

namespace MELDADEX.Central.Manager.Interfaces.Data
{
    public interface IDiscountCommands
    {
        Task DeleteDiscountAsync(IMeldadexTransactionContext context, int DiscountId);
        Task UpdateDiscountAsync(IMeldadexTransactionContext context, QuantityDiscountModel discount);
        Task<QuantityDiscountModel> InsertDiscountAsync(IMeldadexTransactionContext context, QuantityDiscountModel discount);
    }
}
