/*
 * Forwards reads and saves of tender totals to the TenderTotalsFactory singleton: by ID, by batch
 * number, or by batch and tender. Factory results are returned unchanged, except that batch
 * collections are wrapped in an ObservableCollection.
 */
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Models.Transaction.Factories;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace SelneRia.POS.Models.Transaction
{
	public partial class TransactionModel
	{
		#region Methods

		public ITenderTotals TenderTotals_GetByID(int id)
		{
			var TenderTotals = TenderTotalsFactory.Instance.GetByID(id);

			return TenderTotals;
		}

		public ITenderTotals TenderTotals_GetFullByID(int id)
		{
			var TenderTotals = TenderTotalsFactory.Instance.GetFullByID(id);

			return TenderTotals;
		}

		public ITenderTotals TenderTotals_GetByBatchNumberAndTenderId(int batchNumber, int tenderID)
		{
			var TenderTotals = TenderTotalsFactory.Instance.GetByBatchNumberAndTenderId(batchNumber, tenderID);

			return TenderTotals;
		}

		public bool TenderTotals_Save(ITenderTotals TenderTotals)
		{
			var result = TenderTotalsFactory.Instance.Save(TenderTotals);

			return result;
		}

		public ObservableCollection<ITenderTotals> TenderTotals_GetCollectionByBatchNumber(int batchNumber)
		{
			// The factory sequence is copied into a new ObservableCollection, so adding or
			// removing entries does not affect the factory's sequence.
			var TenderTotalsCollection = new ObservableCollection<ITenderTotals>((TenderTotalsFactory.Instance.GetCollectionByBatchNumber(batchNumber)));

			return TenderTotalsCollection;
		}

		/// <summary>
		/// Saves the whole list in one factory call and returns its single success flag.
		/// </summary>
		public bool TenderTotals_SaveList(IList<ITenderTotals> tenderTotalCollection)
		{
			bool result = TenderTotalsFactory.Instance.Save(tenderTotalCollection);

			return result;
		}

		/// <summary>
		/// Marked Obsolete. It forwards batch, tender ID, amount and the open flag, which defaults
		/// to true.
		/// </summary>
		[System.Obsolete("Not used, remains for compatibility only")]
		public bool TenderTotals_UpdateOpenOrClose(int batchNumber, int tenderID, decimal value, bool isOpen = true)
		{
			return TenderTotalsFactory.Instance.UpdateOpenOrClose(batchNumber, tenderID, value, isOpen);
		}

		/// <summary>
		/// Overload that takes a tender entry in place of a tender ID and amount.
		/// </summary>
		[System.Obsolete("Not used, remains for compatibility only")]
		public bool TenderTotals_UpdateOpenOrClose(int batchNumber, ITenderEntry tenderEntry, bool isOpen = true)
		{
			return TenderTotalsFactory.Instance.UpdateOpenOrClose(batchNumber, tenderEntry, isOpen);
		}

		#endregion
	}
}
