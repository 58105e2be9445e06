namespace MELDADEX.Central.Models.Enums
{
    /// <summary>
    /// How the PO planner has ordered goods delivered: one PO per store, one master PO, or to one
    /// store for later disbursement to the others.
    /// </summary>
    public enum InventoryDeliveryType : short
    {
        DisbursementAtProcessing = 0,
        DisbursementAtMasterPO = 1,
        DisbursementAtOtherStore = 2,
        MasterPO = DisbursementAtMasterPO,
        DeliverToStore = DisbursementAtOtherStore
    }
}
