namespace MELDADEX.Communication.Flash.Enums
{
    /// <summary>
    /// Whether another hub is shaking hands with this one.
    /// </summary>
    public enum MELDADEXFlashNodeStatusEnum
    {
        Disconnected = 0,
        Connected = 1
    }
}
