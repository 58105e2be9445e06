/*
 * Returns the available applications as an array of ModuleAppMainBase.
 */
namespace MELDADEX.APP.Forms
{
    public interface IApplicationManager
    {
        ModuleAppMainBase[] GetApplications();
    }
}
