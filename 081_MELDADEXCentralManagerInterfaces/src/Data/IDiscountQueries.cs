/*
 * Declares QuantityDiscountModel reads with no transaction context: all, one by id, and a check on
 * the description text.
 */
using MELDADEX.Central.Models.Item;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MELDADEX.Central.Manager.Interfaces.Data
{
    public interface IDiscountQueries
    {
        Task<IEnumerable<QuantityDiscountModel>> GetDiscountsAsync();
        Task<QuantityDiscountModel> GetDiscountByIdAsync(int discountId);
        Task<bool> HasOtherDiscountWithDescriptionAsync(int discountId, string description);
    }
}
