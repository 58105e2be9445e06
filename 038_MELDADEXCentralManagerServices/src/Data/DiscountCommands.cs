/*
 * Writes quantity-discount rows with Dapper on the connection and transaction carried by the
 * caller's context, so each write commits or rolls back with the rest of the caller's work. Insert
 * and update also hand the discount to _jobs once the SQL has run. Insert does this after the new
 * identity is stored on the model. Update does it with the getters of the fields that changed.
 * Updates are partial: the stored row is read first, _partialUpdate compares it with the incoming
 * model, and only the columns that differ go into the SET clause.
 */
using System;
using MELDADEX.Central.Manager.Interfaces;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.Interfaces.Extensions;
using MELDADEX.Central.Models.Item;
using Dapper;
using System.Threading.Tasks;
using System.Linq;

namespace MELDADEX.Central.Manager.Services.Data
{
    public class DiscountCommands : IDiscountCommands
    {
        private readonly IPartialUpdateManager _partialUpdate;
        private readonly IDistributedDataOperationManager _jobs;

        public DiscountCommands(IDistributedDataOperationManager jobs, IPartialUpdateManager partialUpate){
            _jobs = jobs;
            _partialUpdate = partialUpate;
        }

        /// <summary>
        /// Read inside UpdateDiscountAsync on the caller's transaction, so the comparison sees the
        /// row as it stands within that transaction.
        /// </summary>
        private const string sqlSelectQtyDiscountRecById = 
            "Select * from QuantityDiscount where ID=@ID";

        private const string sqlUpdateQtyDiscount =
            "UPDATE QuantityDiscount SET {UPDATED_FIELDS} WHERE ID = @ID";

        private const string SqlInsertDiscount = @"INSERT INTO QuantityDiscount 
                            (Description ,DiscountOddItems,Quantity1,Price1,Price1A,Price1B,Price1C,Quantity2,Price2,Price2A,Price2B,Price2C,Quantity3,Price3,
                            Price3A,Price3B,Price3C,Quantity4,Price4,Price4A,Price4B,Price4C,Type,PercentOffPrice1,PercentOffPrice1A,PercentOffPrice1B,PercentOffPrice1C,
                            PercentOffPrice2,PercentOffPrice2A,PercentOffPrice2B,PercentOffPrice2C,PercentOffPrice3,PercentOffPrice3A,PercentOffPrice3B,
                            PercentOffPrice3C,PercentOffPrice4,PercentOffPrice4A,PercentOffPrice4B,PercentOffPrice4C,SyncGuid) Values (@Description,@DiscountOddItems,
                            @Quantity1,@Price1,@Price1A,@Price1B,@Price1C,@Quantity2,@Price2,@Price2A,@Price2B,@Price2C,@Quantity3,@Price3,@Price3A,@Price3B,
                            @Price3C,@Quantity4,@Price4,@Price4A,@Price4B,@Price4C,@Type,@PercentOffPrice1,@PercentOffPrice1A,@PercentOffPrice1B,@PercentOffPrice1C,
                            @PercentOffPrice2,@PercentOffPrice2A,@PercentOffPrice2B,@PercentOffPrice2C,@PercentOffPrice3,@PercentOffPrice3A,@PercentOffPrice3B,
                            @PercentOffPrice3C,@PercentOffPrice4,@PercentOffPrice4A,@PercentOffPrice4B,@PercentOffPrice4C,@SyncGuid);SELECT @@IDENTITY ";
        
        private const string SqlDeleteDiscount =
            @"Delete FROM QuantityDiscount WHERE (ID = @ID)";

        /// <summary>
        /// Deletes by ID in the caller's transaction. An ID with no row changes nothing, and unlike
        /// insert and update it makes no call on _jobs.
        /// </summary>
        Task IDiscountCommands.DeleteDiscountAsync(IMeldadexTransactionContext context, int DiscountId)
        {
            return context.Connection.ExecuteAsync(SqlDeleteDiscount, new
            {
                ID = DiscountId
            }, context.Transaction);
        }

        async Task<QuantityDiscountModel> IDiscountCommands.InsertDiscountAsync(IMeldadexTransactionContext context, QuantityDiscountModel discount)
        {
            var id = await context.Connection.QueryAsync<int>(SqlInsertDiscount, discount, context.Transaction);
            // FirstOrDefault gives 0 if no identity row comes back. The model is changed in place,
            // and the same instance is returned.
            discount.ID = id.FirstOrDefault();

            // Runs only after ID is set, so _jobs receives the model with its new key.
            await _jobs.InsertSynchronizableEntityAsyncV2(context, discount);            
            return discount;
        }

        async Task IDiscountCommands.UpdateDiscountAsync(IMeldadexTransactionContext context, QuantityDiscountModel discount)
        {
            QuantityDiscountModel discountInDatabase = await context.Connection.QueryFirstOrDefaultAsync<QuantityDiscountModel>(
                sqlSelectQtyDiscountRecById, new { ID = discount.ID }, context.Transaction);

            // A missing row ends the method with no UPDATE and no call on _jobs.
            if (discountInDatabase == null)
                return;

            // Compares the stored row with the incoming model, and must come before the UPDATE so
            // it sees the old values.
            var changedFields = _partialUpdate.GetGettersOfTheChangedFields(discountInDatabase, discount);
            if (changedFields.Count > 0)
            {
                await context.Connection.ExecuteAsync(
                    sqlUpdateQtyDiscount.Replace("{UPDATED_FIELDS}", changedFields.GenerateUpdateSql()), discount, context.Transaction);
            }

            // Runs even when nothing changed, and then passes the empty getter list.
            await _jobs.UpdateSynchronizableEntityAsyncV2(context, discount,gettersOfChanged: changedFields);
        }

    }
}
