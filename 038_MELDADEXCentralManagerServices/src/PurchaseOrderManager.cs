/*
 * Gives read access to purchase orders through IPurchaseOrderManager, as typed models or as a
 * DataSet, and to the entries and charges of a given order. Each method forwards to the injected
 * purchase order queries and returns that task unchanged, so filtering, ordering and empty results
 * are whatever the queries produce.
 */
using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;
using MELDADEX.Central.Manager.Interfaces;
using MELDADEX.Central.Manager.Interfaces.Data.PurchaseOrder;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Models;
using MELDADEX.Central.Models.TransferOrders;

namespace MELDADEX.Central.Manager.Services
{
    public class PurchaseOrderManager : IPurchaseOrderManager
    {
        private readonly IDataProvider _data;
        private readonly IPurchaseOrderCommands _commands;
        private readonly IPurchaseOrderQueries _queries;

        public PurchaseOrderManager(IDataProvider data, IPurchaseOrderQueries purchaseOrderQueries, IPurchaseOrderCommands purchaseOrderCommands)
        {
            _data = data;
            _commands = purchaseOrderCommands;
            _queries = purchaseOrderQueries;
        }

        /// <summary>
        /// Takes the whole PurchaseOrderModel rather than an ID, so the queries decide which of its
        /// fields identify the order; charges come back as the same TransferOrderEntryModel type as
        /// entries.
        /// </summary>
        Task<IEnumerable<TransferOrderEntryModel>> IPurchaseOrderManager.GetCurrentOrderChargesAsync(PurchaseOrderModel model)
        {
            return _queries.GetCurrentOrderChargesAsync(model);
        }

        Task<IEnumerable<TransferOrderEntryModel>> IPurchaseOrderManager.GetCurrentOrderEntriesAsync(PurchaseOrderModel model)
        {
            return _queries.GetCurrentOrderEntriesAsync(model);
        }

        /// <summary>
        /// The ID is passed as given; what an unknown ID yields depends on the queries.
        /// </summary>
        Task<PurchaseOrderModel> IPurchaseOrderManager.GetPurchaseOrderByIdAsync(int ID)
        {
            return _queries.GetPurchaseOrderByIdAsync(ID);
        }

        Task<IEnumerable<PurchaseOrderModel>> IPurchaseOrderManager.GetPurchaseOrdersAsync()
        {
            return _queries.GetPurchaseOrdersAsync();
        }

        /// <summary>
        /// Returns the purchase orders as a DataSet rather than as models; the tables it holds are
        /// set by the queries.
        /// </summary>
        Task<DataSet> IPurchaseOrderManager.GetDataSetPurchaseOrdersAsync()
        {
            return _queries.GetDataSetPurchaseOrdersAsync();
        }
    }
}
