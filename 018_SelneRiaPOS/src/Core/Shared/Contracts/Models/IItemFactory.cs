using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using SelneRia.POS.Core.Shared.BaseClasses;

namespace SelneRia.POS.Core.Shared.Contracts.Models
{
	[MetaData.InterfaceMetadata("IItemFactory", "IItemFactory", "3e3893e8-3510-4089-b144-f6bb443221f6", true, false, "Factory")]
	public interface IItemFactory : ICacheableFactory<IItem>
	{
		/// <summary>
		/// The bool chooses whether the cache vault may serve the item. The other lookups take no
		/// such choice.
		/// </summary>
		IItem GetFullByID(int id, bool isGetFromCacheVault = false);

		/// <summary>
		/// GetFullByILC and GetByILC both look up by item lookup code. They differ only in the Full
		/// variant, which follows GetFullByID.
		/// </summary>
		IItem GetFullByILC(string ilc);

		IItem GetByILC(string ilc);

		////Get ItemClass for retrieve ilc,Item name when Add Mix/Match, Matrix item etc.
		IEnumerable<IItem> GetItemClassCollectionByItemLookupCode(string itemLookupCode);

		//// Get kit Collection for Delete Item
		IEnumerable<IItem> GetCollectionKitItemsByKitItemID(int kitItemID);

		//// ---------------Matrix item-------------
		//// Get detail list that showed on Add/Edit Matrix Item window 
		//// Tuple of 3 Detail
		Tuple<ObservableCollection<string>, ObservableCollection<string>, ObservableCollection<string>> Get3DimensionListForMatrixItem(int itemClassId);

		//// get record based on criteria
		IItem GetComponentFullItemByCriteria(int itemClassId, string detail1, string detail2, string detail3);

		IItem Create();

		/// <summary>
		/// Check whether the lookupcode
		/// is valid.
		/// </summary>
		/// <param name="lookupCode">The lookup code String.</param>
		/// <returns>True or false.</returns>
		bool ValidateLookupCode(string lookupCode);

		//// -----------ItemClass Component Start------------
		IEnumerable<IItem> GetCollectionComponentFullByItemClassID(int itemClassId);
		//// -----------ItemClass Component End------------

		IItem zCreateTestItem(string ilc, string key, double quantity, decimal price, decimal cost);

		/// <summary>
		/// Success comes back in Item1 and a message in Item2, so callers must read Item1 to learn
		/// whether the update succeeded.
		/// </summary>
		Tuple<bool, string> UpdateItemQuantity(IList<IUpdatingItem> items);

		IEnumerable<IItem> GetAllVoucherItem();

		double Item_HoldingQuantity(IItem item);

		void UpdateSchemaDiscount(IItem itemModel);
	}
}
