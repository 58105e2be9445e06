/*
 * Declares purchase order reads: all orders as models or as a DataSet, one order by its integer
 * ID, and the current entries and charges of a given order. Entries and charges are both returned
 * as transfer order entry models.
 */
using MELDADEX.Central.Models;
using MELDADEX.Central.Models.TransferOrders;
using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;

namespace MELDADEX.Central.Manager.Interfaces
{
    public interface IPurchaseOrderManager
    {
        Task<IEnumerable<PurchaseOrderModel>> GetPurchaseOrdersAsync();

        Task<PurchaseOrderModel> GetPurchaseOrderByIdAsync(int ID);

        Task<IEnumerable<TransferOrderEntryModel>> GetCurrentOrderEntriesAsync(PurchaseOrderModel model);

        Task<IEnumerable<TransferOrderEntryModel>> GetCurrentOrderChargesAsync(PurchaseOrderModel model);

        Task<DataSet> GetDataSetPurchaseOrdersAsync();
    }
}
