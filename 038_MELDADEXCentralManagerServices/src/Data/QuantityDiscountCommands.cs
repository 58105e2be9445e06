/*
 * Saves a quantity discount inside the caller's transaction and mirrors the change to the
 * distributed synchronization layer. A model with ID 0 is inserted, its new identity is read back
 * and it is then passed to the sync insert. An existing model is compared with the stored row,
 * only changed columns are written, and the list of changed getters is handed to the sync update.
 * The SQL and the sync calls share the context's connection and transaction, so they commit or
 * roll back together.
 */
using Dapper;
using MELDADEX.Communication.Core.Models;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Models.Item;
using MELDADEX.Central.Manager.Interfaces;
using System.Threading.Tasks;
using MELDADEX.Central.Manager.Interfaces.Extensions;
using System.Linq;
namespace MELDADEX.Central.Manager.Services.Data
{
  public sealed class QuantityDiscountCommands : IQuantityDiscountCommands
  {
    /// <summary>
    /// Works out which properties differ between the stored model and the incoming one.
    /// </summary>
    IPartialUpdateManager _partialUpdateMgr;
    IDistributedDataOperationManager _dataOperationManager;
    private const string SqlInsertQuantityDiscount = @"
INSERT INTO QuantityDiscount(Description,HQID,DiscountOddItems,Quantity1,Price1,Price1A,Price1B,Price1C,Quantity2,Price2,Price2A,Price2B,Price2C,Quantity3,Price3,Price3A,Price3B,Price3C,Quantity4,Price4,Price4A,Price4B,Price4C,Type,PercentOffPrice1,PercentOffPrice1A,PercentOffPrice1B,PercentOffPrice1C,PercentOffPrice2,PercentOffPrice2A,PercentOffPrice2B,PercentOffPrice2C,PercentOffPrice3,PercentOffPrice3A,PercentOffPrice3B,PercentOffPrice3C,PercentOffPrice4,PercentOffPrice4A,PercentOffPrice4B,PercentOffPrice4C,SyncGuid)
VALUES (@Description,@HQID,@DiscountOddItems,@Quantity1,@Price1,@Price1A,@Price1B,@Price1C,@Quantity2,@Price2,@Price2A,@Price2B,@Price2C,@Quantity3,@Price3,@Price3A,@Price3B,@Price3C,@Quantity4,@Price4,@Price4A,@Price4B,@Price4C,@Type,@PercentOffPrice1,@PercentOffPrice1A,@PercentOffPrice1B,@PercentOffPrice1C,@PercentOffPrice2,@PercentOffPrice2A,@PercentOffPrice2B,@PercentOffPrice2C,@PercentOffPrice3,@PercentOffPrice3A,@PercentOffPrice3B,@PercentOffPrice3C,@PercentOffPrice4,@PercentOffPrice4A,@PercentOffPrice4B,@PercentOffPrice4C,@SyncGuid);
SELECT SCOPE_IDENTITY()";

    /// <summary>
    /// {UPDATED_FIELDS} is replaced in the text with the generated SET list, while the values
    /// themselves are still bound as parameters from the model.
    /// </summary>
    private const string SqlUpdateQuantityDiscount = "UPDATE QUANTITYDISCOUNT SET {UPDATED_FIELDS} WHERE ID = @ID";
    private const string sqlGetQtyDiscountByID = "Select * from QuantityDiscount where id=@ID";
    public QuantityDiscountCommands(
      IPartialUpdateManager partialUpdate,
      IDistributedDataOperationManager distributedDataOperationManager)
    {
      this._partialUpdateMgr = partialUpdate;
      this._dataOperationManager = distributedDataOperationManager;
    }
    /// <summary>
    /// Returns the saved ID, or 0 when nothing is saved: a null model, a Type other than NA, or an
    /// ID that has no stored row.
    /// </summary>
    async Task<int> IQuantityDiscountCommands.AddOrUpdateQuantityDiscountAndReturnIdAsync(IMeldadexTransactionContext context, QuantityDiscountModel quantityDiscount)
    {
      if (quantityDiscount == null) return 0;
      if (quantityDiscount.Type != Central.Models.Enums.QuantityDiscountType.NA) return 0;
      if (quantityDiscount.ID == 0)
      {
        // The insert batch ends by selecting SCOPE_IDENTITY. That value must be stored on the model
        // before the sync insert, which sends the model with its ID.
        var resultId = await context.Connection.QueryAsync<int>(SqlInsertQuantityDiscount, quantityDiscount, context.Transaction);
        quantityDiscount.ID = resultId.FirstOrDefault();
       await  _dataOperationManager.InsertSynchronizableEntityAsyncV2(context, quantityDiscount);
      }
      else
      {
        // Reads the current row inside the same transaction so it can be compared with the
        // incoming values.
        var existing = await context.Connection.QueryFirstOrDefaultAsync<QuantityDiscountModel>(
                        sqlGetQtyDiscountByID, new { ID = quantityDiscount.ID }, context.Transaction);
        if (existing == null)
          return 0;
        var changedFieldsQtyDisc = _partialUpdateMgr.GetGettersOfTheChangedFields(existing, quantityDiscount);
        // When no field changed, no UPDATE runs, but the sync update below is still called with
        // the empty change set.
        if (changedFieldsQtyDisc.Count > 0)
        {
           await context.Connection.ExecuteAsync(SqlUpdateQuantityDiscount.Replace("{UPDATED_FIELDS}", changedFieldsQtyDisc.GenerateUpdateSql()),
                        quantityDiscount, context.Transaction);
        }

        await _dataOperationManager.UpdateSynchronizableEntityAsyncV2(context, quantityDiscount, gettersOfChanged: changedFieldsQtyDisc);
      }
      return quantityDiscount.ID;
    }
  }
}
