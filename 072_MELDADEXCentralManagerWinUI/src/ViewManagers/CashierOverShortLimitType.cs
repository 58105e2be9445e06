/*
 * Whether a cashier over/short has no limit, an amount limit or a percentage limit.
 */
namespace MELDADEX.Central.Manager.WinUI.ViewManagers
{
  public enum CashierOverShortLimitType
  {
    NoLimit,
    LimitAmount,
    LimitPercentage
  }
}
