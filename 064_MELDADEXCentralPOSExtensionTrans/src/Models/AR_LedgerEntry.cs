namespace MELDADEX.Central.POS.Extension.Transaction.Models
{
	/// <summary>
	/// Represent the ledger model (AR_LedgerEntry from central data)
	/// </summary>
	public class AR_LedgerEntry
	{
		/// <summary>
		/// Gets or sets the TransactionID unique identifier.
		/// </summary>
		/// <value>
		/// The TransactionID unique identifier.
		/// </value>
		public int TransactionID { get; set; }

		/// <summary>
		/// Gets or sets the DocumentID type.
		/// </summary>
		/// <value>
		/// The DocumentID type.
		/// </value>
		public int DocumentID { get; set; }

		/// <summary>
		/// Gets or sets the Reference.
		/// </summary>
		/// <value>
		/// The Reference.
		/// </value>
		public string Reference { get; set; }
	}
}
