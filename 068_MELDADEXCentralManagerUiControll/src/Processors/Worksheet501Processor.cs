/*
 * Copies a style 501 worksheet at header level only. The base class writes the new worksheet and
 * its store rows in the caller's transaction, then the history rows. Content lines, a purchase
 * order header and charges are not written for this style.
 */
using System;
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
    public class Worksheet501Processor : WorksheetProcessorBase
    {
        public override int WorksheetStyle
        {
            get { return 501; }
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
                // The history copy must follow this call, because it needs the copy's worksheet ID
                // and the stores that this call returns.
                var copyResult = await CopyWorksheetAndWorksheetStoreBaseAsync(transactionContext, syncGuidGenerator, commands, worksheet, stores);
                worksheet = copyResult.Item1;
                stores = copyResult.Item2;
                var popUpDetailContext = detailContext as PopUpDetailContext;
                await CopyWorksheetHistoryBaseAsync(transactionContext, syncGuidGenerator, commands, worksheet, stores, popUpDetailContext, securityManager);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            // Returns the new worksheet with an empty message, the same success shape the other
            // processors return through the dispatcher.
            return new Tuple<WorksheetModel, string>(worksheet, string.Empty);
        }
    }
}
