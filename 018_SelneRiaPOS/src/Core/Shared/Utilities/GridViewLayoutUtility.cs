/*
 * Stores each column's unique name, display index, visibility and sort direction in a
 * GridViewLayoutModel kept in UserPreferences. Loading reapplies that layout by matching columns
 * on UniqueName. Both Save and Load use a key built from the grid's Name, so grids that share a
 * name share one stored layout.
 */
using System.ComponentModel;
using System.Linq;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Utilities.JsonModel;
using Telerik.Windows.Controls;

namespace SelneRia.POS.Core.Shared.Utilities
{
    /// <summary>
    /// Keeps a grid's column order, visibility and sorting in the user preferences, under the
    /// grid's name, for the given cashier or the current one when cashier is null.
    /// </summary>
    public static class GridViewLayoutUtility
    {
        public static void Save(RadGridView grid, ICashier cashier)
        {
            var layout = new GridViewLayoutModel();
            // The layout holds one entry per column, in Columns order. A column with no sort is
            // stored with IsSorted false and a SortDirection of 0, the value GetValueOrDefault
            // yields.
            foreach (var column in grid.Columns)
            {
                layout.GridColumLayouts.Add(new GridColumnLayoutModel
                {
                    Name = column.UniqueName,
                    DisplayIndex = column.DisplayIndex,
                    IsVisible = column.IsVisible,
                    IsHidden = !column.IsVisible,
                    IsSorted = column.SortDirection.HasValue,
                    SortDirection = (int)column.SortDirection.GetValueOrDefault()
                });
            }
            UserPreferences.Set(SettingName(grid), layout);
        }

        public static void Load(RadGridView grid, ICashier cashier)
        {
            var layout = cashier == null
                ? UserPreferences.Get<GridViewLayoutModel>(SettingName(grid))
                : UserPreferences.Get<GridViewLayoutModel>(SettingName(grid), cashier);
            // If no layout was saved, or it has no column list, the grid keeps its designed
            // layout.
            if (layout == null || layout.GridColumLayouts == null)
            {
                return;
            }
            // Saved entries are applied from the lowest DisplayIndex to the highest, so each later
            // assignment lands after the columns already placed. For example, saved indices 2, 0,
            // 1 are applied in the order 0, 1, 2.
            foreach (var saved in layout.GridColumLayouts.OrderBy(c => c.DisplayIndex))
            {
                // A saved column that is no longer on the grid is skipped. A grid column missing
                // from the layout keeps its current settings.
                var column = grid.Columns.FirstOrDefault(c => c.UniqueName == saved.Name);
                if (column == null)
                {
                    continue;
                }
                // An index past the current column count is ignored. For example, saved index 7 on
                // a five-column grid leaves that column where it is, but its visibility and sort
                // are still applied.
                if (saved.DisplayIndex < grid.Columns.Count)
                {
                    column.DisplayIndex = saved.DisplayIndex;
                }
                column.IsVisible = saved.IsVisible;
                // The stored int is cast back to ListSortDirection, where 0 is Ascending and 1 is
                // Descending. If IsSorted is false, any sort on the column is cleared.
                column.SortDirection = saved.IsSorted ? (ListSortDirection?)saved.SortDirection : null;
            }
        }

        private static string SettingName(RadGridView grid)
        {
            // For example, a grid named SalesGrid is stored under the key
            // GridViewLayout_SalesGrid.
            return "GridViewLayout_" + grid.Name;
        }
    }
}
