using Microsoft.CSharp.RuntimeBinder;
using MELDADEX.Central.Data.Models;
using MELDADEX.Communication.Core.Models.Enums;
using MELDADEX.Communication.Core.Models.Field;
using MELDADEX.Communication.Core.Models.Jobs;
using MELDADEX.SyncClientHelper.Helpers;
using MELDADEX.SyncClientHelper.Models;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Xml.Linq;

namespace MELDADEX.SyncClientHelper
{
    /// <summary>
    /// Main Sync Client class holding main methods that uploads and download all data to or from the office
    /// </summary>
    public partial class SyncClientHelper : IDisposable
    {
        #region Methods
        /// <summary>
        /// Update POD OrderEntry Job with ORDER ID and ORDER ENTRY ID and also Store ID.
        /// This is specifically coded to solve the issue of all data not being uploaded together but separate,
        /// this is so that we can catch any pod order entry that is failing to upload and then delay uploading
        /// to office with POD Order and Pod Order Entries together
        /// </summary>
        /// <param name="podOrderEntryUpdateJob"></param>
        /// <param name="orderEntry"></param>
        /// <returns></returns>
        private static Job UpdateJob_POD_OrderEntry(Job podOrderEntryUpdateJob,
            EntryInfo orderEntry,
            JobOperation operation,
            dynamic new_podOrderEntryId = null,
            dynamic new_podOrderId = null,
            dynamic newOrderEntryId = null,
            int newStoreID = 0,
            int jobExecuteDestination = 0,
            bool isDestinationCreated = false)
        {
            // Missing values fall back to the order entry's own data. Null means "not supplied"
            // for the dynamic ids, and 0 means the same for the store.
            if (newOrderEntryId == null)
            {
                newOrderEntryId = orderEntry.RmsID;
            }

            // Because 0 means "not supplied", an explicit store ID of 0 cannot be passed. It is
            // replaced by orderEntry.StoreID.
            if (newStoreID == 0)
            {
                newStoreID = orderEntry.StoreID;
            }

            if (new_podOrderId == null)
            {
                new_podOrderId = orderEntry.OrderID;
            }

            // This starting value is always overwritten by one of the two branches below.
            Guid syncGuid = Guid.Empty;
            if (new_podOrderEntryId == null)
            {
                //On the first insert, This is used to create a similar value as Destination's Id, 
                //meaning - if destination crated as "ID of -516+", destination object will be "-516+".
                new_podOrderEntryId = orderEntry.ID;
                // On the first insert the sync guid is derived from the entry's own ID, keyed by
                // table POD_OrderEntry and column ID.
                syncGuid = SyncGuidHelpers.GetSyncGuidFromId("POD_OrderEntry", "ID", new_podOrderEntryId);
            }
            else
            {
                // A caller-supplied entry id must hold a Guid here, because the dynamic conversion
                // to Guid fails at runtime for any other type. Only the default path above can
                // leave an int in new_podOrderEntryId.
                syncGuid = new_podOrderEntryId;
            }
            // SyncGuid is written in Guid.ToString() form, 36 characters with hyphens, and only if
            // the job already has that field.
            Field syncGuidField = podOrderEntryUpdateJob.Fields.FirstOrDefault(o => o.Name.Equals("SyncGuid", StringComparison.OrdinalIgnoreCase));
            if (syncGuidField != null)
            {
                syncGuidField.Value = syncGuid.ToString();
            }
            Field podOrderEntryId = podOrderEntryUpdateJob.Fields.FirstOrDefault(o => o.Name.Equals("ID", StringComparison.OrdinalIgnoreCase));
            ForeignField podOrderId = podOrderEntryUpdateJob.ForeignFields.FirstOrDefault(o => o.Name.Equals("OrderId", StringComparison.OrdinalIgnoreCase));
            ForeignField uploadOrderEntryID = podOrderEntryUpdateJob.ForeignFields.FirstOrDefault(o => o.Name.Equals("RmsID", StringComparison.OrdinalIgnoreCase));
            // The IDs are only rewritten when ID, OrderId and RmsID are all present. If any one is
            // missing, none of them are touched, while SyncGuid and StoreID are still set.
            if (podOrderEntryId != null && podOrderId != null && uploadOrderEntryID != null)
            {
                // The int case is the local numeric ID taken from orderEntry.ID above. All three
                // ids are then written as plain numbers with no lookup.
                if (new_podOrderEntryId is int)
                {
                    podOrderEntryId.Value = Convert.ToString(new_podOrderEntryId);
                    podOrderId.Value = Convert.ToString(new_podOrderId);
                    uploadOrderEntryID.Value = Convert.ToString(newOrderEntryId);
                }
                else
                {
                    // Negated IDs mark a line whose order does not yet exist at the destination.
                    // For example, ID 516, OrderID 42 and RmsID 7 are written as "-516", "-42" and
                    // "-7". An ID of 0 stays "0" after negation and so carries no such mark.
                    if (jobExecuteDestination == 0 && isDestinationCreated == false)
                    {
                        podOrderEntryId.Value = Convert.ToString(orderEntry.ID * -1);
                        podOrderId.Value = Convert.ToString(orderEntry.OrderID * -1);
                        uploadOrderEntryID.Value = Convert.ToString(orderEntry.RmsID * -1);
                    }
                    else
                    {
                        // Once the order exists at the destination, OrderId is no longer sent as a
                        // number. It is re-linked by looking up POD_Order.SyncGuid and taking that
                        // row's ID, so new_podOrderId must hold the parent order's SyncGuid text
                        // for the UniqueIdentifier lookup.
                        podOrderEntryUpdateJob.ForeignFields.Remove(podOrderId);
                        podOrderEntryUpdateJob.ForeignFields.Add(new ForeignField()
                        {
                            Name = "OrderId",
                            Value = Convert.ToString(new_podOrderId),
                            ReferenceTable = "POD_Order",
                            ReferenceColumn = "SyncGuid",
                            ReferenceReturn = "ID",
                            Type = SqlDbType.UniqueIdentifier
                        });
                        // RmsID is always dropped in this branch and is only re-added when
                        // newOrderEntryId is a Guid. Any other value leaves the job with no RmsID
                        // foreign field at all.
                        podOrderEntryUpdateJob.ForeignFields.Remove(uploadOrderEntryID);
                        if (newOrderEntryId is Guid)
                        {
                            podOrderEntryUpdateJob.ForeignFields.Add(new ForeignField()
                            {
                                Name = "RmsID",
                                Value = Convert.ToString(newOrderEntryId),
                                ReferenceTable = "PurchaseOrderEntry",
                                ReferenceColumn = "SyncGuid",
                                ReferenceReturn = "ID",
                                Type = SqlDbType.UniqueIdentifier
                            });
                        }
                    }
                }
            }
            // StoreID is set on every path, whichever ID branch ran, as long as the job has the
            // field.
            Field destinationStoreID = podOrderEntryUpdateJob.Fields.FirstOrDefault(o => o.Name.Equals("StoreID", StringComparison.OrdinalIgnoreCase));
            if (destinationStoreID != null)
            {
                destinationStoreID.Value = newStoreID.ToString();
            }
            // The same job instance is returned after being changed in place.
            return podOrderEntryUpdateJob;
        }
        #endregion
    }
}
