/*
 * Declares no members, so implementing it requires nothing beyond naming the type.
 */
namespace MELDADEX.Central.Manager.ViewModels
{
    public interface IChooseShippingMethodsFormViewModel
    {
    }
}
