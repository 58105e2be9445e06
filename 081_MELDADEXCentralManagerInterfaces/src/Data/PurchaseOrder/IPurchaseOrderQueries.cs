/*
 * Purchase-order reads: all orders as models or as a DataSet, one order by AutoID, and the entry
 * and charge lines of an order. Both line queries return TransferOrderEntryModel and take the
 * whole PurchaseOrderModel rather than an id.
 */
using MELDADEX.Central.Models;
using MELDADEX.Central.Models.TransferOrders;

using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;

namespace MELDADEX.Central.Manager.Interfaces.Data.PurchaseOrder
{
  public interface IPurchaseOrderQueries
  {
    Task<IEnumerable<PurchaseOrderModel>> GetPurchaseOrdersAsync();
    Task<PurchaseOrderModel> GetPurchaseOrderByIdAsync(int AutoID);
    Task<IEnumerable<TransferOrderEntryModel>> GetCurrentOrderEntriesAsync(PurchaseOrderModel model);
    Task<IEnumerable<TransferOrderEntryModel>> GetCurrentOrderChargesAsync(PurchaseOrderModel model);
    Task<DataSet> GetDataSetPurchaseOrdersAsync();
  }
}
