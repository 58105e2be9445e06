/*
 * Toolbar buttons in order, numbered from zero.
 */
namespace CYVANO.MultiLicensingManager.ViewManagers
{
    public enum ToolbarButton
    {
        New = 0,
        Edit,
        Delete,
        Copy,
        Refresh
    }
}
