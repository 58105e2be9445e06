namespace MELDADEX.Store.Core.EntityFramework.Enums
{
    /// <summary>
    /// What a return reason code does with the returned stock, kept as a number in ReasonCode.Type:
    /// back to the main inventory (None) or to the offline inventory.
    /// </summary>
    public enum ReasonCodeType
    {
        None = 0,
        Offline = 1
    }
}
