/*
 * Reads sales reps as a list, by id or by number string, and loads a rep's extended properties
 * separately as a SalesRepModelExt keyed by the rep's id.
 */
using MELDADEX.Central.Models;
using MELDADEX.Central.Models.ExtendedProperties;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MELDADEX.Central.Manager.Interfaces.Data
{
    public interface ISalesRepQueries
    {
        Task<IEnumerable<SalesRepModel>> GetSalesRepsAsync();
        Task<SalesRepModel> GetSalesRepByIdAsync(int id);
        Task<SalesRepModel> GetByNumberAsync(string number);
        Task<SalesRepModelExt> GetSalesRepExtAsync(int salesRepID);
    }
}
