namespace MELDADEX.Central.Models.Enums
{
    /// <summary>
    /// The Item.CommissionMode codes.
    /// </summary>
    public enum CommissionMode
    {
        DoNotAllowCommission,
        BasedOnTheSalesRep,
        BasedOnTheSchedule,
    }
}
