/*
 * Extends the generic IQueries contract for PurchaseOrderModel with a settable int DocType.
 */
using MELDADEX.Central.Models;
namespace MELDADEX.Central.Manager.Interfaces.Data.History
{
    public interface IPODOrderQueries : IQueries<PurchaseOrderModel>
    {
        int DocType { get; set; }
    }
}
