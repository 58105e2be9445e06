/*
 * Applies bulk item changes from an inventory wizard (quantity discount, do-not-order flag, web
 * availability and active state) inside the caller's open transaction. Each method walks its input
 * and reads the current Item row through the caller's connection and transaction. It writes only
 * when that row exists, the requested value is non-negative and the value differs from what is
 * stored. The number returned is how many rows were written. The commit or rollback is left to the
 * caller, so a failure part-way leaves earlier writes pending in the same transaction.
 */
using Dapper;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.Interfaces.Data.InventoryWizard;
using MELDADEX.Central.Models.InventoryWizard;
using MELDADEX.Central.Models.Item;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MELDADEX.Central.Manager.Services.Data.InventoryWizard
{
    public class InventoryWizardCommands : IInventoryWizardCommands
    {
        #region Methods

        /// <summary>
        /// Reads the full row so each method can compare the stored value with the requested one
        /// before writing.
        /// </summary>
        private const string SqlSelectItem = "SELECT * FROM Item WHERE ID = @ID";

        /// <summary>
        /// Requested IDs with no matching Item row are skipped silently and are not counted.
        /// </summary>
        async Task<int> IInventoryWizardCommands.UpdateItemQuantityDiscountsAsync(IMeldadexTransactionContext context, IEnumerable<ItemDiscountableModel> itemsWithNewDiscounts)
        {
            int count = 0;
            foreach (var item in itemsWithNewDiscounts)
            {
                var current = await context.Connection.QueryFirstOrDefaultAsync<ItemModel>(SqlSelectItem, new { item.ID }, context.Transaction);
                // A negative NewQuantityDiscountID means leave unchanged. Equal IDs are skipped,
                // so the count covers only real changes.
                if (current != null && item.NewQuantityDiscountID >= 0 && current.QuantityDiscountID != item.NewQuantityDiscountID)
                {
                    count++;
                    // Runs on the same transaction as the read. A repeated item ID with the same
                    // value is therefore read back as already changed and counted once.
                    await context.Connection.ExecuteAsync(SqlUpdateItemQuantityDiscount, new { QuantityDiscountID = item.NewQuantityDiscountID, item.ID }, context.Transaction);
                }
            }

            // The count is already known here, so wrapping it in a completed task adds nothing
            // beyond returning it.
            return await Task.FromResult(count);
        }


        async Task<int> IInventoryWizardCommands.UpdateItemDoNotOrderAsync(IMeldadexTransactionContext context, IEnumerable<ItemOrderableModel> itemsWithNewDoNotOrder)
        {
            int count = 0;
            foreach (var item in itemsWithNewDoNotOrder)
            {
                var current = await context.Connection.QueryFirstOrDefaultAsync<ItemModel>(SqlSelectItem, new { item.ID }, context.Transaction);
                // The integer is compared as a boolean, where any nonzero value is true. For
                // example, NewDoNotOrder = 2 against a stored true is equal and skipped, while 0
                // against true triggers an update.
                if (current != null && item.NewDoNotOrder >= 0 && current.DoNotOrder != System.Convert.ToBoolean(item.NewDoNotOrder))
                {
                    count++;
                    // The raw integer, not the converted boolean, is the value bound to
                    // @DoNotOrder.
                    await context.Connection.ExecuteAsync(SqlUpdateItemDoNotOrder, new { DoNotOrder = item.NewDoNotOrder, item.ID }, context.Transaction);
                }
            }

            return await Task.FromResult(count);
        }


        async Task<int> IInventoryWizardCommands.UpdateItemWebItemAsync(IMeldadexTransactionContext context, IEnumerable<ItemWebAvailableModel> itemsWithNewWebItem)
        {
            int count = 0;
            foreach (var item in itemsWithNewWebItem)
            {
                var current = await context.Connection.QueryFirstOrDefaultAsync<ItemModel>(SqlSelectItem, new { item.ID }, context.Transaction);
                // A negative NewWebItem leaves the row alone. Otherwise 0 means false and any
                // nonzero value means true for the comparison.
                if (current != null && item.NewWebItem >= 0 && current.WebItem != System.Convert.ToBoolean(item.NewWebItem))
                {
                    count++;
                    await context.Connection.ExecuteAsync(SqlUpdateItemWebItem, new { WebItem = item.NewWebItem, item.ID }, context.Transaction);
                }
            }

            return await Task.FromResult(count);
        }

        async Task<int> IInventoryWizardCommands.UpdateItemStateAsync(IMeldadexTransactionContext context, IEnumerable<ItemActiveableModel> itemsWithNewState)
        {
            int count = 0;
            foreach (var item in itemsWithNewState)
            {
                var current = await context.Connection.QueryFirstOrDefaultAsync<ItemModel>(SqlSelectItem, new { item.ID }, context.Transaction);
                // State maps onto the Inactive column, so State = 1 marks the item inactive. A
                // negative State means no change.
                if (current != null && item.State >= 0 && current.Inactive != System.Convert.ToBoolean(item.State))
                {
                    count++;
                    await context.Connection.ExecuteAsync(SqlUpdateItemState, new { Inactive = item.State, item.ID }, context.Transaction);
                }
            }

            return await Task.FromResult(count);
        }

        private const string SqlUpdateItemQuantityDiscount =
            "UPDATE Item SET QuantityDiscountID = @QuantityDiscountID WHERE ID = @ID";
 
        private const string SqlUpdateItemDoNotOrder =
            "UPDATE Item SET DoNotOrder = @DoNotOrder WHERE ID = @ID";

        private const string SqlUpdateItemWebItem =
            "UPDATE Item SET WebItem = @WebItem WHERE ID = @ID";

        private const string SqlUpdateItemState =
            "UPDATE Item SET Inactive = @Inactive WHERE ID = @ID";
        #endregion
    }
}
