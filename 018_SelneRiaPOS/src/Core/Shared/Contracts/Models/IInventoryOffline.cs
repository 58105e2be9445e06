/*
 * Describes an inventory adjustment record with store, item, detail, reason code and purchase
 * order identifiers, a float quantity, a comment, a date and an attached ISerial.
 */
using System;

namespace SelneRia.POS.Core.Shared.Contracts.Models
{
	[MetaData.InterfaceMetadata("IInventoryOffline", "IInventoryOffline", "4A045B38-B348-4CE1-85B5-A008E803EED5", true, false, "Model")]
	public interface IInventoryOffline : BaseClasses.IModel, System.ComponentModel.INotifyPropertyChanged
	{
		int ID { get; set; }
		int StoreID { get; set; }
		int ItemID { get; set; }
		int DetailID { get; set; }
		int ReasonCodeID { get; set; }
		float Quantity { get; set; }
		string Comment { get; set; }
		int PurchaseOrderID { get; set; }
		DateTime Date { get; set; }
		Models.ISerial Serial { get; set; }
	}
}
