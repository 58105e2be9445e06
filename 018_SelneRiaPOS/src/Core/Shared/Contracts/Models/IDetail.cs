namespace SelneRia.POS.Core.Shared.Contracts.Models
{
	/// <summary>
	/// Serial detail record for an item. Status holds the SerialStatus value as an int, and
	/// TransactionEntryID ties the record to a transaction entry or an order entry.
	/// </summary>
	[MetaData.InterfaceMetadata("IDetail", "IDetail", "7578d192-c89c-4f40-90d2-1cf731f014e9", true, false, "Model")]
	public interface IDetail : BaseClasses.IModel, System.ComponentModel.INotifyPropertyChanged
	{
		/// <summary>
		///  The unique identifier of the transaction or order detail
		/// </summary>
		int ID { get; set; }

		/// <summary>
		///  Item Id
		/// </summary>
		int ItemID { get; set; }

		/// <summary>
		/// Serial Number
		/// </summary>
		string SerialNumber { get; set; }

		/// <summary>
		/// Serial Number 2
		/// </summary>
		string SerialNumber2 { get; set; }

		/// <summary>
		/// Serial Number 3
		/// </summary>
		string SerialNumber3 { get; set; }

		/// <summary>
		/// 0 - Unsold, 1 - Sold, <see cref="Enumerations.SerialStatus"/>
		/// </summary>
		int Status { get; set; }

		/// <summary>
		/// Store Id
		/// </summary>
		int StoreID { get; set; }

		/// <summary>
		/// The HQID
		/// </summary>
		int HQID { get; set; }

		/// <summary>
		/// Datetime on which the last update happened; used for synchronization
		/// </summary>
		System.DateTime LastUpdated { get; set; }

		/// <summary>
		/// The id of the transaction entry or order entry
		/// </summary>
		int TransactionEntryID { get; set; }
	}
}
