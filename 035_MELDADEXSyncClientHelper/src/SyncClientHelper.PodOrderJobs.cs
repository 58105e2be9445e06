/*
 * Builds and adjusts the POD order jobs that hang off a purchase order sync job.
 * UpdateJob_OrderHeaderExt finds the linked "POD_Order" job and overwrites its SyncGuid, Number,
 * DocType, ID, RmsID and StoreID values, taking each from an explicit argument or, when that
 * argument is absent, from the order header. GetJob_POD_OrderExt creates a new job for the
 * POD_OrderExt table whose XmlData field holds extended properties linking it to the POD order,
 * the purchase order and a guid from the caller. Both methods are static and share no state;
 * GetJob_POD_OrderExt passes its connection to GetSyncGuid for each lookup.
 */
using MELDADEX.APP.Core.Shared.Contracts;
using MELDADEX.Communication.Core.Models.Enums;
using MELDADEX.Communication.Core.Models.Field;
using MELDADEX.Communication.Core.Models.Jobs;
using MELDADEX.SyncClientHelper.Helpers;
using MELDADEX.SyncClientHelper.Models;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Xml.Linq;

namespace MELDADEX.SyncClientHelper
{
    public partial class SyncClientHelper : IDisposable
    {

        /// <summary>
        /// Edits the linked job in place and returns that same instance, so the purchase order job
        /// sees the changes. The operation argument is not read here.
        /// </summary>
        private static Job UpdateJob_OrderHeaderExt(Job PurchaseOrderJob, IOrderBase orderHeader, JobOperation operation, dynamic newRmsOrderId = null, dynamic newPODOrderId = null, int newStoreID = 0, string newpoNumber = null, OrderType? newOrderType = null, int jobExecuteDestination = 0, bool isDestinationCreated = false)
        {
            var Job_OrderHeaderExt = PurchaseOrderJob.LinkedJobs.FirstOrDefault(j => j.Name.Equals("POD_Order", StringComparison.OrdinalIgnoreCase));

            // With no linked POD_Order job, null is returned and nothing is modified, so callers
            // must handle null.
            if (Job_OrderHeaderExt == null) return Job_OrderHeaderExt;

            if (newpoNumber == null)
            {
                newpoNumber = orderHeader.Number;
            }

            if (newOrderType == null)
            {
                newOrderType = (OrderType)orderHeader.DocType;
            }
            // A store ID of 0 means "not given", so 0 cannot be forced onto the job through this
            // parameter.
            if (newStoreID == 0)
            {
                newStoreID = orderHeader.StoreID;
            }

            if (newRmsOrderId == null)
            {
                newRmsOrderId = orderHeader.RmsID;
            }

            Guid otherSyncGuid = Guid.Empty;

            // With no POD order id given, the header's ID is used and its sync guid is looked up.
            // A supplied newPODOrderId is instead taken directly as the sync guid.
            if (newPODOrderId == null)
            {
                newPODOrderId = orderHeader.ID;
                otherSyncGuid = SyncGuidHelpers.GetSyncGuidFromId("POD_Order", "ID", newPODOrderId);
            }
            else
            {
                otherSyncGuid = newPODOrderId;
            }

            var syncGuidField = Job_OrderHeaderExt.Fields.FirstOrDefault(o => o.Name.Equals("SyncGuid", StringComparison.OrdinalIgnoreCase));
            if (syncGuidField != null)
                syncGuidField.Value = otherSyncGuid.ToString();

            var PONumberField = Job_OrderHeaderExt.Fields.FirstOrDefault(o => o.Name.Equals("Number", StringComparison.OrdinalIgnoreCase));
            if (PONumberField != null)
                PONumberField.Value = newpoNumber;

            var doctypeField = Job_OrderHeaderExt.Fields.FirstOrDefault(o => o.Name.Equals("DocType", StringComparison.OrdinalIgnoreCase));
            if (doctypeField != null)
                doctypeField.Value = Convert.ToInt32(newOrderType).ToString();

            var IDField = Job_OrderHeaderExt.Fields.FirstOrDefault(o => o.Name.Equals("ID", StringComparison.OrdinalIgnoreCase));

            var RMSIDForeignField = Job_OrderHeaderExt.ForeignFields.FirstOrDefault(o => o.Name.Equals("RmsID", StringComparison.OrdinalIgnoreCase));
            // ID and RmsID are written only when both the ID field and the RmsID foreign field
            // exist; otherwise both keep their old values.
            if (IDField != null && RMSIDForeignField != null)
            {
                // An int here means the id came from the header, so plain integer IDs are written.
                if (newPODOrderId is int)
                {
                    IDField.Value = Convert.ToString(newPODOrderId);
                    RMSIDForeignField.Value = Convert.ToString(newRmsOrderId);
                }
                else
                {
                    //Destination is called for updating which is created or non created.
                    if (jobExecuteDestination == 0 && !isDestinationCreated)
                    {
                        // Header IDs are negated: ID 42 becomes "-42" and RmsID 7 becomes "-7".
                        IDField.Value = Convert.ToString(orderHeader.ID * -1);
                        RMSIDForeignField.Value = Convert.ToString(orderHeader.RmsID * -1);
                    }
                    else
                    {
                        // This finds the same foreign field as RMSIDForeignField. It is removed
                        // and re-added so that RmsID is resolved by matching newRmsOrderId against
                        // PurchaseOrder.SyncGuid and returning that row's ID.
                        var OldRMSID =
                            Job_OrderHeaderExt.ForeignFields.FirstOrDefault(
                                o => o.Name.Equals("RmsID", StringComparison.OrdinalIgnoreCase));

                        if (OldRMSID != null)
                        {
                            Job_OrderHeaderExt.ForeignFields.Remove(OldRMSID);
                        }

                        // The foreign field is typed UniqueIdentifier, so newRmsOrderId must
                        // convert to a guid string on this path.
                        Job_OrderHeaderExt.ForeignFields.Add(new ForeignField()
                        {
                            Name = "RmsID",
                            Value = Convert.ToString(newRmsOrderId),
                            ReferenceTable = "PurchaseOrder",
                            ReferenceColumn = "SyncGuid",
                            ReferenceReturn = "ID",
                            Type = SqlDbType.UniqueIdentifier
                        });
                    }
                }
            }

            var StoreIDField = Job_OrderHeaderExt.Fields.FirstOrDefault(o => o.Name.Equals("StoreID", StringComparison.OrdinalIgnoreCase));
            if (StoreIDField != null)
            {
                StoreIDField.Value = newStoreID.ToString();
            }

            return Job_OrderHeaderExt;
        }

