/*
 * Declares setup of an instance for the current user's integer ID.
 */
namespace MELDADEX.Central.Manager.Interfaces
{
    public interface IInstanceManager
    {
        void InitInstance(int currentUserId);
    }
}
