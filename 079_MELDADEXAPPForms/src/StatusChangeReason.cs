namespace MELDADEX.APP.Forms
{
    public enum StatusChangeReason
    {
        /// <summary>
        /// Blank is 0, the value of an unassigned reason.
        /// </summary>
        Blank,
        Load,
        Change,
    }
}
