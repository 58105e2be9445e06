namespace SelneRia.POS.Core.Shared.Enumerations
{
    public enum SerialStatus
    {
        UnAvailable = -1,
        Available = 0,
        Sold = 1,
        DEFAULT,
        Issued,
        Missing,
        OK,
        PENDING,
        Pending,
        RETURNED,
        Returned,
        AvailableToSell = Available,
        SOLD = Sold,
        UnavailableToSell = UnAvailable,
        Active = Available,
        SoldOut = Sold,
        Unavailable = UnAvailable,
        NotOrdered = 10,
        // The central POS extension (064): a voucher serial not sold yet, or destroyed
        Destroyed,
        NotSold = Available,
    }
}
