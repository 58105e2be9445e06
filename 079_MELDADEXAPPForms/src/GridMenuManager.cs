/*
 * Builds a "Grid" popup menu on an Infragistics toolbars manager and routes its dropdown and click
 * events to a GridViewManager. CreateMenu has to run first so that the popup and its eight button
 * tools exist. Each time the menu opens, BeforePopup enables or disables four of those buttons
 * from the manager's status properties. ToolbarClicked maps each button key to one manager action.
 * Both handlers return whether the event belonged to this menu, so a form can chain them with its
 * own toolbar handlers.
 */
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolbars;

namespace MELDADEX.APP.Forms
{
    public static class GridMenuManager
    {
        #region Public tool variables
        /// <summary>
        /// Public so callers can place the popup on a toolbar by key; the item keys below are
        /// matched only inside this class.
        /// </summary>
        public const string TOOL_MENU = "GridMenu";

        private const string TOOL_OPTION = "GridOpt";
        private const string TOOL_LAYOUT = "GridView";
        private const string TOOL_SAVE = "GridSave";
        private const string TOOL_EXPORT1 = "GridExport1";
        private const string TOOL_EXPORT2 = "GridExport2";
        private const string TOOL_PRINT = "GridPrint";
        private const string TOOL_SORT = "GridSort";
        private const string TOOL_FILTER = "GridFilt";
        #endregion Public tool variables

        #region Create menu
        /// <summary>
        /// Calling this more than once is harmless because it stops when the popup key already
        /// exists. Each button is registered at the manager root only when no tool with that key is
        /// there yet, then added to the popup by key; if a root tool with that key already exists,
        /// the caption set here is not applied.
        /// </summary>
        public static void CreateMenu(UltraToolbarsManager manager)
        {
            // If the mennu exists, skip
            if (manager.Tools.Exists(TOOL_MENU)) { return; }

            // Create main popup menu
            PopupMenuTool popup = new PopupMenuTool(TOOL_MENU);
            popup.SharedProps.AppearancesSmall.Appearance.Image = ImageAppCore.GridMenu;
            popup.SharedProps.Caption = "Grid";
            popup.SharedProps.DisplayStyle = ToolDisplayStyle.ImageAndText;
            // MergeOrder sets where this popup lands when these tools are merged into another
            // toolbars manager.
            popup.SharedProps.MergeOrder = 20;
            manager.Tools.Add(popup);

            // Create sub menu items
            ButtonTool but;

            but = new ButtonTool(TOOL_OPTION);
            but.SharedProps.Caption = "Settings";
            if (!manager.Tools.Exists(but.Key)) manager.Tools.Add(but);
            popup.Tools.AddTool(TOOL_OPTION);

            but = new ButtonTool(TOOL_LAYOUT);
            but.SharedProps.Caption = "Layout";
            if (!manager.Tools.Exists(but.Key)) manager.Tools.Add(but);
            popup.Tools.AddTool(TOOL_LAYOUT);

            but = new ButtonTool(TOOL_SAVE);
            but.SharedProps.Caption = "Memorize";
            if (!manager.Tools.Exists(but.Key)) manager.Tools.Add(but);
            popup.Tools.AddTool(TOOL_SAVE);

            but = new ButtonTool(TOOL_EXPORT1);
            but.SharedProps.Caption = "Export to Excel";
            if (!manager.Tools.Exists(but.Key)) manager.Tools.Add(but);
            popup.Tools.AddTool(TOOL_EXPORT1);

            but = new ButtonTool(TOOL_EXPORT2);
            but.SharedProps.Caption = "Export to PDF";
            if (!manager.Tools.Exists(but.Key)) manager.Tools.Add(but);
            popup.Tools.AddTool(TOOL_EXPORT2);

            but = new ButtonTool(TOOL_PRINT);
            but.SharedProps.Caption = "Print";
            if (!manager.Tools.Exists(but.Key)) manager.Tools.Add(but);
            popup.Tools.AddTool(TOOL_PRINT);

            // Keys and captions differ here (the sort key shows "Reset View", the filter key
            // "Refresh Filters"), so captions can change freely, but the keys must stay in step
            // with BeforePopup and ToolbarClicked.
            but = new ButtonTool(TOOL_SORT);
            but.SharedProps.Caption = "Reset View";
            if (!manager.Tools.Exists(but.Key)) manager.Tools.Add(but);
            popup.Tools.AddTool(TOOL_SORT);

            but = new ButtonTool(TOOL_FILTER);
            but.SharedProps.Caption = "Refresh Filters";
            if (!manager.Tools.Exists(but.Key)) manager.Tools.Add(but);
            popup.Tools.AddTool(TOOL_FILTER);
        }
        #endregion Create menu

        #region Handle toolbar events
        /// <summary>
        /// Returns false for any other tool so the caller can pass the event on, and true for this
        /// menu even when the dropdown is cancelled. With no manager, or a tool under this key that
        /// is not a popup, the menu is not shown at all.
        /// </summary>
        public static bool BeforePopup(GridViewManager manager, BeforeToolDropdownEventArgs e)
        {
            // Check the tool
            if (e.Tool.Key != TOOL_MENU) return false;

            // Check the tool type
            PopupMenuTool menu = e.Tool as PopupMenuTool;
            // Otherwise the status is recomputed at every opening: layout, memorize, reset view
            // and refresh filters follow the manager's ...OK properties, while settings, export
            // and print are left as they are.
            if (manager == null || menu == null)
            {
                e.Cancel = true;
            }
            else
            {
                // Set status of tools
                menu.Tools[TOOL_LAYOUT].SharedProps.Enabled = manager.LayoutOK;
                menu.Tools[TOOL_SAVE].SharedProps.Enabled = manager.MemorizeOK;
                menu.Tools[TOOL_SORT].SharedProps.Enabled = manager.ResetViewOK;
                menu.Tools[TOOL_FILTER].SharedProps.Enabled = manager.RefreshFiltersOK;
            }

            return true;
        }

        // Handle toolbar click event (return true if matched)
        public static bool ToolbarClicked(GridViewManager manager, ToolClickEventArgs e)
        {
            // Every key of this menu returns true even when manager is null, so such a click is
            // consumed silently instead of passed on; keys from other tools reach default and
            // return false.
            switch (e.Tool.Key)
            {
                case TOOL_OPTION: if (manager != null) manager.ShowSettings(); break;
                case TOOL_LAYOUT: if (manager != null) manager.ShowLayout(); break;
                case TOOL_SAVE: if (manager != null) manager.Memorize(); break;
                case TOOL_EXPORT1: if (manager != null) manager.ExportExcel(); break;
                case TOOL_EXPORT2: if (manager != null) manager.ExportPDF(); break;
                case TOOL_PRINT: if (manager != null) manager.Print(); break;
                case TOOL_SORT: if (manager != null) manager.ResetView(); break;
                case TOOL_FILTER: if (manager != null) manager.RefreshFilters(); break;
                default: return false;
            }

            // Matched
            return true;
        }
        #endregion Handle toolbar events
    }
}
