namespace MELDADEX.Central.POS.Extension.Transaction.Models
{
	/// <summary>
	/// Represent the transaction model (AR_Transaction from central data)
	/// </summary>
	public class AR_Transaction
	{
		/// <summary>
		/// Gets or sets the unique identifier.
		/// </summary>
		/// <value>
		/// The unique identifier.
		/// </value>
		public int ID { get; set; }


		/// <summary>
		/// Gets or sets the document type.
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
