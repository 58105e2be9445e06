/*
 * Writes item tax records on a connection and transaction supplied by the caller. After each write
 * it passes the record to the distributed data operation manager so the record can be
 * synchronized. Both insert and update convert the ten tax slot columns, TaxID01 to TaxID10, into
 * the SyncGuid values of the Tax rows they reference, using the queries service. That map is sent
 * along with the record. Update first reads the stored row, compares it with the incoming model
 * and writes only the columns that differ.
 */
using Dapper;
using MELDADEX.Central.Manager.Interfaces;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.Interfaces.Extensions;
using MELDADEX.Central.Models.Item;
using MELDADEX.Communication.Core.Models;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace MELDADEX.Central.Manager.Services.Data
{
    public class ItemTaxesCommand : IItemTaxesCommand
    {
        private readonly IDistributedDataOperationManager _jobs;
        private readonly IPartialUpdateManager _partialUpate;
        private readonly IItemTaxesQueries _itemTaxesQueries;

        public ItemTaxesCommand(IDistributedDataOperationManager jobs, IPartialUpdateManager partialUpate, IItemTaxesQueries itemTaxesQueries)
        {
            _partialUpate = partialUpate;
            _jobs = jobs;
            _itemTaxesQueries = itemTaxesQueries;
        }

        #region ItemTax SQL

        private const string sqlInsertIntoItemTax =
        @"INSERT INTO ItemTax(Description,Options,TaxID01,ShowOnReceipt01,TaxID02,ShowOnReceipt02,TaxID03,ShowOnReceipt03	
        ,TaxID04,ShowOnReceipt04,TaxID05,ShowOnReceipt05,TaxID06,ShowOnReceipt06,TaxID07,ShowOnReceipt07,TaxID08,ShowOnReceipt08,TaxID09,ShowOnReceipt09,TaxID10
        ,ShowOnReceipt10,Code,SyncGuid)Values(@Description,@Options,@TaxID01,@ShowOnReceipt01,@TaxID02,@ShowOnReceipt02,@TaxID03,@ShowOnReceipt03,@TaxID04
        ,@ShowOnReceipt04,@TaxID05,@ShowOnReceipt05,@TaxID06,@ShowOnReceipt06,@TaxID07,@ShowOnReceipt07,@TaxID08,@ShowOnReceipt08,@TaxID09,@ShowOnReceipt09   
        ,@TaxID10,@ShowOnReceipt10,@Code,@SyncGuid);SELECT @@IDENTITY";

        private const string sqlUpdateIntoItemTax =
        @"UPDATE ItemTax SET {UPDATED_FIELDS} WHERE ID = @ID";

        private const string sqlSelectItemTaxRecById= 
       @"Select * from ItemTax where ID=@ID";

        #endregion

        #region Methods
        async Task<ItemTaxModel> IItemTaxesCommand.InsertItemTaxAsync(IMeldadexTransactionContext context, ItemTaxModel itemTaxes)
        {
            // Uses the caller's transaction, so the insert commits or rolls back together with the
            // rest of the caller's work.
            var r = await context.Connection.QueryAsync<int>(sqlInsertIntoItemTax, itemTaxes, context.Transaction);

            // The ID is set before the foreign keys are looked up and the sync job is queued, so
            // both use the new row's key. FirstOrDefault gives 0 if no value came back.
            itemTaxes.ID = r.FirstOrDefault();

            var foreignKeys = await GetForeignKeysAsync(context, itemTaxes);

            await _jobs.InsertSynchronizableEntityAsyncV2(context, itemTaxes, Destination.None, foreignKeys);

            return itemTaxes;
        }

        async Task IItemTaxesCommand.UpdateItemTaxes(IMeldadexTransactionContext context, ItemTaxModel itemTaxes)
        {
            var crntItemTaxInDb = await context.Connection.QueryFirstOrDefaultAsync<ItemTaxModel>(sqlSelectItemTaxRecById, new { ID = itemTaxes.ID }, context.Transaction);
            // If the row no longer exists, nothing is written and no sync update is queued.
            if (crntItemTaxInDb == null)
            {
                return;
            }

            var changedFields = _partialUpate.GetGettersOfTheChangedFields(crntItemTaxInDb, itemTaxes);
            // With no changed fields the UPDATE is skipped, but the sync update below is still
            // queued with the empty list.
            if (changedFields.Count > 0)
            {
                await context.Connection.ExecuteAsync(sqlUpdateIntoItemTax.Replace("{UPDATED_FIELDS}", changedFields.GenerateUpdateSql()), itemTaxes, context.Transaction);
            }

            var foreignKeys = await GetForeignKeysAsync(context, itemTaxes);

            await _jobs.UpdateSynchronizableEntityAsyncV2(context, itemTaxes, Destination.None, foreignKeys, tableName:"ItemTax",gettersOfChanged: changedFields);
        }

        /// <summary>
        /// Keys are column names compared without regard to case. A slot holding 0 maps to
        /// Guid.Empty without a query. For example, TaxID01 = 5 and TaxID02 = 0 give the SyncGuid
        /// of Tax row 5 and Guid.Empty.
        /// </summary>
        private async Task<IDictionary<string,Guid>> GetForeignKeysAsync(IMeldadexTransactionContext context, ItemTaxModel itemTaxes)
        {
            var dict = new Dictionary<string, Guid>(StringComparer.InvariantCultureIgnoreCase);
            dict["TaxID01"] = await _itemTaxesQueries.GetSyncGuidAsync(context, "Tax", itemTaxes.TaxID01);
            dict["TaxID02"] = await _itemTaxesQueries.GetSyncGuidAsync(context, "Tax", itemTaxes.TaxID02);
            dict["TaxID03"] = await _itemTaxesQueries.GetSyncGuidAsync(context, "Tax", itemTaxes.TaxID03);
            dict["TaxID04"] = await _itemTaxesQueries.GetSyncGuidAsync(context, "Tax", itemTaxes.TaxID04);
            dict["TaxID05"] = await _itemTaxesQueries.GetSyncGuidAsync(context, "Tax", itemTaxes.TaxID05);
            dict["TaxID06"] = await _itemTaxesQueries.GetSyncGuidAsync(context, "Tax", itemTaxes.TaxID06);
            dict["TaxID07"] = await _itemTaxesQueries.GetSyncGuidAsync(context, "Tax", itemTaxes.TaxID07);
            dict["TaxID08"] = await _itemTaxesQueries.GetSyncGuidAsync(context, "Tax", itemTaxes.TaxID08);
            dict["TaxID09"] = await _itemTaxesQueries.GetSyncGuidAsync(context, "Tax", itemTaxes.TaxID09);
            dict["TaxID10"] = await _itemTaxesQueries.GetSyncGuidAsync(context, "Tax", itemTaxes.TaxID10);
            return dict;
        }
        #endregion
    }
}
