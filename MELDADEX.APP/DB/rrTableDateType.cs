namespace MELDADEX.APP.DB
{
    /// <summary>
    /// The sub types of a date column (rrTableColumn.SubType): a date, a time of day, or both.
    /// </summary>
    public static class rrTableDateType
    {
        public const int Date = 0;
        public const int Time = 1;
        public const int DateTime = 2;
    }
}
