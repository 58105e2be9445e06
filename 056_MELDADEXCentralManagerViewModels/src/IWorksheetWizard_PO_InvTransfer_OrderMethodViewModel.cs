/*
 * Order-method settings shared by the purchase-order and inventory-transfer wizard pages: the
 * method, a fixed quantity and a last-sold date range.
 */
using MELDADEX.Central.Models.Enums;
using System;

namespace MELDADEX.Central.Manager.ViewModels
{
    public interface IWorksheetWizard_PO_InvTransfer_OrderMethodViewModel
    {
        OrderMethod OrderMethod { get; set; }
        int OrderAtFixedQuantity { get; set; }
        DateTime ItemsLastSoldStartDate { get; set; }
        DateTime ItemsLastSoldEndDate { get; set; }
    }
}
