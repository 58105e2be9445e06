/*
 * Syncs purchase and transfer orders by selecting one PurchaseOrder row and passing that query,
 * with the PurchaseOrder.xml rule file, to InsertOrUpdateAutoFill. Transfer orders then go through
 * CreateORUpdateCoRelativeOrder. The private helpers queue an UpdateTransferOrder command to a
 * store through MELDADEXFlashBridge, and look up or create in POD_OrderExt the pair of sync guids
 * that link an order to its counterpart. Another helper rewrites the key, type and store fields of
 * a business object's PurchaseOrder job. The connection helper reads the class's shared
 * connectionString field.
 */
using MELDADEX.Central.FlashBridge.Components;
using MELDADEX.Communication.Core.Models;
using MELDADEX.Communication.Core.Models.Enums;
using MELDADEX.APP.Core.Shared.Contracts;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Threading.Tasks;
using System.Xml.Linq;
using MELDADEX.Communication.Core.Models.Jobs;
using MELDADEX.Communication.Core.Models.Field;
using MELDADEX.SyncClientHelper.Models;
using MELDADEX.Central.Communication.Helpers;
using MELDADEX.SyncClientHelper.Helpers;
using MELDADEX.SyncClientHelper.Models.Parameters;

namespace MELDADEX.SyncClientHelper
{
    public partial class SyncClientHelper : IDisposable
    {
        /// <summary>
        /// Sync purchase order
        /// </summary>
        /// <param name="poNumber">Purchase order number</param>
        public async Task SyncPurchaseOrder(string poNumber)
        {
            // Quotes are doubled before the number is spliced in, so a null number becomes '' and
            // O'Brien becomes O''Brien. POType 0 limits the sync to plain purchase orders.
            var query = "SELECT TOP(1) * FROM [PurchaseOrder] WHERE [PONumber] = '" + (poNumber ?? string.Empty).Replace("'", "''") + "' AND POType = 0";
            // The same rule file serves both purchase and transfer orders; only the WHERE clause
            // differs.
            await InsertOrUpdateAutoFill("pack:\\MELDADEX.SyncClientHelper;MELDADEX\\SyncClientHelper\\RuleFiles\\PurchaseOrder.xml", query);
        }

        public async Task SyncTransferOrder(string poNumber, int POType)
        {
            // POType is written as a quoted literal, so SQL Server converts it when comparing it
            // with the column.
            var query = string.Format(@"SELECT TOP(1) * FROM [PurchaseOrder] WHERE [PONumber] = '{0}' AND POType = '{1}'", (poNumber ?? string.Empty).Replace("'", "''"), POType);
            // This call is outside the try below, so its exceptions reach the caller.
            var createdBo = await InsertOrUpdateAutoFill("pack:\\MELDADEX.SyncClientHelper;MELDADEX\\SyncClientHelper\\RuleFiles\\PurchaseOrder.xml", query);
            try
            {
                // Failures while building the counterpart order are printed and swallowed, so the
                // synced order stays in place even if this step fails.
                await CreateORUpdateCoRelativeOrder(createdBo, POType);
            }
            catch (Exception ex)
            {
                //Write exception to console
                Console.WriteLine(ex.ToString());
            }
        }

        private async Task UpdateCentralAfterTransferOrder(string poNumber, int POType, int StoreID)
        {
            using (var con = (SqlConnection)RHSqlConnectionHelper.CreateSqlConnection(connectionString))
            {
                await con.OpenAsync();

                try
                {
                    // The parameter tells the target store which order number and type to update.
                    var updateBussinessParameter = new UpdateTransferOrderParameter() { OrderNumber = poNumber, POType = POType, StoreID = StoreID };
                    var syncGuid = SyncGuidHelpers.GenerateSyncGuidFromCurrentSettings();
                    // The command goes into the FlashBridge holder addressed to the single store
                    // StoreID, tagged with a freshly generated sync guid.
                    await MELDADEXFlashBridge.Instance.AddCommandToHolder("UpdateTransferOrder", updateBussinessParameter, new Destination(StoreID), syncGuid);
                    return;
                }
                catch (Exception ex)
                {
                    //Write exception to console
                    Console.WriteLine(ex.ToString());
                    // Errors are printed, not rethrown, so callers cannot tell whether the command
                    // was queued.
                    return;
                }
            }
        }

