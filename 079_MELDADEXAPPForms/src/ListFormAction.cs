namespace MELDADEX.APP.Forms
{
    /// <summary>
    /// List is 0 and Lookup is 1.
    /// </summary>
    public enum ListFormAction
    {
        List,
        Lookup,
        // The plain list, as the list form names it.
        Default = List
    }
}
