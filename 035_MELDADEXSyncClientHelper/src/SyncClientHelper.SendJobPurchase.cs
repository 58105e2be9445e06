/*
 * Builds purchase-order header data from an incoming business object and, for qualifying transfers
 * and returns, sends two rewritten copies of it: one to Central and one to the other store.
 * SendJob_Purchase reads header values from the "PurchaseOrder" job and its linked "POD_Order"
 * job. It then opens a SQL connection to look up sync GUIDs for the counterpart order header and
 * for each entry. In each of two passes it clones the original object, rewrites the header,
 * extension and entry jobs through the UpdateJob_* and GetJob_* helpers, strips fields that must
 * not travel, and queues the clone on the flash bridge. The first pass targets Central with no
 * executing store; the second targets the other store, where IDs are also removed and a send group
 * is attached.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Data.SqlClient;
using System.Linq;
using System.Xml.Linq;

using MELDADEX.APP.Core.Shared.Contracts;
using MELDADEX.Central.Communication.Generators;
using MELDADEX.Central.Communication.Models;
using MELDADEX.Central.FlashBridge.Components;
using MELDADEX.Communication.Core.Models;
using MELDADEX.Communication.Core.Models.Enums;
using MELDADEX.Communication.Core.Models.Field;
using MELDADEX.Communication.Core.Models.Jobs;
using MELDADEX.Framework;
using MELDADEX.Central.Communication.Helpers;
using MELDADEX.SyncClientHelper.Helpers;
using MELDADEX.SyncClientHelper.Models;

namespace MELDADEX.SyncClientHelper
{
    /// <summary>
    /// Classe's methods to synchronized to register on Selneria's bo into store
    /// </summary>
    public partial class SyncClientHelper : IDisposable
    {
        /// <summary>
        /// Verify and adjust the Header of the BusinessObject {orgBo} to send for Central and Store Side.
        /// </summary>
        /// <param name="orgBo"></param>
        public async Task SendJob_Purchase(BusinessObject orgBo, int POType)
        {
            // The header starts from defaults (Incoming delivery status, zero IDs, empty number),
            // so any field missing from the incoming jobs leaves a known value; POType is cast
            // straight to PurchaseOrderType, so an integer with no matching member is kept as is.
            PurchaseOrder poOrder = new PurchaseOrder();
            poOrder.Header = new OrderBase();
            poOrder.Header.DocType = (PurchaseOrderType)POType;
            poOrder.Header.DeliveryStatus = POAndTransferOrderDeliveryStatus.Incoming;
            poOrder.Header.OtherStoreId = 0;
            // otherPOId is set to 0 here and is not read from any field in this method, so every
            // "otherPOId == 0" test below holds and only OtherStoreId decides those checks.
            poOrder.Header.otherPOId = 0;
            poOrder.Header.StoreID = 0;
            poOrder.Header.Number = "";
            poOrder.Header.ID = 0;
            poOrder.Header.RmsID = 0;

            // Only the first job named PurchaseOrder is read, compared case-insensitively; without
            // one, every header value keeps its default from above.
            Job poDestinationJob = orgBo.Jobs.FirstOrDefault(j => j.Name.Equals("PurchaseOrder", StringComparison.OrdinalIgnoreCase));
            if (poDestinationJob != null)
            {

                // Each field value is turned into text and parsed with Convert.ToInt32, so a
                // non-numeric value throws FormatException and a null Value throws at ToString;
                // the resulting number is cast to the delivery-status enum.
                Field field = (Field)poDestinationJob.Fields.FirstOrDefault(o => o.Name.Equals("Status", StringComparison.OrdinalIgnoreCase));
                if (field != null)
                {
                    poOrder.Header.DeliveryStatus = (POAndTransferOrderDeliveryStatus)Convert.ToInt32(field.Value.ToString());
                }

                // OtherStoreID names the counterpart store; it gates the send below and becomes
                // the executing store on the second pass.
                field = (Field)poDestinationJob.Fields.FirstOrDefault(o => o.Name.Equals("OtherStoreID", StringComparison.OrdinalIgnoreCase));
                if (field != null)
                {
                    poOrder.Header.OtherStoreId = Convert.ToInt32(field.Value.ToString());
                }


                // StoreID later becomes the zero-padded prefix of the generated order number and
                // the destination store passed to the header update.
                field = (Field)poDestinationJob.Fields.FirstOrDefault(o => o.Name.Equals("StoreID", StringComparison.OrdinalIgnoreCase));
                if (field != null)
                {
                    poOrder.Header.StoreID = Convert.ToInt32(field.Value.ToString());
                }
                // The number is kept as text here and is cut to at most 14 characters when the
                // outgoing number is built.
                field = (Field)poDestinationJob.Fields.FirstOrDefault(o => o.Name.Equals("PONumber", StringComparison.OrdinalIgnoreCase));
                if (field != null)
                {
                    poOrder.Header.Number = field.Value.ToString();
                }

                // POD_Order is searched among the linked jobs of the PurchaseOrder job, not at the
                // top level of orgBo; without it, ID and RmsID stay 0.
                Job podOrderJob = poDestinationJob.LinkedJobs.FirstOrDefault(j => j.Name.Equals("POD_Order", StringComparison.OrdinalIgnoreCase));
                if (podOrderJob != null)
                {
                    field = (Field)podOrderJob.Fields.FirstOrDefault(o => o.Name.Equals("ID", StringComparison.OrdinalIgnoreCase));
                    if (field != null)
                    {
                        poOrder.Header.ID = Convert.ToInt32(field.Value.ToString());
                    }

                    // RmsID is read from ForeignFields rather than Fields, and it is later written
                    // into OtherPOId of the outgoing header job.
                    ForeignField fField = (ForeignField)podOrderJob.ForeignFields.FirstOrDefault(o => o.Name.Equals("RmsID", StringComparison.OrdinalIgnoreCase));
                    if (fField != null)
                    {
                        poOrder.Header.RmsID = Convert.ToInt32(fField.Value.ToString());
                    }
                }
            }

            // Two cases qualify: an approved Transfer that is neither received nor partially
            // received, or a Return that is received or partially received and points to another
            // store; any other combination returns without sending anything.
            if ((poOrder.Header.DocType == PurchaseOrderType.Transfer && poOrder.Header.OrderStatus == POAndTransferOrderStatus.Approved && 
                 poOrder.Header.DeliveryStatus != POAndTransferOrderDeliveryStatus.Received &&
                 poOrder.Header.DeliveryStatus != POAndTransferOrderDeliveryStatus.PartialReceived) ||
                (poOrder.Header.DocType == PurchaseOrderType.Return &&
                (poOrder.Header.DeliveryStatus == POAndTransferOrderDeliveryStatus.Received || poOrder.Header.DeliveryStatus == POAndTransferOrderDeliveryStatus.PartialReceived) && 
                 (poOrder.Header.OtherStoreId > 0 && poOrder.Header.otherPOId == 0)))
            {
                // For the Transfer case this adds the store test, so an approved, undelivered
                // Transfer whose OtherStoreId is 0 still sends nothing.
                if (poOrder.Header.OtherStoreId > 0 && poOrder.Header.otherPOId == 0)
                {
                    // isDestinationCreated is filled through ref by the header GUID lookup and
                    // then passed unchanged to every job update and to the ID-stripping rule in
                    // both passes.
                    bool isDestinationCreated = false;
                    dynamic otherOrderEntryGuidSynId = null;
                    dynamic otherOrderEntryExtGuidSyncId = null;
                    // otherStoreId stays 0 on the first pass, which means Central, and becomes
                    // OtherStoreId on the second; it is the executing-store argument for every
                    // update and the switch for all store-only steps.
                    int otherStoreId = 0;
                    int execDestinationJob = 0;
                    // Holds one tuple per POD_OrderEntry: entry ID, entry RmsID, counterpart entry
                    // GUID and counterpart entry extension GUID; it is not cleared between passes,
                    // so the second pass appends again and Find keeps returning the first-pass
                    // tuple for a key.
                    List<Tuple<int, int, object, object>> orderItemsGuidSyncId = new List<Tuple<int, int, object, object>>();
                    int storeId = poOrder.Header.StoreID;
                    // Example: StoreID 12 and Number "ABCDEFGHIJKLMNOPQ" (17 characters) give
                    // "00012_ABCDEFGHIJKLMN"; an empty Number gives "00012_".
                    string purchaseOrderNumber = storeId.ToString().PadLeft(5, '0') + "_" + poOrder.Header.Number.Substring(0, poOrder.Header.Number.Length > 14 ? 14 : poOrder.Header.Number.Length);
                    // Transfer maps to POD and Return maps to TFR; any other document type is cast
                    // straight across to OrderType.
                    OrderType poExecOrderType = poOrder.Header.DocType == PurchaseOrderType.Transfer ? OrderType.POD : poOrder.Header.DocType == PurchaseOrderType.Return ? OrderType.TFR : (OrderType)poOrder.Header.DocType;

                    // The connection is opened once and shared by every GUID lookup and job
                    // builder in both passes, and it is disposed when the using block ends.
                    using (SqlConnection sqlConnection = RHSqlConnectionHelper.CreateSqlConnection(connectionString))
                    {
                        await sqlConnection.OpenAsync();
                        using (MELDEZOServerJobGenerator bOGenerator = new MELDEZOServerJobGenerator(sqlConnection))
                        {
                            //Search GUID Syncs for Order Header and OrderExt Header from PO
                            Dictionary<string, Guid> orderHeaderSyncGuids = SyncClientHelper.GetOtherOrderSyncGuidFromPurchaseOrderExt(sqlConnection, poOrder, ref isDestinationCreated);
                            // The dictionary is indexed directly, so a missing key throws
                            // KeyNotFoundException; the header GUIDs are fetched once, so both
                            // passes use the same counterpart header identifiers.
                            dynamic otherOrderGuidSynId = orderHeaderSyncGuids["OtherOrderSyncGuid"];
                            dynamic otherOrderExtGuidSyncId = orderHeaderSyncGuids["OtherOrderExtSyncGuid"];

                            //(2) Create POD through BO System (Generator local)
                            do
                            {
                                // On pass 0 this check fails and otherStoreId stays 0; on pass 1
                                // it takes the other store's ID.
                                if (execDestinationJob > 0)
                                {
                                    otherStoreId = poOrder.Header.OtherStoreId;
                                }

                                //Send job saying to verify / create the PO in the destination store (BO Log)
                                BusinessObject outBO = orgBo.Clone() as BusinessObject;
                                // The header job is rebuilt as an insert keyed by the counterpart
                                // order GUID, with OtherStoreId passed as source and StoreID as
                                // destination, the generated number and mapped type, plus the
                                // executing store for this pass.
                                Job jb = UpdateJob_PurchaseOrderHeader(outBO, orderHeader: poOrder.Header, operation: JobOperation.Insert, newOrderId: otherOrderGuidSynId, newSourceStoreId: poOrder.Header.OtherStoreId, newDestinationStoreId: poOrder.Header.StoreID, newpoNumber: purchaseOrderNumber,
                                                                       newOrderType: poExecOrderType, executeJobDestination: otherStoreId, isDestinationCreated: isDestinationCreated);

                                //After create BO for Store - Correct reference about other store (inverted)
                                Field otherPOId = jb.Fields.FirstOrDefault(o => o.Name.Equals("OtherPOId", StringComparison.OrdinalIgnoreCase));
                                // When present, OtherPOId on the outgoing header is set to the
                                // RmsID read from POD_Order; without the field, nothing is added.
                                if (otherPOId != null)
                                {
                                    otherPOId.Value = poOrder.Header.RmsID.ToString();
                                }

                                //Delete Status fields as it won't be used
                                jb.Fields.RemoveAll(f => f.Name.Equals("Status", StringComparison.OrdinalIgnoreCase));

                                //Send job saying to verify / create the POD in the destination store (BO Log)
                                Job jbExt = UpdateJob_OrderHeaderExt(jb, orderHeader: poOrder.Header, operation: JobOperation.Insert, newRmsOrderId: otherOrderGuidSynId, newPODOrderId: otherOrderExtGuidSyncId,
                                                                     newStoreID: poOrder.Header.OtherStoreId, newpoNumber: purchaseOrderNumber, newOrderType: poExecOrderType, jobExecuteDestination: otherStoreId, isDestinationCreated: isDestinationCreated);

                                //Delete Status fields as it won't be used
                                jbExt.Fields.RemoveAll(f => new string[] { "Status", "DelStatus", "InvStatus" }.Any(x => x.Equals(f.Name, StringComparison.OrdinalIgnoreCase)));

                                //If Transfer allocates inventory in the destination store -> Receive JOB on Headquarter to allocate inventory there
                                if (poOrder.Header.DocType == PurchaseOrderType.Transfer && otherStoreId > 0 && poOrder.Header.OrderStatus == POAndTransferOrderStatus.Approved)
                                {
                                    // Only on the store pass of an approved Transfer: a header
                                    // extension job built from the counterpart extension GUID is
                                    // appended to the header job's linked jobs.
                                    jb.LinkedJobs.Add(GetJob_POD_OrderExt(JobOperation.Insert, poOrder, sqlConnection, otherOrderExtGuidSyncId));
                                }

                                // Reset on every pass so the loops below only see entries
                                // collected from this pass's extension job.
                                poOrder.OrderItemsInfo = new List<EntryInfo>();
                                //Use the Return of POD_OrderEntry jobs from the source store to assume the job inserted on destination store with proper Ids
                                foreach (Job orderEntry in jbExt.LinkedJobs)
                                {
                                    // Only POD_OrderEntry jobs linked to the extension job produce
                                    // EntryInfo records; other linked jobs are skipped here.
                                    if (orderEntry.Name.Equals("POD_OrderEntry", StringComparison.OrdinalIgnoreCase))
                                    {
                                        int poEntryId = 0;
                                        Field field = (Field)orderEntry.Fields.
                                                                FirstOrDefault(o => o.Name.Equals("ID", StringComparison.OrdinalIgnoreCase));
                                        if (field != null)
                                        {
                                            // Convert.ToInt32 on an object returns 0 for null, so
                                            // a missing field and a null value both leave the ID
                                            // at 0.
                                            poEntryId = Convert.ToInt32(field.Value);
                                        }

                                        int poRMSEntryId = 0;
                                        ForeignField fField = (ForeignField)orderEntry.ForeignFields.
                                                                FirstOrDefault(o => o.Name.Equals("RmsID", StringComparison.OrdinalIgnoreCase));
                                        if (fField != null)
                                        {
                                            // This RmsID is the key the PurchaseOrderEntry loop
                                            // below matches against its own ID field.
                                            poRMSEntryId = Convert.ToInt32(fField.Value);
                                        }

                                        int poEntryType = 0;
                                        field = (Field)orderEntry.Fields.
                                                                FirstOrDefault(o => o.Name.Equals("EntryType", StringComparison.OrdinalIgnoreCase));
                                        if (field != null)
                                        {
                                            poEntryType = Convert.ToInt32(field.Value);
                                        }

                                        int poStoreId = 0;
                                        field = (Field)orderEntry.Fields.
                                                                FirstOrDefault(o => o.Name.Equals("StoreID", StringComparison.OrdinalIgnoreCase));
                                        if (field != null)
                                        {
                                            poStoreId = Convert.ToInt32(field.Value);
                                        }

                                        double poQtyCurrentReceived = 0;
                                        field = (Field)orderEntry.Fields.
                                                                FirstOrDefault(o => o.Name.Equals("Quantity", StringComparison.OrdinalIgnoreCase));
                                        if (field != null)
                                        {
                                            // The entry Quantity is kept as QtyCurrentReceived and
                                            // later replaces the ordered quantity when the order
                                            // is received or partially received.
                                            poQtyCurrentReceived = Convert.ToDouble(field.Value);
                                        }

                                        int poOrderID = 0;
                                        ForeignField fieldForeign = (ForeignField)orderEntry.ForeignFields.
                                                                FirstOrDefault(o => o.Name.Equals("OrderID", StringComparison.OrdinalIgnoreCase));
                                        if (fieldForeign != null)
                                        {
                                            poOrderID = Convert.ToInt32(fieldForeign.Value);
                                        }

                                        EntryInfo entryInfo = new EntryInfo()
                                        {
                                            ID = poEntryId,
                                            RmsID = poRMSEntryId,
                                            EntryType = (OrderEntryType)poEntryType,
                                            StoreID = poStoreId,
                                            QtyCurrentReceived = poQtyCurrentReceived,
                                            OrderID = poOrderID
                                        };

                                        poOrder.OrderItemsInfo.Add(entryInfo);

                                        // Counterpart entry GUIDs are looked up per entry over the
                                        // shared connection; the result is indexed directly, so a
                                        // missing key throws.
                                        Dictionary<string, Guid> orderEntryIds = SyncClientHelper.GetOtherOrderEntrySyncGuidFromPurchaseOrderEntryExt(sqlConnection, entryInfo, poOrder, false);
                                        otherOrderEntryGuidSynId = orderEntryIds["OtherOrderEntrySyncGuid"];
                                        otherOrderEntryExtGuidSyncId = orderEntryIds["OtherOrderEntryExtSyncGuid"];

                                        // The tuple lets the two loops below recover the GUIDs for
                                        // an entry without repeating the database lookup.
                                        orderItemsGuidSyncId.Add(new Tuple<int, int, object, object>(poEntryId, poRMSEntryId, otherOrderEntryGuidSynId, otherOrderEntryExtGuidSyncId));
                                    }
                                }

                                //Use the Return of POD_OrderEntry jobs from the source store to assume the job inserted on destination store with proper Ids
                                foreach (Job orderEntry in jb.LinkedJobs)
                                {
                                    // This loop walks the entry jobs of the header job and matches
                                    // them to the POD entries gathered above.
                                    if (orderEntry.Name.Equals("PurchaseOrderEntry", StringComparison.OrdinalIgnoreCase))
                                    {
                                        Job poeJob = orderEntry;
                                        // The name test here is exact and case-sensitive, unlike
                                        // the other lookups; a missing ID field converts to 0 and
                                        // then matches the first entry whose RmsID is 0.
                                        Field ID = (Field)poeJob.Fields.FirstOrDefault(f => f.Name == "ID");
                                        // A PurchaseOrderEntry is paired with the POD entry whose
                                        // RmsID equals its own ID; with no match the job is left
                                        // unchanged.
                                        EntryInfo poEntry = poOrder.OrderItemsInfo.Find(i => i.RmsID == Convert.ToInt32(ID?.Value));

                                        if (poEntry != null)
                                        {
                                            // Each EntryInfo was added together with a tuple
                                            // carrying the same ID and RmsID, so this Find
                                            // succeeds; with duplicate pairs the first tuple wins.
                                            var tuple = orderItemsGuidSyncId.Find(tuple => tuple.Item1 == poEntry.ID && tuple.Item2 == poEntry.RmsID);
                                            otherOrderEntryGuidSynId = tuple.Item3;
                                            otherOrderEntryExtGuidSyncId = tuple.Item4;

                                            // RmsOrderID is reset first so it is 0 unless the job
                                            // carries a PurchaseOrderID foreign field.
                                            poEntry.RmsOrderID = 0;
                                            ForeignField poRMSEntryId = (ForeignField)poeJob.ForeignFields.
                                                                    FirstOrDefault(o => o.Name.Equals("PurchaseOrderID", StringComparison.OrdinalIgnoreCase));
                                            if (poRMSEntryId != null)
                                            {
                                                poEntry.RmsOrderID = Convert.ToInt32(poRMSEntryId.Value);
                                            }

                                            // The entry job is rewritten as an insert for the
                                            // other store, tied to the counterpart order GUID and
                                            // the counterpart entry GUID for this entry.
                                            UpdateJob_PurchaseOrderEntry(poeJob, poEntry, JobOperation.Insert, poOrder.Header.OtherStoreId, otherOrderGuidSynId, otherOrderEntryGuidSynId, jobExecuteDestination: otherStoreId, isDestinationCreated: isDestinationCreated);

                                            //Delete QuantityReceived and QuantityReceivedToDate Fields as it won't be used
                                            string[] poe_fieldsToBeRemoved = { "QuantityReceived", "LastQuantityReceived", "QuantityReceivedToDate" };
                                            // Removal matches names case-insensitively and drops
                                            // every match, not just the first.
                                            poeJob.Fields.RemoveAll(f => poe_fieldsToBeRemoved.Any(x => x.Equals(f.Name, StringComparison.OrdinalIgnoreCase)));

                                            //Delete QuantityOrdered Fields as it won't be used on Central Office - Otherwise it will receive the quantity twice
                                            if (poOrder.Header.DeliveryStatus == POAndTransferOrderDeliveryStatus.Received ||
                                                poOrder.Header.DeliveryStatus == POAndTransferOrderDeliveryStatus.PartialReceived) 
                                            {
                                                // Received uses the entry quantity as is;
                                                // PartialReceived clamps negatives to 0. Example:
                                                // PartialReceived with -3 gives 0 and the field is
                                                // dropped, while Received with 5 sends "5".
                                                double entryQtd = poOrder.Header.DeliveryStatus == POAndTransferOrderDeliveryStatus.Received ? poEntry.QtyCurrentReceived 
                                                                  : (poEntry.QtyCurrentReceived > 0 ? poEntry.QtyCurrentReceived : 0);

                                                Field poe_fieldsToBeChanged = (Field)poeJob.Fields.FirstOrDefault(f => f.Name == "QuantityOrdered");
                                                if (poe_fieldsToBeChanged is not null) 
                                                {
                                                    // A zero quantity removes QuantityOrdered entirely
                                                    // instead of sending it as 0.
                                                    if (entryQtd == 0)
                                                    {
                                                        poeJob.Fields.Remove(poe_fieldsToBeChanged);
                                                    }
                                                    else
                                                    {
                                                        poe_fieldsToBeChanged.Value = entryQtd.ToString();
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }

                                // This third loop rewrites the POD entry jobs themselves, now that
                                // OrderItemsInfo is complete for this pass.
                                foreach (Job orderEntry in jbExt.LinkedJobs)
                                {
                                    if (orderEntry.Name.Equals("POD_OrderEntry", StringComparison.OrdinalIgnoreCase))
                                    {
                                        Job podeJob = orderEntry;
                                        Field ID = (Field)podeJob.Fields.FirstOrDefault(f => f.Name == "ID");
                                        // Here the match is on the entry's own ID rather than
                                        // RmsID; a missing ID field converts to 0.
                                        EntryInfo poEntry = poOrder.OrderItemsInfo.Find(i => i.ID == Convert.ToInt32(ID?.Value));

                                        if (poEntry != null)
                                        {
                                            // Freight entries and entries without a positive RmsID
                                            // take the else branch, which sends no counterpart
                                            // order entry reference.
                                            if (poEntry.EntryType != OrderEntryType.Freight && poEntry.RmsID > 0)
                                            {
                                                // The tuple is found by entry ID alone, so with
                                                // repeated IDs the first stored tuple is used.
                                                var entryTuple = orderItemsGuidSyncId.Find(tuple => tuple.Item1 == poEntry.ID);
                                                otherOrderEntryGuidSynId = entryTuple.Item3;
                                                otherOrderEntryExtGuidSyncId = entryTuple.Item4;

                                                // The POD entry is rewritten as an insert carrying
                                                // the counterpart entry extension GUID, the
                                                // counterpart entry GUID and the counterpart order
                                                // extension GUID for the other store.
                                                UpdateJob_POD_OrderEntry(podeJob, orderEntry: poEntry, operation: JobOperation.Insert, new_podOrderEntryId: otherOrderEntryExtGuidSyncId, newOrderEntryId: otherOrderEntryGuidSynId, new_podOrderId: otherOrderExtGuidSyncId, newStoreID: poOrder.Header.OtherStoreId, jobExecuteDestination: otherStoreId, isDestinationCreated: isDestinationCreated);

                                                //Delete QtyReceived Fields as it won't be used
                                                podeJob.Fields.RemoveAll(f => f.Name.Equals("QtyReceived", StringComparison.OrdinalIgnoreCase));

                                                //Delete Quantity Fields as it won't be used on Central Office - Otherwise it will receive the quantity twice
                                                if (poOrder.Header.DeliveryStatus == POAndTransferOrderDeliveryStatus.Received ||
                                                    poOrder.Header.DeliveryStatus == POAndTransferOrderDeliveryStatus.PartialReceived)
                                                {
                                                    // Same rule as for QuantityOrdered above: Received
                                                    // keeps the value, PartialReceived clamps negatives
                                                    // to 0, and 0 removes the field.
                                                    double entryQtd = poOrder.Header.DeliveryStatus == POAndTransferOrderDeliveryStatus.Received ? poEntry.QtyCurrentReceived
                                                                      : (poEntry.QtyCurrentReceived > 0 ? poEntry.QtyCurrentReceived : 0);

                                                    Field pod_fieldsToBeChanged = (Field)podeJob.Fields.FirstOrDefault(f => f.Name == "Quantity");
                                                    if (pod_fieldsToBeChanged is not null)
                                                    {
                                                        if (entryQtd == 0)
                                                        {
                                                            podeJob.Fields.Remove(pod_fieldsToBeChanged);
                                                        }
                                                        else
                                                        {
                                                            pod_fieldsToBeChanged.Value = entryQtd.ToString();
                                                        }
                                                    }
                                                }

                                                //Update Inventory when it's a TRANSFER and Destination Store is different than the original PO
                                                if (poOrder.Header.DocType == PurchaseOrderType.Transfer && otherStoreId > 0 && poOrder.Header.OrderStatus == POAndTransferOrderStatus.Approved)
                                                {
                                                    // On the store pass of an approved Transfer, one
                                                    // entry extension job per matched non-freight entry
                                                    // is appended to the header job's linked jobs.
                                                    jb.LinkedJobs.Add(GetJob_POD_OrderEntryExt(JobOperation.Insert, poOrder, poEntry, sqlConnection, otherOrderEntryExtGuidSyncId));
                                                }
                                            }
                                            else
                                            {
                                                // Freight or unlinked entries carry only the
                                                // counterpart extension GUID, and 0 is passed as the
                                                // order entry reference.
                                                otherOrderEntryExtGuidSyncId = orderItemsGuidSyncId.Find(tuple => tuple.Item1 == poEntry.ID).Item4;

                                                UpdateJob_POD_OrderEntry(podeJob, orderEntry: poEntry, operation: JobOperation.Insert, new_podOrderEntryId: otherOrderEntryExtGuidSyncId, newOrderEntryId: 0, new_podOrderId: otherOrderExtGuidSyncId, newStoreID: poOrder.Header.OtherStoreId, jobExecuteDestination: otherStoreId, isDestinationCreated: isDestinationCreated);
                                            }
                                        }
                                    }
                                }

                                //If Destination Store is diferent of the origin, doesn't send back jobs telling what was the secondary store Id
                                if (otherStoreId > 0)
                                {
                                    // Only on the store pass: top-level jobs lose their "ID"
                                    // fields unless the type is POD and the destination does not
                                    // exist yet, while their direct linked jobs always lose them;
                                    // jobs nested deeper are untouched.
                                    foreach (Job b in outBO.Jobs)
                                    {
                                        if (poExecOrderType != OrderType.POD || isDestinationCreated)
                                        {
                                            // The name test is exact and case-sensitive, so a
                                            // field named "Id" or "id" survives.
                                            b.Fields.RemoveAll(f => f.Name == "ID");
                                        }

                                        foreach (Job lJob in b.LinkedJobs)
                                        {
                                            lJob.Fields.RemoveAll(f => f.Name == "ID");
                                        }
                                    }
                                }

                                //Sends to destination store
                                Destination jobDestination = Destination.Central;
                                // On the first pass the object keeps Destination.Central and its
                                // cloned module, name, group and destination values.
                                if (otherStoreId != 0)
                                {
                                    jobDestination = new Destination(otherStoreId);
                                    outBO.ModuleName = "MELDADEX SyncHelper Extension - Store Side";
                                    // The name is the generated order number, a slash, then the
                                    // integer value of the mapped order type.
                                    outBO.Name = String.Format("{0}/{1}", purchaseOrderNumber, Convert.ToInt32(poExecOrderType));
                                    // Each store send gets its own group with a new Guid and a
                                    // single package, and feedback is routed to the store-side
                                    // module name for that destination.
                                    outBO.Group = new BusinessObjectGroup
                                    {
                                        Id = Guid.NewGuid(),
                                        Name = "MELDADEX SyncHelper Transfer - Send Job",
                                        TotalGroupPackages = 1,
                                        FeedbackPath = BusinessObjectGroup.BuildFeedbackPath(jobDestination, Guid.Empty, "MELDADEX SyncHelper Extension - Store Side")
                                    };
                                    // The object records its target store as text as well as being
                                    // queued for that destination.
                                    outBO.Destination = jobDestination.ToString(); //Store Destination
                                }

                                // The add is awaited inside the loop, so the Central pass finishes
                                // queueing before the store pass builds its clone.
                                await MELDADEXFlashBridge.Instance.AddJobToHolder(outBO, jobDestination);

                            } while (++execDestinationJob < 2);
                        }
                    }
                }
            }
        }
    }
}
