/*
 * Describes a cacheable log row for a change in an item amount, with old and new values as
 * doubles, a free-text AmountType, the store and a LastUpdated time.
 */
using System;
using SelneRia.POS.Core.Shared.BaseClasses;

namespace SelneRia.POS.Core.Shared.Contracts.Models
{
	[MetaData.InterfaceMetadata("IItemValueLog", "IItemValueLog", "542308E0-C529-44FE-8694-DB27D72BE839", true, false, "Model")]
	public interface IItemValueLog : ICacheableModel
	{
		int ID { get; set; }
		int ItemID { get; set; }
		double OldAmount { get; set; }
		double NewAmount { get; set; }
		string AmountType { get; set; }
		DateTime LastUpdated { get; set; }
		int StoreID { get; set; }
	}
}
