using System;

namespace CYVANO.MultiLicensingManager.Forms
{
	/// <summary>
	/// None is 0, so an unset field means no record limit type.
	/// </summary>
	public enum rrListRecLimitType
	{
		None,
		MaxRec,
		Full
	}

	public enum rrListSettingsType
	{
		None,
		Standard,
		Multiband
	}

	/// <summary>
	/// Flags: each feature is a single bit and they combine with OR. All is 255, which also sets
	/// bit 128, so it differs from the seven features ORed together (127).
	/// </summary>
	[Flags]
	public enum rrListSettingsFeature
	{
		///<summary>Auto-fit columns</summary>
		AutoFit = 1,
		///<summary>Add search box beneath navigation</summary>
		SearchBox = 2,
		///<summary>Add filter panel above grid</summary>
		Filtering = 4,
		///<summary>Enable/disable Infragistics GroupBy feature for all but key column/s</summary>
		GroupBy = 8,
		///<summary>Add summary panel below grid</summary>
		Summaries = 16,
		///<summary>Fix headers at top of grid</summary>
		FixHeaders = 32,
		///<summary>Fix rows at top of grid</summary>
		FixRows = 64,

		///<summary>All features</summary>
		All = 255
	}
}
