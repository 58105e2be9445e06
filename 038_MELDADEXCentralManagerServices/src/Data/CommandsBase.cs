namespace MELDADEX.Central.Manager.Services.Data
{
    using System;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Collections.Generic;
    using System.Data.Common;
    using System.Data;
    using System.Reflection;

    using Dapper;

    using MELDADEX.Central.Manager.Interfaces;
    using MELDADEX.Central.Manager.Interfaces.Data;
    using MELDADEX.Central.Manager.Interfaces.Extensions;
    using MELDADEX.Central.Manager.Services.Extensions;
    using MELDADEX.Central.Models;
    using MELDADEX.Communication.Core.Models;

    using UpdatedFieldsExtension = MELDADEX.Central.Manager.Services.Extensions.UpdatedFieldsExtension;

    public abstract class CommandsBase<T> : ICommands<T>
        where T : SynchronizableModel
    {
        private readonly IDistributedDataOperationManager _jobs;
        private readonly IPartialUpdateManager _partialUpdateMgr;
        
        protected abstract string TableName { get; }
        protected abstract string[] Columns { get; }

        public CommandsBase(IDistributedDataOperationManager jobs, IPartialUpdateManager partialUpdateManager)
        {
            _jobs = jobs;
            _partialUpdateMgr = partialUpdateManager;
        }

        public IPartialUpdateManager PartialUpdateManager => _partialUpdateMgr;

        protected IDistributedDataOperationManager DistributedDataOperationManager => _jobs;

        #region SQL

        protected virtual string Key => "ID";

        /// <summary>
        /// The trailing SELECT returns the table's current identity, which is read back as the new
        /// key.
        /// </summary>
        protected virtual string SqlInsertModel => $"INSERT INTO [dbo].[{TableName}] ({string.Join(",", Columns.Select(o => $"[{o}]"))}) VALUES ({string.Join(",", Columns.Select(o => $"@{o}"))})" + $@"
                                                    SELECT Ident_current('{TableName}')";

        /// <summary>
        /// Writes every column in Columns; Key appears only in the WHERE clause.
        /// </summary>
        protected virtual string SqlUpdateModel => $"UPDATE [dbo].[{TableName}] SET {string.Join(",", Columns.Select(o => $"[{o}] = @{o}"))} WHERE ({Key} = @{Key})";

        protected virtual string SqlDeleteModel => $"DELETE FROM [{TableName}] WHERE ({Key} = @{Key})";

        #endregion

        #region Methods to override

        /// <summary>
        /// Queues no sync job for the delete.
        /// </summary>
        protected virtual async Task OnDeleteModelAsync(IMeldadexTransactionContext context, int id)
        {
            await context.Connection.ExecuteAsync(SqlDeleteModel, new { ID = id }, context.Transaction);
        }

        protected virtual async Task<T> OnInsertModelAsync(IMeldadexTransactionContext context, T model)
        {
            return await OnInsertModelAsync(context, model, null);
        }

        protected virtual async Task<T> OnInsertModelAsync(IMeldadexTransactionContext context, T model, IDictionary<string, Guid> foreignKeys)
        {
            var id = await context.Connection.QueryAsync<int>(SqlInsertModel, model, context.Transaction);
            // If T has no property named Key, the generated ID is dropped and the model keeps its
            // previous key value.
            PropertyInfo prop = typeof(T).GetProperty(Key);
            if (prop != null)
                prop.SetValue(model, id.FirstOrDefault());
            await _jobs.InsertSynchronizableEntityAsyncV2(context, model, Destination.None, foreignKeys, tableName: TableName);
            return model;
        }

        /// <summary>
        /// Same insert as OnInsertModelAsync, but no sync job is queued.
        /// </summary>
        protected virtual async Task<T> OnInsertAsync(IMeldadexTransactionContext context, T model)
        {
            var id = await context.Connection.QueryAsync<int>(SqlInsertModel, model, context.Transaction);
            PropertyInfo prop = typeof(T).GetProperty(Key);
            if (prop != null)
                prop.SetValue(model, id.FirstOrDefault());
            return model;
        }
        protected virtual async Task OnUpdateModelAsync(IMeldadexTransactionContext context, T model)
        {
            await OnUpdateModelAsync(context, model, null);
        }

        protected virtual async Task OnUpdateModelAsync(IMeldadexTransactionContext context, T model, IDictionary<string, Guid> foreignKeys)
        {
            // The UPDATE runs only when some user-updated property differs from the stored row.
            // The sync job is still queued, with the changed-field list, when nothing was written.
            var changedFields = await GetChangedFields(context, model);
            if (UpdatedFieldsExtension.GetUserUpdatedProperties(changedFields, model).Count > 0)
            {
                await context.Connection.ExecuteAsync($@"
                    UPDATE {TableName} SET {changedFields.GenerateUpdateSql()} WHERE {Key}= @{Key}", model, context.Transaction);
            }
            await _jobs.UpdateSynchronizableEntityAsyncV2(context, model, Destination.None, foreignKeys, tableName: TableName,gettersOfChanged: changedFields);
        }

        /// <summary>
        /// Same partial update as OnUpdateModelAsync, but no sync job is queued.
        /// </summary>
        protected virtual async Task OnUpdateAsync(IMeldadexTransactionContext context, T model)
        {
            var changedFields = await GetChangedFields(context, model);
            if (UpdatedFieldsExtension.GetUserUpdatedProperties(changedFields, model).Count > 0)
            {
                await context.Connection.ExecuteAsync($@"
                    UPDATE {TableName} SET {changedFields.GenerateUpdateSql()} WHERE {Key}= @{Key}", model, context.Transaction);
            }
        }

        #endregion

        #region ICommands<T> Members

        async Task ICommands<T>.DeleteModelAsync(IMeldadexTransactionContext context, int id)
        {
            await OnDeleteModelAsync(context, id);
        }

        /// <summary>
        /// Queues no sync job; InsertModelAsyncV2 does the same insert and also queues one.
        /// </summary>
        async Task<T> ICommands<T>.InsertModelAsync(IMeldadexTransactionContext context, T model)
        {
            var id = await context.Connection.QueryAsync<int>(SqlInsertModel, model, context.Transaction);
            PropertyInfo prop = typeof(T).GetProperty(Key);
            if (prop != null)
                prop.SetValue(model, id.FirstOrDefault());
            return model;
        }

        /// <summary>
        /// This method is partial update
        /// </summary>
        /// <param name="context">Context instance</param>
        /// <param name="model">Model instance</param>
        async Task ICommands<T>.UpdateModelAsync(IMeldadexTransactionContext context, T model)
        {
            var changedFields = await GetChangedFields(context, model);
            if (UpdatedFieldsExtension.GetUserUpdatedProperties(changedFields, model).Count > 0)
            {
                await context.Connection.ExecuteAsync($@"
                    UPDATE {TableName} SET {changedFields.GenerateUpdateSql()} WHERE {Key}= @{Key}", model, context.Transaction);
            }
            await context.Connection.ExecuteAsync(SqlUpdateModel, model, context.Transaction);
        }
        
        async Task<T> ICommands<T>.InsertModelAsyncV2(IMeldadexTransactionContext context, T model)
        {
            var id = await context.Connection.QueryAsync<int>(SqlInsertModel, model, context.Transaction);
            PropertyInfo prop = typeof(T).GetProperty(Key);
            if (prop != null)
                prop.SetValue(model, id.FirstOrDefault());
            await _jobs.InsertSynchronizableEntityAsyncV2(context, model, Destination.None, null, -1,  tableName: TableName);
            return model;
        }
        
        async Task ICommands<T>.UpdateModelAsyncV2(IMeldadexTransactionContext context, T model)
        {
            var changedFields = await GetChangedFields(context, model);
            if (UpdatedFieldsExtension.GetUserUpdatedProperties(changedFields, model).Count > 0)
            {
                await context.Connection.ExecuteAsync($@"
                    UPDATE {TableName} SET {changedFields.GenerateUpdateSql()} WHERE {Key}= @{Key}", model, context.Transaction);
            }
            await _jobs.UpdateSynchronizableEntityAsyncV2(context, model, Destination.None, null, -1, tableName: TableName, gettersOfChanged: changedFields);
        }
        

        /// <summary>
        /// Runs the delete directly, so overrides of OnDeleteModelAsync are not applied here.
        /// </summary>
        async Task ICommands<T>.DeleteModelAsyncV2(IMeldadexTransactionContext context, int id)
        {
            await context.Connection.ExecuteAsync(SqlDeleteModel, new { ID = id }, context.Transaction);
        }

        #endregion
        /// <summary>
        /// Reads the stored row by key, copies its columns into a fresh instance of the model's
        /// runtime type, and asks the partial update manager which properties differ from the sent
        /// model. If no row matches the key, fields is null and the result is empty.
        /// </summary>
        private async Task<IDictionary<string, Func<object, object>>>  GetChangedFields<T0>(IMeldadexTransactionContext context, T0 model)
        {
            string selectQuery = "Select * from " + TableName + " where " + Key + "= @" + Key + " ";
            var data = await context.Connection.QueryAsync(selectQuery, model, context.Transaction);
            dynamic selectedEntity = data.FirstOrDefault();
            IDictionary<string, object> fields = selectedEntity;
            // Uses the runtime type, so properties of a derived model are compared too; that type
            // needs a public parameterless constructor.
            T0 sentModel = (T0)Activator.CreateInstance(model.GetType());

            foreach (var prop in sentModel.GetType().GetProperties())
            {
                if (fields != null && fields.ContainsKey(prop.Name))
                {
                    // Throws if the property has no setter or the column value's type does not fit
                    // the property.
                    prop.SetValue(sentModel, fields[prop.Name]);
                }

            }
            var allChangedFields =_partialUpdateMgr.GetGettersOfTheChangedFields<T0>(sentModel, model);
            var fieldsToUpdate = allChangedFields
                .Where(x => fields!=null && fields.Any(y => x.Key == y.Key)).ToList();
            var updatedFields = new Dictionary<string, Func<object, object>>();
            foreach (KeyValuePair<string, Func<object, object>> nameValuePair in fieldsToUpdate)
            {
                updatedFields.Add(nameValuePair.Key, nameValuePair.Value);
            }
            return updatedFields;
        }
    }
}
