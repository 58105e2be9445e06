/*
 * Declares Code, Name and Inactive on top of IBaseViewModel for a shipping method.
 */
namespace MELDADEX.Central.Manager.ViewModels
{
    public interface IShippingMethodsDetailViewModel : IBaseViewModel
    {
		string Code { get; set; }
		string Name { get; set; }
		bool Inactive { get; set; }

	}
}
