/*
 * Declares reads for ChargesModel records without a transaction context: list all, fetch one by
 * id, and a code check.
 */
using MELDADEX.Central.Models.Item;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MELDADEX.Central.Manager.Interfaces.Data
{
    public interface IChargesQueries
    {
        Task<IEnumerable<ChargesModel>> GetChargesAsync();
        Task<ChargesModel> GetChargesByIdAsync(int chargeId);
        /// <summary>
        /// Takes both an id and a code and answers with a single bool.
        /// </summary>
        Task<bool> HasOtherChargesWithCodeAsync(int chargeId, string code);
    }
}
