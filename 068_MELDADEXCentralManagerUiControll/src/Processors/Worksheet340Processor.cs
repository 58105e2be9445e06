/*
 * Copies a style 340 worksheet inside the caller's transaction; both its lines and its charges are
 * stored as purchase order rows. The base class writes the new worksheet and its store rows, and
 * then the history. Afterwards the purchase order header, the content lines and the charge lines
 * are written against the new worksheet ID. Every line and charge is assigned to the first copied
 * store, whatever store it carried in the source.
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

namespace MELDADEX.Central.Manager.UiControllers.Processors
{
    public class Worksheet340Processor : WorksheetProcessorBase
    {
        public override int WorksheetStyle
        {
            get { return 340; }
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
                // Reassigning the worksheet and stores here means every later row uses the copy's
                // ID and store list.
                var copyResult = await CopyWorksheetAndWorksheetStoreBaseAsync(transactionContext, syncGuidGenerator, commands, worksheet, stores);
                worksheet = copyResult.Item1;
                stores = copyResult.Item2;
                var popUpDetailContext = detailContext as PopUpDetailContext;
                // The base helper writes the history rows, using the pop-up context and the
                // logged-in user from the security manager.
                await CopyWorksheetHistoryBaseAsync(transactionContext, syncGuidGenerator, commands, worksheet, stores, popUpDetailContext, securityManager);

                if (poHeaderModel != null)
                {
                    // The header becomes a new row whose PO number is the new worksheet ID as
                    // text; for example, ID 1234 gives "1234". The caller's object is modified in
                    // place.
                    poHeaderModel.ID = 0;
                    poHeaderModel.WorksheetID = worksheet.ID;
                    poHeaderModel.PONumber = worksheet.ID.ToString();
                    poHeaderModel.SyncGuid = syncGuidGenerator.GenerateSyncGuid();
                    await commands.InsertWorksheetHeaderPurchaseOrderAsync(transactionContext, poHeaderModel);
                }

                if (contents != null)
                {
                    // Deleted rows are skipped, because a deleted DataRow's fields can't be read
                    // and those lines are not part of the copy.
                    foreach (var dr in contents.Tables[0].AsEnumerable().Where(dr => dr.RowState != System.Data.DataRowState.Deleted))
                    {
                        var worksheetContent = dr.GetWorksheetContentObjectByDataRow<WorksheetPurchaseOrderModel>();
                        worksheetContent.ID = 0;
                        worksheetContent.WorksheetID = worksheet.ID;
                        // Each content line moves to stores[0]. A worksheet copied with stores 5
                        // and 7 therefore saves every line under store 5. The stores array must
                        // hold at least one entry.
                        worksheetContent.StoreID = stores[0].StoreID;
                        worksheetContent.SyncGuid = syncGuidGenerator.GenerateSyncGuid();
                        await commands.UpdateWorksheetPurchaseOrderAsync(transactionContext, worksheetContent);
                    }
                }

                if (charges != null)
                {
                    // Charges use the same single store as the content lines, read once before the
                    // loop rather than for each row.
                    var storeid = stores[0].StoreID;
                    foreach (var dr in charges.Tables[0].AsEnumerable().Where(dr => dr.RowState != System.Data.DataRowState.Deleted))
                    {
                        var worksheetContent = dr.GetWorksheetContentObjectByDataRow<WorksheetPurchaseOrderModel>();
                        worksheetContent.ID = 0;
                        worksheetContent.StoreID = storeid;
                        worksheetContent.SyncGuid = syncGuidGenerator.GenerateSyncGuid();
                        worksheetContent.WorksheetID = worksheet.ID;
                        await commands.UpdateWorksheetPurchaseOrderAsync(transactionContext, worksheetContent);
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
