/*
 * Contract for the purchase-order planner wizard page. It joins the supplier-item selection mode
 * with the shared order-method settings, then adds a way to load stores, a delivery type and a
 * store id for later disbursement.
 */
using MELDADEX.Central.Models;
using MELDADEX.Central.Models.Enums;

namespace MELDADEX.Central.Manager.ViewModels
{
    public interface IWorksheetWizardPOPlannerOrderMethodViewModel
    {
        SupplierItemSelectionMode SupplierItemSelectionMode { get; set; }
    }

    public interface IWorksheetWizardPOPlannerViewModel : IWorksheetWizardPOPlannerOrderMethodViewModel, IWorksheetWizard_PO_InvTransfer_OrderMethodViewModel
    {
        void SetStores(IdAndName[] stores);
        InventoryDeliveryType DeliveryTypeMethhod { get; set; }
        int DeliverToStoreForLaterDisbursement { get; set; }
    }
}
