/*
 * Writes POA_ShipVia rows within the caller's transaction context and reports inserts and updates
 * to the distributed data operation manager, passing the table name explicitly. Insert reads back
 * the new identity before the synchronization call. Update overwrites the editable columns without
 * comparing them to the stored row. Delete removes the row without any synchronization call.
 */
using Dapper;
using MELDADEX.Central.Manager.Interfaces;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Models.Item;
using MELDADEX.Communication.Core.Models;
using System.Data.SqlClient;
using System.Linq;
using System.Threading.Tasks;

namespace MELDADEX.Central.Manager.Services.Data
{
    public sealed class ShippingMethodCommands : IShippingMethodCommands
    {
        private readonly IDistributedDataOperationManager _jobs;

        public ShippingMethodCommands(IDistributedDataOperationManager jobs)
        {
            _jobs = jobs;
        }

        #region SQL

        /// <summary>
        /// The SELECT SCOPE_IDENTITY() after the INSERT returns the ID that this INSERT created,
        /// and the method reads it as an int.
        /// </summary>
        const string SqlInsertShippingMethod = @"
            INSERT INTO POA_ShipVia (Code, Name, Inactive, SyncGuid) VALUES (@Code, @Name, @Inactive, @SyncGuid)
            SELECT SCOPE_IDENTITY()";
        /// <summary>
        /// Code, Name and Inactive are always overwritten, and SyncGuid is left as stored. An ID
        /// that matches no row updates nothing, and no error is raised.
        /// </summary>
        const string SqlUpdateShippingMethod = "UPDATE POA_ShipVia SET code = @Code, Name = @Name, Inactive = @Inactive WHERE (ID = @ID)";
        const string SqlDeleteShippingMethod = "DELETE FROM POA_ShipVia WHERE (ID = @ID)";

        #endregion SQL

        /// <summary>
        /// Only the row is removed, and no synchronization job is created for the delete.
        /// </summary>
        Task IShippingMethodCommands.DeleteShippingMethodAsync(IMeldadexTransactionContext context, int Id)
            => context.Connection.ExecuteAsync(SqlDeleteShippingMethod, new { ID = Id }, transaction: context.Transaction);

        async Task<ShippingMethodsModel> IShippingMethodCommands.InsertShippingMethodAsync(IMeldadexTransactionContext context, ShippingMethodsModel shippingMethods)
        {
            var ids = await context.Connection.QueryAsync<int>(SqlInsertShippingMethod, shippingMethods, transaction: context.Transaction);
            shippingMethods.ID = ids.FirstOrDefault();            
            // The table name "POA_ShipVia" is given to the manager explicitly, along with
            // Destination.None, null and -1.
            await _jobs.InsertSynchronizableEntityAsyncV2(context, shippingMethods, Destination.None, null, -1, "POA_ShipVia");            

            return shippingMethods;
        }

        async Task IShippingMethodCommands.UpdateShippingMethodAsync(IMeldadexTransactionContext context, ShippingMethodsModel shippingMethods)
        {            
            await context.Connection.ExecuteAsync(SqlUpdateShippingMethod, shippingMethods, transaction: context.Transaction);
            // null is passed where the reason code update passes its changed-field list, because
            // every editable column is written regardless.
            await _jobs.UpdateSynchronizableEntityAsyncV2(context, shippingMethods, Destination.None, null, -1, null, "POA_ShipVia");
        }
    }
}
