/*
 * Copies a style-308 worksheet in one transaction context. It copies the worksheet and its store
 * rows, then the worksheet history, then every non-deleted content row as a restock item attached
 * to the new worksheet. On success it returns the copied worksheet paired with an empty string.
 */
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.Interfaces.Data.Configuration;
using MELDADEX.Central.Manager.Interfaces.Data.Sercurity;
using MELDADEX.Central.Manager.Services.Extensions;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Models;
using System;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using MELDADEX.RMS.BO;

namespace MELDADEX.Central.Manager.UiControllers.Processors
{
    public class Worksheet308Processor : WorksheetProcessorBase
    {
        public override int WorksheetStyle
        {
            get
            {
                return 308;
            }
        }

        public override async Task<Tuple<WorksheetModel,string>> CopyWorksheet(DetailContext detailContext, IMeldadexTransactionContext transactionContext, Interfaces.ISyncGuidGenerator syncGuidGenerator, IWorksheetCommands commands, WorksheetModel worksheet, WorksheetStoreModel[] stores, DataSet contents, IItemQueries itemQueries, ICentralConfigurationHolder centralConfig, WorksheetHeaderPurchaseOrderModel poHeaderModel, DataSet charges, ISecurityManager securityManager)
        {
            try
            {
                // worksheet and stores are replaced by their copies, so every later step works on
                // the new records and their IDs.
                var copiedWorksheets = await CopyWorksheetAndWorksheetStoreBaseAsync(
                    transactionContext,
                    syncGuidGenerator,
                    commands,
                    worksheet,
                    stores);
                worksheet = copiedWorksheets.Item1;
                stores = copiedWorksheets.Item2;

                // The `as` cast yields null when detailContext is not a PopUpDetailContext, and
                // that null is passed on as it stands.
                var PopUpDetailContext = detailContext as PopUpDetailContext;
                await CopyWorksheetHistoryBaseAsync(transactionContext, syncGuidGenerator, commands, worksheet, stores, PopUpDetailContext, securityManager);

                if (contents != null)
                {
                    // Deleted rows are skipped because reading fields from a deleted DataRow
                    // throws. Only the first table of contents is read.
                    foreach (DataRow dr in contents.Tables[0].AsEnumerable().Where(dr => dr.RowState != DataRowState.Deleted))
                    {
                        var wsUpdateItemModel = dr.GetWorksheetContentObjectByDataRow<WorksheetUpdateItemRestockModel>();
                        // The ID is cleared, the worksheet ID points at the copy, and a fresh sync
                        // guid is set, so the row carries none of the source row's identity.
                        wsUpdateItemModel.ID = 0;
                        wsUpdateItemModel.WorksheetID = worksheet.ID;
                        wsUpdateItemModel.SyncGuid = syncGuidGenerator.GenerateSyncGuid(0);

                        // Rows are written one at a time, each awaited before the next, within the
                        // same transaction context.
                        await commands.UpdateWorksheetItemRestockAsync(transactionContext, wsUpdateItemModel);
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
