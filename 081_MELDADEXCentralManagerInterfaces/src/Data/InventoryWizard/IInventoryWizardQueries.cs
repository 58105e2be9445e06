/*
 * Wizard reads selected by an IdCodeName task: untyped rows matching a filter string, one item
 * entry by id, and quantity discounts as id-and-name pairs.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

using MELDADEX.Central.Models;
using MELDADEX.Central.Models.InventoryWizard;

namespace MELDADEX.Central.Manager.Interfaces.Data.InventoryWizard
{
    public interface IInventoryWizardQueries
    {
      Task<IEnumerable<object>> GetEntriesAsync(string filterCriteria, IdCodeName task);

      Task<IEnumerable<IdAndName>> GetQuantityDiscountsAsync();

      Task<ItemInventoryWizardModel> GetEntryAsync(int ID, IdCodeName task);
  }
}
