namespace MELDADEX.APP.Forms
{
    /// <summary>
    /// A card's navigation over the rows of the list it was opened from: the codes the card's
    /// FIRST, PREV, NEXT and LAST buttons hand to Navigate.
    /// </summary>
    public enum SubListAction
    {
        First = 1,
        Previous = 2,
        Next = 3,
        Last = 4
    }
}
