namespace MELDADEX.APP.Forms
{
    public enum rrListRecLimitType
    {
        /// <summary>
        /// None is 0, MaxRec is 1 and Full is 2.
        /// </summary>
        None,
        MaxRec,
        Full,
        // The legacy list's names (072 frmBaseList): a limited list whose filter may pop up first, and the whole list.
        PopupWithLimit = Full,
        LoadAll = None
    }
}
