/*
 * Declares one read-write sequence of TransferOrderEntryModel, OrderCharges, for the charge lines
 * of a purchase order.
 */
using MELDADEX.Central.Models.TransferOrders;
using System.Collections.Generic;

namespace MELDADEX.Central.Manager.ViewModels
{
	public interface IPurchaseOrderChargesViewModel
	{
        IEnumerable<TransferOrderEntryModel> OrderCharges { get; set; }
	}
}
