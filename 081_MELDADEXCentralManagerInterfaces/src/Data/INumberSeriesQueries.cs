/*
 * Reads number series models and checks whether a code is already used by another series, given
 * the id of the series being checked.
 */
using MELDADEX.Central.Models;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MELDADEX.Central.Manager.Interfaces.Data
{
    public interface INumberSeriesQueries
    {

        Task<IEnumerable<NumberSeriesModel>> GetNumberSeriesAsync();
        Task<NumberSeriesModel> GetNumberSeriesByIdAsync(int NumSeriesID);
        Task<bool> HasOtherNumberSeriesWithCodeAsync(int NumSeriesID, string code);
    }
}
