namespace MELDADEX.Communication.Flash.Enums
{
    /// <summary>
    /// The kind of service a process runs, given as a number on its command line.
    /// </summary>
    public enum MELDADEXFlashServiceType
    {
        Hub = 0,
    }
}
