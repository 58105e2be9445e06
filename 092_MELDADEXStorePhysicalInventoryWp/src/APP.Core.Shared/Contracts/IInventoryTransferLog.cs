using System;

namespace MELDADEX.APP.Core.Shared.Contracts
{
    /// <summary>
    /// A stock movement as told to the other programs when it is saved.
    /// </summary>
    public interface IInventoryTransferLog
    {
        int ID { get; set; }
        int ItemID { get; set; }
        int DetailID { get; set; }
        int StoreID { get; set; }
        int CashierID { get; set; }
        int ReasonCodeID { get; set; }
        int ReferenceID { get; set; }
        int ReferenceEntryID { get; set; }
        double Quantity { get; set; }
        double ComputedQuantity { get; set; }
        DateTime DateTransferred { get; set; }
        short Type { get; set; }
        decimal Cost { get; set; }
        Guid SyncGuid { get; set; }
    }
}
