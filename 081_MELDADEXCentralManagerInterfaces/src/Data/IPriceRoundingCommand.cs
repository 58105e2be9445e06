/*
 * Writes price rounding values within a caller-supplied transaction context; the insert returns an
 * int, while the update returns nothing.
 */
using System.Threading.Tasks;
using MELDADEX.Central.Models;

namespace MELDADEX.Central.Manager.Interfaces.Data
{
    public interface IPriceRoundingCommand
    {
        Task UpdatePriceRoundingValues(IMeldadexTransactionContext context, PriceRoundingModel PriceRounding);
        Task<int> InsertPriceRoundingValues(IMeldadexTransactionContext context, PriceRoundingModel PriceRounding);
    }
}
