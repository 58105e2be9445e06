namespace MELDADEX.Central.POS.Extension.Transaction.Helpers
{
	/// <summary>
	/// This class provides access to the application context.
	/// </summary>
	public static class ApplicationContext
	{
		/// <summary>
		/// Gets or sets the rest server URL.
		/// </summary>
		/// <value>
		/// The rest server URL.
		/// </value>
		public static string RestServerUrl
		{
			// This must be set before any ApiConsumerHelper call, since it prefixes every request
			// URL.
			get;
			set;
		}
	}
}
