using System;
using System.Data.SqlClient;
using System.Threading.Tasks;
using MELDADEX.Central.FlashBridge.Arguments;
using MELDADEX.Central.FlashBridge.Components;
using MELDADEX.Communication.Core.Models;

namespace MELDADEX.Central.Communication.ObjectFactory
{
    /// <summary>
    /// The job holder as the store's extensions (and the classic central's) call it: the holder of
    /// MELDADEXFlashBridge, on the database it was initialized with.
    /// </summary>
    public static class DataFactory
    {
        public static string ConnectionString => MELDADEXFlashBridge.Instance.ConnectionString;

        public static bool IsInitialized => MELDADEXFlashBridge.Instance.ConnectionString != null;

        /// <summary>
        /// Where the jobs made here come from: the store the holder was initialized for.
        /// </summary>
        public static Destination OriginalSource => MELDADEXFlashBridge.Instance.OriginalSource;

        public static void Initialize(string connectionString, int storeID)
        {
            MELDADEXFlashBridge.Instance.Initialize(new MELDADEXFlashBridgeInitArgument { ConnectionString = connectionString, StoreID = storeID });
        }

        /// <summary>
        /// Queues the business object under the given SyncGuid for its destination. The holder
        /// writes it on its own connection once the database is free, so the caller's transaction
        /// and connection are not used for it.
        /// </summary>
        public static Task AddJobToHolder(BusinessObject businessObject, Guid syncGuid, Destination destination, SqlTransaction transaction, SqlConnection connection)
        {
            businessObject.SyncGuid = syncGuid;
            return MELDADEXFlashBridge.Instance.AddJobToHolder(businessObject, destination);
        }
    }
}
