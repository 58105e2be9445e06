using MELDADEX.Central.Manager.Interfaces;

namespace MELDADEX.Central.Manager.Services.Helpers
{
    /// <summary>
    /// Whether the record a detail screen shows is new (or a copy), which the screen's change
    /// tracking reads when it starts. A detail controller registers a fresh one with each record.
    /// </summary>
    public sealed class ChangeTrackingManager : IChangeTrackingManager
    {
        public bool IsNew { get; set; }
    }
}
