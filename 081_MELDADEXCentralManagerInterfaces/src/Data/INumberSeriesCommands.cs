/*
 * Declares the insert and update contract for number series within the caller's transaction
 * context.
 */
using MELDADEX.Central.Models;
using System.Threading.Tasks;

namespace MELDADEX.Central.Manager.Interfaces.Data
{
  public interface INumberSeriesCommands
  {
    Task UpdateNumberSericesAsync(IMeldadexTransactionContext context, NumberSeriesModel NumSerices);

    /// <summary>
    /// Returns the NumberSeriesModel from the insert; UpdateNumberSericesAsync yields no result.
    /// </summary>
    Task<NumberSeriesModel> InsertNumberSericesAsync(IMeldadexTransactionContext context, NumberSeriesModel NumSerices);
  }
}
