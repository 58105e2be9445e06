namespace MELDADEX.Central.Communication.Settings
{
    /// <summary>
    /// The central hub's own settings, kept in its config file beside the hub's.
    /// </summary>
    public interface IRMHCSetting
    {
    }
}