        /// <summary>
        /// Returns a new job each call. The job has no linked jobs or foreign fields, and order is
        /// used only for the sync guid lookups.
        /// </summary>
        private static Job GetJob_POD_OrderExt(JobOperation operation, PurchaseOrder order, SqlConnection con, Guid TO_OrderGuid)
        {
            var Job_POD_OrderExt = new Job
            {
                Name = "Order Ext Job",
                Table = "POD_OrderExt",
                Operation = operation,
                Fields = new FieldCollection(),
                ForeignFields = new ForeignFieldCollection(),
                LinkedJobs = new JobCollection()
            };

            // SyncGuid is the job's sync key and is skipped on updates. It is generated fresh on
            // every call, so two calls never share it.
            Job_POD_OrderExt.Fields.Add(new Field
            {
                Name = "SyncGuid",
                IgnoreForUpdate = true,
                Value = SyncGuidHelpers.GenerateSyncGuidFromCurrentSettings().ToString(),
                Type = SqlDbType.UniqueIdentifier,
                IsSyncKey = true
            });

            // Each Property element carries a Name, a .NET type name such as "System.Guid", and
            // its value as element text. The first two properties look up the sync guids of the
            // POD order and the purchase order from the header IDs.
            var xmlData = new XElement("ExtendedProperties",
                                        new XElement("Property",
                                        new XAttribute("Name", "OtherOrderExtSyncGuid"), new XAttribute("Type", typeof(Guid).ToString()),
                                        GetSyncGuid("POD_Order", order.Header.ID, con)
                                    ));

            xmlData.Add(
                    new XElement("Property",
                    new XAttribute("Name", "OtherOrderSyncGuid"), new XAttribute("Type", typeof(Guid).ToString()),
                    GetSyncGuid("PurchaseOrder", order.Header.RmsID, con)
                ));

            // IsReceiving is always written as true, which XElement renders as "true".
            xmlData.Add(
                    new XElement("Property",
                    new XAttribute("Name", "IsReceiving"), new XAttribute("Type", typeof(bool).ToString()),
                    true
                ));

            xmlData.Add(
                new XElement("Property",
                new XAttribute("Name", "SyncGuid"), new XAttribute("Type", typeof(Guid).ToString()),
                 TO_OrderGuid
                ));

            Job_POD_OrderExt.Fields.AddRange(new Field[] 
            {
                new Field { Name = "POD_OrderId", Value= "-1", Type = SqlDbType.Int },
                new Field { Name = "XmlData", Value = xmlData.ToString(), Type = SqlDbType.NVarChar }

            });

            return Job_POD_OrderExt;
        }
    }
}
