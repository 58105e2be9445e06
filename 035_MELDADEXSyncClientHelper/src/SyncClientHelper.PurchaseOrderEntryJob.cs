/*
 * Supports syncing purchase order entries. The first helper looks up, or creates and stores, the
 * sync GUIDs that link a POD order entry to its counterpart entry; they are kept as properties in
 * the XML column of POD_OrderEntryExt and keyed by the entry's own sync GUID and a receiving flag.
 * The second helper rewrites the SyncGuid, ID, PurchaseOrderID and StoreID fields of a purchase
 * order entry job for its destination. Both helpers work on objects the caller passes in, and the
 * first one needs an open connection.
 */
using MELDADEX.APP.Core.Shared.Contracts;
using MELDADEX.Central.Communication;
using MELDADEX.Communication.Core.Models.Enums;
using MELDADEX.Communication.Core.Models.Field;
using MELDADEX.Communication.Core.Models.Jobs;
using MELDADEX.Framework.SQL;
using MELDADEX.SyncClientHelper.Helpers;
using MELDADEX.SyncClientHelper.Models;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Xml.Linq;

namespace MELDADEX.SyncClientHelper
{
    public partial class SyncClientHelper : IDisposable
    {
        /// <summary>
        /// Returns the counterpart GUIDs under the keys OtherOrderEntrySyncGuid and
        /// OtherOrderEntryExtSyncGuid. When chargeEntry is true, only the Ext key is read or
        /// created. The first call for an entry inserts a new ext row, so later calls with the same
        /// sync GUID and receiving flag get the same values back.
        /// </summary>
        private static Dictionary<String, Guid> GetOtherOrderEntrySyncGuidFromPurchaseOrderEntryExt(SqlConnection con, EntryInfo orderEntry, PurchaseOrder order, bool chargeEntry = false)
        {
            // The flag becomes true only for a RECEIVING document. A null order, or an ORDER with
            // OtherStoreId above zero, leaves it false.
            var isReceivingOrders = false;
            if (order != null)
            {
                if (order.Header.DocType == MELDADEX.APP.Core.Shared.Contracts.PurchaseOrderType.ORDER && order.Header.OtherStoreId > 0)
                {
                    isReceivingOrders = false;
                }
                else if (order.Header.DocType == MELDADEX.APP.Core.Shared.Contracts.PurchaseOrderType.RECEIVING)
                {
                    isReceivingOrders = true;
                }
            }
            // The entry's own sync GUID is both the lookup key and the value stored in any new ext
            // row.
            var SyncGuid = GetSyncGuid("POD_OrderEntry", orderEntry.ID, con);
            var props = new Dictionary<String, Guid>();
            // Matches ext rows on the IsReceiving and SyncGuid properties inside the XML. Only the
            // first matching row is read.
            SqlCommand str = new SqlCommand("SELECT [pExt].xmlData.value('(ExtendedProperties/Property[@Name=\"OtherOrderEntrySyncGuid\"][1])[1]','uniqueIdentifier') AS\r\n                [OtherOrderEntrySyncGuid],\r\n" + "                [pExt].xmlData.value('(ExtendedProperties/Property[@Name=\"OtherOrderEntryExtSyncGuid\"][1])[1]', 'uniqueIdentifier') AS\r\n" + "                [OtherOrderEntryExtSyncGuid],\r\n" + "                [pExt].xmlData.value('(ExtendedProperties/Property[@Name=\"IsReceiving\"][1])[1]','bit') AS\r\n" + "                [IsReceiving],\r\n" + "                [pExt].xmlData.value('(ExtendedProperties/Property[@Name=\"SyncGuid\"][1])[1]','uniqueIdentifier') AS\r\n" + "                [SyncGuid]\r\n" + "                FROM [POD_OrderEntryExt][pExt] WHERE\r\n" + "                [pExt].xmlData.value('(ExtendedProperties/Property[@Name=\"IsReceiving\"][1])[1]','bit') = @isReceiving AND\r\n" + "                [pExt].xmlData.value('(ExtendedProperties/Property[@Name=\"SyncGuid\"][1])[1]','uniqueIdentifier') = @SyncGuid", con);
            // The SELECT does not use this parameter. It is still needed because the INSERT below
            // reuses this same command and its parameters.
            str.Parameters.AddWithValue("@POD_OrderEntryID", orderEntry.ID);
            str.Parameters.AddWithValue("@isReceiving", isReceivingOrders);
            str.Parameters.AddWithValue("@SyncGuid", SyncGuid);
            SqlDataReader obj = str.ExecuteReader();
            if (obj.Read())
            {
                if (!chargeEntry)
                {
                    // The GUIDs come back through their string form and are parsed with
                    // Guid.Parse.
                    props["OtherOrderEntrySyncGuid"] = Guid.Parse(Convert.ToString(obj["OtherOrderEntrySyncGuid"]));
                }
                props["OtherOrderEntryExtSyncGuid"] = Guid.Parse(Convert.ToString(obj["OtherOrderEntryExtSyncGuid"]));
                // The reader must be closed before the connection is used again, and in the other
                // branch before the INSERT runs on this command.
                obj.Close();
            }
            else
            {
                obj.Close();
                if (!chargeEntry)
                {
                    props["OtherOrderEntrySyncGuid"] = SyncGuidHelpers.GenerateSyncGuidFromCurrentSettings();
                }
                props["OtherOrderEntryExtSyncGuid"] = SyncGuidHelpers.GenerateSyncGuidFromCurrentSettings();
                // The property XML starts with the Ext GUID and then adds the entry GUID (skipped
                // for charge entries), IsReceiving and SyncGuid.
                var propsXml = new XElement("ExtendedProperties", new XElement("Property", new XAttribute("Name", "OtherOrderEntryExtSyncGuid"), new XAttribute("Type", typeof(Guid).ToString()), props["OtherOrderEntryExtSyncGuid"]));
                // Only the CommandText changes. The parameters added for the SELECT stay attached,
                // and the insert uses @POD_OrderEntryID from them.
                str.CommandText = "INSERT INTO [POD_OrderEntryExt]([OrderID],[POD_OrderEntryID],[XmlData])VALUES\r\n                                (@OrderID,@POD_OrderEntryID,@xmlData)";
                if (!chargeEntry)
                {
                    propsXml.Add(new XElement("Property", new XAttribute("Name", "OtherOrderEntrySyncGuid"), new XAttribute("Type", typeof(Guid).ToString()), props["OtherOrderEntrySyncGuid"]));
                }
                propsXml.Add(new XElement("Property", new XAttribute("Name", "IsReceiving"), new XAttribute("Type", typeof(Boolean).ToString()), isReceivingOrders));
                propsXml.Add(new XElement("Property", new XAttribute("Name", "SyncGuid"), new XAttribute("Type", typeof(Guid).ToString()), SyncGuid));
                str.Parameters.Add("@xmlData", System.Data.SqlDbType.Xml);
                // Without an order, the row is stored with OrderID 0.
                str.Parameters.AddWithValue("@OrderID", order != null ? order.Header.ID : 0);
                str.Parameters["@xmlData"].Value = propsXml.ToString();
                str.ExecuteNonQuery();
            }
            return props;
        }

