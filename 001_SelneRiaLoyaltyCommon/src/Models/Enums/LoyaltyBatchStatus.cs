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

		// The names the loyalty engine (061) and managers (075, 095) use: members of their own, then
		// other names for members above (with their attributes, so that either name describes them).
		Close = Closed,
		Opened = Open
	}
}
