/*
 * Writes order settings and number masks inside the caller's transaction, then registers each
 * written row with the distributed data operation manager for synchronisation. Every method runs
 * its SQL first and then the sync call on the same context, so both take part in the caller's
 * transaction. The insert methods return the same model they were given.
 */
using Dapper;
using MELDADEX.Central.Manager.Interfaces;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.Interfaces.Data.OrderSetting;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Models;
using System.Threading.Tasks;
using MELDADEX.Communication.Core.Models;

namespace MELDADEX.Central.Manager.Services.Data.OrderSetting
{
    public class ItemCreationSettingCommand : IItemCreationSettingCommand
    {
        private readonly IDistributedDataOperationManager _jobs;
        private readonly IPartialUpdateManager _partialUpate;

        /// <summary>
        /// Rows are keyed by AppID and ID. The update changes only Text and Data and leaves
        /// SyncGuid as it was inserted.
        /// </summary>
        const string sqlInsertRR_Application = @"INSERT INTO MELDADEX_OrderSetting(AppID,ID,Text,Data,SyncGuid) VALUES (@AppID,@ID,@Text,@Data,@SyncGuid)";
        const string sqlUpdateRR_Application = @"UPDATE MELDADEX_OrderSetting SET Text = @Text, Data = @Data WHERE (AppID = @AppID AND ID = @ID) ";

        const string sqlInsertPOP_Mask = @"INSERT INTO POP_Mask(Type, Mask, Seperator, StartNumber, Constant1, Constant2, Constant3,SyncGuid)
                    VALUES(@Type, @Mask, @Seperator, @StartNumber, @Constant1, @Constant2, @Constant3,@SyncGuid)";
        /// <summary>
        /// Masks are matched by Type, so one row per Type is expected. Type also appears in the SET
        /// clause, where it rewrites the same value.
        /// </summary>
        const string sqlUpdatePOP_Mask = @"update POP_Mask set Type = @Type, Mask = @Mask, Seperator = @Seperator, StartNumber = @StartNumber, 
                    Constant1 = @Constant1, Constant2 = @Constant2, Constant3 = @Constant3 where [Type] = @Type";

        public ItemCreationSettingCommand(IDistributedDataOperationManager jobs, IPartialUpdateManager partialUpate)
        {
            _partialUpate = partialUpate;
            _jobs = jobs;
        }

        async Task<OrderSettingDataModel> IItemCreationSettingCommand.InsertOrderSettingAsync(IMeldadexTransactionContext context, OrderSettingDataModel orderSetting)
        {
            // QueryAsync<int> runs the INSERT, and its empty result is discarded. The sync record
            // is labelled "RR_Application" here and in the update below.
            await context.Connection.QueryAsync<int>(sqlInsertRR_Application, orderSetting, context.Transaction);
            await _jobs.InsertSynchronizableEntityAsyncV2<OrderSettingDataModel>(context, orderSetting, Destination.None, null, -1, "RR_Application");
            return orderSetting;
        }

        async Task IItemCreationSettingCommand.UpdateOrderSetting(IMeldadexTransactionContext context, OrderSettingDataModel orderSetting)
        {
            await context.Connection.ExecuteAsync(sqlUpdateRR_Application, orderSetting, context.Transaction);
            await _jobs.UpdateSynchronizableEntityAsyncV2(context, orderSetting, Destination.None, null, -1, null, "RR_Application");
        }

        async Task IItemCreationSettingCommand.UpdateMask(IMeldadexTransactionContext context, MaskViewModel mask)
        {
            await context.Connection.ExecuteAsync(sqlUpdatePOP_Mask, mask, context.Transaction);
            // Relies on the manager's default arguments, unlike the other three sync calls, which
            // pass an explicit destination and entity name.
            await _jobs.UpdateSynchronizableEntityAsyncV2<MaskViewModel>(context, mask);
        }

        async Task<MaskViewModel> IItemCreationSettingCommand.InsertMaskAsync(IMeldadexTransactionContext context, MaskViewModel mask)
        {
            await context.Connection.QueryAsync<int>(sqlInsertPOP_Mask, mask, context.Transaction);
            await _jobs.InsertSynchronizableEntityAsyncV2(context, mask, Destination.None, null, -1, "POP_Mask");
            return mask;
        }
    }
}