        /// <summary>
        /// Changes the given job in place and returns that same object. Zero or null arguments fall
        /// back to the values on orderEntry.
        /// </summary>
        private static Job UpdateJob_PurchaseOrderEntry(Job purchaseOrderEntryUpdateJob, EntryInfo orderEntry, JobOperation operation, Int32 newStoreId = 0, dynamic newOrderId = null, dynamic newOrderEntryId = null, Int32 jobExecuteDestination = 0, Boolean isDestinationCreated = false)
        {
            if (newStoreId == 0)
            {
                newStoreId = orderEntry.StoreID;
            }
            if (newOrderId == null)
            {
                newOrderId = orderEntry.RmsOrderID;
            }
            var newOrderEntrySyncGuid = Guid.Empty;
            if (newOrderEntryId == null)
            {
                newOrderEntryId = orderEntry.RmsID;
                // Without an explicit id, the RMS id is used and its sync GUID is looked up.
                // Otherwise the id is cast to Guid, so a caller-supplied id must be a Guid.
                newOrderEntrySyncGuid = SyncGuidHelpers.GetSyncGuidFromId("PurchaseOrderEntry", "ID", newOrderEntryId);
            }
            else
            {
                newOrderEntrySyncGuid = (Guid)newOrderEntryId;
            }
            // Field names are matched case-insensitively. A field that is missing is simply left
            // unset.
            var syncGuidField = purchaseOrderEntryUpdateJob.Fields.FirstOrDefault(o => o.Name.Equals("SyncGuid", StringComparison.OrdinalIgnoreCase));
            if (syncGuidField != null)
            {
                syncGuidField.Value = newOrderEntrySyncGuid.ToString();
            }
            var idField = purchaseOrderEntryUpdateJob.Fields.FirstOrDefault(o => o.Name.Equals("ID", StringComparison.OrdinalIgnoreCase));
            var purchaseOrderIdField = purchaseOrderEntryUpdateJob.ForeignFields.FirstOrDefault(o => o.Name.Equals("PurchaseOrderID", StringComparison.OrdinalIgnoreCase));
            // ID and PurchaseOrderID are only rewritten when both fields exist.
            if (idField != null && purchaseOrderIdField != null)
            {
                // An int id is written as it stands, together with the order id.
                if (newOrderEntryId is int)
                {
                    idField.Value = Convert.ToString(newOrderEntryId);
                    purchaseOrderIdField.Value = Convert.ToString(newOrderId);
                }
                else if (jobExecuteDestination == 0 && !isDestinationCreated)
                {
                    // Ids are negated, so RmsID 15 and RmsOrderID 4 become "-15" and "-4".
                    idField.Value = (orderEntry.RmsID * -1).ToString();
                    purchaseOrderIdField.Value = (orderEntry.RmsOrderID * -1).ToString();
                }
                else
                {
                    // The foreign field is replaced by one that resolves the order's ID through
                    // the SyncGuid column of PurchaseOrder. This means newOrderId should hold a
                    // GUID here.
                    purchaseOrderEntryUpdateJob.ForeignFields.Remove(purchaseOrderIdField);
                    purchaseOrderEntryUpdateJob.ForeignFields.Add(new ForeignField()
                    {
                        Name = "PurchaseOrderID",
                        Value = Convert.ToString(newOrderId),
                        ReferenceTable = "PurchaseOrder",
                        ReferenceColumn = "SyncGuid",
                        ReferenceReturn = "ID",
                        Type = System.Data.SqlDbType.UniqueIdentifier
                    });
                }
            }
            // StoreID is set from the explicit store id, or otherwise from the entry's store.
            var storeIdField = purchaseOrderEntryUpdateJob.Fields.FirstOrDefault(o => o.Name.Equals("StoreID", StringComparison.OrdinalIgnoreCase));
            if (storeIdField != null)
            {
                storeIdField.Value = newStoreId.ToString();
            }
            return purchaseOrderEntryUpdateJob;
        }
    }
}
