/*
 * Lists the kinds of UI element a configuration can describe.
 */
namespace CYVANO.MultiLicensingManager.Config
{
	public enum UiType
	{
		Label,
		List,
		Tree,
		ActiveReports
	}
}
