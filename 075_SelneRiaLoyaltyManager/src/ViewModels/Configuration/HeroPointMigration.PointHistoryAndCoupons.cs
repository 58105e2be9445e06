/*
 * Migrates Hero Points data from the old RH24 tables into the loyalty model. ImportPointHistory
 * reads every point history row and groups the rows by account number. It then creates one closed
 * batch and one running point total for each account, and links every history row to its account's
 * batch. ImportCoupons copies unredeemed coupons, but only when the coupon table exists.
 * CleanDatabase empties a given list of tables in one command, and GetRedemptionRuleFromMisc maps
 * old setting names to RedemptionRule values.
 */
using SelneRia.Loyalty.BusinessLogic.Models;
using SelneRia.Loyalty.Common;
using SelneRia.Loyalty.Common.Helpers;
using SelneRia.Loyalty.Common.Models;
using SelneRia.Loyalty.Common.Models.Enums;
using SelneRia.Loyalty.Common.PosModels;
using SelneRia.Loyalty.Common.Transactions;
using SelneRia.Loyalty.Resources;
using SelneRia.CustomExtension.Framework.Data;
using SelneRia.POS.Core.Shared;
using SelneRia.POS.Core.Shared.Enumerations;
using SelneRia.POS.Core.Shared.Helpers;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;

namespace SelneRia.Loyalty.Manager.ViewModels.Configuration
{
	/// <summary>
	/// Will import points from older version of Hero Points
	/// </summary>
	public partial class HeroPointMigration
	{
		#region Private members

		private readonly string MigratedNamePattern = "HP_{0}";
		private readonly string MigratedDescription = "Migrated from Hero Points 3.X";

		#endregion

		#region Public members

		#endregion

		#region Constructor

		public HeroPointMigration()
		{
		}

		#endregion

		#region Private methods

		/// <summary>
		/// Convert old rule value to new one
		/// </summary>
		/// <param name="name">Name of the rule</param>
		private RedemptionRule GetRedemptionRuleFromMisc(string name)
		{
			// Only the six names below are mapped; any other name yields the zero value of
			// RedemptionRule.
			switch(name)
			{
				case "RedeemOnWorkOrdersFlag":
					return RedemptionRule.RedeemOnWorkOrders;
				case "RedeeemOnLayawaysFlag":
					return RedemptionRule.RedeemOnLayaways;
				case "RedeemOnBackOrders":
					return RedemptionRule.RedeemOnBackOrders;
				case "RedeemOnRefunds":
					return RedemptionRule.RedeemOnRefunds;
				case "MaxDiscountAllowedPercent":
					return RedemptionRule.RedemptionLimitPercent;
				case "TransactionCouponItemCode":
					return RedemptionRule.ItemCode;
				default:
					return default(RedemptionRule);
			}
		}

		/// <summary>
		/// Import point history
		/// </summary>
		private bool ImportPointHistory(LoyaltyHelperModel loyaltyProgram)
		{
			var SqlCommandText = "SELECT * FROM [RH24_PointsHistory]";

			var conn = new SqlConnection(ModelHelper.ConnectionString);
			var command = new SqlCommand(SqlCommandText, conn);
			conn.Open();

			var reader = command.ExecuteReader();

			// Keys are account numbers, and each list keeps the rows in the order the reader
			// returned them.
			var dictionary = new Dictionary<string, List<PointsHistoryModel>>();

			while (reader.Read())
			{
				// GetNewItemAndInsert creates and inserts each history row before its fields are
				// filled, so every row read becomes a record.
				var pointsHistoryModel = LoyaltyTransactionModel.GetNewItemAndInsert<PointsHistoryModel>();

				pointsHistoryModel.AccountNumber = reader["CustomerAccountNumber"].ToString();
				// A LastUpdate that does not parse falls back to the current time; the numeric
				// columns below fall back to 0.
				pointsHistoryModel.DateTime = reader["LastUpdate"].ToString().ToDateTime() ?? DateTime.Now;
				pointsHistoryModel.LoyaltyProgramID = loyaltyProgram.LoyaltyID;
				pointsHistoryModel.PointsCollected = reader["PointsChange"].ToString().ToDouble(false).GetValueOrDefault();
				pointsHistoryModel.StoreNumber = reader["StoreID"].ToString().ToInt().GetValueOrDefault();
				pointsHistoryModel.TransactionNumber = reader["TransactionNumber"].ToString().ToInt().GetValueOrDefault();

				if (!dictionary.ContainsKey(pointsHistoryModel.AccountNumber))
				{
					dictionary[pointsHistoryModel.AccountNumber] = new List<PointsHistoryModel>();
				}

				dictionary[pointsHistoryModel.AccountNumber].Add(pointsHistoryModel);
			}

			//For old version perform migration in a slightly different way
			//Create only one batch per account
			if (dictionary.Count > 0)
			{
				foreach (var pair in dictionary)
				{
					var accountPoints = pair.Value;
					// Lists are created only when a row is added, so this guard never fires in
					// practice.
					if (accountPoints.Count == 0)
					{
						continue;
					}
					// The batch is closed and starts at a balance of 0. It takes its open date,
					// history ID and transaction number from the account's first row in read
					// order.
					var loyaltyBatch = LoyaltyTransactionModel.GetNewItemAndInsert<LoyaltyBatchModel>();
					loyaltyBatch.AccountNumber = pair.Key;
					loyaltyBatch.LoyaltyProgramID = loyaltyProgram.LoyaltyID;
					loyaltyBatch.BatchStatus = LoyaltyBatchStatus.Closed;
					loyaltyBatch.BatchOpened = accountPoints[0].DateTime;
					loyaltyBatch.BatchOpenedBalance = 0;
					loyaltyBatch.BatchOpenedPointsHistoryID = accountPoints[0].ID;
					loyaltyBatch.BatchOpenedTransacionID = accountPoints[0].TransactionNumber;

					// For example, rows of +10 and -3 for one account add 7 to PointsRunning.
					var pointTotal = LoyaltyTransactionModel.GetNewItemAndInsert<PointsTotalModel>();
					pointTotal.AccountNumber = pair.Key;
					pointTotal.LoyaltyProgramID = loyaltyProgram.LoyaltyID;

					foreach (var history in accountPoints)
					{
						// Links each history row to the batch created above, so the batch must
						// exist before this loop runs.
						history.LoyaltyBatchID = loyaltyBatch.ID;
						pointTotal.PointsRunning += history.PointsCollected;
					}
				}
			}

			conn.Close();
			// Returns true whenever the method runs to the end.
			return true;
		}

