namespace MELDADEX.Central.Admin.WinUI.Views
{
    /// <summary>
    /// Whether a new database's data file may grow without limit or up to a size in megabytes.
    /// </summary>
    public enum MaximumFileSize
    {
        Unrestricted,
        RestrictedInMegabytes
    }
}
