/*
 * Combines the header, entries and charges contracts into one purchase order view. It adds
 * FormTitle and an async InitializeUIAsync that takes the PurchaseOrderType.
 */
using MELDADEX.Central.Models.Enums;
using System.Threading.Tasks;

namespace MELDADEX.Central.Manager.ViewModels
{
    public interface IPurchaseOrderDetailViewModel : IHeaderTabDetailViewModel, IPurchaseOrderEntriesViewModel, IPurchaseOrderChargesViewModel
    {
        string FormTitle { get; set; }
        Task InitializeUIAsync(PurchaseOrderType orderType);
    }
}
