namespace CYVANO.MultiLicensingManager.Forms
{
	/// <summary>
	/// General-purpose enumeration representing different message areas of filtration in grids 
	/// </summary>
	public enum rrGridFilterEval
	{
		/// <summary>
		/// Represents default filter mode
		/// </summary>
		Default,
		/// <summary>
		/// Represents when filtering will be triggered on exit caption cell.
		/// </summary>
		OnExit,
		/// <summary>
		/// Represents when filtering will be triggered on changing value in caption cell.
		/// </summary>
		OnChange
	}
}
