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
        // The legacy list's reasons (072 frmBaseList).
        SelectionChanged,
        ListChanged,
        Closed,
    }
}
