namespace MELDADEX.Central.POS.Extension.Transaction.Models
{
	/// <summary>
	/// Represent the ledger detail model (AR_LedgerEntryDetail from central data)
	/// </summary>
	public class AR_LedgerEntryDetail
	{
		/// <summary>
		/// Gets or sets the LedgerEntryID unique identifier.
		/// </summary>
		/// <value>
		/// The LedgerEntryID unique identifier.
		/// </value>
		public int LedgerEntryID { get; set; }

		/// <summary>
		/// Gets or sets the Reference.
		/// </summary>
		/// <value>
		/// The Reference.
		/// </value>
		public string Reference { get; set; }
	}
}
