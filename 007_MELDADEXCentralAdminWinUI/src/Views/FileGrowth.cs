namespace MELDADEX.Central.Admin.WinUI.Views
{
    /// <summary>
    /// How a new database's files grow: by a percentage of their size, or by megabytes.
    /// </summary>
    public enum FileGrowth
    {
        InPercent,
        InMegabytes
    }
}
