// Stand-in for the Infragistics WinForms controls: the grid's event manager and scroll region.
using System.Collections.Generic;

namespace Infragistics.Win.UltraWinGrid
{
    public enum GridEventIds { AfterRowActivate, AfterSelectChange, AfterCellUpdate, BeforeCellUpdate, InitializeRow, CellChange }

    /// <summary>Turns single grid events off and on; an event turned off is not raised.</summary>
    public class GridEventManager
    {
        private readonly HashSet<GridEventIds> disabled = new HashSet<GridEventIds>();

        public bool AllEventsEnabled { get; set; } = true;

        public void SetEnabled(GridEventIds id, bool enabled)
        {
            if (enabled) disabled.Remove(id); else disabled.Add(id);
        }

        public bool IsEnabled(GridEventIds id)
        {
            return AllEventsEnabled && !disabled.Contains(id);
        }
    }

    public class RowScrollRegion
    {
        private readonly UltraGrid grid;

        internal RowScrollRegion(UltraGrid grid)
        {
            this.grid = grid;
        }

        public void ScrollRowIntoView(UltraGridRow row)
        {
            grid.ScrollRowIntoView(row);
        }
    }
}
