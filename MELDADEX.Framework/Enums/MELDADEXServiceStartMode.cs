namespace MELDADEX.Framework.Enums
{
    /// <summary>
    /// How the system starts a service; the names are those of the Windows service manager.
    /// </summary>
    public enum MELDADEXServiceStartMode
    {
        Boot,
        System,
        Automatic,
        Manual,
        Disabled
    }
}
