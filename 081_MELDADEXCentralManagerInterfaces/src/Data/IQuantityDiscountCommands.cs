/*
 * Inserts or updates a quantity discount within the caller's transaction and returns its integer
 * id.
 */
using MELDADEX.Central.Models.Item;
using System.Threading.Tasks;

namespace MELDADEX.Central.Manager.Interfaces.Data
{
    public interface IQuantityDiscountCommands
    {
        Task<int> AddOrUpdateQuantityDiscountAndReturnIdAsync(IMeldadexTransactionContext context, QuantityDiscountModel quantityDiscount);
    }
}
