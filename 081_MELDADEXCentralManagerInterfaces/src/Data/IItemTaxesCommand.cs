/*
 * Declares the insert and update contract for item taxes within the caller's transaction context.
 */
using MELDADEX.Central.Models;
using MELDADEX.Central.Models.Item;
using System.Threading.Tasks;

namespace MELDADEX.Central.Manager.Interfaces.Data
{
  public interface IItemTaxesCommand
  {
    Task UpdateItemTaxes(IMeldadexTransactionContext context, ItemTaxModel itemTaxes);

    /// <summary>
    /// Returns the ItemTaxModel from the insert; UpdateItemTaxes yields no result.
    /// </summary>
    Task<ItemTaxModel> InsertItemTaxAsync(IMeldadexTransactionContext context, ItemTaxModel itemTaxes);
  }
}
