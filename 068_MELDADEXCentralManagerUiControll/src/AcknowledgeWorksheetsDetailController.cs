/*
 * Acknowledges a batch of worksheets and writes a history entry for each of their stores.
 * TrySaveOrGetErrorMessageAsync first reads every requested worksheet and its store IDs through
 * the query service, outside any transaction. It then opens one transaction in which it marks each
 * worksheet acknowledged and inserts the history rows, ending the transaction only when all writes
 * succeed.
 */
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Data;
using MELDADEX.Central.Manager.Interfaces;
using MELDADEX.Central.Manager.Interfaces.Data.Sercurity;

namespace MELDADEX.Central.Manager.UiControllers
{
    public class AcknowledgeWorksheetsDetailController 
    {
        private readonly IWorksheetCommands commands;
        private readonly IWorksheetQueries queries;
        private readonly ISyncGuidGenerator syncGuidGenerator;
        private readonly ISecurityManager securityManager;
        private IDataProvider data;

        public AcknowledgeWorksheetsDetailController(IWorksheetCommands commands, IWorksheetQueries queries, ISyncGuidGenerator syncGuidGenerator, ISecurityManager securityManager, IDataProvider data)
        {
            this.commands = commands;
            this.queries = queries;
            this.syncGuidGenerator = syncGuidGenerator;
            this.securityManager = securityManager;
            this.data = data;
        }
        /// <summary>
        /// Returns null on success; failures are thrown, not returned as a message. IDs whose
        /// worksheet is not found are skipped silently. Example: IDs [5, 9] where only 5 exists and
        /// has stores 1 and 2 give one acknowledge call for 5 and two history rows. An empty list
        /// still opens and ends a transaction with no writes.
        /// </summary>
        public async Task<string> TrySaveOrGetErrorMessageAsync(List<int> workSheetID)
        {
            var worksheetStores = new Dictionary<WorksheetModel, IEnumerable<int>>();
            foreach (var wrkID in workSheetID)
            {
               
                var activeWorksheet = await queries.GetWorksheetByIdAsync(wrkID);
                if (activeWorksheet != null)
                {

                    // Select is deferred, so the store IDs are projected only when enumerated
                    // inside the transaction below.
                    worksheetStores.Add(activeWorksheet, (await queries.GetWorksheetStoresByWorksheetIdAsync(wrkID)).Select(o => o.StoreID));
                }
            }
            using (var context = await data.StartTransactionContextAsync())
            {
                try
                {
                    foreach (var worksheet in worksheetStores.Keys)
                    {
                        var stores = worksheetStores[worksheet];
                        // Each worksheet is acknowledged before its history rows are inserted, all
                        // on the same transaction context.
                        await commands.AcknowledgeWorksheetAsync(context, worksheet.ID);

                        foreach (var storeID in stores)
                        {
                            // Status 7 and HQEntry are fixed for every row; the comment records
                            // the logged-in user's name and ID, and HistoryDate uses local time.
                            var history = new WorksheetHistoryModel
                            {
                                Comment = $"Acknowledged by {securityManager.LoggedUser.UserName}\\{securityManager.LoggedUser.ID}",
                                HQEntry = true,
                                HistoryDate = DateTime.Now,
                                Status = 7,
                                StoreID = storeID,
                                WorksheetID = worksheet.ID
                            };
                            // Each history row gets its own newly generated sync GUID.
                            history.SyncGuid = syncGuidGenerator.GenerateSyncGuid();
                            await commands.InsertWorksheetHistoryAsync(context, history);
                        }
                    }
                    await context.EndTransactionAsync();
                }
                catch (Exception exc)
                {
                    // EndTransactionAsync is skipped on any failure; the exception is stored on
                    // the context before being rethrown to the caller.
                    context.Error = exc;
                    throw;
                }
            }
            return null;
        }
    }
}
