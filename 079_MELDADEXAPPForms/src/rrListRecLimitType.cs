namespace MELDADEX.APP.Forms
{
    public enum rrListRecLimitType
    {
        /// <summary>
        /// None is 0, MaxRec is 1 and Full is 2.
        /// </summary>
        None,
        MaxRec,
        Full
    }
}
