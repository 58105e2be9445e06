/*
 * Declares a single asynchronous query that returns the whole collection of AR reason code models.
 */
using MELDADEX.Central.Models.ARModel;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MELDADEX.Central.Manager.Interfaces.Data
{
    public interface IAR_ReasonCodeQueries
    {
        Task<IEnumerable<AR_ReasonCodeModel>> GetReasonCodesAsync();
    }
}
