namespace CYVANO.MultiLicensingManager.Helper
{
	/// <summary>
	/// Returns the table definition for a given key.
	/// </summary>
	public delegate rrTable rrTableBuilder(string key);
}
