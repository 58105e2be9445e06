namespace MELDADEX.Central.Models.Enums
{
    /// <summary>
    /// The Item.ItemType codes of the HQ database (9 is a voucher, as its queries use), with the
    /// other names the Central Manager gives some of them.
    /// </summary>
    public enum ItemType
    {
        Standard = 0,
        Serialized = 1,
        Matrix = 2,
        Kit = 3,
        LotMatrix = 4,
        Gasoline = 5,
        Weighed = 6,
        NonInventory = 7,
        Assembly = 8,
        Voucher = 9,
        Charge = 10,
        Item_Random_Matrix = 11,
        Item_Kit_Matrix = 12,
        ServiceItem = NonInventory,
        NotAssigned = -1,
        Regular = Standard,
        Normal = Standard,
        StandardItem = Standard,
        StockItem = Standard,
        SERIALIZED = Serialized,
        MATRIX = Matrix,
        LM = LotMatrix,
        MI = Matrix,
        Service = NonInventory,
        StandardItemWeighted = Weighed,
        AkanBook = 13,
        TripCouponKit = 14,
        PieceTicket_Dim = 15,
        Truckload = 16,
        None = Standard,
        SerialNumber = Serialized,
        Labour = LotMatrix,
        VoucherValue = Gasoline,
        Weighted = Weighed,
        NonItem = NonInventory,
        VoucherFixedValue = Voucher,
        Lot = LotMatrix,
        LotMatrixComponent = LotMatrix,
        AssemblyComponent = Assembly,
        GeneralItem = Standard,
        MatrixParent = Matrix,
        /// <summary>A matrix's component item, which the report drill-down opens in the standard card (no code of its own).</summary>
        MatrixChild = 17,
    }
}
