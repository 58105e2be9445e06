using System;
using SelneRia.POS.Core.Shared.Contracts.Models;

namespace MELDADEX.Central.POS.Extension.Transaction.Models
{
	/// <summary>
	/// Represent the tax model (TaxTotals from central data)
	/// </summary>
	public class TaxTotalsModel
	{
		/// <summary>
		/// Gets or sets the unique identifier.
		/// </summary>
		/// <value>
		/// The unique identifier.
		/// </value>
		public int ID { get; set; }

		/// <summary>
		/// Gets or sets the date.
		/// </summary>
		/// <value>
		/// The date.
		/// </value>
		public DateTime Date { get; set; }

		/// <summary>
		/// Gets or sets the sales tax identifier.
		/// </summary>
		/// <value>
		/// The sales tax identifier.
		/// </value>
		public int TaxID { get; set; }

		/// <summary>
		/// Gets or sets the sales tax.
		/// </summary>
		/// <value>
		/// The sales tax.
		/// </value>
		public ISalesTax SalesTax { get; set; }

		/// <summary>
		/// Gets or sets the store identifier.
		/// </summary>
		/// <value>
		/// The store identifier.
		/// </value>
		public int StoreID { get; set; }

		/// <summary>
		/// Gets or sets the batch identifier.
		/// </summary>
		/// <value>
		/// The batch identifier.
		/// </value>
		public int BatchNumber { get; set; }

		/// <summary>
		/// Gets or sets the total.
		/// </summary>
		/// <value>
		/// The total.
		/// </value>
		public decimal Total { get; set; }

		/// <summary>
		/// Gets or sets the synchronize unique identifier.
		/// </summary>
		/// <value>
		/// The synchronize unique identifier.
		/// </value>
		public Guid SyncGuid { get; set; }
	}
}
