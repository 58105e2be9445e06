namespace CYVANO.MultiLicensingManager.Forms
{
	/// <summary>
	/// General-purpose enumeration representing default value or false or true
	/// </summary>
	public enum rrGridBoolean
	{
		/// <summary>
		/// Default is 0, so an unset field means Default, not False.
		/// </summary>
		Default,
		False,
		True
	}
}
