namespace MELDADEX.Central.Models.Enums
{
    /// <summary>
    /// A posted order document's type (POD_Order.DocType), numbered as PurchaseOrderType.
    /// </summary>
    public enum PODOrderDocumentType
    {
        PurshaseOrder = 0,
        TransferIn = 2,
        TransferOut = 3
    }
}
