using MELDADEX.Central.Data.Managers;
using MELDADEX.Framework.Helpers;
using System;
using System.Data.SqlClient;
using SelneRia.POS.Core.Shared.Helpers;
using MELDADEX.Central.Data.Models;
using System.Threading.Tasks;

namespace MELDADEX.SyncClientHelper.Helpers
{
    public static class MELDEZOStoreDBHelper
    {
        /// <summary>
        /// Read once, when the class is first used. SetConnectionString replaces it later, but a
        /// StoreID that is already cached is not read again.
        /// </summary>
        private static string connectionString = RHSettingsBase.GetPrimaryConnectionString();
        private static int storeID = -1;
        private static MELDADEXCentralModel rcModel;

        /// <summary>
        /// Gets the connection string
        /// </summary>
        public static string ConnectionString
        {
            get { return connectionString; }
        }

        /// <summary>
        /// GetStoreID
        /// </summary>
        public static int StoreID
        {
            get
            {
                // -1 means not yet loaded. GetStoreID also returns -1 when no row is found or the
                // value fails to parse, so in that case the table is queried again on every read.
                if (storeID < 0)
                {
                    storeID = GetStoreID(); //Do not call @storeId param here, uses local GetStoreId method with purpouse.
                }
                return storeID;
            }
        }

        /// <summary>
        /// Sets the connection string.
        /// </summary>
        /// <param name="connectionString"></param>
        public static void SetConnectionString(string connectionString)
        {
            MELDEZOStoreDBHelper.connectionString = connectionString;
        }

        /// <summary>
        /// Determines wether the MELDADEXCentral database is set to CentralMode and if hosted by another machine or if it is installed locally or not
        /// </summary>
        /// <returns></returns>
        public static bool IsCentralMode()
        {
            // Blocks the caller until the async lookup finishes. Running it via Task.Run keeps the
            // continuation off the caller's synchronization context. The model is fetched again on
            // every call.
            // The data manager reads the central-mode settings from the store database.
            MELDEZODataManager.Instance.ConnectionString = ConnectionString;
            rcModel = Task.Run(async () => { return await MELDEZODataManager.Instance.GetMELDADEXCentralModel(false); }).GetAwaiter().GetResult(); // set false to not call central for POD file process etc.
            
            if(rcModel != null)
            {
                return rcModel.CentralMode;
            }

            // When no model is found, the store counts as not central.
            return false;
        }

        /// <summary>
        /// Gets the store identifier based on what is currently set in the [MELDADEXCentral].[dbo].[Configuration] table.
        /// </summary>
        /// <returns>StoreID</returns>
        private static int GetStoreID()
        {
            using (var connection = new SqlConnection(ConnectionString))
            {
                var result = -1;
                // Only a single row is read. A NULL value or one that does not parse as int gives
                // -1.
                object objResult = DataHelpers.ExecuteScalar(connection, "SELECT TOP(1) StoreID FROM [Configuration]");

                if (objResult != null && int.TryParse(objResult.ToString(), out result))
                {
                    return result;
                }
            }

            return -1;
        }
    }
}
