/*
 * Writes order settings and order-number masks on the caller's transaction, then records each
 * write as a synchronizable entity through the distributed data operation manager. Every method
 * does the SQL write first and the sync step second, both on the same context, so they commit or
 * roll back together. Inserts hand back the model they were given, unchanged.
 */
using Dapper;
using MELDADEX.Central.Manager.Interfaces;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.Interfaces.Data.OrderSetting;
using MELDADEX.Central.Models;
using MELDADEX.Communication.Core.Models;
using System.Data.SqlClient;
using System.Threading.Tasks;

namespace MELDADEX.Central.Manager.Services.Data.OrderSetting
{
    public class InventoryOrderSettingCommand : IInventoryOrderSettingCommand
    {
        private readonly IDistributedDataOperationManager _jobs;
        private readonly IPartialUpdateManager _partialUpate;
        private readonly IInventoryOrderSettingQueries _orderSetting;

        public InventoryOrderSettingCommand(IDistributedDataOperationManager jobs, IPartialUpdateManager partialUpate
            , IInventoryOrderSettingQueries orderSetting)
        {
            _partialUpate = partialUpate;
            _jobs = jobs;
            _orderSetting = orderSetting;

        }

        const string sqlInsertRR_Application = 
            "INSERT INTO MELDADEX_OrderSetting(AppID,ID,Text,Data,SyncGuid) " +
            "VALUES (@AppID,@ID,@Text,@Data,@SyncGuid)";

        /// <summary>
        /// Rows are matched on AppID plus ID. SyncGuid is not rewritten, so an update keeps the
        /// row's existing sync identity.
        /// </summary>
        const string sqlUpdateRR_Application =
            "UPDATE MELDADEX_OrderSetting SET Text = @Text, Data = @Data " +
            "WHERE (AppID = @AppID AND ID = @ID) ";

        const string sqlInsertPOP_Mask = @"INSERT INTO POP_Mask(Type, Mask, Seperator, StartNumber, Constant1, Constant2, Constant3,SyncGuid)
                    VALUES(@Type, @Mask, @Seperator, @StartNumber, @Constant1, @Constant2, @Constant3,@SyncGuid)";

        /// <summary>
        /// Masks are keyed by Type alone, so every row sharing a Type is overwritten, and Type
        /// itself is set to the same value.
        /// </summary>
        const string sqlUpdatePOP_Mask = @"update POP_Mask set Type = @Type, Mask = @Mask, Seperator = @Seperator, StartNumber = @StartNumber, 
                    Constant1 = @Constant1, Constant2 = @Constant2, Constant3 = @Constant3 where [Type] = @Type";

        async Task<OrderSettingDataModel> IInventoryOrderSettingCommand.InsertOrderSettingAsync(IMeldadexTransactionContext context, OrderSettingDataModel orderSetting)
        {
            // The insert returns no rows, so the result of QueryAsync is discarded.
            await context.Connection.QueryAsync<int>(sqlInsertRR_Application, orderSetting, context.Transaction);

            // The order setting model itself is registered for sync under the "RR_Application"
            // name, with Destination.None and -1 passed as shown.
            await _jobs.InsertSynchronizableEntityAsyncV2<OrderSettingDataModel>(context, orderSetting, Destination.None, null, -1, "RR_Application");

            return orderSetting;
        }
        async Task IInventoryOrderSettingCommand.UpdateOrderSetting(IMeldadexTransactionContext context, OrderSettingDataModel orderSetting)
        {
            await context.Connection.ExecuteAsync(sqlUpdateRR_Application, orderSetting, context.Transaction);
 
            // Updates convert to RR_ApplicationModel before syncing, so the sync layer receives
            // that type rather than the order setting model.
            var syncorderSetting = RR_ApplicationModel.CopyFrom(orderSetting);

            await _jobs.UpdateSynchronizableEntityAsyncV2<RR_ApplicationModel>(context, syncorderSetting, Destination.None);
        }

        async Task IInventoryOrderSettingCommand.UpdateMask(IMeldadexTransactionContext context, MaskViewModel mask)
        {
            await context.Connection.ExecuteAsync(sqlUpdatePOP_Mask, mask, context.Transaction);

            // The view model is copied into POP_MaskModel so the sync record has the mask entity
            // type.
            var syncMask = POP_MaskModel.CopyFrom(mask);

            await _jobs.UpdateSynchronizableEntityAsyncV2<POP_MaskModel>(context, syncMask, Destination.None);
        }

        async Task<MaskViewModel> IInventoryOrderSettingCommand.InsertMaskAsync(IMeldadexTransactionContext context, MaskViewModel mask)
        {
            await context.Connection.QueryAsync<int>(sqlInsertPOP_Mask, mask, context.Transaction);

            var syncMask = POP_MaskModel.CopyFrom(mask);

            // The insert registers the copied POP_MaskModel for sync under the "POP_Mask" name.
            await _jobs.InsertSynchronizableEntityAsyncV2<POP_MaskModel>(context, syncMask, Destination.None, null, -1, "POP_Mask");

            return mask;
        }
    }
}
