using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Threading.Tasks;
using Dapper;
using MELDADEX.Central.Manager.Interfaces;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.Interfaces.Extensions;
using MELDADEX.Central.Models.Item;
using MELDADEX.Communication.Core.Models;

namespace MELDADEX.Central.Manager.Services.Data
{
    /// <summary>
    /// Departments and categories share this class. Categories are queued with their department's
    /// SyncGuid as the DepartmentID foreign key.
    /// </summary>
    public sealed class DepartmentCommands : IDepartmentCommands
    {
        private readonly IPartialUpdateManager _partialUpdate;
        private readonly IDistributedDataOperationManager _jobs;
        private readonly IMiscellaneousQueries _miscQueries;

        private const string sqlSelectDepartmentById = "Select * from Department where ID=@ID";

        /// <summary>
        /// {UPDATED_FIELDS} is replaced with assignments for the changed fields only, while
        /// parameters still bind by name from the whole model.
        /// </summary>
        private const string sqlUpdateDepartment = "UPDATE Department SET {UPDATED_FIELDS} WHERE ID = @ID";

        /// <summary>
        /// The trailing SELECT returns the table's current identity, which becomes the new ID.
        /// </summary>
        private const string SqlInsertDepartment = @"
            INSERT INTO Department (Code, Name, SyncGuid) VALUES (@Code, @Name, @SyncGuid)
            SELECT Ident_current('Department')";

        private const string SqlDeleteDepartment = @"DELETE FROM Department WHERE (ID = @ID)";
        private const string SqlDeleteCategoryByDepartmentId = @"DELETE FROM Category WHERE (DepartmentID = @DepartmentID)";

        private const string SqlInsertCategory = @"
            INSERT INTO Category (DepartmentID , Name , Code, SyncGuid) Values (@DepartmentID, @Name, @Code, @SyncGuid)
            SELECT Ident_Current('Category')";

        private const string sqlSelectCategoryById = "Select * from Category where ID=@ID";

        private const string sqlUpdateCategory = "UPDATE Category SET {UPDATED_FIELDS} WHERE ID = @ID";

        private const string SqlDeleteCategory = @"DELETE FROM Category WHERE (ID = @ID)";

        public DepartmentCommands(IDistributedDataOperationManager jobs, IMiscellaneousQueries miscQueries, IPartialUpdateManager partialUpate)
        {
            _jobs = jobs;
            _miscQueries = miscQueries;
            _partialUpdate = partialUpate;
        }

        // Department
        async Task<DepartmentModel> IDepartmentCommands.InsertDepartmentAsync(IMeldadexTransactionContext context, DepartmentModel department)
        {
            var result = await context.Connection.QueryAsync<int>(SqlInsertDepartment, department, context.Transaction);
            department.ID = result.FirstOrDefault();
            await _jobs.InsertSynchronizableEntityAsyncV2<DepartmentModel>(context, department, Destination.None, null, -1, null);

            return department;
        }

        async Task IDepartmentCommands.UpdateDepartmentAsync(IMeldadexTransactionContext context, DepartmentModel department)
        {
            // Reads the stored row in the same transaction to diff against. A missing row ends the
            // call with no write and no sync job.
            var dbrec = await context.Connection.QueryFirstOrDefaultAsync<DepartmentModel>(sqlSelectDepartmentById,
                new { ID = department.ID }, context.Transaction);

            if (null == dbrec)
                return;

            // With no changed fields the UPDATE is skipped, since its SET list would be empty. The
            // sync job is still queued with the empty set.
            var changedFields = _partialUpdate.GetGettersOfTheChangedFields(dbrec, department);
            if (changedFields.Count > 0)
            {
                await context.Connection.ExecuteAsync(
                    sqlUpdateDepartment.Replace("{UPDATED_FIELDS}", changedFields.GenerateUpdateSql()),
                    department,
                    context.Transaction);
            }

            // changedFields is passed so the job gets the same field set that was written.
            await _jobs.UpdateSynchronizableEntityAsyncV2<DepartmentModel>(context, department,
                Destination.None, null, -1, changedFields);
        }

        /// <summary>
        /// Categories of the department are not removed here; DeleteCategoryByDepartmentIdAsync
        /// does that separately. No sync job is queued.
        /// </summary>
        Task IDepartmentCommands.DeleteDepartmentAsync(IMeldadexTransactionContext context, int departmentId)
        {
            return context.Connection.ExecuteAsync(SqlDeleteDepartment, new { ID = departmentId }, context.Transaction);
        }

        // Category
        async Task<CategoryModel> IDepartmentCommands.InsertCategoryAsync(IMeldadexTransactionContext context, CategoryModel category)
        {
            var result = await context.Connection.QueryAsync<int>(SqlInsertCategory, category, context.Transaction);
            category.ID = result.FirstOrDefault();
            // Looked up inside the same transaction. It maps DepartmentID to the department's
            // SyncGuid for the sync job.
            var foreignKeys = await GetForeignKeysAsync(context, category.DepartmentID);

            await _jobs.InsertSynchronizableEntityAsyncV2<CategoryModel>(context, category, Destination.None,
                foreignKeys, -1, null);

            return category;
        }

        async Task IDepartmentCommands.UpdateCategoryAsync(IMeldadexTransactionContext context, CategoryModel category)
        {
            var dbrec = await context.Connection.QueryFirstOrDefaultAsync<CategoryModel>(sqlSelectCategoryById,
                new { ID = category.ID }, context.Transaction);

            if (null == dbrec)
                return;

            var changedFields = _partialUpdate.GetGettersOfTheChangedFields(dbrec, category);
            if (changedFields.Count > 0)
            {
                await context.Connection.ExecuteAsync(
                    sqlUpdateCategory.Replace("{UPDATED_FIELDS}", changedFields.GenerateUpdateSql()),
                    category,
                    context.Transaction);
            }
            // Uses the incoming DepartmentID, so a category moved to another department is queued
            // with the new department's SyncGuid.
            var foreignKeys = await GetForeignKeysAsync(context, category.DepartmentID);
            await _jobs.UpdateSynchronizableEntityAsyncV2<CategoryModel>(context, category, Destination.None,
                foreignKeys, -1, changedFields);
        }

        Task IDepartmentCommands.DeleteCategoryAsync(IMeldadexTransactionContext context, int categoryId)
        {
            return
                context.Connection.ExecuteAsync(SqlDeleteCategory, new { ID = categoryId },
                    context.Transaction);
        }
        
        /// <summary>
        /// Removes every category of the department in one statement; no sync job is queued.
        /// </summary>
        Task IDepartmentCommands.DeleteCategoryByDepartmentIdAsync(IMeldadexTransactionContext context, int departmentId)
        {
            return
                context.Connection.ExecuteAsync(SqlDeleteCategoryByDepartmentId, new {DepartmentID = departmentId },
                    context.Transaction);
        }

        /// <summary>
        /// Keys compare case-insensitively, so "departmentid" also finds the DepartmentID entry.
        /// </summary>
        private async Task<IDictionary<string, System.Guid>> GetForeignKeysAsync(IMeldadexTransactionContext context, int departmentID)
        {
            var departmentGuid = await _miscQueries.GetSyncGuidAsync(context, "Department", departmentID);

            var foreignKeys = new Dictionary<string, System.Guid>(System.StringComparer.InvariantCultureIgnoreCase)
                                    {
                                        {"DepartmentID", departmentGuid}
                                    };

            return foreignKeys;
        }
    }
}
