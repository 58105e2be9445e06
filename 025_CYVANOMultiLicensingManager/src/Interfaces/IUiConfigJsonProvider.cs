/*
 * Supplies the UI configuration as a raw JSON string.
 */
namespace CYVANO.MultiLicensingManager.Interfaces
{
	public interface IUiConfigJsonProvider
	{
		string GetConfigJson();
	}
}
