namespace CYVANO.MultiLicensingManager.Common
{
	/// <summary>
	/// Enum which defines the possible RRADMIN instantiation modes
	/// </summary>
	public enum ContextTypeEnum
	{
		/// <summary>
		/// RRAdmin runs as single PC POS
		/// </summary>
		Desktop,
		/// <summary>
		/// RRAdmin runs as standard client
		/// </summary>
		Client,
		/// <summary>
		/// RRAdmin runs as central server
		/// </summary>
		Server
	}
}
