using System.Threading.Tasks;

namespace MELDADEX.Central.Manager.WinUI.SubViewManagers
{
    /// <summary>
    /// The grid window calls OpenAsync on its sub view manager once the controller has loaded the
    /// rows; no sub view manager has work of its own to do then.
    /// </summary>
    public static class GridSubViewManagerExtensions
    {
        public static Task OpenAsync(this IGridSubViewManger subViewManager)
        {
            return Task.FromResult(0);
        }
    }
}
