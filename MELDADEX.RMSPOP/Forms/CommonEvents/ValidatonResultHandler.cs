namespace MELDADEX.RMSPOP.Forms.CommonEvents
{
    /// <summary>
    /// The handler a legacy business object calls with its validation result.
    /// </summary>
    public delegate void ValidatonResultHandler(RREventArgs e);
}
