/*
 * Declares a readable and writable IsNew flag for change tracking.
 */
namespace MELDADEX.Central.Manager.Interfaces
{
    public interface IChangeTrackingManager
    {
        bool IsNew { get; set; }
    }
}
