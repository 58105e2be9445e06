/*
 * Queues a non-tender transaction together with its batch and cashier through the shared autofill
 * insert-or-update path.
 */
using SelneRia.POS.Core.Shared.Contracts.Models;
using System.Collections.Generic;

namespace MELDADEX.Central.POS.Extension.Transaction.Modules
{
	internal class NonTenderTransaction : MELDEZODataModuleBase
	{
		static private NonTenderTransaction instance;
		static public NonTenderTransaction Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new NonTenderTransaction();
				}

				return instance;
			}
		}

		public void GenerateAddNonTenderTransactionDataPackage(INonTenderTransaction nonTenderTransaction, IBatch batch, IPurchaseHistory purchaseHistory)
		{
			List<object> models = new List<object>();
			models.Add(nonTenderTransaction);

			// A batch passed in takes precedence; otherwise it is looked up by the transaction's
			// batch number. Like the cashier, it is left out of the package when not found, and
			// the transaction is still sent.
			var batchToUse = batch ?? Transaction.Batch_GetByBatchNumber(nonTenderTransaction.BatchNumber);
			if (batchToUse != null)
			{
				models.Add(batchToUse);
			}

			var cashier = Transaction.Cashier_GetByID(nonTenderTransaction.CashierID);
			if (cashier != null)
			{
				models.Add(cashier);
			}

			InsertOrUpdateAutoFill(
				("Extensions\\MELDADEX Central\\RuleFiles" + "\\V2" + "\\NonTenderTransaction.xml"), 
				string.Format("Non tender transacion (ID: {0})", nonTenderTransaction.ID), 
				models.ToArray());
		}
	}
}
