using System;

namespace MELDADEX.Central.POS.Extension.Transaction.Models
{
	/// <summary>
	/// Represent the HQ avalaibility model
	/// </summary>
	public class HqAvalaibilityModel
	{
		/// <summary>
		/// Address1.
		/// </summary>
		/// <value>
		/// The Address1.
		/// </value>
		public string Address1 { get; set; }

		/// <summary>
		/// Address2.
		/// </summary>
		/// <value>
		/// The Address2.
		/// </value>
		public string Address2 { get; set; }

		/// <summary>
		/// City.
		/// </summary>
		/// <value>
		/// The City.
		/// </value>
		public string City { get; set; }

		/// <summary>
		/// Country.
		/// </summary>
		/// <value>
		/// The Country.
		/// </value>
		public string Country { get; set; }

		/// <summary>
		/// Gets or sets the description.
		/// </summary>
		/// <value>
		/// The description.
		/// </value>
		public string Description { get; set; }

		/// <summary>
		/// Store name.
		/// </summary>
		/// <value>
		/// The store Name.
		/// </value>
		public string Name { get; set; }

		/// <summary>
		/// The final price of stock.
		/// </summary>
		public double FinalPrice
		{
			get
			{
				// Price wins only when it is set and greater than zero. A zero or negative Price
				// falls back to ItemPrice, e.g. Price 0 and ItemPrice 4.5 give 4.5.
				if (Price.HasValue)
				{
					if (Price.Value > 0)
					{
						return Price.Value;
					}
				}
				if (ItemPrice.HasValue)
				{
					// ItemPrice is returned as it is, even when zero or negative. If both prices
					// are null the result is 0.
					return ItemPrice.Value;
				}
				return 0;
			}
		}

		/// <summary>
		/// The item Lookup code (AKA UPC,EAN)
		/// </summary>
		public string ItemLookupCode { get; set; }

		/// <summary>
		/// The price.
		/// </summary>
		public double? ItemPrice { get; set; }

		/// <summary>
		/// Last sold date on HQ.
		/// </summary>
		public DateTime? LastSold { get; set; }

		/// <summary>
		/// Phone.
		/// </summary>
		public string Phone { get; set; }

		/// <summary>
		/// The product price.
		/// </summary>
		public double? Price { get; set; }

		/// <summary>
		/// The quantity.
		/// </summary>
		public double? Quantity { get; set; }

		/// <summary>
		/// The lock quantity.
		/// </summary>
		public double? QuantityCommitted { get; set; }

		/// <summary>
		/// The avaialble quantity.
		/// </summary>
		public double AvailableQuantity
		{
			get
			{
				// A missing quantity or committed quantity counts as 0, e.g. Quantity 10 and
				// QuantityCommitted 3 give 7. The result is negative when committed exceeds
				// quantity, and the snapshot fields are not used.
				double quantity = Quantity.GetValueOrDefault();
				double committed = QuantityCommitted.GetValueOrDefault();
				return quantity - committed;
			}
		}

		/// <summary>
		/// State.
		/// </summary>
		/// <value>
		/// The State.
		/// </value>
		public string State { get; set; }

		/// <summary>
		/// Gets or sets the store identifier.
		/// </summary>
		/// <value>
		/// The store identifier.
		/// </value>
		public int StoreId { get; set; }

		/// <summary>
		/// The quantity of stock.
		/// </summary>
		public double? SnapShotQuantity { get; set; }

		/// <summary>
		/// snapshot Quantity Committed.
		/// </summary>
		public double? SnapShotQuantityCommitted { get; set; }

		/// <summary>
		/// Zip (or PostalCode).
		/// </summary>
		public string Zip { get; set; }
	}
}
