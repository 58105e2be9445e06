namespace MELDADEX.RMSPOP.Forms
{
    /// <summary>
    /// The legacy card forms' globals: whether the card was left by "save and new", and the
    /// session whose texts their messages show.
    /// </summary>
    public static class GlobalRMS
    {
        public static bool blnFormStatusNew;

        public static RmsDatabase DbRms { get; } = new RmsDatabase();
    }
}
