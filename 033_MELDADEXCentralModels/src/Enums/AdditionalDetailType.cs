namespace MELDADEX.Central.Models.Enums
{
    /// <summary>
    /// The kind of a tender (Tender.AdditionalDetailType), as the stores' tills read it.
    /// </summary>
    public enum AdditionalDetailType
    {
        Other,
        Cash,
        Check,
        CreditCard,
        Account,
        FoodStamp = 6,
        ECCashCard,
        Voucher,
        DebitCard,
        DataDriven,
        GetAData
    }
}
