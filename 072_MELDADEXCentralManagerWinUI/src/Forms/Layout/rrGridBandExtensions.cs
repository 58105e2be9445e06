namespace MELDADEX.Central.Manager.WinUI.Forms.Layout
{
    /// <summary>
    /// The band's AddColumn in the form the cashiers grid calls it: a hidden flag in place of the
    /// visible one. The band's columns keep no column chooser flag, so excludeFromColumnChooser is
    /// not stored.
    /// </summary>
    public static class rrGridBandExtensions
    {
        public static rrGridColumn AddColumn(this rrGridBand band, string key, int width, bool hidden, bool excludeFromColumnChooser, bool isFixed)
        {
            return band.AddColumn(key, width, !hidden, false, isFixed);
        }
    }
}
