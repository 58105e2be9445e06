using SelneRia.POS.Core.Shared.Contracts.Models;

namespace MELDADEX.Central.POS.Extension.Transaction.Models
{
	/// <summary>
	/// Represent the tender totals model (TenderTotals from central data)
	/// </summary>
	/// <seealso cref="MELDEZODataModelBase" />
	public class TenderTotalsModel : MELDEZODataModelBase, ITenderTotals
	{
		/// <summary>
		/// Gets or sets the batch.
		/// </summary>
		/// <value>
		/// The batch.
		/// </value>
		public IBatch Batch { get; set; }

		/// <summary>
		/// Gets or sets the batch identifier.
		/// </summary>
		/// <value>
		/// The batch identifier.
		/// </value>
		public int BatchNumber { get; set; }

		/// <summary>
		/// Gets or sets the close.
		/// </summary>
		/// <value>
		/// The close.
		/// </value>
		public decimal Close { get; set; }

		/// <summary>
		/// Gets or sets the close foreign.
		/// </summary>
		/// <value>
		/// The close foreign.
		/// </value>
		public decimal CloseForeign { get; set; }

		/// <summary>
		/// Gets or sets the count.
		/// </summary>
		/// <value>
		/// The count.
		/// </value>
		public int Count { get; set; }

		/// <summary>
		/// Gets or sets the unique identifier.
		/// </summary>
		/// <value>
		/// The unique identifier.
		/// </value>
		public int ID { get; set; }

		/// <summary>
		/// Gets or sets the open.
		/// </summary>
		/// <value>
		/// The open.
		/// </value>
		public decimal Open { get; set; }

		/// <summary>
		/// Gets or sets the open foreign.
		/// </summary>
		/// <value>
		/// The open foreign.
		/// </value>
		public decimal OpenForeign { get; set; }

		/// <summary>
		/// Gets or sets the shift.
		/// </summary>
		/// <value>
		/// The shift.
		/// </value>
		public decimal Shift { get; set; }

		/// <summary>
		/// Gets or sets the shift foreign.
		/// </summary>
		/// <value>
		/// The shift foreign.
		/// </value>
		public decimal ShiftForeign { get; set; }

		/// <summary>
		/// Gets or sets the shift rounding error.
		/// </summary>
		/// <value>
		/// The shift rounding error.
		/// </value>
		public decimal ShiftRoundingError { get; set; }

		/// <summary>
		/// Gets or sets the store identifier.
		/// </summary>
		/// <value>
		/// The store identifier.
		/// </value>
		public int StoreID { get; set; }

		/// <summary>
		/// Gets or sets the tender.
		/// </summary>
		/// <value>
		/// The tender.
		/// </value>
		public ITender Tender { get; set; }

		/// <summary>
		/// Gets or sets the amount tendered.
		/// </summary>
		/// <value>
		/// The amount tendered.
		/// </value>
		public decimal AmountTendered { get; set; }

		/// <summary>
		/// Gets or sets the tender identifier.
		/// </summary>
		/// <value>
		/// The tender identifier.
		/// </value>
		public int TenderID { get; set; }
	}
}
