/*
 * Inserts and partially updates RR_AppData rows within a caller-supplied transaction context
 * through Dapper. An insert writes the caller's ID explicitly along with the other fields. An
 * update loads the stored row by ID, asks the injected partial-update manager which fields differ,
 * and writes only those fields.
 */
using System;
using System.Threading.Tasks;
using MELDADEX.Central.Manager.Interfaces;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.Interfaces.Extensions;
using MELDADEX.Central.Models;
using Dapper;
using System.Linq;

namespace MELDADEX.Central.Manager.Services.Data
{
    public sealed class RR_AppDataCommands : IRR_AppDataCommands
    {
        private readonly IPartialUpdateManager _partialUpdate;

        public RR_AppDataCommands(IPartialUpdateManager partialUpate)
        {
            _partialUpdate = partialUpate;
        }


        async Task<AppDataModel> IRR_AppDataCommands.InsertAppDataAsync(IMeldadexTransactionContext context, AppDataModel appdata)
        {
            // The insert statement has no trailing SELECT, so this query normally returns no rows.
            var rows =
                  (
                      await context.Connection.QueryAsync<int>
                      (
                          SqlInsertRR_AppData,
                          appdata,
                          context.Transaction
                      ).ConfigureAwait(false)
                  );
            // DefaultIfEmpty keeps the caller's ID when nothing is returned. For example, a model
            // with ID 7 stays 7, because the explicit ID is what was inserted.
            appdata.ID = rows.DefaultIfEmpty(appdata.ID).First();            
            return appdata;
        }

        async Task IRR_AppDataCommands.UpdateAppDataAsync(IMeldadexTransactionContext context, AppDataModel appdata)
        {
            var existingModel = await context.Connection.QueryFirstOrDefaultAsync<AppDataModel>
            (
                sqlSelectRR_AppDataById,
                new { appdata.ID },
                context.Transaction
            ).ConfigureAwait(false);
            // A missing row ends the update without error or insert.
            if (existingModel == null) return;
            var gettersOfChangedFields = _partialUpdate.GetGettersOfTheChangedFields(existingModel, appdata);
            // An UPDATE is issued only when at least one field differs. The placeholder is
            // replaced by the SET clause GenerateUpdateSql builds, and the model binds @ID and the
            // changed values.
            if (gettersOfChangedFields.Count > 0)
            {
                await context.Connection.ExecuteAsync
               (
                   sql: sqlUpdateRR_AppData.Replace("{UPDATED_FIELDS}", gettersOfChangedFields.GenerateUpdateSql()),
                   param: appdata,
                   transaction: context.Transaction
               ).ConfigureAwait(false);
            }
        }

        Task IRR_AppDataCommands.DeleteAppDataAsync(IMeldadexTransactionContext context, int reasonCodeId)
        {
            return Task.FromResult(false);
        }

        const string sqlSelectRR_AppDataById = @"Select * from RR_AppData where ID=@ID";
        const string sqlUpdateRR_AppData = @"UPDATE RR_AppData SET {UPDATED_FIELDS} WHERE ID = @ID";
        /// <summary>
        /// ID is an explicit insert column, so the caller must supply a key that is not already
        /// used.
        /// </summary>
        const string SqlInsertRR_AppData = @"
            INSERT INTO RR_AppData (ID,Number, Text, Data, SyncGuid) VALUES (@ID,@Number, @Text, @Data, @SyncGuid)";
    }
}
