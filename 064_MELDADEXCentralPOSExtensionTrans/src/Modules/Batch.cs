/*
 * Queues batch and register records for synchronization through the shared autofill
 * insert-or-update path. Every batch job carries the batch plus its tender totals. Only closing
 * the batch or starting a new one also adds tax totals; the opening-amount and closing-amount jobs
 * leave them out.
 */
using SelneRia.POS.Core.Shared.Contracts.Models;
using MELDADEX.Central.Communication.Helpers;
using MELDADEX.Central.FlashBridge.Components;
using MELDADEX.Communication.Core.Helpers;
using MELDADEX.Communication.Core.Models;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;

namespace MELDADEX.Central.POS.Extension.Transaction.Modules
{
	internal class Batch : MELDEZODataModuleBase
	{
		static private Batch instance;
		static public Batch Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new Batch();
				}

				return instance;
			}
		}

		public void GenerateOpeningAmountJob(IBatch batch, ITransaction transaction)
		{
			GenerateBacthJob(batch, transaction, false);
		}

		public void GenerateClosingAmountJob(IBatch batch, ITransaction transaction)
		{
			GenerateBacthJob(batch, transaction, false);
		}

		public void GenerateCloseBatch(IBatch batch, ITransaction transaction)
		{
			GenerateBacthJob(batch, transaction, true);
		}

		public void GenerateNewBatch(IBatch batch, ITransaction transaction)
		{
			GenerateBacthJob(batch, transaction, true);
		}

		/// <summary>
		/// Sends only the register object, named by its number in the job label.
		/// </summary>
		public void GenerateRegisterJob(IRegister register)
		{
			InsertOrUpdateAutoFill(
				("Extensions\\MELDADEX Central\\RuleFiles" + "\\V2" + "\\Register.xml"),
				string.Format("Register (Number: {0})", register.Number),
				new object[] { register });
		}

		/// <summary>
		/// Models go in as batch, then tenders, then taxes. A null tender or tax collection is
		/// skipped, so a batch with no totals still sends the batch alone.
		/// </summary>
		void GenerateBacthJob(IBatch batch, ITransaction transaction, bool hasTax)
		{
			List<object> models = new List<object>()
			{
				batch
			};

			var tenders = transaction.TenderTotals_GetCollectionByBatchNumber(batch.BatchNumber);
			if (tenders != null)
			{
				models.AddRange(tenders);
			}

			if (hasTax)
			{
				var taxes = transaction.TaxTotals_GetCollectionByBatchNumber(batch.BatchNumber);
				if (taxes != null)
				{
					models.AddRange(taxes);
				}
			}

			InsertOrUpdateAutoFill(
				("Extensions\\MELDADEX Central\\RuleFiles" + "\\V2" + "\\Batch.xml"),
				string.Format("Batch (Number: {0})", batch.BatchNumber),
				models.ToArray());
		}
	}
}
