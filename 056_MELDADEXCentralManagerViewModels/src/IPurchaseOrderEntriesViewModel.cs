/*
 * Declares one read-write sequence, OrderEntries, with the same TransferOrderEntryModel element
 * type that the charges contract uses.
 */
using MELDADEX.Central.Models.TransferOrders;
using System.Collections.Generic;

namespace MELDADEX.Central.Manager.ViewModels
{
	public interface IPurchaseOrderEntriesViewModel
	{
        IEnumerable<TransferOrderEntryModel> OrderEntries { get; set; }
	}
}
