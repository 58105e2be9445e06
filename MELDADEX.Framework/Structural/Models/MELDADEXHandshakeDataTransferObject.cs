/*
 * Carries a handshake's source and destination numbers and a version string, all settable.
 */
namespace MELDADEX.Framework.Structural.Models
{
    public class MELDADEXHandshakeDataTransferObject : IRMHHandshakeDataTransferObject
    {
        public int FromDestination { get; set; }

        public int Destination { get; set; }

        public string Version { get; set; }
    }
}
