/*
 * Manages reason codes on the transaction and its lines. The Show methods resolve IConfiguration
 * from the service provider and raise dialog events asking for a code. The Apply methods store a
 * chosen code. Applying at transaction level sets a Transaction_* property, then
 * ReasonCode_ApplyReasonCodeForTransaction copies the code to each discountable,
 * non-cancel-discount line and raises the transaction-applied event. Applying to one line writes
 * the line property chosen by the code's Type and raises the item-applied event. Lookups go to the
 * ReasonCodeFactory singleton and come back wrapped in ObservableCollections.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Enumerations;
using SelneRia.POS.Models.Transaction.Factories;

namespace SelneRia.POS.Models.Transaction
{
	public partial class TransactionModel : ITransaction
	{
		#region Methods

		/// <summary>
		/// Raises the dialog for the single given type, with the code not required and no item
		/// attached. It runs only when IConfiguration is registered and resolves to non-null. No
		/// option flags are checked, so the dialog opens whenever the service is available.
		/// </summary>
		private void ReasonCode_ShowReasonCodeViewForItemByReasonCodeType(ITransactionItem selectedItem, ReasonCodeType reasonCodeType)
		{
			if (this.serviceProvider.IsRegistered(typeof(IConfiguration)))
			{
				var configuration = (IConfiguration)this.serviceProvider.GetService(typeof(IConfiguration));

				if (configuration != null)
				{
					var reasonCodeTypes = new List<ReasonCodeType>();
					reasonCodeTypes.Add(reasonCodeType);

					OnReasonCodeEvent_InvokeReasonCodeDialog(reasonCodeTypes, false, null);
				}
			}
		}

		/// <summary>
		/// Runs only when returns are configured to prompt. The dialog offers both Return and
		/// Returns_NoReceipt codes, the configuration decides whether a code is mandatory, and the
		/// selected item travels with the event.
		/// </summary>
		private void ReasonCode_ShowReasonCodeViewForItemReturn(ITransactionItem selectedItem)
		{
			IConfiguration configuration = null;

			if (this.serviceProvider.IsRegistered(typeof(IConfiguration)))
			{
				configuration = (IConfiguration)this.serviceProvider.GetService(typeof(IConfiguration));

				if (configuration != null && configuration.ConfigurationOptions.ReasonCode_PromptForReasonCodeOnReturns)
				{
					var reasonCodeTypes = new List<ReasonCodeType>();
					reasonCodeTypes.Add(ReasonCodeType.Return);
					reasonCodeTypes.Add(ReasonCodeType.Returns_NoReceipt);

					OnReasonCodeEvent_InvokeReasonCodeDialog(
						reasonCodeTypes,
						configuration.ConfigurationOptions.ReasonCode_ReasonCodeRequiredOnReturns,
						selectedItem);
				}
			}
		}

		/// <summary>
		/// Returns false when it has raised the return dialog. It returns true when no prompt was
		/// made: the service is missing, resolves to null, or prompting on returns is off. The
		/// caller can use this to tell whether a prompt is pending.
		/// </summary>
		private bool ReasonCode_ShowReasonCodeViewForRecallReturnOrVoid()
		{
			IConfiguration configuration = null;

			if (this.serviceProvider.IsRegistered(typeof(IConfiguration)))
			{
				configuration = (IConfiguration)this.serviceProvider.GetService(typeof(IConfiguration));

				if (configuration != null && configuration.ConfigurationOptions.ReasonCode_PromptForReasonCodeOnReturns)
				{
					var reasonCodeTypes = new List<ReasonCodeType>();
					reasonCodeTypes.Add(ReasonCodeType.Return);
					reasonCodeTypes.Add(ReasonCodeType.Returns_NoReceipt);

					OnReasonCodeEvent_InvokeReasonCodeDialog(
						reasonCodeTypes,
						configuration.ConfigurationOptions.ReasonCode_ReasonCodeRequiredOnReturns,
						null);

					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// Only TaxChange, NoSale and CustomerDiscount open a dialog, and any other type is
		/// ignored. A null item is passed because the code concerns the whole transaction.
		/// </summary>
		private void ReasonCode_ShowReasonCodeViewForTransactionByReasonCodeType(ReasonCodeType reasonCodeType)
		{
			if (reasonCodeType == ReasonCodeType.TaxChange
				|| reasonCodeType == ReasonCodeType.NoSale
				|| reasonCodeType == ReasonCodeType.CustomerDiscount)
			{
				ReasonCode_ShowReasonCodeViewForItemByReasonCodeType(null, reasonCodeType);
			}
		}

		/// <summary>
		/// Here a missing service leaves configuration null, so the second check simply fails and
		/// no dialog is raised.
		/// </summary>
		private void ReasonCode_ShowReasonCodeForDiscount()
		{
			IConfiguration configuration = null;

			if (this.serviceProvider.IsRegistered(typeof(IConfiguration)))
			{
				configuration = (IConfiguration)this.serviceProvider.GetService(typeof(IConfiguration));
			}

			if (configuration != null && configuration.ConfigurationOptions.ReasonCode_PromptForReasonCodeOnDiscounts)
			{
				OnReasonCodeEvent_InvokeDiscountReasonCodeDialog(
					new List<ReasonCodeType>() {
						ReasonCodeType.CustomerDiscount
					},
					configuration.ConfigurationOptions.ReasonCode_ReasonCodeRequiredOnDiscounts);
			}
		}

		/// <summary>
		/// Price overrides reuse the discount prompt and required flags and the CustomerDiscount
		/// code list, and the item is passed with the event.
		/// </summary>
		private void ReasonCode_ShowReasonCodeForPriceOverride(ITransactionItem item, decimal newPrice)
		{
			IConfiguration configuration = null;

			if (this.serviceProvider.IsRegistered(typeof(IConfiguration)))
			{
				configuration = (IConfiguration)this.serviceProvider.GetService(typeof(IConfiguration));
			}

			if (configuration != null && configuration.ConfigurationOptions.ReasonCode_PromptForReasonCodeOnDiscounts)
			{
				OnReasonCodeEvent_InvokeDiscountReasonCodeDialog(
					new List<ReasonCodeType>() {
						ReasonCodeType.CustomerDiscount
					},
					configuration.ConfigurationOptions.ReasonCode_ReasonCodeRequiredOnDiscounts,
					item: item);
			}

			// Runs whether or not the dialog was raised, and always sets the price with a null
			// reason code.
			TransactionItem_SetPriceManual(item, newPrice, (IReasonCode)null);
		}

		/// <summary>
		/// Stores the code as the transaction's return reason, then spreads it to eligible lines
		/// and raises the applied event.
		/// </summary>
		public void ReasonCode_ApplyReturnReasonCodeForTransaction(IReasonCode reasonCode)
		{
			this.Transaction_ReturnReasonCode = reasonCode;
			ReasonCode_ApplyReasonCodeForTransaction(reasonCode);
		}

		/// <summary>
		/// Performs the same steps as ReasonCode_ApplyReturnReasonCodeForTransaction.
		/// </summary>
		public void ReasonCode_ApplyReturnReasonCodeForRecall(IReasonCode reasonCode)
		{
			this.Transaction_ReturnReasonCode = reasonCode;
			ReasonCode_ApplyReasonCodeForTransaction(reasonCode);
		}

		/// <summary>
		/// Clears the line property that matches the type. Return and Returns_NoReceipt share
		/// ReturnReasonCode, so clearing either one removes both. Listed types with no line
		/// property, unlisted types and a null item are all no-ops.
		/// </summary>
		private void ReasonCode_RemoveReasonCodeForItem(ITransactionItem item, ReasonCodeType reasonCodeType)
		{
			if (item != null)
			{
				switch (reasonCodeType)
				{
					case ReasonCodeType.Void:
					case ReasonCodeType.NoSale:
					case ReasonCodeType.Discount:
					case ReasonCodeType.MaximumDiscount:
					case ReasonCodeType.MallDiscount:
					case ReasonCodeType.Tender:
						break;

					case ReasonCodeType.CustomerDiscount:
						item.DiscountReasonCode = null;
						break;

					case ReasonCodeType.Return:
						item.ReturnReasonCode = null;
						break;

					case ReasonCodeType.Returns_NoReceipt:
						item.ReturnReasonCode = null;
						break;

					case ReasonCodeType.TaxChange:
						item.TaxChangeReasonCode = null;
						break;
				}
			}
		}

		/// <summary>
		/// Clears the type's code from every line without the eligibility checks used when
		/// applying, and leaves the transaction-level property untouched.
		/// </summary>
		private void ReasonCode_RemoveReasonCodeForTransaction(ReasonCodeType reasonCodeType)
		{
			foreach (var item in this.TransactionItemCollection)
			{
				ReasonCode_RemoveReasonCodeForItem(item, reasonCodeType);
			}
		}

		public void ReasonCode_ApplyTaxChangeReasonCodeForTransaction(IReasonCode reasonCode)
		{
			this.Transaction_TaxChangeReasonCode = reasonCode;
			ReasonCode_ApplyReasonCodeForTransaction(reasonCode);
		}

		/// <summary>
		/// Writes the code only to lines that are discountable and not discount cancellations. For
		/// example, with three lines where one has IsDiscountable false, a TaxChange code lands on
		/// two. Void, NoSale and unlisted types change nothing. A null code or a null collection
		/// returns early.
		/// </summary>
		public void ReasonCode_ApplyReasonCodeForAllItems(IReasonCode reasonCode)
		{
			if (reasonCode == null || this.TransactionItemCollection == null)
			{
				return;
			}

			foreach (var transactionItem in this.TransactionItemCollection)
			{
				if (transactionItem.IsCancelDiscount == false
					&& transactionItem.IsDiscountable)
				{
					switch (reasonCode.Type)
					{
						case ReasonCodeType.Void:
						case ReasonCodeType.NoSale:
							break;

						case ReasonCodeType.CustomerDiscount:
							transactionItem.DiscountReasonCode = reasonCode;
							break;

						case ReasonCodeType.Return:
						case ReasonCodeType.Returns_NoReceipt:
							transactionItem.ReturnReasonCode = reasonCode;
							break;

						case ReasonCodeType.TaxChange:
							transactionItem.TaxChangeReasonCode = reasonCode;
							break;
					}
				}
			}
		}

		public void ReasonCode_ApplyCustomerDiscountReasonCodeForTransaction(IReasonCode reasonCode)
		{
			this.Transaction_DiscountReasonCode = reasonCode;
			ReasonCode_ApplyReasonCodeForTransaction(reasonCode);
		}

		/// <summary>
		/// Lines are updated before the event is raised, so handlers already see the code on the
		/// lines.
		/// </summary>
		public void ReasonCode_ApplyReasonCodeForTransaction(IReasonCode reasonCode)
		{
			ReasonCode_ApplyReasonCodeForAllItems(reasonCode);

			OnReasonCodeEvent_TransactionReasonCodeApplied(reasonCode);
		}

		/// <summary>
		/// For an eligible line, the item-applied event is raised even when the type maps to no
		/// line property, such as Void. Ineligible lines get neither the code nor the event.
		/// </summary>
		public void ReasonCode_ApplyReasonCodeForItem(ITransactionItem item, IReasonCode reasonCode)
		{
			if (reasonCode == null)
			{
				return;
			}

			if (item.IsCancelDiscount == false
				&& item.IsDiscountable)
			{
				switch (reasonCode.Type)
				{
					case ReasonCodeType.CustomerDiscount:
						item.DiscountReasonCode = reasonCode;
						break;

					case ReasonCodeType.Return:
					case ReasonCodeType.Returns_NoReceipt:
						item.ReturnReasonCode = reasonCode;
						break;

					case ReasonCodeType.TaxChange:
						item.TaxChangeReasonCode = reasonCode;
						break;
				}

				OnReasonCodeEvent_ItemReasonCodeApplied(item, reasonCode);
			}
		}

		/// <summary>
		/// Both lookups are by ID. The code is applied to a new transaction item created from the
		/// looked-up item, not to a line already in TransactionItemCollection.
		/// </summary>
		public void ReasonCode_ApplyReasonCodeForItemByKey(int key, int reasonCode)
		{
			var item = Item_GetByID(key);
			var reasonCodeModel = ReasonCode_GetByID(reasonCode);

			ReasonCode_ApplyReasonCodeForItem(TransactionItem_Create(item, 1), reasonCodeModel);
		}

		/// <summary>
		/// Matches lines already in the transaction by Key and finds the code by code string alone.
		/// When several lines share the key, only the first gets the code. A missing line or a
		/// missing code makes the call a no-op.
		/// </summary>
		public void ReasonCode_ApplyReasonCodeForItemByKey(int key, string reasonCode)
		{
			var items = this.TransactionItemCollection.Where(x => x.Key == key);

			if (items == null || items.Count() == 0)
			{
				return;
			}

			var item = items.ToList()[0];

			var reasonCodeModel = ReasonCode_GetByCode(reasonCode);

			if (item == null || reasonCodeModel == null)
			{
				return;
			}

			ReasonCode_ApplyReasonCodeForItem(item, reasonCodeModel);
		}

		/// <summary>
		/// Sets the transaction property for the code's type, then always runs line propagation and
		/// the applied event, even for types such as Void that set nothing. NoSale is stored here
		/// but reaches no line.
		/// </summary>
		public void ReasonCode_ApplyReasonCodeToTransaction(IReasonCode reasonCode)
		{
			switch (reasonCode.Type)
			{
				case ReasonCodeType.Void:
				case ReasonCodeType.Discount:
				case ReasonCodeType.MaximumDiscount:
				case ReasonCodeType.MallDiscount:
				case ReasonCodeType.Tender:
					break;

				case ReasonCodeType.CustomerDiscount:
					this.Transaction_DiscountReasonCode = reasonCode;
					break;

				case ReasonCodeType.Return:
				case ReasonCodeType.Returns_NoReceipt:
					this.Transaction_ReturnReasonCode = reasonCode;
					break;

				case ReasonCodeType.NoSale:
					this.Transaction_NoSaleReasonCode = reasonCode;
					break;

				case ReasonCodeType.TaxChange:
					this.Transaction_TaxChangeReasonCode = reasonCode;
					break;
			}

			ReasonCode_ApplyReasonCodeForTransaction(reasonCode);
		}

		/// <summary>
		/// Goes through ReasonCode_ApplyReasonCodeForItem, so the selected line's eligibility
		/// checks still apply.
		/// </summary>
		public void ReasonCode_ApplyReasonCodeToCurrentItem(IReasonCode reasonCode)
		{
			ReasonCode_ApplyReasonCodeForItem(this.SelectedItem, reasonCode);
		}

		public IReasonCode ReasonCode_GetByID(int id)
		{
			var reasonCode = ReasonCodeFactory.Instance.GetByID(id);

			return reasonCode;
		}

		/// <summary>
		/// Returns a new ReasonCodeModel with its default values.
		/// </summary>
		public IReasonCode ReasonCode_Create()
		{
			return new ReasonCodeModel();
		}

		/// <summary>
		/// Narrows the code lookup to one type, whereas the overload below searches by code only.
		/// </summary>
		public IReasonCode ReasonCode_GetByCode(string reasonCode, ReasonCodeType type)
		{
			var reasonCodeModel = ReasonCodeFactory.Instance.GetByCode(reasonCode, type);

			return reasonCodeModel;
		}

		public IReasonCode ReasonCode_GetByCode(string reasonCode)
		{
			var reasonCodeModel = ReasonCodeFactory.Instance.GetByCode(reasonCode);

			return reasonCodeModel;
		}

		/// <summary>
		/// The factory result is copied into a fresh ObservableCollection, so adding or removing
		/// entries leaves the factory's sequence alone.
		/// </summary>
		public ObservableCollection<IReasonCode> ReasonCode_GetAll()
		{
			var reasonCodes = new ObservableCollection<IReasonCode>(ReasonCodeFactory.Instance.GetAll());

			return reasonCodes;
		}

		public ObservableCollection<IReasonCode> ReasonCode_GetCollection(ReasonCodeType reasonCodeType)
		{
			var reasonCodes = new ObservableCollection<IReasonCode>(ReasonCodeFactory.Instance.GetCollectionByReasonCodeType(reasonCodeType));

			return reasonCodes;
		}

		/// <summary>
		/// Passes the search text and type to the factory, which does the matching.
		/// </summary>
		public ObservableCollection<IReasonCode> ReasonCode_GetCollectionByReasonCodeTypeCodeAndDescription(string searchCriteria, ReasonCodeType reasonCodeType)
		{
			var reasonCodes = new ObservableCollection<IReasonCode>(ReasonCodeFactory.Instance.GetCollectionByReasonCodeTypeCodeAndDescription(searchCriteria, reasonCodeType));

			return reasonCodes;
		}

		#endregion
	}
}
