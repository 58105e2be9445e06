/*
 * Answers group-status feedback for a purchase order by building a job from the order's rows and
 * queuing it for Central. OnFeedbackBoGroupStatus reads the POGroupData carried in the package and
 * sends the order number to ProcessSerial when IsSerial is set, or to ProcessPo otherwise. Both
 * paths open a connection with this.ConnectionString and have MELDEZOClientSqlBOGenerator build a
 * Replace job from an XML rule file and SQL queries keyed by that number. Each job gets a new
 * group whose Data repeats the number and this store's ID, and it is queued to Central through
 * HubProxy. OnExecuteAsync does nothing, so work only ever starts from feedback.
 */
namespace MELDEZO.Communication.Extension.InterStoreTransfer.Central
{
    using Newtonsoft.Json;
    using MELDADEX.Central.Communication.Generators;
    using MELDADEX.Central.Communication.Helpers;
    using MELDADEX.Communication.Core.Models;
    using MELDADEX.Communication.Core.Models.Enums;
    using MELDADEX.Communication.Flash.Arguments;
    using MELDADEX.Communication.Flash.Components;
    using MELDADEX.Communication.Flash.Components.BaseClasses;
    using MELDADEX.Communication.Flash.Components.Services.Extensions;
    using MELDADEX.Communication.Flash.Models.DTOPackages;
    using MELDADEX.Framework.Helpers;
    using MELDEZO.Communication.Extension.InterStoreTransfer.Common.Models;
    using System;
    using System.Composition;
    using System.Data.SqlClient;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Threading.Tasks;
    using MELDEZO.Communication.Extension.InterStoreTransfer.Common;

    /// <summary>
    /// Exported through System.Composition as an IRMHFlashBackgroundExtension, which is the
    /// contract a host would use to find it.
    /// </summary>
    [Export(typeof(IRMHFlashBackgroundExtension))]
    public class MELDEZOStoreInterStoreTransferExtension : MELDADEXFlashBackgroundExtensionBase
    {
        /// <summary>
        /// Used as Name and also passed to BuildFeedbackPath, so feedback for the groups created
        /// here carries this same string.
        /// </summary>
        public static readonly string InterStoreTransferModuleName = "MELDEZO Inter Store Transfer Extension";
        /// <summary>
        /// The rule folder sits beside the executing assembly and ends in a backslash; the rule
        /// file paths below are combined from it.
        /// </summary>
        private static readonly string RuleFolder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\RuleFiles\\";
        private static readonly string PurchaseOrderRuleFile = Path.Combine(RuleFolder, "PurchaseOrder.xml");
        private static readonly string PurchaseOrderUpdateSerialNumberFile = Path.Combine(RuleFolder, "PurchaseOrderUpdateSerialNumber.xml");
        
        private const string SelectPOQuery = @"
            SELECT  [PurchaseOrder].[ID],
                    [PurchaseOrder].[PONumber],
                    [PurchaseOrder].[StoreID],
                    [PurchaseOrder].[OtherStoreID],
                    [PurchaseOrder].[OtherPOId],
                    [PurchaseOrder].[POType],
                    [PurchaseOrder].[Status],
                    [PurchaseOrder].[SyncGuid],
                    [POD_Order].[DelStatus]
            FROM            [PurchaseOrder] WITH (NOLOCK)
                INNER JOIN  [POD_Order]  WITH (NOLOCK)
                ON          [PurchaseOrder].[PONumber] = [POD_Order].[Number]
            WHERE [PurchaseOrder].[SyncGuid] ='{0}'";

        /// <summary>
        /// Fixed identity of this extension; it stays constant across runs.
        /// </summary>
        public override Guid ExtensionGuid { get; } = new Guid("{D8DEF34B-EAAA-4596-9211-19113FFE4C4F}");

        public override string Name => InterStoreTransferModuleName;


        protected override void OnInitialize(MELDADEXFlashExtensionInitArgument argument)
        {
            base.OnInitialize(argument);
        }

        /// <summary>
        /// Nothing runs on the scheduled pass; all work is started by OnFeedbackBoGroupStatus.
        /// </summary>
        protected override Task OnExecuteAsync()
        {
            return Task.CompletedTask;
        }

