/*
 * Reacts to feedback about a purchase or transfer order group by reloading that order and
 * mirroring it to the partner store named in its OtherStoreID. A PO is read together with its
 * POD_Order row, then handled by transfer direction. The handler can update a linked worksheet,
 * build a "matching" order for the partner store (store and ID swapped, type flipped, number
 * prefixed), copy costs onto an existing partner order, or copy serial numbers across. Every
 * outgoing change is built by a job generator from an XML rule file and queued through the hub
 * proxy. Group jobs carry a serialized POGroupData, which is the same shape the feedback handler
 * deserializes.
 */
using System.Composition;
using Newtonsoft.Json;
using MELDADEX.Central.Communication.Generators;
using MELDADEX.Central.Communication.Helpers;
using MELDADEX.Communication.Core.Helpers;
using MELDADEX.Communication.Core.Models;
using MELDADEX.Communication.Core.Models.Enums;
using MELDADEX.Communication.Flash.Components.BaseClasses;
using MELDADEX.Communication.Flash.Components.Services.Extensions;
using MELDADEX.Communication.Flash.Models.DTOPackages;
using MELDADEX.Framework.Helpers;
using MELDEZO.Communication.Extension.InterStoreTransfer.Common.Enums;
using MELDEZO.Communication.Extension.InterStoreTransfer.Common.Models;


namespace MELDEZO.Communication.Extension.InterStoreTransfer.Central
{
    /// <summary>
    /// Exported through System.Composition under the background-extension contract, so the host
    /// discovers this class by composition rather than by a direct reference.
    /// </summary>
    [Export(typeof(IRMHFlashBackgroundExtension))]
    public class MELDEZOCentralInterStoreTransferExtension : MELDADEXFlashBackgroundExtensionBase
    {
        #region Override

        /// <summary>
        /// Serves both as Name and as the target of every feedback path built below, so changing it
        /// changes which extension the group feedback is addressed to.
        /// </summary>
        public static readonly string InterStoreTransferModuleName = "MELDEZO Inter Store Transfer Extension";

        public override string Name
        {
            get
            {
                return InterStoreTransferModuleName;
            }
        }

        /// <summary>
        /// Placeholder {0} takes the escaped PO number and {1} the store ID. Because of the inner
        /// join, a PO with no POD_Order row of the same number and store returns nothing, and
        /// feedback for it is ignored. The POD_Order ID is aliased to POD_OrderID so it maps onto
        /// PurchaseOrderLite.
        /// </summary>
        private const string SelectPOQuery = @"
            SELECT  [PurchaseOrder].[ID],
                    [PurchaseOrder].[PONumber],
                    [PurchaseOrder].[StoreID],
                    [PurchaseOrder].[OtherStoreID],
                    [PurchaseOrder].[OtherPOId],
                    [PurchaseOrder].[POType],
                    [PurchaseOrder].[Status],
                    [PurchaseOrder].[SyncGuid],
                    [PurchaseOrder].[WorksheetID],
                    [POD_Order].[DelStatus],
                    [POD_Order].[ID] AS [POD_OrderID]
            FROM            [PurchaseOrder] WITH(NOLOCK)
                INNER JOIN  [POD_Order] WITH(NOLOCK)
                ON          [PurchaseOrder].[PONumber] = [POD_Order].[Number] AND [PurchaseOrder].[StoreID] = [POD_Order].[StoreID]
            WHERE [PurchaseOrder].[PONumber] ='{0}' AND [PurchaseOrder].[StoreID] ='{1}'";

        public override Guid ExtensionGuid { get; } = new Guid("{D8DEF34B-EAAA-4596-9211-19113FFE4C4F}");

        /// <summary>
        /// Rule files are resolved from a RuleFiles folder beside the executing assembly, not from
        /// the working directory.
        /// </summary>
        private static readonly string RuleFolder = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location) + $@"\RuleFiles\";
        private static readonly string CentralPurchaseOrderRuleFile = Path.Combine(RuleFolder, "CentralPurchaseOrder.xml");
        private static readonly string StorePurchaseOrderRuleFile = Path.Combine(RuleFolder, "StorePurchaseOrder.xml");
        private static readonly string PurchaseOrderUpdateCost = Path.Combine(RuleFolder, "PurchaseOrderUpdateCost.xml");
        private static readonly string PurchaseOrderUpdateSerialNumber = Path.Combine(RuleFolder, "PurchaseOrderUpdateSerialNumber.xml");

        /// <summary>
        /// Periodic execution has nothing to do; in this class all work starts from
        /// OnFeedbackBoGroupStatus.
        /// </summary>
        protected override Task OnExecuteAsync()
        {
            return Task.CompletedTask;
        }

        // Feedback PO
        protected override void OnFeedbackBoGroupStatus(RMHDTOFeedbackBoGroupStatusPackage package)
        {
            try
            {
                // The base handler runs first, before this extension reads the package.
                base.OnFeedbackBoGroupStatus(package);

                // Data is expected to be the POGroupData that the build methods below serialize
                // into a job group.
                POGroupData? groupData = JsonConvert.DeserializeObject<POGroupData>(package?.Data);

                // Feedback without a PO number is dropped silently.
                if (groupData == null || string.IsNullOrWhiteSpace(groupData.PONumber)) return;

                // The async query is run synchronously because this override is void. Only the
                // first matching row is used.
                var po = AsyncHelper.RunSync(async () => await DataHelpers.Map<PurchaseOrderLite>(this.ConnectionString, string.Format(SelectPOQuery, EscapeSqlValue(groupData.PONumber), groupData.StoreId)))?.FirstOrDefault();

                if (po != null)
                {
                    AsyncHelper.RunSync(async () => await this.ProcessPo(po));
                }
            }
            catch (Exception ex)
            {
                // Every failure is logged and swallowed, so a bad package never propagates out of
                // the feedback callback.
                this.Logger.Error(ex);
            }
        }

