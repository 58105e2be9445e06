/*
 * Declares an inventory wizard view interface that has no members.
 */
namespace MELDADEX.Central.Manager.ViewModels
{
    public interface IInventoryWizardViewModel
    {
    }
}