        protected override void OnFeedbackBoGroupStatus(RMHDTOFeedbackBoGroupStatusPackage package)
        {
            // The base handler runs first, before the package data is read.
            base.OnFeedbackBoGroupStatus(package);

            // Data is expected to be JSON for POGroupData, which is the same shape this class
            // serializes into each group it creates.
            POGroupData groupData = JsonConvert.DeserializeObject<POGroupData>(package?.Data);

            // A package with no data object or a blank order number is ignored, so no query or job
            // is built.
            if (groupData == null
                || string.IsNullOrWhiteSpace(groupData.PONumber))
            {
                return;
            }

            // IsSerial picks the serial-number rule file path; any other order goes through the
            // retrying purchase-order path.
            if (groupData.IsSerial)
            {
                // The override is synchronous, so the async work is run through
                // AsyncHelper.RunSync.
                AsyncHelper.RunSync(async () => await this.ProcessSerial(groupData.PONumber));
                return;
            }

            AsyncHelper.RunSync(async () => await ProcessPo(groupData.PONumber));
        }

        /// <summary>
        /// Doubles every single quote so the order number can be placed inside a quoted SQL
        /// literal; for example O'Neil becomes O''Neil. A null value stays null.
        /// </summary>
        private static string EscapeSqlLiteral(string value)
        {
            return value?.Replace("'", "''");
        }

        /// <summary>
        /// Builds the purchase-order job and retries after failures. It returns null when every
        /// attempt has failed, and ProcessPo then queues nothing.
        /// </summary>
        private async Task<BusinessObject> GenerateJobHaveRetry(
           MELDEZOClientSqlBOGenerator generator,
           string poNumber)
        {
            BusinessObject bo = null;
            ValueHolder holder = new ValueHolder();
            holder.GenerateMatchingTiToSuccess = false;
            // countRetry is raised before each try, so with 1 and 5 the loop runs at most five
            // attempts. After the first four failures it waits 5000 ms, which gives at most four
            // pauses of 5 s.
            int countRetry = 1;
            int maxCountRetry = 5;
            int retryInterval = 5000;
            string safePoNumber = EscapeSqlLiteral(poNumber);

            while (
                !holder.GenerateMatchingTiToSuccess
                && countRetry <= maxCountRetry)
            {
                countRetry++;
                try
                {
                    var queryStrings = $@"SELECT * FROM [PurchaseOrder] WITH (NOLOCK) WHERE [PONumber] = '{safePoNumber}'";

                    var queryPOD_Order = $@"SELECT * FROM [POD_Order] WITH (NOLOCK) WHERE [Number] = '{safePoNumber}'";

                    // The two queries are passed in this order, PurchaseOrder then POD_Order, to
                    // go with the rule file.
                    bo = generator.GenerateJob(
                         PurchaseOrderRuleFile,
                         JobOperation.Replace,
                         FlashContext.CurrentDestination,
                         new object[] { queryStrings, queryPOD_Order });

                    // The flag is set only when GenerateJob returns without throwing, and setting
                    // it ends the loop.
                    holder.GenerateMatchingTiToSuccess = true;
                }
                catch (Exception ex)
                {
                    // Traced example: the fourth failure leaves countRetry at 5, so it waits and
                    // retries. The fifth failure leaves it at 6, which falls through to the error
                    // log, and the loop then exits with bo still null.
                    if (!holder.GenerateMatchingTiToSuccess
                        && countRetry <= maxCountRetry)
                    {
                        string infoMsg = $"PurchaseAndTransferOrders - Retry generate job (Number: {poNumber})";

                        this.Logger.Info(infoMsg);

                        await Task.Delay(retryInterval);

                        continue;
                    }
                    this.Logger.Error(ex.Message);

                    if (!holder.GenerateMatchingTiToSuccess
                        || countRetry > maxCountRetry)
                    {
                        string infoMsg = $"PurchaseAndTransferOrders - Retry generate job (Number: {poNumber}) failed";

                        this.Logger.Info(infoMsg);
                    }
                }
            }
            return bo;
        }

