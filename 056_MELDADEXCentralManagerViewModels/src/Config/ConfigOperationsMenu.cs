/*
 * Empty holder for the operations-menu section of the UI configuration.
 */
namespace MELDADEX.Central.Manager.ViewModels.Config
{
    public class ConfigOperationsMenu
    {
    }
}
