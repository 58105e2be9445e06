/*
 * Enumerates five toolbar button kinds, numbered from zero in declaration order.
 */
namespace MELDADEX.Central.WinUI.Shared.ViewManager
{
    public enum ToolbarButton
    {
        New,
        Edit,
        Delete,
        Copy,
        Refresh
    }
}
