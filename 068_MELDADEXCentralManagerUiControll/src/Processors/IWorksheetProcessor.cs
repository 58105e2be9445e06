/*
 * Declares a worksheet processor that exposes an integer WorksheetStyle and an asynchronous
 * CopyWorksheet. CopyWorksheet takes every service and data set it needs as arguments and returns
 * a WorksheetModel paired with a string.
 */
using System;
using System.Data;
using System.Threading.Tasks;
using MELDADEX.Central.Manager.Interfaces;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.Interfaces.Data.Configuration;
using MELDADEX.Central.Manager.Interfaces.Data.Sercurity;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Models;

namespace MELDADEX.Central.Manager.UiControllers.Processors
{
    public interface IWorksheetProcessor
    {
        int WorksheetStyle { get; }

        /// <summary>
        /// Callers pass the transaction context, command and query services, stores, contents and
        /// charges on every call.
        /// </summary>
        Task<Tuple<WorksheetModel, string>> CopyWorksheet(DetailContext detailContext, IMeldadexTransactionContext transactionContext,
                        ISyncGuidGenerator syncGuidGenerator, IWorksheetCommands commands, WorksheetModel worksheet,
                        WorksheetStoreModel[] stores, DataSet contents, IItemQueries itemQueries, ICentralConfigurationHolder centralConfig,
                        WorksheetHeaderPurchaseOrderModel poHeaderModel, DataSet charges, ISecurityManager securityManager);
    }
}
