/*
 * Copies a style 330 worksheet, whose lines are inventory transfer rows, inside the caller's
 * transaction. After the base class writes the new worksheet and its store rows, the method writes
 * the history rows itself. It then writes a purchase order header numbered from the new worksheet
 * ID, followed by the transfer lines and charge lines taken from the first table of each data set.
 * Every row written gets ID 0, the new worksheet ID and a fresh SyncGuid. Unlike the style 251
 * processor, it does not use the base history copy; the data source's multiple-store mode decides
 * which history rows are written.
 */
using System;
using System.Data;
using System.Linq;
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
    public class Worksheet330Processor : WorksheetProcessorBase
    {
        public override int WorksheetStyle
        {
            get { return 330; }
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
                // This must run first, because the history, header and lines all point at
                // worksheet.ID, which holds the copy's ID only after this reassignment.
                var copyResult = await CopyWorksheetAndWorksheetStoreBaseAsync(transactionContext, syncGuidGenerator, commands, worksheet, stores);
                worksheet = copyResult.Item1;
                stores = copyResult.Item2;
                var popUpDetailContext = detailContext as PopUpDetailContext;
                // In multiple-store-in-one-worksheet mode, a single history row with StoreID 0
                // covers the whole worksheet. Otherwise the else branch writes one row per
                // qualifying store.
                if (popUpDetailContext.DataSource.IsMultipleStoreInOneWorksheet(false))
                {
                    // The comment records the logged-in user's name and ID; a user named X with ID
                    // 12 gives "Copied by X\12".
                    await commands.InsertWorksheetHistoryAsync(transactionContext, new WorksheetHistoryModel()
                    {
                        Comment = string.Format("Copied by {0}\\{1}", securityManager.LoggedUser.UserName, securityManager.LoggedUser.ID),
                        HQEntry = true,
                        HistoryDate = DateTime.Now,
                        Status = worksheet.Status,
                        StoreID = 0,
                        WorksheetID = worksheet.ID,
                        SyncGuid = syncGuidGenerator.GenerateSyncGuid()
                    });
                }
                else
                {
                    // Only stores with Originator 0 get a history row. With store 5 (Originator 0)
                    // and store 7 (Originator 1), only store 5 is written.
                    var finalizedStores = stores.Where(x => x.Originator == 0).ToList();
                    foreach (var store in finalizedStores)
                    {
                        await commands.InsertWorksheetHistoryAsync(transactionContext, new WorksheetHistoryModel()
                        {
                            Comment = string.Format("Copied by {0}\\{1}", securityManager.LoggedUser.UserName, securityManager.LoggedUser.ID),
                            HQEntry = true,
                            HistoryDate = DateTime.Now,
                            Status = worksheet.Status,
                            StoreID = store.StoreID,
                            WorksheetID = worksheet.ID,
                            SyncGuid = syncGuidGenerator.GenerateSyncGuid()
                        });
                    }
                }

                if (poHeaderModel != null)
                {
                    // The supplied header is saved as a new row, and its PONumber becomes the new
                    // worksheet ID as text, so a copy with ID 1234 gets PO number "1234". The
                    // caller's object is changed in place.
                    poHeaderModel.ID = 0;
                    poHeaderModel.WorksheetID = worksheet.ID;
                    poHeaderModel.PONumber = worksheet.ID.ToString();
                    poHeaderModel.SyncGuid = syncGuidGenerator.GenerateSyncGuid();
                    await commands.InsertWorksheetHeaderPurchaseOrderAsync(transactionContext, poHeaderModel);
                }

                if (contents != null)
                {
                    foreach (var dr in contents.Tables[0].AsEnumerable().Where(dr => dr.RowState != System.Data.DataRowState.Deleted))
                    {
                        // Content lines keep the StoreID read from the row. ID and WorksheetID
                        // are replaced, and a fresh SyncGuid is assigned.
                        var worksheetContent = dr.GetWorksheetContentObjectByDataRow<WorksheetInventoryTransferOrderModel>();
                        worksheetContent.ID = 0;
                        worksheetContent.SyncGuid = syncGuidGenerator.GenerateSyncGuid();
                        worksheetContent.WorksheetID = worksheet.ID;
                        await commands.Update_Worksheet_InventoryTransfer(transactionContext, worksheetContent);
                    }
                }

                if (charges != null)
                {
                    // All charges go to one store: the first with Originator 1, or else the first
                    // store in the array. With store 5 (Originator 0) and store 7 (Originator 1)
                    // they go to 7; with no Originator 1 store they go to stores[0], so at least
                    // one store is expected.
                    var storeid = stores.FirstOrDefault(s => s.Originator == 1)?.StoreID ?? stores[0].StoreID;
                    foreach (var dr in charges.Tables[0].AsEnumerable().Where(dr => dr.RowState != System.Data.DataRowState.Deleted))
                    {
                        // Charge rows are read as purchase order rows and saved through the
                        // purchase order command, not through the transfer command used for
                        // content lines.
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
