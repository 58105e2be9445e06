/*
 * Reads quantity discount models singly by id or by type; the params array lets callers list any
 * number of types inline, or none.
 */
using MELDADEX.Central.Models.Enums;
using MELDADEX.Central.Models.Item;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MELDADEX.Central.Manager.Interfaces.Data
{
    public interface IQuantityDiscountQueries
    {
        Task<IEnumerable<QuantityDiscountModel>> GetQuantityDiscountsByTypeAsync(params QuantityDiscountType[] types);
        Task<QuantityDiscountModel> GetQuantityDiscountByIdAsync(int quantityDiscountId);
    }
}
