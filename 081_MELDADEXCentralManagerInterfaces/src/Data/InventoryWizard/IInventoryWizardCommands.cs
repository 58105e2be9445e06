/*
 * Bulk item updates for the inventory wizard. Each method applies one attribute (quantity
 * discount, do-not-order, web item or active state) to a set of items inside the caller's
 * transaction and returns an int result.
 */
using MELDADEX.Central.Models.InventoryWizard;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MELDADEX.Central.Manager.Interfaces.Data.InventoryWizard
{
    public interface IInventoryWizardCommands
    {
      Task<int> UpdateItemQuantityDiscountsAsync(IMeldadexTransactionContext context, IEnumerable<ItemDiscountableModel> itemsWithNewDiscounts);
      Task<int> UpdateItemDoNotOrderAsync(IMeldadexTransactionContext context, IEnumerable<ItemOrderableModel> itemsWithNewDoNotOrder);
      Task<int> UpdateItemWebItemAsync(IMeldadexTransactionContext context, IEnumerable<ItemWebAvailableModel> itemsWithNewWebItem);
      Task<int> UpdateItemStateAsync(IMeldadexTransactionContext context, IEnumerable<ItemActiveableModel> itemsWithNewState);
    }
}
