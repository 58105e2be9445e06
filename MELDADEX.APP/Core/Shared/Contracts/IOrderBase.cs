namespace MELDADEX.APP.Core.Shared.Contracts
{
    /// <summary>
    /// The header of a purchase or transfer order: its IDs, number, kind and stores.
    /// </summary>
    public interface IOrderBase
    {
        int ID { get; set; }

        int RmsID { get; set; }

        int StoreID { get; set; }

        int OtherStoreId { get; set; }

        string Number { get; set; }

        PurchaseOrderType DocType { get; set; }

        int? POOrderType { get; set; }
    }
}
