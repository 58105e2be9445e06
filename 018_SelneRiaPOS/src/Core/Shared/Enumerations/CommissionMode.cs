/*
 * Commission modes 0 to 2; None aliases 0, and SalesRep and Use_SalesRep_Commission both alias 1.
 */
namespace SelneRia.POS.Core.Shared.Enumerations
{
    public enum CommissionMode
    {
        DoNotAllowCommission,
        BasedOnTheSalesRep,
        BasedOnTheSchedule,
        None = DoNotAllowCommission,
        SalesRep = BasedOnTheSalesRep,
        Use_SalesRep_Commission = BasedOnTheSalesRep
    }
}
