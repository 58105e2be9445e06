using System;
using System.Data.SqlClient;
using System.Threading.Tasks;
using System.Xml.Linq;
using SelneRia.POS.Core.Shared;
using MELDADEX.APP.Core.Shared.Contracts;
using MELDADEX.Central.Communication.Generators;
using MELDADEX.Central.Data.Models;
using MELDADEX.Central.FlashBridge.Arguments;
using MELDADEX.Central.FlashBridge.Components;
using MELDADEX.Communication.Core.Base.Generators;
using MELDADEX.Communication.Core.Generators;
using MELDADEX.Communication.Core.Models;
using MELDADEX.Communication.Core.Models.Enums;
using MELDADEX.Communication.Core.Models.Field;
using MELDADEX.Communication.Core.Models.Jobs;
using MELDADEX.Central.Communication.Helpers;
using MELDADEX.SyncClientHelper.Helpers;
using MELDADEX.SyncClientHelper.Models;

namespace MELDADEX.SyncClientHelper
{
    /// <summary>
    /// This Helper creates a bridge with FLASH Bridge and the Order tables
    /// </summary>
    public partial class SyncClientHelper : IDisposable
    {
        /// <summary>
        /// This method is used to GetJob job for POD_OrderEntryExt
        /// </summary>
        /// <param name="operation">operation</param>
        /// <param name="order">order</param>
        /// <param name="poEntry">poEntry</param>
        /// <param name="con">SqlConnection</param>
        /// <param name="TO_OrderEntryGuid">TO_OrderEntryGuid</param>
        /// <returns>Job</returns>
        private static Job GetJob_POD_OrderEntryExt(JobOperation operation, PurchaseOrder order, EntryInfo poEntry, SqlConnection con, Guid TO_OrderEntryGuid)
        {
            // Builds one insert-or-update job for a receiving extension row. Each call generates a
            // new SyncGuid as the job's sync key, and that key is ignored on update.
            var podPOE = new Job
            {
                Name = "Order Entry Ext Job",
                Table = "POD_OrderEntryExt",
                Operation = operation,
                Fields = new FieldCollection(),
                ForeignFields = new ForeignFieldCollection(),
                LinkedJobs = new JobCollection(),
            };

            // Define Sync Guid)
            podPOE.Fields.Add(new Field()
            {
                Name = "SyncGuid",
                IgnoreForUpdate = true,
                Value = SyncGuidHelpers.GenerateSyncGuidFromCurrentSettings().ToString(),
                Type = System.Data.SqlDbType.UniqueIdentifier,
                IsSyncKey = true
            });

            // Preparing POD_OrderEntryExt XmlData fields / properties
            // Push sync guid instead of id
            var poeSyncGuid = GetSyncGuid("POD_OrderEntry", poEntry.ID, con);
            // If either sync guid lookup finds no row, Guid.Empty is written into the XML
            // property.
            var extendedPropertyData =
                new XElement("ExtendedProperties",
                        new XElement("Property", new XAttribute("Name", "OtherOrderEntryExtSyncGuid"), new XAttribute("Type", typeof(Guid).ToString()),
                       poeSyncGuid)); // Order Entry sync guid


            // Push sync guid instead of id
            var sourceOrderEntrySyncGuid = GetSyncGuid("PurchaseOrderEntry", poEntry.RmsID, con);

            extendedPropertyData.Add(new XElement("Property", new XAttribute("Name", "OtherOrderEntrySyncGuid"), new XAttribute("Type", typeof(Guid).ToString()),
                        sourceOrderEntrySyncGuid)); // Source - TO Order Entry sync guid


            // IsReceiving is always true in this job, which marks the extension row as a receiving
            // entry.
            extendedPropertyData.Add(new XElement("Property", new XAttribute("Name", "IsReceiving"), new XAttribute("Type", typeof(Boolean).ToString()),
                      true));
            // TO_OrderEntryGuid is written as passed in and is not looked up in the database.
            extendedPropertyData.Add(new XElement("Property", new XAttribute("Name", "SyncGuid"), new XAttribute("Type", typeof(Guid).ToString()),
                       TO_OrderEntryGuid));
            // Preparing POD_OrderEntryExt XmlData fields / properties


            podPOE.Fields.AddRange(new[]
            {
                    new Field {
                        // This is sent as the fixed value -1. The order entry itself is identified
                        // only through the sync guids carried in XmlData.
                        Name = "POD_OrderEntryId",
                        Value = "-1",
                        Type = System.Data.SqlDbType.Int
                    },
                    new Field {
                        Name = "XmlData",
                        Value = extendedPropertyData.ToString(),
                        Type = System.Data.SqlDbType.NVarChar
                    },
                    new Field {
                        Name = "OrderID",
                        Value = order.Header.ID.ToString(),
                        Type = System.Data.SqlDbType.Int
                    }
                });
            return podPOE;
        }