		/// <summary>
		/// Migrate issued coupons
		/// </summary>
		private void ImportCoupons()
		{
			var conn = new SqlConnection(ModelHelper.ConnectionString);

			//check if table exist
			var isTableExist = DbHelper.CheckIfTableExist(conn, "[RH24_Coupon]");

			// If the table is missing, the method returns before the connection is opened and no
			// coupons are imported.
			if (isTableExist != true)
			{
				return;
			}

			var SqlCommandText = "SELECT * FROM [RH24_Coupon]";

			var command = new SqlCommand(SqlCommandText, conn);
			conn.Open();

			var reader = command.ExecuteReader();

			while (reader.Read())
			{
				// Only coupons not flagged as redeemed are copied. Redeemed rows are skipped.
				if (reader["IsRedeemed"].ToString().ToBool() != true)
				{
					var model = LoyaltyTransactionModel.GetNewItemAndInsert<SelneRia.Loyalty.Common.PosModels.CouponModel>();
					model.AccountNumber = reader["AccountNumber"].ToString();
					// Every migrated coupon gets the same fixed settings: automatic application,
					// the TakePoints scope and a fixed value discount.
					model.ApplicationMethod = CouponApplicationMethod.Automatic;
					model.ApplicationScope = CouponApplicationScope.TakePoints;
					model.CouponNumber = reader["CouponNumber"].ToString();
					model.DiscountType = CouponDiscountType.Value;
					model.CouponValue = reader["CouponValue"].ToString().ToDecimal(false);
					model.IssuedAtStoreID = reader["IssuedAtStoreID"].ToString().ToInt();
					model.IssuedOn = reader["IssuedOn"].ToString().ToDateTime();
					model.ValidFrom = reader["ValidFrom"].ToString().ToDateTime();
					model.ValidThrough = reader["ValidThrough"].ToString().ToDateTime();
					model.LastUpdate = reader["LastUpdate"].ToString().ToDateTime();
				}
			}

			conn.Close();
		}

		/// <summary>
		/// Clean database
		/// </summary>
		/// <param name="tables">List of tables to clean</param>
		private void CleanDatabase(string[] tables)
		{
			var conn = new SqlConnection(ModelHelper.ConnectionString);
			var command = new SqlCommand()
			{
				Connection = conn
			};
			conn.Open();
			foreach (var table in tables)
			{
				// Builds one DELETE statement per table. Doubling ] keeps the name inside its
				// brackets, and a null entry becomes an empty name.
				command.CommandText += string.Format("DELETE FROM [dbo].[{0}]\r\n", (table ?? string.Empty).Replace("]", "]]"));
			}
			// All the DELETE statements run in a single call, and an empty array leaves the
			// command text empty.
			command.ExecuteNonQuery();
			conn.Close();
			conn.Dispose();
		}
		#endregion
	}
}
