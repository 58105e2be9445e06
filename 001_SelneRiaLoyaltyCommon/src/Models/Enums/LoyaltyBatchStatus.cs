namespace SelneRia.Loyalty.Common.Models.Enums
{
	/// <summary>
	/// Represents an enumerator to store the loyalty batch status
	/// </summary>
	public enum LoyaltyBatchStatus
	{
		/// <summary>
		/// The none option
		/// </summary>
		None = 0,

		/// <summary>
		/// The open option
		/// </summary>
		Open,

		/// <summary>
		/// The closed option
		/// </summary>
		Closed,

		/// <summary>
		/// The dropped option
		/// </summary>
		Dropped,

		// Members the loyalty engine and managers use.
		Close,
		Opened
	}
}
