using System.ComponentModel;

namespace SelneRia.POS.Core.Shared.Contracts.Models
{
	/// <summary>
	/// This interface provides a manner in which to track item stock
	/// that is reserved within the transaction but not yet consumed. This will
	/// allow for weigh-enabled scales to return a value that represents the total
	/// quantity of an item with respect to the inventory held and any reservations
	/// that may exist within the actively recording transaction.
	/// </summary>
	/// <seealso cref="IItem"/>
	/// <seealso cref="INotifyPropertyChanged"/>
	/// <seealso cref="BaseClasses.IModel"/>
	[MetaData.InterfaceMetadata("IItemReserve", "IItemReserve", "5B8AF8F2-4194-464E-8669-C8550B9AA9A9", true, false, "Model")]
	public interface IItemReserve : BaseClasses.IModel, INotifyPropertyChanged
	{
		/// <summary>
		/// The ItemId associated with this reservation
		/// </summary>
		int ItemID { get; set; }

		/// <summary>
		/// The "row" that reserved this quantity.
		/// </summary>
		string EntryKey { get; set; }

		/// <summary>
		/// The reserved quantity
		/// </summary>
		double QuantityReserved { get; set; }
	}
}
