/*
 * Assigns sales reps to single lines or to the whole transaction, raising events so listeners
 * learn of each change. It also fills SalesRepLookupCollection for the lookup dialog. Reading and
 * saving go through the SalesRepFactory singleton.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Service.Logging;
using SelneRia.POS.Models.Transaction.Factories;

namespace SelneRia.POS.Models.Transaction
{
	public partial class TransactionModel
	{
		#region Methods

		/// <summary>
		/// Raises both the sales-rep event and the general item-changed event for the line.
		/// </summary>
		public void SalesRep_ApplyToItem(ISalesRep salesRep, ITransactionItem transactionItem)
		{
			transactionItem.SalesRep = salesRep;

			OnSalesRepEvent_SalesRepItemApplied(salesRep, transactionItem);
			OnItemEvent_Changed(transactionItem);
		}

		/// <summary>
		/// IsMultipleSelectedItems is reset after the loop, ending the multi-selection once the rep
		/// is applied.
		/// </summary>
		public void SalesRep_ApplyToItems(ISalesRep salesRep, List<ITransactionItem> transactionItems)
		{
			foreach (var transactionItem in transactionItems)
			{
				SalesRep_ApplyToItem(salesRep, transactionItem);
			}

			IsMultipleSelectedItems = false;
		}

		/// <summary>
		/// Unlike SalesRep_ApplyToItem, each line gets only the sales-rep event and not
		/// OnItemEvent_Changed. A null rep ends with the cleared event instead of the applied one.
		/// </summary>
		public void SalesRep_ApplyToTransaction(ISalesRep salesRep)
		{
			this.SalesRep = salesRep;

			foreach (var transactionItem in this.TransactionItemCollection)
			{
				transactionItem.SalesRep = salesRep;
				OnSalesRepEvent_SalesRepItemApplied(salesRep, transactionItem);
			}

			if (salesRep == null)
			{
				OnSalesRepEvent_SalesRepTransactionCleared();
			}
			else
			{
				OnSalesRepEvent_SalesRepTransactionApplied(salesRep);
			}
		}

		/// <summary>
		/// Blank or whitespace input loads every rep. Any exception is logged and swallowed, which
		/// leaves the previous lookup collection in place.
		/// </summary>
		public void SalesRep_SearchByNumber(string number)
		{
			try
			{
				if (!string.IsNullOrWhiteSpace(number))
				{
					this.SalesRepLookupCollection =
						SalesRep_GetCollectionByNumber(number);
				}
				else
				{
					SalesRep_GetAllForLookup();
				}
			}
			catch (System.Exception ex)
			{
				Logger.WriteException(ex);
			}
		}

		public void SalesRep_InvokeLookup(bool applyToTransaction)
		{
			OnSalesRepEvent_InvokeLookupDialog(applyToTransaction);
		}

		public void SalesRep_GetAllForLookup()
		{
			this.SalesRepLookupCollection = SalesRep_GetAll();
		}

		public ISalesRep SalesRep_GetByID(int id)
		{
			var SalesRep = SalesRepFactory.Instance.GetByID(id);
			return SalesRep;
		}

		public bool SalesRep_Save(ISalesRep SalesRep)
		{
			var result = SalesRepFactory.Instance.Save(SalesRep);
			return result;
		}

		/// <summary>
		/// Clears through the transaction path, so every line loses its rep and the cleared event
		/// fires.
		/// </summary>
		public void SalesRep_ClearFromTransaction()
		{
			SalesRep_ApplyToTransaction(null);
		}

		/// <summary>
		/// A null selection is ignored, and only the item-cleared event is raised.
		/// </summary>
		public void SalesRep_ClearFromItem(ITransactionItem selectedItem)
		{
			if (selectedItem != null)
			{
				selectedItem.SalesRep = null;

				OnSalesRepEvent_SalesRepItemCleared(selectedItem);
			}
		}

		public ObservableCollection<ISalesRep> SalesRep_GetAll()
		{
			var SalesReps = new ObservableCollection<ISalesRep>(SalesRepFactory.Instance.GetAll());
			return SalesReps;
		}
		public ObservableCollection<ISalesRep> SalesRep_GetCollectionByNumber(string number)
		{
			var SalesReps = new ObservableCollection<ISalesRep>(SalesRepFactory.Instance.GetCollectionByNumber(number));
			return SalesReps;
		}
		#endregion
	}
}
