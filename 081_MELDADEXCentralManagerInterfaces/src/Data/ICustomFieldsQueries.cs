/*
 * Declares four read-only queries that each return a sequence of CustomCaptionModel with no
 * transaction context: one unfiltered and one each for items, suppliers and customers.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using MELDADEX.Central.Models;

namespace MELDADEX.Central.Manager.Interfaces.Data
{
    public interface ICustomFieldsQueries
    {
        Task<IEnumerable<CustomCaptionModel>> GetCustomFieldsAsync();
        Task<IEnumerable<CustomCaptionModel>> GetCustomFieldsForItemsAsync();
        Task<IEnumerable<CustomCaptionModel>> GetCustomFieldsForSupplierAsync();
        Task<IEnumerable<CustomCaptionModel>> GetCustomFieldsForCustomerAsync();
    }
}