        /// <summary>
        /// Retries the creation of the partner order up to five times. Trace: countRetry starts at
        /// 1 and is incremented before each attempt, so attempts run with counts 2 through 6.
        /// Failures at counts 2 to 5 log a retry and wait 5000 ms. A failure at count 6 logs the
        /// error and the final "failed" message. Each attempt also waits its own 1000 ms first.
        /// </summary>
        async Task BuildMatchingPOHaveRetry(PurchaseOrderLite po, bool resetQty)
        {
            var valueHolder = new ValueHolder();
            // The callee sets this flag to true just before it queues the store job. A failure
            // after that point therefore ends the loop instead of retrying.
            valueHolder.GenerateMatchingTiToSuccess = false;

            var countRetry = 1;
            var maxCountRetry = 5;
            var retryInterval = 5000;

            // The loop stops at the first attempt that reached the flag, or after the fifth
            // attempt.
            while (!valueHolder.GenerateMatchingTiToSuccess && countRetry <= maxCountRetry)
            {
                countRetry++;

                try
                {
                    await BuildBOWithoutOtherPOForCreatingMatching(po, resetQty, valueHolder);
                }
                catch (Exception ex)
                {
                    // A retry is still allowed here, so the exception is reduced to an info line
                    // and the loop continues after the delay.
                    if (!valueHolder.GenerateMatchingTiToSuccess && countRetry <= maxCountRetry)
                    {
                        var defaultFeedbackPath = $"PurchaseAndTransferOrders - Retry create matching PO for Store (PO Number: {po.PONumber}, StoreID: {po.StoreID})";
                        this.Logger.Info($"{defaultFeedbackPath}");

                        await Task.Delay(retryInterval);
                    }
                    else
                    {
                        this.Logger.Error(ex.Message);

                        // With the flag already set and attempts left, only the error message is
                        // logged and the loop exits on its condition.
                        if (!valueHolder.GenerateMatchingTiToSuccess || countRetry > maxCountRetry)
                        {
                            var defaultFeedbackPath = $"PurchaseAndTransferOrders - Create matching PO for Store (PO Number: {po.PONumber}, StoreID: {po.StoreID}) failed";
                            this.Logger.Info($"{defaultFeedbackPath}");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Orders that have no partner store are never mirrored. Types other than the two transfer
        /// directions fall through untouched.
        /// </summary>
        private async Task ProcessPo(PurchaseOrderLite po)
        {
            if (po.OtherStoreID <= 0) return;

            switch (po.POType)
            {
                case PurchaseOrderType.TransferIn:
                    await this.ProcessTransferIn(po);

                    // This is a second chance at creation after the direction-specific handling,
                    // with quantities reset. It runs only when the snapshot still has no OtherPOId
                    // and is past New, and no row exists at the partner store under the derived
                    // number. Example: PONumber "TR1001" in store 12 is looked up as
                    // "00012_TR1001" in store OtherStoreID. A null scalar means that row is
                    // absent.
                    if (po.OtherPOId == 0 && po.Status != POAndTransferOrderStatus.New && AsyncHelper.RunSync(async () => await DataHelpers.ExecuteScalarAsync(this.ConnectionString, string.Format("SELECT 1 WHERE EXISTS(SELECT 1 FROM [PurchaseOrder]  WITH (NOLOCK) WHERE [PONumber] = '{0}' AND [StoreID] = '{1}')", EscapeSqlValue(GetNewOrderNumber(po.PONumber, po.StoreID)), po.OtherStoreID))) == null)
                    {
                        await BuildMatchingPOHaveRetry(po, true);
                    }
                    break;
                case PurchaseOrderType.TransferOut:
                    await this.ProcessTransferOut(po);

                    // Same fallback as the TransferIn case, using the same derived number and
                    // partner-store lookup.
                    if (po.OtherPOId == 0 && po.Status != POAndTransferOrderStatus.New && AsyncHelper.RunSync(async () => await DataHelpers.ExecuteScalarAsync(this.ConnectionString, string.Format("SELECT 1 WHERE EXISTS(SELECT 1 FROM [PurchaseOrder] WITH (NOLOCK) WHERE [PONumber] = '{0}' AND [StoreID] = '{1}')", EscapeSqlValue(GetNewOrderNumber(po.PONumber, po.StoreID)), po.OtherStoreID))) == null)
                    {
                        await BuildMatchingPOHaveRetry(po, true);
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Order of steps: the worksheet is updated first. A delivered order then only gets its
        /// serial numbers copied. Otherwise a partner order is built only when none is linked yet
        /// and the order is Sent.
        /// </summary>
        private async Task ProcessTransferIn(PurchaseOrderLite po)
        {
            if (po.WorksheetID > 0)
            {
                await this.UpdateWorksheet330StatusAsync(po);
            }

            if (po.DelStatus == POAndTransferOrderDeliveryStatus.Fulfilled || po.DelStatus == POAndTransferOrderDeliveryStatus.PartiallyFulfilled)
            {
                // A fulfilled or partially fulfilled transfer-in has its serial numbers pushed to
                // the partner order, and no creation is attempted.
                this.SyncSerialNumberToOtherPO(po);

                return;
            }

            if (po.OtherPOId != 0) return;

            if (po.Status != POAndTransferOrderStatus.Sent) return;

            await BuildMatchingPOHaveRetry(po, false);
        }

        /// <summary>
        /// Without a linked partner order, this behaves like the transfer-in path minus the
        /// worksheet step. With a linked order, it only acts once delivery has started: it copies
        /// costs first and then serials.
        /// </summary>
        private async Task ProcessTransferOut(PurchaseOrderLite po)
        {
            if (po.OtherPOId == 0)
            {
                if (po.DelStatus == POAndTransferOrderDeliveryStatus.Fulfilled || po.DelStatus == POAndTransferOrderDeliveryStatus.PartiallyFulfilled)
                {
                    this.SyncSerialNumberToOtherPO(po);

                    return;
                }

                if (po.Status != POAndTransferOrderStatus.Sent) return;

                await BuildMatchingPOHaveRetry(po, false);
            }
            else
            {
                // An undelivered order that already has a partner needs no action.
                if (po.DelStatus != POAndTransferOrderDeliveryStatus.Fulfilled && po.DelStatus != POAndTransferOrderDeliveryStatus.PartiallyFulfilled) return;

                await this.UpdateMatchingTOCost(po);
                this.SyncSerialNumberToOtherPO(po);
            }
        }

        /// <summary>
        /// Only a Completed order touches the worksheet. A linked order updates both the per-store
        /// worksheet row and the worksheet in one batch. An unlinked order updates only the
        /// worksheet, with a different status value.
        /// </summary>
        private async Task UpdateWorksheet330StatusAsync(PurchaseOrderLite po)
        {
            if (po.Status != POAndTransferOrderStatus.Completed) return;

            using (var conn = new System.Data.SqlClient.SqlConnection(this.ConnectionString))
            {
                await conn.OpenAsync();

                if (po.OtherPOId != 0)
                {
                    await DataHelpers.ExecuteNonQueryAsync(conn, @$"
                        UPDATE [WorksheetStore] SET [Status] = 4, [DateProcessed] = GETDATE()
                            WHERE [StoreID] = '{po.StoreID}' AND [WorksheetID] = '{po.WorksheetID}';
                        UPDATE [Worksheet] SET [Status] = 4
                            WHERE [ID] = '{po.WorksheetID}';");
                }
                else
                {
                    await DataHelpers.ExecuteNonQueryAsync(conn, @$"
                        UPDATE [Worksheet] SET [Status] = 3
                            WHERE [ID] = '{po.WorksheetID}';");
                }
            }
        }

        /// <summary>
        /// Builds the partner-store job the same way as the retrying variant below, but sets no
        /// success flag and queues no central job.
        /// </summary>
        private async Task BuildBOWithoutOtherPO(PurchaseOrderLite currentPO,bool resetQty)
        {
            using (var conn = new System.Data.SqlClient.SqlConnection(this.ConnectionString))
            {
                await conn.OpenAsync();

                var po = await this.LoadPOFromDatabase(conn, currentPO.PONumber, currentPO.StoreID);

                // Quantities are computed before conversion. CalculateQuantityReceive tests
                // DocType and DelStatus, and ConvertToMatchingPO flips the type and resets the
                // delivery status to New.
                this.CalculateQuantityReceive(po, resetQty);
                this.ConvertToMatchingPO(po);

                // The generator receives the header first, then its entries, then the POD_Order
                // and its entries when present.
                var parameters = new List<object>() { po };

                using (MELDEZOServerJobGenerator generator = new MELDEZOServerJobGenerator(conn))
                {
                    var foreignKeys = generator.ForeignKeyHolder;
                    // After conversion these IDs are negative and the SyncGuids are new. Each is
                    // registered so the generated job can reference the row by sync guid. The PO
                    // number is registered against itself.
                    foreignKeys.SetForeignKey("PurchaseOrder", "ID", po.ID.ToString(), po.SyncGuid);
                    foreignKeys.SetForeignKey("PurchaseOrder", "PONumber", po.PONumber, po.PONumber);

                    parameters.AddRange(po.Entries);
                    foreach (PurchaseOrderEntry entry in po.Entries)
                    {
                        foreignKeys.SetForeignKey("PurchaseOrderEntry", "ID", entry.ID.ToString(), entry.SyncGuid);
                    }

                    if (po.POD_Order != null)
                    {
                        parameters.Add(po.POD_Order);
                        parameters.AddRange(po.POD_Order.Entries);

                        foreignKeys.SetForeignKey("POD_Order", "ID", po.POD_Order.ID.ToString(), po.POD_Order.SyncGuid);
                    }
                    // Uses the store-side rule file with an Added operation, sourced from this
                    // context's current destination.
                    BusinessObject job = generator.GenerateJob(
                        StorePurchaseOrderRuleFile,
                        JobOperation.Added,
                        this.FlashContext.CurrentDestination,
                        parameters.ToArray());

                    job.Name = $"PurchaseAndTransferOrders - Create Matching PO for Store (PO Number: {po.PONumber})";

                    var groupData = new POGroupData()
                    {
                        PONumber = po.PONumber,
                        StoreId=po.StoreID
                    };

                    // After conversion, PONumber and StoreID are the partner's values, for example
                    // "00012_TR1001" and store 7. Feedback for this group therefore reloads the
                    // partner order at the partner store.
                    job.Group = new BusinessObjectGroup()
                    {
                        Id = SyncGuidHelpers.GenerateSyncGuid((int)Destination.Central),
                        Name = $"Purchase And Transfer Orders (Number: {po.PONumber})",
                        TotalGroupPackages = 1,
                        WaitForAllPackages = false,
                        FeedbackPath = BusinessObjectGroup.BuildFeedbackPath(new Destination(currentPO.OtherStoreID), Guid.Empty, $"{InterStoreTransferModuleName}"),
                        Data = JsonConvert.SerializeObject(groupData)
                    };

                    // The job is queued for the partner store, not for the central destination.
                    await this.HubProxy.AddJobToHolder(job, SyncGuidHelpers.GenerateSyncGuid((int)Destination.Central), new Destination(currentPO.OtherStoreID));
                }
            }
        }

        /// <summary>
        /// Has two outputs. It sends an Added job that creates the partner order at OtherStoreID,
        /// then a Modified job from the central rule file, sent to the central destination with the
        /// same converted objects.
        /// </summary>
        private async Task BuildBOWithoutOtherPOForCreatingMatching(PurchaseOrderLite currentPO, bool resetQty, ValueHolder valueHolder)
        {
            // Every attempt, including retries, waits a second before reading the order.
            await Task.Delay(1000);
            using (var conn = new System.Data.SqlClient.SqlConnection(this.ConnectionString))
            {
                await conn.OpenAsync();

                var po = await this.LoadPOFromDatabase(conn, currentPO.PONumber, currentPO.StoreID);

                this.CalculateQuantityReceive(po, resetQty);
                this.ConvertToMatchingPO(po);

                var parameters = new List<object>() { po };

                using (MELDEZOServerJobGenerator generator = new MELDEZOServerJobGenerator(conn))
                {
                    var foreignKeys = generator.ForeignKeyHolder;
                    foreignKeys.SetForeignKey("PurchaseOrder", "ID", po.ID.ToString(), po.SyncGuid);
                    foreignKeys.SetForeignKey("PurchaseOrder", "PONumber", po.PONumber, po.PONumber);

                    parameters.AddRange(po.Entries);
                    foreach (PurchaseOrderEntry entry in po.Entries)
                    {
                        foreignKeys.SetForeignKey("PurchaseOrderEntry", "ID", entry.ID.ToString(), entry.SyncGuid);
                    }

                    if (po.POD_Order != null)
                    {
                        parameters.Add(po.POD_Order);
                        parameters.AddRange(po.POD_Order.Entries);

                        foreignKeys.SetForeignKey("POD_Order", "ID", po.POD_Order.ID.ToString(), po.POD_Order.SyncGuid);
                    }
                    BusinessObject job = generator.GenerateJob(
                        StorePurchaseOrderRuleFile,
                        JobOperation.Added,
                        this.FlashContext.CurrentDestination,
                        parameters.ToArray());

                    job.Name = $"PurchaseAndTransferOrders - Create Matching PO for Store (PO Number: {po.PONumber})";

                    var groupData = new POGroupData()
                    {
                        PONumber = po.PONumber,
                        StoreId = po.StoreID
                    };

                    job.Group = new BusinessObjectGroup()
                    {
                        Id = SyncGuidHelpers.GenerateSyncGuid((int)Destination.Central),
                        Name = $"Purchase And Transfer Orders (Number: {po.PONumber})",
                        TotalGroupPackages = 1,
                        WaitForAllPackages = false,
                        FeedbackPath = BusinessObjectGroup.BuildFeedbackPath(new Destination(currentPO.OtherStoreID), Guid.Empty, $"{InterStoreTransferModuleName}"),
                        Data = JsonConvert.SerializeObject(groupData)
                    };

                    // Success is recorded before queuing. From here on, an exception is logged by
                    // the caller but no longer retried.
                    valueHolder.GenerateMatchingTiToSuccess = true;
                    await this.HubProxy.AddJobToHolder(job, SyncGuidHelpers.GenerateSyncGuid((int)Destination.Central), new Destination(currentPO.OtherStoreID));
                }

                // A fresh generator is used, so the foreign keys registered above do not carry
                // over into this job.
                using (MELDEZOServerJobGenerator generator = new MELDEZOServerJobGenerator(conn))
                {
                    var job = generator.GenerateJob(
                        CentralPurchaseOrderRuleFile,
                        JobOperation.Modified,
                        new Destination(currentPO.StoreID),
                        parameters.ToArray());

                    job.Name = $"PurchaseAndTransferOrders - Create Matching PO for Central (PO Number: {currentPO.PONumber})";

                    await this.HubProxy.AddJobToHolder(job, SyncGuidHelpers.GenerateSyncGuid((int)Destination.Central), Destination.Central);
                }
            }
        }

        /// <summary>
        /// Copies pricing from the current order onto its linked partner order in the database,
        /// then ships the refreshed partner POD_Order to the partner store. It exits quietly when
        /// either the partner PO or its POD_Order is missing.
        /// </summary>
        private async Task UpdateMatchingTOCost(PurchaseOrderLite currentPO)
        {
            using (var conn = new System.Data.SqlClient.SqlConnection(this.ConnectionString))
            {
                await conn.OpenAsync();

                // The partner PO is found through the OtherPOID stored on the current order's row,
                // not through the derived order number.
                var po = (await DataHelpers.Map<PurchaseOrder>(conn, $"SELECT TOP(1) * FROM [PurchaseOrder] WITH(NOLOCK) WHERE [ID] = (SELECT TOP(1) [OtherPOID] FROM [PurchaseOrder] WITH(NOLOCK) WHERE [PONumber] ='{EscapeSqlValue(currentPO.PONumber)}' AND [StoreID] = '{currentPO.StoreID}')"))?.FirstOrDefault();
                if (po == null)
                {
                    return;
                }

                po.POD_Order = (await DataHelpers.Map<POD_Order>(conn, $"SELECT TOP(1) * FROM [POD_Order] WITH(NOLOCK) WHERE [Number] ='{EscapeSqlValue(po.PONumber)}' AND [StoreID] = '{po.StoreID}'"))?.FirstOrDefault();
                if (po.POD_Order == null)
                {
                    return;
                }

                // In these updates, A is the partner row and B is the current order's row.
                // Entry-level unit cost and line discount are matched on EntryID. Partner entries
                // with no counterpart keep their values.
                var query = string.Format(
                    @"
                    UPDATE  A SET A.[UnitCost] = B.[UnitCost], A.[LineDiscRate] = B.[LineDiscRate]
                    FROM    [POD_OrderEntry] A, [POD_OrderEntry] B 
                    WHERE   A.[OrderID] = {0} AND A.[StoreID] = {1}
                        AND B.[OrderID] = {2}  AND B.[StoreID] = {3}
                        AND A.[EntryID] = B.[EntryID]",
                    po.POD_Order.ID,
                    po.POD_Order.StoreID,
                    currentPO.POD_OrderID,
                    currentPO.StoreID);

                await DataHelpers.ExecuteScalarAsync(conn, query);

                // Header totals, tax and invoice discount settings are copied from the current
                // POD_Order to the partner's.
                query = string.Format(
                    @"
                    UPDATE  A SET A.[TotalAmount] = B.[TotalAmount], A.[TotalTax] = B.[TotalTax], A.[InvDiscMode] = B.[InvDiscMode], A.[InvDiscValue] = B.[InvDiscValue]
                    FROM    [POD_Order] A, [POD_Order] B 
                    WHERE   A.[ID] = {0} AND A.[StoreID] = {1}
                        AND B.[ID] = {2}  AND B.[StoreID] = {3}",
                    po.POD_Order.ID,
                    po.POD_Order.StoreID,
                    currentPO.POD_OrderID,
                    currentPO.StoreID);

                await DataHelpers.ExecuteScalarAsync(conn, query);

                // Purchase order entry prices are matched by ItemID. A.StoreID takes the partner
                // POD_Order's store, which is the partner PO's store.
                query = string.Format(
                    @"
                    UPDATE  A SET A.[Price] = B.[Price]
                    FROM    [PurchaseOrderEntry] A, [PurchaseOrderEntry] B 
                    WHERE   A.[PurchaseOrderID] = {0} AND A.[StoreID] = {1}
                        AND B.[PurchaseOrderID] = {2}  AND B.[StoreID] = {3}
                        AND A.[ItemID] = B.[ItemID]",
                    po.ID,
                    po.POD_Order.StoreID,
                    currentPO.ID,
                    currentPO.StoreID);

                await DataHelpers.ExecuteScalarAsync(conn, query);

                // The POD_Order is reloaded after the updates so that the job carries the values
                // just written.
                po.POD_Order = (await DataHelpers.Map<POD_Order>(conn, $"SELECT TOP(1) * FROM [POD_Order] WITH(NOLOCK) WHERE [Number] ='{EscapeSqlValue(po.PONumber)}' AND [StoreID] = '{po.StoreID}'"))?.FirstOrDefault();
                var pod_Order = po.POD_Order;
                pod_Order.Entries = await DataHelpers.Map<POD_OrderEntry>(conn, $"SELECT * FROM [POD_OrderEntry] WITH(NOLOCK) WHERE [OrderID] ='{po.POD_Order.ID}' AND [StoreID] = '{po.POD_Order.StoreID}'");

                using (MELDEZOServerJobGenerator generator = new MELDEZOServerJobGenerator(conn))
                {
                    var parameters = new List<object>() { po.POD_Order};
                    parameters.AddRange(po.POD_Order.Entries);

                    generator.ForeignKeyHolder.SetForeignKey("POD_Order", "ID", po.POD_Order.ID.ToString(), po.POD_Order.SyncGuid);

                    // The operation is passed as a raw enum value. The target is the partner
                    // store, OtherStoreID.
                    var job = generator.GenerateJob(
                        PurchaseOrderUpdateCost,
                        (JobOperation)3,
                        this.FlashContext.CurrentDestination,
                        parameters.ToArray());

                    job.Name = $"PurchaseAndTransferOrders - Update PO Cost (PO Number: {po.PONumber})";

                    await this.HubProxy.AddJobToHolder(job, SyncGuidHelpers.GenerateSyncGuid((int)Destination.Central), new Destination(currentPO.OtherStoreID));
                }
            }
        }

        /// <summary>
        /// Returns the PO with its entries, its POD_Order (matched by the same number and store)
        /// and that order's entries. Returns null when no PO row exists. A missing POD_Order is
        /// left null and its entries are not loaded.
        /// </summary>
        private async Task<PurchaseOrder?> LoadPOFromDatabase(System.Data.SqlClient.SqlConnection sqlConnection, string pONumber, int storeID)
        {
            var po = (await DataHelpers.Map<PurchaseOrder>(sqlConnection, string.Format("SELECT TOP(1) * FROM [PurchaseOrder] WITH(NOLOCK) WHERE [PONumber] = '{0}' AND [StoreID] = '{1}'", EscapeSqlValue(pONumber), storeID)))?.FirstOrDefault();

            if (po == null) return null;

            po.Entries = await DataHelpers.Map<PurchaseOrderEntry>(sqlConnection, $"SELECT * FROM [PurchaseOrderEntry] WITH(NOLOCK) WHERE [PurchaseOrderID ] ='{po.ID}' AND [StoreID] ='{po.StoreID}'");
            po.POD_Order = (await DataHelpers.Map<POD_Order>(sqlConnection, $"SELECT TOP(1) * FROM [POD_Order] WITH(NOLOCK) WHERE [Number] ='{EscapeSqlValue(pONumber)}' AND [StoreID] ='{po.StoreID}'"))?.FirstOrDefault();

            if (po.POD_Order != null)
            {
                var pod_Order = po.POD_Order;
                pod_Order.Entries = await DataHelpers.Map<POD_OrderEntry>(sqlConnection, $"SELECT * FROM [POD_OrderEntry] WITH(NOLOCK) WHERE [OrderID] ='{po.POD_Order.ID}' AND [StoreID] = '{po.POD_Order.StoreID}'");
            }

            return po;
        }

        /// <summary>
        /// Rewrites the loaded order in place into the partner store's copy. Example: ID 250, store
        /// 12, other store 7, "TR1001", TransferOut becomes ID -250, OtherPOID 250, store 7, other
        /// store 12, "00012_TR1001", TransferIn, Status New, placed now.
        /// </summary>
        private void ConvertToMatchingPO(PurchaseOrder po)
        {
            var newOrderNumber = GetNewOrderNumber(po.PONumber, po.StoreID);
            var newPOType = po.POType;
            var newStatus = POAndTransferOrderStatus.New;

            // The partner store is captured before StoreID is overwritten below.
            var newStoreId = po.OtherStoreID;

            switch (po.POType)
            {
                case PurchaseOrderType.TransferIn:
                    newPOType = PurchaseOrderType.TransferOut;
                    break;

                case PurchaseOrderType.TransferOut:
                    newPOType = PurchaseOrderType.TransferIn;
                    break;

                default:
                    break;
            }

            // This runs while StoreID still holds the source store, so the header guid is
            // generated from it. Guids for entries and the POD rows are generated after the swap,
            // from the partner store.
            po.SyncGuid = SyncGuidHelpers.GenerateSyncGuid(po.StoreID);

            // Order matters here: OtherPOID takes the ID before it is negated, and OtherStoreID
            // takes StoreID before it is replaced.
            po.OtherPOID = po.ID;
            po.ID = -po.ID;
            po.OtherStoreID = po.StoreID;
            po.StoreID = newStoreId;
            po.LastUpdated = DateTime.Now;
            po.PONumber = newOrderNumber;
            po.POType = newPOType;
            po.IsPlaced = true;
            po.DatePlaced = DateTime.Now;
            po.Status = newStatus;

            foreach (var entry in po.Entries)
            {
                entry.SyncGuid = SyncGuidHelpers.GenerateSyncGuid(po.StoreID);
                entry.StoreID = newStoreId;
                entry.ID = -entry.ID;
                // Entries are relinked to the negated header ID.
                entry.PurchaseOrderID = po.ID;
            }

            if (po.POD_Order != null)
            {
                po.POD_Order.SyncGuid = SyncGuidHelpers.GenerateSyncGuid(po.StoreID);
                po.POD_Order.LastUpdated = DateTime.Now;
                po.POD_Order.Number = newOrderNumber;
                po.POD_Order.DocType = newPOType;
                po.POD_Order.ID = -po.POD_Order.ID;
                // RmsID links the POD_Order to the negated purchase order ID.
                po.POD_Order.RmsID = po.ID;
                po.POD_Order.StoreID = newStoreId;
                po.POD_Order.DatePlaced = DateTime.Now;
                po.POD_Order.Status = newStatus;
                po.POD_Order.DelStatus = POAndTransferOrderDeliveryStatus.New;

                foreach (var entry in po.POD_Order.Entries)
                {
                    entry.SyncGuid = SyncGuidHelpers.GenerateSyncGuid(po.StoreID);
                    entry.StoreID = newStoreId;
                    entry.ID = -entry.ID;
                    entry.OrderID = po.POD_Order.ID;
                    // RmsID is negated along with the PO entry IDs, so each POD entry still points
                    // at its (now negative) purchase order entry.
                    entry.RmsID = -entry.RmsID;
                }
            }
        }

        /// <summary>
        /// Runs when a POD_Order exists and either forceUpdate is true (any type) or it is a
        /// fulfilled TransferOut. It zeroes QtyReceived on POD entries of type 2, then copies each
        /// POD entry's QtyReceived into the PO entry whose ID equals its RmsID. PO entries with no
        /// POD counterpart keep their quantity.
        /// </summary>
        private void CalculateQuantityReceive(PurchaseOrder po, bool forceUpdate)
        {
            if (po.POD_Order != null && (po.POD_Order.DocType == PurchaseOrderType.TransferOut && (po.POD_Order.DelStatus == POAndTransferOrderDeliveryStatus.Fulfilled) || forceUpdate))
            {
                foreach (var entry in po.POD_Order.Entries)
                {
                    if (entry.EntryType == 2)
                    {
                        entry.QtyReceived = 0;
                    }
                }
                foreach (var entry in po.Entries)
                {
                    var poDEntries = po.POD_Order.Entries.FirstOrDefault(o => o.RmsID == entry.ID);
                    if (poDEntries != null)
                    {
                        entry.QuantityReceived = poDEntries.QtyReceived;
                    }
                }
            }
        }

        /// <summary>
        /// The store ID is padded to five digits and joined by an underscore to at most the first
        /// 14 characters of the number. Example: store 12 and "ABCDEFGHIJKLMNOP" give
        /// "00012_ABCDEFGHIJKLMN". Creation and every lookup of the partner order both depend on
        /// this format.
        /// </summary>
        private string GetNewOrderNumber(string PONumber, int StoreID)
        {
            return $"{StoreID.ToString().PadLeft(5, '0')}_{PONumber.Substring(0, PONumber.Length > 14 ? 14 : PONumber.Length)}";
        }

        /// <summary>
        /// Doubles single quotes so the value can sit inside a quoted SQL literal. A null input
        /// stays null.
        /// </summary>
        private static string EscapeSqlValue(string value)
        {
            return value?.Replace("'", "''");
        }

        /// <summary>
        /// Copies the current order's serial-number rows to the partner order's POD entries and
        /// sends them to the partner store. Rows already present at the partner take over that
        /// row's identity. The job is skipped when every row already exists.
        /// </summary>
        private async Task SyncSerialNumberToOtherPO(PurchaseOrderLite currentPO)
        {
            using (var conn = new System.Data.SqlClient.SqlConnection(this.ConnectionString))
            {
                await conn.OpenAsync();

                var po = await this.LoadPOFromDatabase(conn, currentPO.PONumber, currentPO.StoreID);

                if (po == null || po.POD_Order == null)
                {
                    return;
                }

                PurchaseOrder? otherPO;

                // With no linked ID, the partner is found by the derived number at OtherStoreID.
                // Otherwise it is found through OtherPOID, the same way as in
                // UpdateMatchingTOCost.
                if (currentPO.OtherPOId == 0)
                {
                    string newOrderNumber = GetNewOrderNumber(currentPO.PONumber, currentPO.StoreID);
                    otherPO = await this.LoadPOFromDatabase(conn, newOrderNumber, currentPO.OtherStoreID);

                    if (otherPO == null || otherPO.POD_Order == null)
                    {
                        return;
                    }
                }
                else
                {
                    otherPO = (await DataHelpers.Map<PurchaseOrder>(conn, $"SELECT TOP(1) * FROM [PurchaseOrder] WHERE [ID] = (SELECT TOP(1) [OtherPOID] FROM [PurchaseOrder] WHERE [PONumber] ='{EscapeSqlValue(currentPO.PONumber)}' AND [StoreID] = '{currentPO.StoreID}')"))?.FirstOrDefault();

                    if (otherPO == null)
                    {
                        return;
                    }
                    otherPO.POD_Order = (await DataHelpers.Map<POD_Order>(conn, $"SELECT TOP(1) * FROM [POD_Order] WHERE [Number] ='{EscapeSqlValue(otherPO.PONumber)}' AND [StoreID] = '{otherPO.StoreID}'"))?.FirstOrDefault();

                    if (otherPO.POD_Order == null)
                    {
                        return;
                    }
                    var pod_Order = otherPO.POD_Order;
                    pod_Order.Entries = await DataHelpers.Map<POD_OrderEntry>(conn, $"SELECT * FROM [POD_OrderEntry] WHERE [OrderID] ='{otherPO.POD_Order.ID}' AND [StoreID] = '{otherPO.POD_Order.StoreID}'");
                }

                var POD_OrderEntryID = po.POD_Order.Entries.Select(o => o.ID).ToList();

                // An empty ID list is written as IN ('') so the statement stays syntactically
                // valid.
                var SerialID = await DataHelpers.QueryAsync<int>(conn, $"SELECT [SerialID] FROM [POD_SerialNumber] WHERE [EntryID] IN({(POD_OrderEntryID.Count == 0 ? "''" : string.Join(", ", POD_OrderEntryID.ToArray()))}) AND [StoreID] = {currentPO.StoreID}");
                var pOD_SerialNumbers = new List<POD_SerialNumber>();
                var serials = new List<Serial>();

                pOD_SerialNumbers = await DataHelpers.Map<POD_SerialNumber>(conn, $"SELECT * FROM [POD_SerialNumber] WHERE [EntryID] IN ({(POD_OrderEntryID.Count == 0 ? "''" : string.Join(", ", POD_OrderEntryID.ToArray()))}) AND [StoreID] = {currentPO.StoreID}");

                serials = await DataHelpers.Map<Serial>(conn, $"SELECT * FROM [Serial] WHERE [ID] IN ({(SerialID.Count == 0 ? "''" : string.Join(", ", SerialID.ToArray()))}) AND [StoreID] = {currentPO.StoreID}");

                // Nothing to copy when the current order has neither serial links nor serials.
                if (!pOD_SerialNumbers.Any() && !serials.Any())
                    return;

                using (MELDEZOServerJobGenerator generator = new MELDEZOServerJobGenerator(conn))
                {
                    var foreignKeys = generator.ForeignKeyHolder;

                    var existedSerialIDMatching = new List<int>();
                    foreach (var pose in pOD_SerialNumbers)
                    {
                        var serial = serials.FirstOrDefault(o => o.ID == pose.SerialID);

                        // The partner entry is located by its EntryID being equal to the serial's
                        // ItemID.
                        var matchingPOD_Entry = otherPO.POD_Order.Entries.FirstOrDefault(e => e.EntryID == serial.ItemID);

                        // On a match, the check itself overwrites pose with the partner row's ID,
                        // guid, store, entry and source, so that row is sent unchanged.
                        if (await IsExistedMatchingSerialNumber(matchingPOD_Entry, pose, conn))
                        {
                            existedSerialIDMatching.Add(pose.SerialID);
                        }
                        else
                        {
                            ConvertToMatchingSerial(pose, matchingPOD_Entry);
                            foreignKeys.SetForeignKey("POD_SerialNumber", "ID", pose.ID.ToString(), pose.SyncGuid);
                            // The key uses the negated partner entry ID, matching the negative
                            // EntryID that ConvertToMatchingSerial just assigned.
                            foreignKeys.SetForeignKey("POD_OrderEntry", "ID", (-matchingPOD_Entry.ID).ToString(), matchingPOD_Entry.SyncGuid);
                        }
                    }

                    // When every serial already exists at the partner, no job is sent.
                    if (existedSerialIDMatching.Count == pOD_SerialNumbers.Count)
                    {
                        return;
                    }

                    // All serial rows go into the job, both the converted ones and those now
                    // carrying the partner's existing identity.
                    List<object> objects = new List<object>() { otherPO.POD_Order };
                    objects.AddRange(pOD_SerialNumbers);

                    var job = generator.GenerateJob(
                        PurchaseOrderUpdateSerialNumber,
                        JobOperation.Added,
                        this.FlashContext.CurrentDestination,
                        objects.ToArray());

                    // IsSerial marks this group's feedback as coming from a serial copy rather
                    // than an order creation.
                    var groupData = new POGroupData()
                    {
                        PONumber = otherPO.PONumber,
                        StoreId = otherPO.StoreID,
                        IsSerial = true,
                    };

                    job.Group = new BusinessObjectGroup()
                    {
                        Id = SyncGuidHelpers.GenerateSyncGuid((int)Destination.Central),
                        Name = $"PurchaseAndTransferOrders - Update Serial for PO (PO Number: {otherPO.PONumber})",
                        TotalGroupPackages = 1,
                        WaitForAllPackages = false,
                        FeedbackPath = BusinessObjectGroup.BuildFeedbackPath(new Destination(otherPO.StoreID), Guid.Empty, $"{InterStoreTransferModuleName}"),
                        Data = JsonConvert.SerializeObject(groupData)
                    };

                    await this.HubProxy.AddJobToHolder(job, SyncGuidHelpers.GenerateSyncGuid((int)Destination.Central), new Destination(otherPO.StoreID));
                }
            }
        }

        /// <summary>
        /// Retargets a serial row to the partner entry and store. The row ID is negated, EntryID
        /// becomes the negated partner entry ID, and Source is reset to 0.
        /// </summary>
        private void ConvertToMatchingSerial(POD_SerialNumber pose, POD_OrderEntry podEntry)
        {
            var newSyncGuid = SyncGuidHelpers.GenerateSyncGuid(podEntry.StoreID);

            pose.SyncGuid = newSyncGuid;
            pose.ID = -pose.ID;
            pose.StoreID = podEntry.StoreID;
            pose.EntryID = -podEntry.ID;
            pose.Source = 0;
        }
        /// <summary>
        /// A match needs the same partner entry and store and all three serial number parts. A null
        /// part is formatted as an empty string, so it is compared against ''.
        /// </summary>
        private async Task<bool> IsExistedMatchingSerialNumber(POD_OrderEntry matchingPOD_OrderEntry, POD_SerialNumber pOD_Serial, System.Data.SqlClient.SqlConnection sqlConnection)
        {
            var query = $"SELECT TOP(1) * FROM [POD_SerialNumber] WHERE [EntryID] = {matchingPOD_OrderEntry.ID} AND StoreId = {matchingPOD_OrderEntry.StoreID} AND SerialNumber1 = '{EscapeSqlValue(pOD_Serial.SerialNumber1)}' AND SerialNumber2 = '{EscapeSqlValue(pOD_Serial.SerialNumber2)}' AND SerialNumber3 = '{EscapeSqlValue(pOD_Serial.SerialNumber3)}'";

            var pOD_Serialtuple = (await DataHelpers.Map<POD_SerialNumber>(sqlConnection, query))?.FirstOrDefault();

            if (pOD_Serialtuple != null)
            {
                // The existing partner row's identity is copied onto the source object, and true
                // is returned.
                pOD_Serial.SyncGuid = pOD_Serialtuple.SyncGuid;
                pOD_Serial.ID = pOD_Serialtuple.ID;
                pOD_Serial.StoreID = pOD_Serialtuple.StoreID;
                pOD_Serial.EntryID = pOD_Serialtuple.EntryID;
                pOD_Serial.Source = pOD_Serialtuple.Source;
                return true;
            }

            return false;
        }

        #endregion Override
    }
}
