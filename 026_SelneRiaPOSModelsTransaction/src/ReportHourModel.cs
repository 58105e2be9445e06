/*
 * Holds one hour's sales total and transaction count, as a row of an hourly report.
 */
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;

namespace SelneRia.POS.Models.Transaction
{
	public class ReportHourModel : BaseModel, IReportHour
	{
		#region Members
		public int Hour
		{
			get;
			set;
		}
		public decimal Sales
		{
			get;
			set;
		}
		public int TransactionCount
		{
			get;
			set;
		}
		#endregion
	}
}
