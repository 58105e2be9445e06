namespace MELDADEX.Central.Communication.Components
{
    /// <summary>
    /// Base of the central programs' licence components; the hub's handshake gate refuses a store
    /// whose licence is not active.
    /// </summary>
    public class MELDEZOLicense
    {
    }
}
