/*
 * Declares a shipping carrier with a name, a carrier id, three URL strings, and an observable
 * collection of ShippingServiceModel services.
 */
using System.Collections.ObjectModel;
using MELDADEX.Central.Models;

namespace MELDADEX.Central.Manager.ViewModels
{
    public interface IShippingCarrierDetailViewModel
    {
		string Name { get; set; }
		string URL { get; set; }
		string TrackingURL { get; set; }
		string ShippingURL { get; set; }
		int CarrierID { get; set; }
		ObservableCollection<ShippingServiceModel> ShippingServices { get; set; }
	}
}
