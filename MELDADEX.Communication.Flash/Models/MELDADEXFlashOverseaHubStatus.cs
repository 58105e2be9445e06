using MELDADEX.Communication.Flash.Enums;

namespace MELDADEX.Communication.Flash.Models
{
    /// <summary>
    /// Another hub as a hub's status page shows it: its store, whether it is connected, and its
    /// last handshake.
    /// </summary>
    public class MELDADEXFlashOverseaHubStatus : MELDADEXFlashHubStatus
    {
        public int Destination { get; set; }

        public MELDADEXFlashNodeStatusEnum CurrentState { get; set; }
    }
}
