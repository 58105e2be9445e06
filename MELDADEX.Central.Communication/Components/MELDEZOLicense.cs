namespace MELDADEX.Central.Communication.Components
{
    /// <summary>
    /// Base of the central programs' licence components (065's MELDEZOCentralLicense); the service
    /// calls none of its members. A store's licence is checked at the hub's handshake instead.
    /// </summary>
    public class MELDEZOLicense
    {
    }
}
