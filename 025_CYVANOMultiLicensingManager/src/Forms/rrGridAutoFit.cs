namespace CYVANO.MultiLicensingManager.Forms
{
	/// <summary>
	/// Enumeration represents different ways of AutoFit behavior of a grid.
	/// </summary>
	public enum rrGridAutoFit
	{
		/// <summary>
		/// No auto-fit
		/// </summary>
		None,

		/// <summary>
		/// Fits all the columns to the relevant data size
		/// </summary>
		All,

		/// <summary>
		/// Automatically stretches last fixed column
		/// </summary>
		Last
	}
}
