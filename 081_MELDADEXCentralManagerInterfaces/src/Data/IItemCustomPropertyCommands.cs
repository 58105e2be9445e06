/*
 * Declares the insert and update contract for item custom properties, each taking the caller's
 * transaction context.
 */
using MELDADEX.Central.Models;
using System.Threading.Tasks;

namespace MELDADEX.Central.Manager.Interfaces.Data
{
  public interface IItemCustomPropertyCommands
  {
    /// <summary>
    /// Returns the ItemCustomPropertyModel from the insert; the update yields no result.
    /// </summary>
    Task<ItemCustomPropertyModel> InsertItemCustomPropertyAsync(IMeldadexTransactionContext context, ItemCustomPropertyModel itemCustomProperty);

    Task UpdateItemCustomPropertyAsync(IMeldadexTransactionContext context, ItemCustomPropertyModel itemCustomProperty);
  }
}
