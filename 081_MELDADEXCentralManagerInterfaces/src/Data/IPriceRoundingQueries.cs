/*
 * Reads price rounding models through one parameterless asynchronous call.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using MELDADEX.Central.Models;

namespace MELDADEX.Central.Manager.Interfaces.Data
{
    public interface IPriceRoundingQueries
    {
        Task<IEnumerable<PriceRoundingModel>> GetPriceRounding();
    }
}
