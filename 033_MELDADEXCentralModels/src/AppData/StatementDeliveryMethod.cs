namespace MELDADEX.Central.Models.AppData
{
    /// <summary>
    /// How an accounts receivable statement reaches the customer.
    /// </summary>
    public enum StatementDeliveryMethod
    {
        Print
    }
}
