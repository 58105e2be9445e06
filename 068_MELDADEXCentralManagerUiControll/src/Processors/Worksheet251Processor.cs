/*
 * Copies a style 251 worksheet inside the caller's transaction. The base class first writes the
 * new worksheet and its store rows, and then the history rows. Each live line in the first
 * contents table is then saved again as a new price-update row under the new worksheet ID. When
 * the central configuration computes item cost as a weighted average, each copied line takes the
 * item's current cost rather than the cost read from the row.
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
    public class Worksheet251Processor : WorksheetProcessorBase
    {
        public override int WorksheetStyle
        {
            get { return 251; }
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
                // The copy result replaces both the worksheet and the stores, so every later step
                // uses the copy's ID and store rows rather than the source's.
                var copyResult = await CopyWorksheetAndWorksheetStoreBaseAsync(transactionContext, syncGuidGenerator, commands, worksheet, stores);
                worksheet = copyResult.Item1;
                stores = copyResult.Item2;
                var popUpDetailContext = detailContext as PopUpDetailContext;
                await CopyWorksheetHistoryBaseAsync(transactionContext, syncGuidGenerator, commands, worksheet, stores, popUpDetailContext, securityManager);

                if (contents != null)
                {
                    // Rows marked Deleted are skipped. Reading the fields of a deleted DataRow
                    // throws, and those lines are not part of the copy.
                    foreach (var dr in contents.Tables[0].AsEnumerable().Where(dr => dr.RowState != System.Data.DataRowState.Deleted))
                    {
                        var weksheetContent = dr.GetWorksheetContentObjectByDataRow<WorksheetUpdateItemPricesModel>();
                        // Clearing ID, pointing WorksheetID at the copy and taking a fresh
                        // SyncGuid detach the line from the source row it was read from.
                        weksheetContent.ID = 0;
                        weksheetContent.WorksheetID = worksheet.ID;
                        weksheetContent.SyncGuid = syncGuidGenerator.GenerateSyncGuid();
                        var item = await itemQueries.GetItemByIdAsync(transactionContext, weksheetContent.ItemID);
                        // ID was set to 0 just above, so the cost is replaced whenever the item is
                        // found and the weighted-average option is on. For example, a row saved at
                        // 4.00 whose item now costs 4.25 is written at 4.25, while a line whose
                        // item isn't found keeps 4.00.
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
            // The message is empty here. The dispatcher puts text in that slot only when no
            // processor is registered for the style.
            return new Tuple<WorksheetModel, string>(worksheet, string.Empty);
        }
    }
}
