/*
 * Copies a style 351 worksheet inside the caller's transaction, using the same steps as the style
 * 251 processor. The new worksheet and store rows are written first, then the history, and then
 * each live contents row is saved as a new price-update line. When weighted-average costing is
 * enabled in the central configuration, a line's cost is refreshed from the item's current record.
 */
using System;
using System.Data;
using System.Threading.Tasks;
using MELDADEX.Central.Manager.Interfaces;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.Interfaces.Data.Configuration;
using MELDADEX.Central.Manager.Interfaces.Data.Sercurity;
using MELDADEX.Central.Manager.Services.Extensions;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Models;
using MELDADEX.Central.Models.Item;

namespace MELDADEX.Central.Manager.UiControllers.Processors
{
    public class Worksheet351Processor : WorksheetProcessorBase
    {
        public override int WorksheetStyle
        {
            get { return 351; }
        }

        public override async Task<Tuple<WorksheetModel, string>> CopyWorksheet(DetailContext detailContext,
            IMeldadexTransactionContext transactionContext,
            ISyncGuidGenerator syncGuidGenerator,
            IWorksheetCommands commands,
            WorksheetModel worksheet,
            WorksheetStoreModel[] stores,
            System.Data.DataSet contents,
            IItemQueries itemQueries,
            ICentralConfigurationHolder centralConfig,
            WorksheetHeaderPurchaseOrderModel poHeaderModel,
            System.Data.DataSet charges,
            ISecurityManager securityManager)
        {
            try
            {
                // Later steps rely on the reassigned worksheet and stores, so history and lines
                // attach to the copy rather than the source.
                var copyResult = await CopyWorksheetAndWorksheetStoreBaseAsync(transactionContext, syncGuidGenerator, commands, worksheet, stores);
                worksheet = copyResult.Item1;
                stores = copyResult.Item2;
                var popUpDetailContext = detailContext as PopUpDetailContext;
                await CopyWorksheetHistoryBaseAsync(transactionContext, syncGuidGenerator, commands, worksheet, stores, popUpDetailContext, securityManager);

                if (contents != null)
                {
                    // Only the first table of the data set is read, and rows in the Deleted state
                    // are skipped because their fields can't be read.
                    foreach (var dr in contents.Tables[0].AsEnumerable().Where(dr => dr.RowState != System.Data.DataRowState.Deleted))
                    {
                        var weksheetContent = dr.GetWorksheetContentObjectByDataRow<WorksheetUpdateItemPricesModel>();
                        // The line gets ID 0, the copy's worksheet ID and a new SyncGuid, so it is
                        // saved as a separate row from the one it came from.
                        weksheetContent.ID = 0;
                        weksheetContent.WorksheetID = worksheet.ID;
                        weksheetContent.SyncGuid = syncGuidGenerator.GenerateSyncGuid();
                        var item = await itemQueries.GetItemByIdAsync(transactionContext, weksheetContent.ItemID);
                        // With ID already 0, the cost changes only when the item exists and the
                        // weighted-average option is on. For example, a stored cost of 10.00
                        // becomes 10.50 if the item's cost is now 10.50.
                        if (item != null && weksheetContent.ID <= 0 &&
                            centralConfig.Options.CalculateCentralItemCostAsWeightedAverage)
                        {
                            weksheetContent.Cost = item.Cost;
                        }
                        await commands.UpdateWorksheetUpdateItemPricesAsync(transactionContext, weksheetContent);
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return new Tuple<WorksheetModel, string>(worksheet, string.Empty);
        }
    }
}
