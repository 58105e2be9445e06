/*
 * Single entry point for copying worksheets. When the shared instance is first created, it
 * registers one processor per supported style into the shared WorksheetProcessor registry. After
 * that, it forwards each copy call to the registry unchanged, and the processor chosen by the
 * worksheet's style does the work.
 */
using System;
using System.Threading.Tasks;
using MELDADEX.Central.Manager.Interfaces;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.Interfaces.Data.Configuration;
using MELDADEX.Central.Manager.Interfaces.Data.Sercurity;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Models;

namespace MELDADEX.Central.Manager.UiControllers.Processors
{
    public class WorksheetProcessorService
    {
        static WorksheetProcessorService instance;
        WorksheetProcessor processor;

        /// <summary>
        /// The constructor is private, so instances come only through Instance. Registration
        /// therefore runs when that shared object is first built, not on every call.
        /// </summary>
        private WorksheetProcessorService()
        {
            processor = WorksheetProcessor.Instance;
            RegisterProcessors();
        }

        public static WorksheetProcessorService Instance
        {
            get
            {
                return instance ?? (instance = new WorksheetProcessorService());
            }
        }

        /// <summary>
        /// Registers 13 processors into the shared registry, and any style not covered here gets
        /// the dispatcher's not-implemented message. If two of them report the same WorksheetStyle,
        /// the one registered later replaces the earlier.
        /// </summary>
        void RegisterProcessors()
        {
            processor.RegisterProcessor(new Worksheet251Processor());
            processor.RegisterProcessor(new Worksheet252Processor());
            processor.RegisterProcessor(new Worksheet261Processor());
            processor.RegisterProcessor(new Worksheet303Processor());
            processor.RegisterProcessor(new Worksheet304Processor());
            processor.RegisterProcessor(new Worksheet308Processor());
            processor.RegisterProcessor(new Worksheet320Processor());
            processor.RegisterProcessor(new Worksheet321Processor());
            processor.RegisterProcessor(new Worksheet322Processor());
            processor.RegisterProcessor(new Worksheet330Processor());
            processor.RegisterProcessor(new Worksheet340Processor());
            processor.RegisterProcessor(new Worksheet351Processor());
            processor.RegisterProcessor(new Worksheet501Processor());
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
            // Passes every argument through unchanged. The result is either the chosen processor's
            // output or a null worksheet with a message when the style isn't registered.
            return await processor.CopyWorksheet(detailContext,
                transactionContext,
                syncGuidGenerator,
                commands,
                worksheet, stores, contents, itemQueries, centralConfig, poHeaderModel, charges, securityManager);
        }

    }
}
