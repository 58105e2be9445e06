/*
 * Copies a worksheet of style 304 with its stores, copy history and item price rows, all on the
 * caller's transaction. After the base class inserts the worksheet and stores and writes the
 * history, each non-deleted row of the first table in contents is moved onto the new worksheet ID.
 * It gets a new SyncGuid and is saved through the item price update command. Unlike the processor
 * for style 252, it keeps the cost read from each row as it is.
 */
using System;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using MELDADEX.Central.Manager.Interfaces;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.Interfaces.Data.Configuration;
using MELDADEX.Central.Manager.Interfaces.Data.Sercurity;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Models;
using MELDADEX.Central.Manager.Services.Extensions;

namespace MELDADEX.Central.Manager.UiControllers.Processors
{
    public class Worksheet304Processor : WorksheetProcessorBase
    {
        public override int WorksheetStyle
        {
            get { return 304; }
        }

        public override async Task<Tuple<WorksheetModel, string>> CopyWorksheet(DetailContext detailContext,
            IMeldadexTransactionContext transactionContext,
            ISyncGuidGenerator syncGuidGenerator,
            IWorksheetCommands commands, WorksheetModel worksheet, WorksheetStoreModel[] stores, DataSet contents,
            IItemQueries itemQueries, 
            ICentralConfigurationHolder centralConfig, 
            WorksheetHeaderPurchaseOrderModel poHeaderModel, DataSet charges, 
            ISecurityManager securityManager)
        {
            try
            {
                // This call inserts the worksheet and returns it with its new ID, so it has to run
                // before the history and the rows.
                var tuple = await this.CopyWorksheetAndWorksheetStoreBaseAsync(transactionContext, syncGuidGenerator, commands,
                    worksheet: worksheet, stores : stores);
                worksheet = tuple.Item1;
                stores = tuple.Item2;

                var ctx = detailContext as PopUpDetailContext;

                await this.CopyWorksheetHistoryBaseAsync(transactionContext, syncGuidGenerator, commands,
                    worksheet: worksheet,
                    stores: stores, ctx: ctx, securityManager : securityManager);

                if (contents != null)
                {
                    // Reading field values from a deleted DataRow throws, hence the RowState
                    // filter.
                    foreach (var row in contents.Tables[0].AsEnumerable().Where(dr => dr.RowState != DataRowState.Deleted))
                    {
                        var curModel = row.GetWorksheetContentObjectByDataRow<WorksheetUpdateItemPricesModel>();
                        // The source ID is cleared and the row gets its own SyncGuid, so the copy
                        // shares neither key with the original row.
                        curModel.ID = 0;
                        curModel.WorksheetID = worksheet.ID;
                        curModel.SyncGuid = syncGuidGenerator.GenerateSyncGuid(0);

                        // Awaited per row, so the rows are saved one after another in table order.
                        await
                            commands.UpdateWorksheetItemPricesAsync(transactionContext, curModel);
                    }
                }
            }
            catch (Exception expection)
            {
                throw expection;
            }


            return new Tuple<WorksheetModel, string>(worksheet, string.Empty);
        }
    }
}
