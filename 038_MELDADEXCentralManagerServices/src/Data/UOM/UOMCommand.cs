/*
 * Inserts and updates units of measure in POA_UOM inside the caller's transaction and queues a
 * sync job with the distributed data operation manager after each write. Insert returns the same
 * model with its new identity set. Update loads the stored row, writes only the columns that
 * differ, and always queues an update job that carries the changed getters.
 */
using Dapper;
using MELDADEX.Central.Manager.Interfaces;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.Interfaces.Data.UOM;
using MELDADEX.Central.Manager.Interfaces.Extensions;
using MELDADEX.Central.Models;
using MELDADEX.Communication.Core.Models;
using MELDADEX.Framework;
using MELDADEX.Framework.SQL;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace MELDADEX.Central.Manager.Services.Data.UOM
{
    public class UOMCommand : IUOMCommand
    {
        readonly IDistributedDataOperationManager _jobs;
        readonly IPartialUpdateManager _partialUpate;
        readonly IUOMQueries _UOMQueries;

        public UOMCommand(IDistributedDataOperationManager jobs, IPartialUpdateManager partialUpate, IUOMQueries UOMQueries)
        {
            _partialUpate = partialUpate;
            _jobs = jobs;
            _UOMQueries = UOMQueries;
        }

        private const string sqlInsertIntoUOM = "INSERT INTO POA_UOM(Code,ExtCode,Name,Inactive,SyncGuid) Values (@Code,@ExtCode,@Name,@Inactive,@SyncGuid);SELECT @@IDENTITY";

        async Task<POA_UOMModel> IUOMCommand.InsertUnitOfMeasuresAsync(IMeldadexTransactionContext context, POA_UOMModel unitOfMeasure)
        {
            var rowId = await context.Connection.QueryAsync<Int32>(sqlInsertIntoUOM, unitOfMeasure, context.Transaction);

            // FirstOrDefault leaves ID at 0 if no value came back.
            unitOfMeasure.ID = rowId.FirstOrDefault();

            await _jobs.InsertSynchronizableEntityAsyncV2(context, unitOfMeasure, Destination.None);

            return unitOfMeasure;
        }

        public async Task UpdateUnitOfMeasures(IMeldadexTransactionContext context, POA_UOMModel _POA_UOMModel)
        {
            var item = await context.Connection.QueryFirstOrDefaultAsync<POA_UOMModel>("Select * from POA_UOM where ID = @ID", new { ID = _POA_UOMModel.ID }, context.Transaction);
            // If the unit no longer exists, nothing is written and no job is queued.
            if (item == null) return;

            var changedFields = _partialUpate.GetGettersOfTheChangedFields(item, _POA_UOMModel);
            if (changedFields.Count > 0)
            {
                // Only the differing columns appear in SET. Their values and @ID bind from the
                // incoming model, not from the stored row.
                string sqlUpdateTax = "UPDATE POA_UOM SET " + changedFields.GenerateUpdateSql() + " where ID=@ID";

                await context.Connection.ExecuteAsync(sqlUpdateTax, _POA_UOMModel, context.Transaction);
            }

            // The job is queued even when changedFields is empty.
            await _jobs.UpdateSynchronizableEntityAsyncV2(context, _POA_UOMModel, Destination.None, gettersOfChanged: changedFields, tableName: "POA_UOM");
        }
    }
}
