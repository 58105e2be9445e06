/*
 * Queues synchronization jobs for accounts-receivable data toward the central destination through
 * the shared flash bridge. Saving an account packages the customer, the account and the
 * customer-account link into one merge job built from model objects. Posting reads an AR
 * transaction row from the local database into a merge job, then sends the accompanying
 * ledger-entry objects in fixed-size packages. A single lazily created instance is reached through
 * Instance.
 */
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Enumerations;
using MELDADEX.Central.Communication.Generators;
using MELDADEX.Central.Communication.Helpers;
using MELDADEX.Central.FlashBridge.Components;
using MELDADEX.Central.POS.Extension.Transaction.Models;
using MELDADEX.Communication.Core.Generators;
using MELDADEX.Communication.Core.Models;
using MELDADEX.Communication.Core.Models.Enums;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using SelneRia.POS.Core.Shared.Helpers;
using MELDADEX.Central.POS.Extension.Transaction.Helpers;
using System.Windows;


namespace MELDADEX.Central.POS.Extension.Transaction.Modules
{
	public class ARModule : MELDEZODataModuleBase
	{
		/// <summary>
		/// Largest number of ledger-entry objects put into one package by AR_Post.
		/// </summary>
		private const int AR_BATCH_SIZE = 100;
		static private ARModule instance;
		static public ARModule Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new ARModule();
				}
				return instance;
			}
		}

		public void Save_AR_Account(ICustomer customer, IAR_Account account)
		{
			InsertOrUpdate(customer, account);
		}
		public void AR_Post(int transactionNumber, TransactionType transactionType, int arTransactionID, List<object> arSyncObjectList)
		{
			// Nothing is sent when arTransactionID is 0. Payment uses the payment rule file; every
			// other type uses the transaction rule file.
			if (arTransactionID != 0)
			{
				string selector = string.Empty;
				string whereStatement = string.Format("SELECT TOP(1) * FROM [AR_Transaction] WHERE [ID] = {0}", arTransactionID);

				if (transactionType == TransactionType.Payment)
				{
					selector = "Extensions\\MELDADEX Central\\RuleFiles" + "\\V2" + "\\AR_Payment.xml";
				}
				else
				{
					selector = "Extensions\\MELDADEX Central\\RuleFiles" + "\\V2" + "\\AR_Transaction.xml";
				}

				// Unlike InsertOrUpdate, this job is built from the row chosen by the where
				// statement over the settings connection string, not from in-memory models.
				using (SqlConnection con = RHSqlConnectionHelper.CreateSqlConnection(RHSettingsBase.ConnectionString))
				{
					con.Open();
					using (SqlBOGenerator sqlBOGen = new SqlBOGenerator(con))
					{
						var bo = sqlBOGen.GenerateJob(selector, JobOperation.Merge, Destination.Central, whereStatement);

						SyncGuidHelpers.GenerateSyncGuidFromCurrentSettings();

						bo.Name = string.Format("AR posting (Number {0}) - Type {1}", transactionNumber, transactionType.ToString());
						bo.ModuleName = CentralController.Modulename;

						MELDADEXFlashBridge.Instance.AddJobToHolderSync(bo, Destination.Central);
					}
				}

				if (arSyncObjectList != null && arSyncObjectList.Any())
				{
					List<object> models = new List<object>();
					models.AddRange(arSyncObjectList);

					// Rounds up so a partial last package is still sent: 250 objects give
					// ceil(2.5) = 3 packages of 100, 100 and 50, taken by Skip(i * 100).Take(100).
					int packageCount = (int)Math.Ceiling(((double)models.Count / AR_BATCH_SIZE));

					for (int i = 0; i < packageCount; i++)
					{
						List<object> myPackageModels = models.Skip(i * AR_BATCH_SIZE).Take(AR_BATCH_SIZE).ToList();

						string selector2 = "Extensions\\MELDADEX Central\\RuleFiles" + "\\V2" + "\\AR_LedgerEntry.xml";
						string logMessage2 = string.Format("AR updating AR_LedgerEntry (Number {0}) - Type {1} on package {2}/{3}", transactionNumber, GetTransactionTypeString(transactionType), i + 1, packageCount);
						InsertOrUpdateAutoFill(selector2, logMessage2, myPackageModels.ToArray());
					}
				}

				// Empties the caller's list once its entries are queued; a null list is skipped.
				if (arSyncObjectList != null)
				{
					arSyncObjectList.Clear();
				}
			}

			arTransactionID = 0;
		}

		/// <summary>
		/// Returns the enum name, with Payment mapped to the literal text "Payment"; the result
		/// only appears in package log messages.
		/// </summary>
		private string GetTransactionTypeString(TransactionType transactionType)
		{
			string result = transactionType.ToString();

			if (transactionType == TransactionType.Payment)
			{
				result = "Payment";
			}

			return result;
		}

		/// <summary>
		/// Looks up the sync guid of the customer link (LinkType 1) for this customer and account.
		/// Guid.Empty comes back when no row exists, because the null scalar makes ToString throw
		/// and the catch absorbs it. It also comes back on any connection or parse failure.
		/// </summary>
		private Guid GetAccountLinkSyncGuid(int customerID, int accountID)
		{
			var result = Guid.Empty;
			try
			{
				using (SqlConnection con = new SqlConnection(RHSettingsBase.ConnectionString))
				{
					con.Open();
					string query =
							@"SELECT SyncGuid From AR_AccountLink where 
                LinkID = @linkID " +
							"and AccountID = @accountID And LinkType = 1";
					using (SqlCommand cmd = new SqlCommand(query, con))
					{
						cmd.Parameters.AddWithValue("@linkID", customerID);
						cmd.Parameters.AddWithValue("@accountID", accountID);
						var obj = cmd.ExecuteScalar();

						result = Guid.Parse(obj.ToString());
					}
				}
			}
			catch (Exception)
			{
				result = Guid.Empty;
			}

			return result;
		}

		private void InsertOrUpdate(ICustomer customer, IAR_Account account)
		{
			// Stamps the account with the configured store before packaging. The link uses the
			// same LinkType 1 the lookup filters on, so an existing link is sent with its stored
			// sync guid.
			account.StoreId = Transaction.Configuration.StoreID;
			JobOperation operation = JobOperation.Merge;
			IAR_AccountLink accountLink = new AR_AccountLinkModel()
			{
				LinkID = customer.ID,
				AccountID = account.ID,
				LinkType = 1,
				SyncGuid = GetAccountLinkSyncGuid(customer.ID, account.ID)
			};

			List<object> models = new List<object>();
			models.Add(customer);
			models.Add(account);
			models.Add(accountLink);

			using (SqlConnection con = RHSqlConnectionHelper.CreateSqlConnection(MELDADEXFlashBridge.Instance.ConnectionString))
			{
				con.Open();
				using (MELDEZOClientJobGenerator jobGen = new MELDEZOClientJobGenerator(con))
				{
					var bo = jobGen.GenerateJob("Extensions\\MELDADEX Central\\RuleFiles" + "\\V2" + "\\ARAccount.xml", operation, MELDADEXFlashBridge.Instance.OriginalSource, models.ToArray());

					bo.Name = "Customer (AR Account: " + customer.AccountNumber + ")";
					bo.ModuleName = CentralController.Modulename;
					MELDADEXFlashBridge.Instance.AddJobToHolderSync(bo, Destination.Central);
				}
			}
		}
	}
}
