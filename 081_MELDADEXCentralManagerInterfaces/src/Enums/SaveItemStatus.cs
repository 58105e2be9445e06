/*
 * Outcomes of an item save.
 */
namespace MELDADEX.Central.Manager.Interfaces.Enums
{
  public enum SaveItemStatus
  {
    OK,
    ItemWithSameCodeExists,
      ItemHasOtherItemLookupCodeError,
      ProcessSucceed,
    /// <summary>
    /// An alias: both names carry the value 1, so they compare equal, and ToString on that value
    /// may print either name.
    /// </summary>
    DuplicateItemCode = ItemWithSameCodeExists,
  }
}
