using SelneRia.POS.Core.Shared.BaseClasses;

namespace SelneRia.POS.Core.Shared.Contracts.Models
{
	/// <summary>
	/// The movement of a kit into OR out OF THE STATION (not inventory)
	/// </summary>
	public interface IKit : ICacheableModel
	{
		/// <summary>
		/// KitItemID and ComponentItemID are both item IDs. Quantity is double, like IItem
		/// quantities.
		/// </summary>
		int ID { get; set; }

		int KitItemID { get; set; }

		int ComponentItemID { get; set; }

		double Quantity { get; set; }
	}
}
