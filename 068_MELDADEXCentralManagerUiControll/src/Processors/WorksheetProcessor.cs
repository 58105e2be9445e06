/*
 * Dispatches a worksheet copy to the processor registered for the worksheet's style number.
 * Processors are held in a dictionary keyed by their WorksheetStyle and added through
 * RegisterProcessor. WorksheetProcessorService fills the shared instance when that service is
 * first created; before that, the shared registry is empty.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using MELDADEX.Central.Manager.Interfaces;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.Interfaces.Data.Configuration;
using MELDADEX.Central.Manager.Interfaces.Data.Sercurity;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Models;

namespace MELDADEX.Central.Manager.UiControllers.Processors
{
    public class WorksheetProcessor
    {
        /// <summary>
        /// Created on the first read of Instance and kept in this static field from then on.
        /// </summary>
        static WorksheetProcessor instance;
        Dictionary<int, IWorksheetProcessor> processors;

        public static WorksheetProcessor Instance
        {
            get
            {
                return instance ?? (instance = new WorksheetProcessor());
            }
        }


        /// <summary>
        /// An instance built directly starts with an empty registry and does not share the one
        /// behind Instance.
        /// </summary>
        public WorksheetProcessor()
        {
            processors = new Dictionary<int, IWorksheetProcessor>();
        }

        public void RegisterProcessor(IWorksheetProcessor processor)
        {
            // Indexer assignment lets a later processor for the same style replace the earlier one
            // instead of throwing.
            processors[processor.WorksheetStyle] = processor;
        }

        public async Task<Tuple<WorksheetModel, string>> CopyWorksheet(DetailContext detailContext,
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
            // An unknown style doesn't throw. The result carries a null worksheet and a message
            // naming the style; style 999, for example, gives "Processor for 999 haven't been
            // implemented yet."
            if (!processors.ContainsKey(worksheet.Style))
            {
                return new Tuple<WorksheetModel, string>(null, string.Format("Processor for {0} haven't been implemented yet.", worksheet.Style));
            }
            return
                await
                    processors[worksheet.Style].CopyWorksheet(detailContext,
                        transactionContext,
                        syncGuidGenerator,
                        commands,
                        worksheet, stores, contents,
                        itemQueries,
                        centralConfig,
                        poHeaderModel,
                        charges,
                        securityManager);
        }
    }
}