        private async Task ProcessPo(string poNumber)
        {
            try
            {
                // The connection and generator are disposed when the job is queued or the attempt
                // ends. Any exception in this method is logged and not rethrown.
                using (SqlConnection sourceConnection = RHSqlConnectionHelper.CreateSqlConnection(this.ConnectionString))
                {
                    await sourceConnection.OpenAsync();
                    using (MELDEZOClientSqlBOGenerator generator = new MELDEZOClientSqlBOGenerator(sourceConnection))
                    {
                        BusinessObject bo = await GenerateJobHaveRetry(
                          generator,
                          poNumber);

                        if (bo != null)
                        {
                            bo.Name = $"PurchaseAndTransferOrders (Number: {poNumber}) - Update Matching PO to Central";

                            POGroupData boGroupData = new POGroupData()
                            {
                                PONumber = poNumber,
                                StoreId = HubProxy.FromDestination.StoreID
                            };

                            bo.Group = new BusinessObjectGroup()
                            {
                                Id = SyncGuidHelpers.GenerateSyncGuid((int)FlashContext.CurrentDestination),
                                Name = bo.Name = $"PurchaseAndTransferOrders (Number: {poNumber})",
                                TotalGroupPackages = 1,
                                WaitForAllPackages = false,
                                FeedbackPath = BusinessObjectGroup.BuildFeedbackPath(Destination.Central, Guid.Empty, InterStoreTransferModuleName),
                                Data = JsonConvert.SerializeObject(boGroupData)
                            };

                            await this.HubProxy.AddJobToHolder(bo, SyncGuidHelpers.GenerateSyncGuid((int)FlashContext.CurrentDestination), Destination.Central);
                        }
                    }
                };
            }
            catch (Exception ex)
            {
                this.Logger.Error(ex);
            }
        }

        private async Task ProcessSerial(string poNumber)
        {
            string safePoNumber = EscapeSqlLiteral(poNumber);

            // This method has no catch, so a failure here propagates out of
            // OnFeedbackBoGroupStatus.
            using (SqlConnection sourceConnection = RHSqlConnectionHelper.CreateSqlConnection(this.ConnectionString))
            {
                await sourceConnection.OpenAsync();
                using (MELDEZOClientSqlBOGenerator generator = new MELDEZOClientSqlBOGenerator(sourceConnection))
                {
                    // Finds the entry IDs of the first POD_Order that has this number and belongs
                    // to this store, found through HubProxy.FromDestination.StoreID.
                    var queryEntryId = $@"SELECT ID FROM [POD_OrderEntry] WHERE [OrderID] =(SELECT TOP(1) ID FROM [POD_Order] WHERE [Number] ='{safePoNumber}' AND [StoreID] = '{this.HubProxy.FromDestination.StoreID}')";

                    var listOfEntryId = await DataHelpers.QueryAsync<int>(sourceConnection, queryEntryId);

                    // The IDs are joined into an IN list; for example, entries 7 and 9 give IN (7,
                    // 9). An empty result is replaced by '' so the list is never empty.
                    var queryPOD_SerialNumber = $@"SELECT * FROM [POD_SerialNumber] WHERE [EntryID] IN ({(listOfEntryId.Count == 0 ? "''" : string.Join(", ", listOfEntryId.ToArray()))})";


                    // Three queries are passed in order: the order header, the POD_Order row, and
                    // its serial numbers.
                    BusinessObject bo = generator.GenerateJob(PurchaseOrderUpdateSerialNumberFile,
                                                              JobOperation.Replace,
                                                              FlashContext.CurrentDestination,
                                                              new object[] { $"SELECT * FROM [PurchaseOrder] WHERE [PONumber] = '{safePoNumber}'",
                                                                             $"SELECT * FROM [POD_Order] WHERE [Number] = '{safePoNumber}'",
                                                                                queryPOD_SerialNumber });

                    bo.Name = $"PurchaseAndTransferOrders (Number: {poNumber}) - Update Serial Number to Central";

                    POGroupData boGroupData = new POGroupData()
                    {
                        PONumber = poNumber,
                        StoreId = HubProxy.FromDestination.StoreID
                    };

                    bo.Group = new BusinessObjectGroup()
                    {
                        Id = SyncGuidHelpers.GenerateSyncGuid((int)FlashContext.CurrentDestination),
                        Name = bo.Name = $"PurchaseAndTransferOrders (Number: {poNumber})",
                        TotalGroupPackages = 1,
                        WaitForAllPackages = false,
                        FeedbackPath = BusinessObjectGroup.BuildFeedbackPath(Destination.Central, Guid.Empty, InterStoreTransferModuleName),
                        Data = JsonConvert.SerializeObject(boGroupData)
                    };

                    await HubProxy.AddJobToHolder(bo, SyncGuidHelpers.GenerateSyncGuid((int)FlashContext.CurrentDestination), Destination.Central);
                }
            }
        }
    }

    /// <summary>
    /// Carries the flag that ends the retry loop in GenerateJobHaveRetry.
    /// </summary>
    internal class ValueHolder
    {
        public bool GenerateMatchingTiToSuccess { get; set; }
    }
}
