/*
 * Commission modes: none 0, on sales rep schedule 1, on schedule 2.
 */
namespace MELDADEX.Central.Models.Enums
{
    public enum enumCommissionMode
    {
        NoCommission =0,
        CommissionOnSalesRepSchedule =1,
        CommissionOnSchedule =2
    }
}
