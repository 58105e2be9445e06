/*
 * Supplies a grid for choosing an item, listing the item views under ParentItemID with rows
 * filtered by their Inactive column. The filter comes from ExcludeState when that is zero or more,
 * or else from the view model's status. The detail context it builds also carries the chosen row's
 * item type.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using MELDADEX.APP.Resources;
using static MELDADEX.Central.Manager.Interfaces.Extensions.ArrayExtensions;
using MELDADEX.Central.Manager.ViewModels.Enums;
using MELDADEX.Central.Manager.Interfaces;
using MELDADEX.Central.Manager.ViewModels;

namespace MELDADEX.Central.Manager.UiControllers
{
	public sealed class ChooseItemController : BaseGridController
	{
		readonly IItemsManager _itemsManager;

		public override string Title { get; } = AppResource.MERCH_ITEM;
		public override string RowIdKey { get; } = "ItemID";

		public ChooseItemController(IItemsManager itemsManager)
		{
			_itemsManager = itemsManager;
		}

		protected override string DefaultSelectedColumnKey => "ItemLookupCode";
		protected override bool DefaultSelectedIsDesc => false;

		protected override string BasicFilter
		{
			get
			{
				string filter = "";
				// ExcludeState 0 gives "Inactive=1", any positive value "Inactive=0"; as an int
				// property it starts at 0, so the grid status is only used once ExcludeState is
				// set negative.
				if (ExcludeState > -1) filter = ExcludeState == 0 ? "=1" : "=0";
				else filter = StatusToInactiveIn(_viewModel.GridStatus);
				return "Inactive" + filter;
			}
		}

		public int ParentItemID { get; set; }

		public int ExcludeState { get; set; }

		public async override Task<System.Data.DataSet> GetDataAsync() => await _itemsManager.GetItemViewsAsync(ParentItemID);

		public override DetailContext GenerateDataContextForRowWithId(int rowId, bool _IsCopy)
		{
			var rows = GetCurrentDataView().Table.Rows.Cast<System.Data.DataRow>().ToArray();
			// Each row is paired with its index; with no match the tuple is null, giving index -1
			// and item type StockItem.
			var tuple = rows.Select((r, i) => Tuple.Create(i, r)).FirstOrDefault(t => (int)t.Item2["ItemID"] == rowId);

			return new ItemDetailContext
			{
				GridRows = rows,
				CurrentRowIndex = tuple?.Item1 ?? -1,
				GridController = this,
				ID = rowId,
				ItemType = (Central.Models.Enums.ItemType)(tuple?.Item2["ItemType"] ?? Central.Models.Enums.ItemType.StockItem),
				IsCopy = _IsCopy
			};
		}

		string StatusToInactiveIn(StatusInfo status)
		{
			if (status == StatusInfo.Active) return "=0";
			else if (status == StatusInfo.InActive) return "=1";
			// Any status other than Active or InActive yields "Inactive>-1", which keeps every
			// row.
			return ">-1";
		}
	}
}
