namespace MELDADEX.Central.Models.Enums
{
    /// <summary>
    /// The values of a store group's Status for an entity, as 038's store group queries set it:
    /// 1 when a store of the group holds the record, 0 when none does.
    /// </summary>
    public static class RecordStatus
    {
        public const short NotUsed = 0;
    }
}
