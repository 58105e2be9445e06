using System;

namespace MELDADEX.Central.POS.Extension.Transaction.Models
{
	/// <summary>
	/// Represent the Global Purchase Entry
	/// </summary>
	public class GlobalPurchaseEntry
	{
		/// <summary>
		/// Gets or sets the readable date of transaction.
		/// </summary>
		/// <value>
		/// The readable date of transaction.
		/// </value>
		public DateTime TransactionTime { get; set; }

		/// <summary>
		/// Gets or sets the readable number of transaction.
		/// </summary>
		/// <value>
		/// The readable number of transaction.
		/// </value>
		public int TransactionNumber { get; set; }

		/// <summary>
		/// Gets or sets the reference number of transaction.
		/// </summary>
		/// <value>
		/// The reference number of transaction.
		/// </value>
		public string ReferenceNumber { get; set; }

		/// <summary>
		/// Gets or sets the unique price for this item.
		/// </summary>
		/// <value>
		/// The price.
		/// </value>
		public decimal Price { get; set; }

		/// <summary>
		/// Gets or sets the Item Lookup Code (also Known as UPC).
		/// </summary>
		/// <value>
		/// The Item Lookup Code (also Known as UPC).
		/// </value>
		public string ItemLookupCode { get; set; }

		/// <summary>
		/// Gets or sets the description.
		/// </summary>
		/// <value>
		/// The description.
		/// </value>
		public string Description { get; set; }

		/// <summary>
		/// Gets or sets the quantity of items on transaction entry.
		/// </summary>
		/// <value>
		/// The quantity of items on transaction entry.
		/// </value>
		public double Quantity { get; set; }

		/// <summary>
		/// Gets or sets the store identifier.
		/// </summary>
		/// <value>
		/// The store identifier.
		/// </value>
		public string StoreID { get; set; }

		/// <summary>
		/// Gets or sets the store name.
		/// </summary>
		/// <value>
		/// The store Name.
		/// </value>
		public string StoreName { get; set; }
	}
}
