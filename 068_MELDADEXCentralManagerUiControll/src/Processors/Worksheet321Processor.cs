/*
 * Copies a worksheet of style 321 with its stores, copy history and item block-sales rows. The
 * base class inserts the worksheet and stores and writes history first. Each non-deleted content
 * row is then checked and saved in table order. A missing reason is stored as an empty string. A
 * row whose dates fail the check ends the transaction and returns a null worksheet with a
 * localized error message instead of the copy.
 */
using System;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using MELDADEX.APP.Resources;
using MELDADEX.Central.Manager.Interfaces;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.Interfaces.Data.Configuration;
using MELDADEX.Central.Manager.Interfaces.Data.Sercurity;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Models;
using MELDADEX.Central.Manager.Services.Extensions;
using MELDADEX.Central.Models.Item;

namespace MELDADEX.Central.Manager.UiControllers.Processors
{
    public class Worksheet321Processor : WorksheetProcessorBase
    {
        public override int WorksheetStyle
        {
            get { return 321; }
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
                // The insert here gives worksheet its new ID, which the history and every
                // block-sales row below need.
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
                    // Deleted rows are skipped because their field values cannot be read.
                    foreach (var row in contents.Tables[0].AsEnumerable().Where(dr => dr.RowState != DataRowState.Deleted))
                    {
                        var curModel = row.GetWorksheetContentObjectByDataRow<Worksheet_ItemBlockSalesModel>();
                        curModel.ID = 0;
                        curModel.WorksheetID = worksheet.ID;
                        curModel.SyncGuid = syncGuidGenerator.GenerateSyncGuid(0);

                        // A null reason becomes an empty string, so the update command never
                        // receives null for it.
                        if (curModel.BlockSalesReason == null)
                        {
                            curModel.BlockSalesReason = string.Empty;
                        }

                        // The copy is rejected when BlockSalesBeforeDate is set and
                        // BlockSalesAfterDate is either missing or earlier. With before 10 March
                        // and after 5 March it fails; with before 1 March and after 5 March it
                        // passes. It also passes whenever BlockSalesBeforeDate is null.
                        if (curModel.BlockSalesBeforeDate != null
                            && (curModel.BlockSalesAfterDate == null
                            || curModel.BlockSalesBeforeDate.Value > curModel.BlockSalesAfterDate.Value))
                        {
                            // The transaction context is ended before returning. Rows earlier in
                            // the table have already been passed to the update command by this
                            // point.
                            transactionContext.EndTransaction();

                            // A null worksheet with a non-empty message is what the caller gets
                            // back in place of the copied worksheet.
                            return new Tuple<WorksheetModel, string>(null, CentralResource.WKSH_START_DATE_MUST_BE_SMALLER_THAN_END_DATE);
                        }

                        await
                            commands.UpdateWorksheetItemBlockSalesAsync(transactionContext, curModel);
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
