/*
 * Queues time-clock, time-card and cashier records for synchronization. Punch-in and its update
 * variant send the same time-clock job, and punch-out and its update variant send the same
 * time-card job. Each goes through the shared autofill path with only the record itself in the
 * package. A password change instead builds a merge job directly from the cashier and sends it to
 * the global catalog.
 */
using SelneRia.POS.Core.Shared.Contracts.Models;
using MELDADEX.Central.Communication.Generators;
using MELDADEX.Central.Communication.Helpers;
using MELDADEX.Central.FlashBridge.Components;
using MELDADEX.Communication.Core.Models;
using MELDADEX.Communication.Core.Models.Enums;
using System.Data.SqlClient;

namespace MELDADEX.Central.POS.Extension.Transaction.Modules
{
	internal class CashierModule : MELDEZODataModuleBase
	{
		static private CashierModule instance;

		static public CashierModule Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new CashierModule();
				}

				return instance;
			}
		}

		/// <summary>
		/// Identical to PunchOut: the cashier argument does not enter the package, only the time
		/// card.
		/// </summary>
		public void PunchOut_Update(ICashier cashier, ITimeCard timeCard)
		{
			InsertOrUpdateAutoFill(
				("Extensions\\MELDADEX Central\\RuleFiles" + "\\V2" + "\\TimeCard.xml"),
				string.Format("Time Card (ID: {0})", timeCard.ID),
				new object[] { timeCard });
		}

		public void PunchOut(ICashier cashier, ITimeCard timeCard)
		{
			InsertOrUpdateAutoFill(
				("Extensions\\MELDADEX Central\\RuleFiles" + "\\V2" + "\\TimeCard.xml"),
				string.Format("Time Card (ID: {0})", timeCard.ID),
				new object[] { timeCard });
		}

		 public void PunchIn(ICashier cashier, ITimeClock timeClock)
		{
			InsertOrUpdateAutoFill(
				("Extensions\\MELDADEX Central\\RuleFiles" + "\\V2" + "\\TimeClock.xml"),
				string.Format("Time Clock (ID: {0})", timeClock.ID),
				new object[] { timeClock });
		
		}

		 public void PunchIn_Update( ICashier cashier, ITimeClock timeClock)
		{
			InsertOrUpdateAutoFill(
				("Extensions\\MELDADEX Central\\RuleFiles" + "\\V2" + "\\TimeClock.xml"),
				string.Format("Time Clock (ID: {0})", timeClock.ID),
				new object[] { timeClock });
		}

		/// <summary>
		/// Built with the client job generator over the flash bridge connection. This job goes to
		/// the global catalog rather than the central destination, and its Name carries the cashier
		/// ID.
		/// </summary>
		public void Cashier_UpdatedPassword(ICashier cashier)
		{
			using (SqlConnection con = RHSqlConnectionHelper.CreateSqlConnection(MELDADEXFlashBridge.Instance.ConnectionString))
			{
				con.Open();
				using (MELDEZOClientJobGenerator jobGen = new MELDEZOClientJobGenerator(con))
				{
					SyncGuidHelpers.GenerateSyncGuidFromCurrentSettings();
					var bo = jobGen.GenerateJob("Extensions\\MELDADEX Central\\RuleFiles" + "\\V2" + "\\Cashier.xml", JobOperation.Merge, MELDADEXFlashBridge.Instance.OriginalSource, cashier);

					bo.Name = string.Format("Cashier (ID: {0})", cashier.ID);

					MELDADEXFlashBridge.Instance.AddJobToHolderSync(bo, Destination.GlobalCatalog);
				}
			}
		}
	}
}
