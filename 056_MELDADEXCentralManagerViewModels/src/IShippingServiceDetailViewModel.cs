/*
 * Declares a shipping service with a name, an integer ChargeByWeight, an Interpolate flag, and a
 * list of ShippingServiceCharge rows.
 */
using System.Collections.Generic;

namespace MELDADEX.Central.Manager.ViewModels
{
    public interface IShippingServiceDetailViewModel
    {
		string Name { get; set; }
		int ChargeByWeight { get; set; }
		bool Interpolate { get; set; }
		List<ShippingServiceCharge> Charges { get; set; }
	}
}
