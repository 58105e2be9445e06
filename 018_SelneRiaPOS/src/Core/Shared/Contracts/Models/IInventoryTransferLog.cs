#region Using Directives;
using System;
using System.ComponentModel;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Enumerations;
#endregion;

namespace SelneRia.POS.Core.Shared.Contracts.Models
{
	/// <summary>
	/// This object acts as a log entry for <see cref="IInventory"/> changes. It can be used to track this events within the POS application
	/// or console application for reporting.
	/// </summary>
	[MetaData.InterfaceMetadata("IInventoryTransferLog", "IInventoryTransferLog", "75E7D48B-29CF-411B-8585-D0512A50BACB", true, false, "Model")]
    public interface IInventoryTransferLog : IModel, INotifyPropertyChanged
	{
		#region Public Properties
		/// <summary>	Identifier of the log entry. </summary>
		int ID { get; set; }
		/// <summary>	Identifier for the item. </summary>
		int ItemID { get; set; }
		/// <summary>	The inventory detail identifier (Multi-quantity). </summary>
		int DetailID { get; set; }
		/// <summary>	The quantity that was transfered. </summary>
		float Quantity { get; set; }
		/// <summary>	The date the transfer took place. </summary>
		DateTime DateTransferred { get; set; }
		/// <summary>	Identifier of the store where this transfer occured. </summary>
		int StoreID { get; set; }
		/// <summary>	Identifier of the reference object that this occured of. (<see cref="InventoryTransferLogType"/>). </summary>
		int ReferenceID { get; set; }
		/// <summary>	Identifier of the reason code. </summary>
		int ReasonCodeID { get; set; }
		/// <summary>	Identifier of the cashier that made the change. </summary>
		int CashierID { get; set; }
		/// <summary>	The type of the transfer. (<see cref="InventoryTransferLogType"/>) </summary>
        InventoryTransferLogType Type { get; set; }
		/// <summary>	Identifier of the reference that this transfer occured of</summary>
		int ReferenceEntryID { get; set; }
		/// <summary>	Cost of the item. </summary>
		float Cost { get; set; }
		/// <summary>	Identifier for account batch record. </summary>
		int BatchNumber { get; set; }
		/// <summary>	Representation of the computed quantity. This can be negative.</summary>
		float ComputedQuantity { get; set; }

        /// <summary>
        /// Inventory Serial Number Collection
        /// </summary>
        Models.ISerial Serial { get; set; }
        #endregion
	}
}