        /// <summary>
        /// This method is used to GetSyncGuid
        /// </summary>
        /// <param name="tableName">tableName</param>
        /// <param name="ID">ID</param>
        /// <param name="con">SqlConnection</param>
        /// <returns>Guid</returns>
        static Guid GetSyncGuid(string tableName, int ID, SqlConnection con)
        {
            // This stays Guid.Empty when no row has the given ID. If several rows match, the last
            // one read wins.
            var guid = Guid.Empty;
            using (SqlCommand command = RHSqlConnectionHelper.CreateCommand(con))
            {
                command.CommandText = String.Format(@"SELECT SyncGuid FROM {0} WHERE ID = '{1}'", tableName, ID);

                using (SqlDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        guid = reader.GetGuid(0);
                    }

                }
            }

            return guid;
        }
    }

    partial class SyncClientHelper
    {
        /// <summary>
        /// This constructor is only to be used for testing purpose.
        /// This method instantiate using the local connection string.
        /// Call <see cref="MELDEZOStoreDBHelper.SetConnectionString(string)"/> to set the connection string.
        /// </summary>
        public SyncClientHelper() : this(string.Empty)
        {

        }

        readonly string connectionString = string.Empty;

        /// <summary>
        /// Instance of the Sync Client Helper
        /// </summary>
        /// <param name="connectionString">MELDADEX Store database connection string</param>
        public SyncClientHelper(string connectionString)
        {
            this.connectionString = connectionString;

            // A null, empty or whitespace argument falls back to the shared store connection
            // string. Any other value replaces the shared string for every user of
            // MELDEZOStoreDBHelper.
            if (string.IsNullOrWhiteSpace(this.connectionString))
            {
                this.connectionString = MELDEZOStoreDBHelper.ConnectionString;
            }
            else
            {
                MELDEZOStoreDBHelper.SetConnectionString(this.connectionString);
            }

            // The bridge is initialized before the central mode check, so it stays initialized
            // even when the constructor then throws.
            MELDADEXFlashBridge.Instance.Initialize(new MELDADEXFlashBridgeInitArgument
            {
                ConnectionString = this.connectionString,
                StoreID = MELDEZOStoreDBHelper.StoreID,
            });

            if (!MELDEZOStoreDBHelper.IsCentralMode())
            {
                throw new Exception("Database is not valid or MELDADEX Central is disabled.");
            }

            // The store id is set only after the central mode check passes.
            SyncGuidHelpers.StoreId = MELDEZOStoreDBHelper.StoreID;
        }
        public MELDADEXCentralModel MeldadexCentralModel { get; }
        public string ConnectionString { get => connectionString; }

        /// <summary>
        /// There is nothing to release, because connections are opened and disposed within each
        /// call.
        /// </summary>
        public void Dispose()
        {

        }

        #region private methods

        /// <summary>
        /// This method is used to insert Or Update AutoFill
        /// </summary>
        /// <param name="rulefile">rulefile</param>
        /// <param name="parameters">parameters</param>
        /// <returns>BusinessObject</returns>
        private async Task<BusinessObject> InsertOrUpdateAutoFill(String rulefile, params object[] parameters)
        {

            // Each call opens its own connection, and it is closed once the job has been queued.
            using (var sqlConnection = RHSqlConnectionHelper.CreateSqlConnection(connectionString))
            {
                sqlConnection.Open();

                using (var generator = new SqlBOGenerator(sqlConnection))
                {
                    var bo = generator.GenerateJob(rulefile, JobOperation.InsertOrUpdate, Destination.Central, parameters);
                    SyncGuidHelpers.GenerateSyncGuidFromCurrentSettings(); // generate this uniquely per store.
                    // The job is only queued for the central destination here, and the business
                    // object is returned after queuing.
                    await MELDADEXFlashBridge.Instance.AddJobToHolder(bo, Destination.Central);
                    return bo;
                }
            }

        }
        #endregion


    }

} // end of namespace
