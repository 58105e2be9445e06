/*
 * Contract for the inventory-transfer wizard page: the shared order-method settings, plus a source
 * store id and a way to load stores.
 */
using MELDADEX.Central.Models;
using MELDADEX.Central.Models.Enums;

namespace MELDADEX.Central.Manager.ViewModels
{
    public interface IWorksheetWizard_InvTranfer_MoveInventoryViewModel : IWorksheetWizard_PO_InvTransfer_OrderMethodViewModel
    {
        int MoveInventoryFrom { get; set; }

        void SetStores(IdAndName[] stores);
    }
}