        /// <summary>
        /// Returns the sync guids of the counterpart order and of its extension row, keyed
        /// "OtherOrderSyncGuid" and "OtherOrderExtSyncGuid". The ref flag reports whether a
        /// matching POD_OrderExt row already existed (true) or was inserted now (false).
        /// </summary>
        private static Dictionary<string, Guid> GetOtherOrderSyncGuidFromPurchaseOrderExt(SqlConnection con,
            PurchaseOrder order,
            ref bool isDestinationCreated)
        {
            // TransferOut marks the receiving side; a TransferOrder with an OtherStoreId, and any
            // other type, counts as not receiving.
            var isReceiving = false;
            if (order != null)
            {
                if (order.Header.DocType == APP.Core.Shared.Contracts.PurchaseOrderType.TransferOrder &&
                    order.Header.OtherStoreId > 0)
                {
                    isReceiving = false;
                }
                else if (order.Header.DocType == APP.Core.Shared.Contracts.PurchaseOrderType.TransferOut)
                {
                    isReceiving = true;
                }
            }

            // The order's own sync guid, together with isReceiving, identifies its POD_OrderExt
            // row inside the XML.
            var syncGuid = GetSyncGuid("POD_Order", order.Header.ID, con);

            var result = new Dictionary<string, Guid>();
            // Each column is pulled out of the XmlData document by its Property Name attribute;
            // the first match wins.
            var cmd = new SqlCommand(@"SELECT [pExt].xmlData.value('(ExtendedProperties/Property[@Name=""OtherOrderSyncGuid""][1])[1]','uniqueIdentifier') AS
                [OtherOrderSyncGuid],
                [pExt].xmlData.value('(ExtendedProperties/Property[@Name=""OtherOrderExtSyncGuid""][1])[1]', 'uniqueIdentifier') AS
                [OtherOrderExtSyncGuid],
                [pExt].xmlData.value('(ExtendedProperties/Property[@Name=""IsReceiving""][1])[1]','bit') AS
                [IsReceiving],
                [pExt].xmlData.value('(ExtendedProperties/Property[@Name=""SyncGuid""][1])[1]','uniqueIdentifier') AS
                [SyncGuid]
                FROM[POD_OrderExt][pExt] WHERE
                [pExt].xmlData.value('(ExtendedProperties/Property[@Name=""IsReceiving""][1])[1]','bit') = @isReceiving AND
                [pExt].xmlData.value('(ExtendedProperties/Property[@Name=""SyncGuid""][1])[1]','uniqueIdentifier') = @SyncGuid", con);

            // @POD_OrderID is not used by the SELECT, but it stays on the command for the INSERT
            // below, which reuses the same command.
            cmd.Parameters.AddWithValue("@POD_OrderID", order.Header.ID);
            cmd.Parameters.AddWithValue("@isReceiving", isReceiving);
            cmd.Parameters.AddWithValue("@SyncGuid", syncGuid);
            var reader = cmd.ExecuteReader();
            if (reader.Read())
            {
                // Convert.ToString turns a NULL column into an empty string, and Guid.Parse throws
                // FormatException on that.
                result["OtherOrderSyncGuid"] = Guid.Parse(Convert.ToString(reader["OtherOrderSyncGuid"]));
                result["OtherOrderExtSyncGuid"] = Guid.Parse(Convert.ToString(reader["OtherOrderExtSyncGuid"]));
                // The reader is closed before returning so the connection is free for further
                // commands.
                reader.Close();
                isDestinationCreated = true;
            }
            else
            {
                // The reader must be closed before the INSERT runs on the same connection.
                reader.Close();
                // Two new guids are made: one for the counterpart order and one for its extension
                // row.
                result["OtherOrderSyncGuid"] = SyncGuidHelpers.GenerateSyncGuidFromCurrentSettings();
                result["OtherOrderExtSyncGuid"] = SyncGuidHelpers.GenerateSyncGuidFromCurrentSettings();
                // The stored XML holds all four properties the SELECT filters and reads, so the
                // next call for this order finds this row.
                var xml = new XElement("ExtendedProperties",
                    new XElement("Property",
                        new XAttribute("Name", "OtherOrderSyncGuid"),
                        new XAttribute("Type", typeof(Guid).ToString()),
                    result["OtherOrderSyncGuid"]),
                    new XElement("Property",
                        new XAttribute("Name", "OtherOrderExtSyncGuid"),
                        new XAttribute("Type", typeof(Guid).ToString()),
                    result["OtherOrderExtSyncGuid"]));
                xml.Add(new XElement("Property",
                       new XAttribute("Name", "IsReceiving"),
                       new XAttribute("Type", typeof(bool).ToString()),
                   isReceiving));
                xml.Add(new XElement("Property",
                       new XAttribute("Name", "SyncGuid"),
                       new XAttribute("Type", typeof(Guid).ToString()),
                   syncGuid));
                cmd.CommandText = @"INSERT INTO [POD_OrderExt]([POD_OrderID],[XmlData])VALUES
                                (@POD_OrderID,@xmlData)";
                // The parameter is typed Xml so the string is stored as an XML value.
                cmd.Parameters.Add("@xmlData", System.Data.SqlDbType.Xml);
                cmd.Parameters["@xmlData"].Value = xml.ToString();
                cmd.ExecuteNonQuery();
                // false tells the caller the counterpart does not exist yet.
                isDestinationCreated = false;
            }
            return result;
        }

        /// <summary>
        /// Returns null if the business object has no job named "PurchaseOrder". Defaults of null
        /// or 0 fall back to the header's values, so store id 0 can't be set explicitly.
        /// </summary>
        private static Job UpdateJob_PurchaseOrderHeader(BusinessObject bo,
            IOrderBase orderHeader, JobOperation operation, dynamic newOrderId = null,
            int newSourceStoreId = 0, int newDestinationStoreId = 0,
            string newpoNumber = null, OrderType? newOrderType = null, int executeJobDestination = 0,
            bool isDestinationCreated = false)
        {
            var job =
                bo.Jobs.FirstOrDefault(j => j.Name.Equals("PurchaseOrder", StringComparison.OrdinalIgnoreCase));
            // With no matching job there is nothing to edit, and null is returned.
            if (job == null) return job;

            if (newpoNumber == null) newpoNumber = orderHeader.Number;
            if (newOrderType == null) newOrderType = (OrderType)orderHeader.POOrderType;
            if (newSourceStoreId == 0) newSourceStoreId = orderHeader.StoreID;
            if (newDestinationStoreId == 0) newDestinationStoreId = orderHeader.OtherStoreId;


            var Id = Guid.Empty;

            // Without an explicit id, RmsID is used and the sync guid is derived from the
            // PurchaseOrder ID column. A supplied id is assigned to the Guid variable directly.
            if (newOrderId == null)
            {
                newOrderId = orderHeader.RmsID;
                Id = SyncGuidHelpers.GetSyncGuidFromId("PurchaseOrder", "ID", newOrderId);
            }
            else
            {
                Id = newOrderId;
            }
            // Update the primary key (sync guid) of the destination record in the bussiness command.
            var syncGuidField = job.Fields.FirstOrDefault(o => o.Name.Equals("SyncGuid", StringComparison.OrdinalIgnoreCase));
            if (syncGuidField != null)
            {
                syncGuidField.Value = Id.ToString();
            }

            // Update the primary key (PONumber) of the other destination record in the bussiness command.
            var pONumberField = job.Fields.FirstOrDefault(o => o.Name.Equals("PONumber", StringComparison.OrdinalIgnoreCase));
            if (pONumberField != null)
            {
                pONumberField.Value = newpoNumber;
            }
            var pOType = job.Fields.FirstOrDefault(o => o.Name.Equals("POType", StringComparison.OrdinalIgnoreCase));
            if (pOType != null)
            {
                // The enum is written as its number, e.g. TransferOut is written as its integer
                // value.
                pOType.Value = Convert.ToInt32(newOrderType).ToString();
            }
            var iDField = job.Fields.FirstOrDefault(o => o.Name.Equals("ID", StringComparison.OrdinalIgnoreCase));
            if (iDField != null)
            {
                // An int here means the id was taken from RmsID; that value is written to ID as
                // is.
                if (newOrderId is int)
                {
                    iDField.Value = Convert.ToString(newOrderId);
                }
                else
                {
                    // For a Guid id, an order whose destination row doesn't exist yet gets its
                    // RmsID negated (RmsID 42 becomes "-42"). This happens when
                    // executeJobDestination is 0, or for a TransferOut; otherwise ID keeps its
                    // value.
                    if (executeJobDestination == 0)
                    {
                        if (!isDestinationCreated)
                            iDField.Value = Convert.ToString(orderHeader.RmsID * -1);
                    }
                    else if (Convert.ToInt32(newOrderType) == (int)OrderType.TransferOut)
                    {
                        if (!isDestinationCreated)
                            iDField.Value = Convert.ToString(orderHeader.RmsID * -1);
                    }
                }
            }

            // Source and destination stores are always written, from the arguments or from the
            // header.
            var storeIdField = job.Fields.FirstOrDefault(o => o.Name.Equals("StoreID", StringComparison.OrdinalIgnoreCase));

            if (storeIdField != null)
            {
                storeIdField.Value = newSourceStoreId.ToString();
            }
            var otherStoreIdField = job.Fields.FirstOrDefault(o => o.Name.Equals("OtherStoreID", StringComparison.OrdinalIgnoreCase));
            if (otherStoreIdField != null)
            {
                otherStoreIdField.Value = newDestinationStoreId.ToString();
            }
            return job;
        }
    }
}
