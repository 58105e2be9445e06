using MELDADEX.Framework.Structural.Models;

namespace MELDADEX.Central.Communication.Models
{
    /// <summary>
    /// A store hub's handshake, with whether the store's licence is active.
    /// </summary>
    public class MELDEZOHandshakeDataTransferObject : MELDADEXHandshakeDataTransferObject
    {
        public bool IsStoreActive { get; set; }
    }
}
