namespace MELDADEX.Central.Admin.ResMgr
{
    /// <summary>
    /// Which rows of a resource the editor shows: all, those with a new value, or the others.
    /// </summary>
    public enum filterType
    {
        All,
        Modified,
        UnModified
    }
}
