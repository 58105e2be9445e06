namespace MELDADEX.Central.Models.Enums
{
    /// <summary>
    /// Values are positional, from Purchase 0 to CreditNote 4. PurchaseOrderType numbers TransferIn
    /// as 2, but here it is 1, so convert between them by name.
    /// </summary>
    public enum MaskOrderType
    {
        /// <summary>
        /// Purchase  (stock inflow from supplier)
        /// 
        /// </summary>
        Purchase,
        /// <summary>
        /// TransferIn  (stock inflow from other store)
        /// 
        /// </summary>
        TransferIn,
        /// <summary>
        /// TransferOut  (stock outflow to other store)
        /// 
        /// </summary>
        TransferOut,
        /// <summary>
        /// Invoice   (stock outflow to customer)
        /// 
        /// </summary>
        Invoice,
        /// <summary>
        /// CreditNote (stock inflow from customer)
        /// 
        /// </summary>
        CreditNote,
        PO = Purchase,
        TI = TransferIn,
        TO = TransferOut,
    }
}
