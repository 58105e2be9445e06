/*
 * Holds the copy steps shared by the worksheet processors and leaves the style number and the full
 * copy to each subclass. A subclass's CopyWorksheet first calls
 * CopyWorksheetAndWorksheetStoreBaseAsync, which inserts the worksheet and its stores as new
 * records and sets their IDs. It then calls CopyWorksheetHistoryBaseAsync, which needs those IDs
 * and the reset status to write the "copied by" history. Both methods change the passed models in
 * place and use the caller's transaction context for every write.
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
using MELDADEX.APP.Resources;

namespace MELDADEX.Central.Manager.UiControllers.Processors
{
    public abstract class WorksheetProcessorBase : IWorksheetProcessor
    {
        public abstract int WorksheetStyle { get; }

        public abstract Task<Tuple<WorksheetModel, string>> CopyWorksheet(DetailContext detailContext,
            IMeldadexTransactionContext transactionContext, 
            ISyncGuidGenerator syncGuidGenerator,
            IWorksheetCommands commands, WorksheetModel worksheet, WorksheetStoreModel[] stores, DataSet contents,
            IItemQueries itemQueries, 
            ICentralConfigurationHolder centralConfig, 
            WorksheetHeaderPurchaseOrderModel poHeaderModel, DataSet charges, 
            ISecurityManager securityManager);

        /// <summary>
        /// Turns the given worksheet and stores into new records and returns the same, now updated,
        /// objects. The worksheet is inserted first because each store must take the ID the insert
        /// returns.
        /// </summary>
        public async Task<Tuple<WorksheetModel, WorksheetStoreModel[]>>
            CopyWorksheetAndWorksheetStoreBaseAsync(IMeldadexTransactionContext transactionContext, 
                ISyncGuidGenerator syncGuidGenerator, 
                IWorksheetCommands commands,
                WorksheetModel worksheet, WorksheetStoreModel[] stores)
        {
            try
            {
                // ID is cleared, status reset to 1 and a new SyncGuid taken before insert, so the
                // copy starts with fresh identity and status whatever the source had.
                worksheet.ID = 0;
                worksheet.Status = 1;
                worksheet.SyncGuid = syncGuidGenerator.GenerateSyncGuid(0);

                var res = await commands.InsertWorksheetAsync(transactionContext, worksheet);

                // The ID from the insert result replaces the 0 set above. Every store and later
                // content row is linked through this value.
                worksheet.ID = res.ID;

                // An empty stores array inserts only the worksheet.
                foreach (var store in stores)
                {
                    store.ID = 0;
                    store.Status = 1;
                    store.WorksheetID = worksheet.ID;
                    // Each store copy starts unprocessed: DateProcessed is cleared and Status set
                    // to 1 alongside the new IDs.
                    store.DateProcessed = null;
                    store.SyncGuid = syncGuidGenerator.GenerateSyncGuid(0);

                    await commands.InsertWorksheetStoreAsync(transactionContext, store);
                }
            }
            catch (Exception expection)
            {
                throw expection;
            }
           
            
            return new Tuple<WorksheetModel, WorksheetStoreModel[]>(worksheet, stores);
        }

        /// <summary>
        /// Writes the copy history for the new worksheet. It reads worksheet.ID and
        /// worksheet.Status, so it belongs after CopyWorksheetAndWorksheetStoreBaseAsync.
        /// </summary>
        public async Task CopyWorksheetHistoryBaseAsync(IMeldadexTransactionContext transactionContext, 
            ISyncGuidGenerator syncGuidGenerator, IWorksheetCommands commands,
            WorksheetModel worksheet, WorksheetStoreModel[] stores, 
            PopUpDetailContext ctx, 
            ISecurityManager securityManager)
        {
            try
            {
                // When the data source keeps several stores in one worksheet, a single entry with
                // StoreID 0 is written. Otherwise each store gets its own entry.
                if (ctx.DataSource.IsMultipleStoreInOneWorksheet())
                {
                    // The comment holds the logged-in user's name, a backslash and the user's ID.
                    await commands.InsertWorksheetHistoryAsync(transactionContext,
                        new WorksheetHistoryModel()
                        {
                            Comment = $"Copied by {securityManager.LoggedUser.UserName}\\{securityManager.LoggedUser.ID}",
                            HQEntry = true,
                            HistoryDate = DateTime.Now,
                            Status = worksheet.Status,
                            StoreID = 0,
                            WorksheetID = worksheet.ID,
                            SyncGuid = syncGuidGenerator.GenerateSyncGuid(0)
                        });
                }
                else
                {
                    // One entry per store, each with that store's StoreID and its own SyncGuid. An
                    // empty stores array writes no history here.
                    foreach (var store in stores)
                    {
                        await commands.InsertWorksheetHistoryAsync(transactionContext, new WorksheetHistoryModel()
                        {
                            Comment = $"Copied by {securityManager.LoggedUser.UserName}\\{securityManager.LoggedUser.ID}",
                            HQEntry = true,
                            HistoryDate = DateTime.Now,
                            Status = worksheet.Status,
                            StoreID = store.StoreID,
                            WorksheetID = worksheet.ID,
                            SyncGuid = syncGuidGenerator.GenerateSyncGuid(0)
                        });
                    }
                }
                
            }
            catch (Exception expection)
            {
                throw expection;
            }
        }
    }

   
}
