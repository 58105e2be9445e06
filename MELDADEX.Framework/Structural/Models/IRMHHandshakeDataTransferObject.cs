namespace MELDADEX.Framework.Structural.Models
{
    /// <summary>
    /// What one hub tells another when they connect: who sends it, to whom, and its version.
    /// Destinations are store IDs (0 is Central).
    /// </summary>
    public interface IRMHHandshakeDataTransferObject
    {
        int FromDestination { get; }

        int Destination { get; }

        string Version { get; }
    }
}
