/*
 * Binds one UltraGrid to a rrListDataExt that holds its stored settings, layouts, print options
 * and enable flags, and carries out the actions the grid menu offers. ApplyListSetting copies
 * stored feature switches onto the grid's DisplayLayout, each only when the data reports that
 * feature as allowed. ApplyListLayout loads a column layout from the data or, failing that, from
 * the reader delegate. The dialog methods reapply their result on OK and then raise
 * OnSettingsChange or OnLayoutChange so the owner can react. The ...OK properties tell the menu
 * which actions currently apply.
 */
using System;
using System.Windows.Forms;

using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;

namespace MELDADEX.APP.Forms
{
    public class GridViewManager
    {
        #region Public members
        /// <summary>
        /// Plain delegate fields, so any holder can replace or clear them; they are invoked with no
        /// arguments and only after a confirmed dialog or a successful layout load.
        /// </summary>
        public GridViewHandler OnSettingsChange;
        public GridViewHandler OnLayoutChange;
        public Control SearchBox;
        /// <summary>
        /// Owner-side veto on the group-by box: when false the box stays hidden even if the stored
        /// setting asks for it; call ApplyListSettingGroupBy after changing it.
        /// </summary>
        public bool GroupByOK = true;
        #endregion Public members

        #region Private members
        private rrListDataExt _data;
        private UltraGrid _grid;
        /// <summary>
        /// Optional fallback layout source, called with the data's LayoutIndex; null means no
        /// fallback.
        /// </summary>
        private GridLayoutReader _reader;
        /// <summary>
        /// Optional reload callback used by ResetView; null makes ResetViewOK false so the menu
        /// disables that item.
        /// </summary>
        private GridViewHandler _loader;
        #endregion Private members

        #region Constructor to manage list grid view
        /// <summary>
        /// data and grid are required because nearly every member dereferences them; reader and
        /// loader may be null.
        /// </summary>
        public GridViewManager(rrListDataExt data, UltraGrid grid, GridLayoutReader reader, GridViewHandler loader)
        {
            // Check input
            if (data == null) throw new ArgumentNullException("data");
            if (grid == null) throw new ArgumentNullException("grid");

            // Set members
            _data = data;
            _grid = grid;
            _reader = reader;
            _loader = loader;
        }
        #endregion Constructor to manage list grid view

        #region Public properties
        public rrListDataExt Data { get { return _data; } }
        #endregion Public properties

        #region Apply list setting
        /// <summary>
        /// A grid property is written only when its feature is allowed, so a disallowed feature
        /// keeps whatever the grid already had. The group-by step runs last and repeats the enable
        /// checks itself.
        /// </summary>
        public void ApplyListSetting()
        {
            // If settings not present or not enabled, stop
            if (!_data.SettingsEnabled) return;

            // Get pointer to grid layout and list setting record
            UltraGridLayout layout = _grid.DisplayLayout;
            rrListSettings row = _data.Settings;
            if (row == null) return;

            // Set autofit
            if (_data.IsSettingsFeatureOK(rrListSettingsFeature.AutoFit))
            {
                // Any AutoFit value other than All or Last turns autofit off.
                switch (row.AutoFit)
                {
                    case rrGridAutoFit.All: layout.AutoFitStyle = AutoFitStyle.ResizeAllColumns; break;
                    case rrGridAutoFit.Last: layout.AutoFitStyle = AutoFitStyle.ExtendLastColumn; break;
                    default: layout.AutoFitStyle = AutoFitStyle.None; break;
                }
            }
            // Set filtering
            if (_data.IsSettingsFeatureOK(rrListSettingsFeature.Filtering))
            {
                // Written as explicit True or False, never Default, which is the value
                // RefreshFiltersOK compares against.
                layout.Override.AllowRowFiltering = row.Filtering ? DefaultableBoolean.True : DefaultableBoolean.False;
            }

            // Set fixed headers
            if (_data.IsSettingsFeatureOK(rrListSettingsFeature.FixHeaders))
            {
                layout.Override.FixedHeaderIndicator = row.FixHeaders ? FixedHeaderIndicator.Button : FixedHeaderIndicator.None;
            }

            // Set fixed rows
            if (_data.IsSettingsFeatureOK(rrListSettingsFeature.FixRows))
            {
                layout.Override.FixedRowIndicator = row.FixRows ? FixedRowIndicator.Button : FixedRowIndicator.None;
            }

            // Set summaries
            if (_data.IsSettingsFeatureOK(rrListSettingsFeature.Summaries))
            {
                layout.Override.AllowRowSummaries = row.Summaries ? AllowRowSummaries.SingleSummaryBasedOnDataType : AllowRowSummaries.False;
            }

            // Set search box
            if (_data.IsSettingsFeatureOK(rrListSettingsFeature.SearchBox) && SearchBox != null)
            {
                // SearchBox is optional; when it is null this setting is skipped even if allowed.
                SearchBox.Visible = row.SearchBox;
            }

            // Set group-box
            ApplyListSettingGroupBy();
        }
        #endregion Apply list setting

        #region Apply list setting group by
        /// <summary>
        /// Public on its own so the owner can rerun it after changing GroupByOK without reapplying
        /// everything. Unlike ApplyListSetting, a missing settings record hides the box instead of
        /// leaving it. Example: row.GroupBy true with GroupByOK false gives Hidden = true.
        /// </summary>
        public void ApplyListSettingGroupBy()
        {
            // If settings not present or not enabled, stop
            if (!_data.SettingsEnabled) return;
            if (!_data.IsSettingsFeatureOK(rrListSettingsFeature.GroupBy)) return;

            // Set group-box visibility
            UltraGridLayout layout = _grid.DisplayLayout;
            rrListSettings row = _data.Settings;
            layout.GroupByBox.Hidden = row == null || !row.GroupBy || !GroupByOK;
        }
        #endregion Apply list setting group by

        #region Apply list layout
        /// <summary>
        /// Source order: the data's own Layout when layouts are enabled, else the reader's result
        /// for LayoutIndex (consulted even when layouts are disabled), else nothing changes and
        /// OnLayoutChange is not raised.
        /// </summary>
        public void ApplyListLayout()
        {
            // Get input data
            rrListLayout data = null;
            if (_data.LayoutsEnabled)
            {
                data = _data.Layout;
            }
            if (data == null && _reader != null)
            {
                data = _reader(_data.LayoutIndex);
            }
            if (data == null) return;

            // Convert raw data into extended layout object
            rrListLayoutExt layoutRow = new rrListLayoutExt(data);

            // Apply layout columns and header designs
            layoutRow.Apply(_grid.DisplayLayout, true);

            // Fire event
            if (OnLayoutChange != null) OnLayoutChange();
        }
        #endregion Apply list layout

        #region Show Settings dialog
        /// <summary>
        /// On OK the settings are pushed to the grid before OnSettingsChange fires, so handlers see
        /// the grid already updated; any other dialog result applies and raises nothing.
        /// </summary>
        public void ShowSettings()
        {
            using (frmListSetting2 f = new frmListSetting2(_data))
            {
                if (f.ShowDialog() == DialogResult.OK)
                {
                    ApplyListSetting();
                    if (OnSettingsChange != null) OnSettingsChange();
                }
            }
        }
        #endregion Show Settings dialog

        #region Show Layout dialog
        /// <summary>
        /// The dialog edits a snapshot taken from the grid's current DisplayLayout, not the stored
        /// layout, and OK writes it back onto the same grid; nothing is saved to _data here, which
        /// is left to Memorize. Both calls pass false where ApplyListLayout and Memorize pass true.
        /// </summary>
        public void ShowLayout()
        {
            // If layouts not enabled, stop
            if (!_data.LayoutsEnabled) return;

            // Get grid layout and create list layout object
            UltraGridLayout layout = _grid.DisplayLayout;
            rrListLayoutExt layoutRow = new rrListLayoutExt(layout, false);

            // Open layout dialog
            using (frmListLayout f = new frmListLayout(layoutRow))
            {
                if (f.ShowDialog() == DialogResult.OK)
                {
                    layoutRow.Apply(layout, false);
                    if (OnLayoutChange != null) OnLayoutChange();
                }
            }
        }
        #endregion Show Layout dialog

        #region Save layout and features
        /// <summary>
        /// The dialog returns OK to save or Abort to restore, and its What property picks the part.
        /// Saving a layout snapshots the live grid; features and read limit call the data's save
        /// methods. Restore handles only Layout and Features, each followed by reapplying to the
        /// grid, so a ReadLimit choice with Abort does nothing here. Any other result, such as
        /// Cancel, does nothing.
        /// </summary>
        public void Memorize()
        {
            // If disabled, stop
            if (!_data.Enabled) return;

            using (frmListMemorize f = new frmListMemorize(_data))
            {
                switch (f.ShowDialog())
                {
                    // Save
                    case DialogResult.OK:
                        switch (f.What)
                        {
                            case rrMemorizeChoice.Layout: _data.SaveLayout(new rrListLayoutExt(_grid.DisplayLayout, true).GetData()); break;
                            case rrMemorizeChoice.Features: _data.SaveSettings(); break;
                            case rrMemorizeChoice.ReadLimit: _data.SaveRecLimit(); break;
                        }
                        break;

                    // Restore
                    case DialogResult.Abort:
                        switch (f.What)
                        {
                            case rrMemorizeChoice.Layout:
                                _data.RestoreLayout();
                                // Must follow RestoreLayout because ApplyListLayout reads
                                // _data.Layout first when layouts are enabled.
                                ApplyListLayout();
                                break;

                            case rrMemorizeChoice.Features:
                                _data.RestoreSettings();
                                ApplyListSetting();
                                break;
                        }
                        break;
                }
            }
        }
        #endregion Save layout

        #region Reset view
        public void ResetView()
        {
            // Leaves the reload entirely to the owner's callback; without one the click does
            // nothing.
            if (_loader != null) _loader();
        }
        #endregion Reset view
        #region Refresh filters
        public void RefreshFilters()
        {
            // Re-evaluates the current column filters against the grid's rows.
            _grid.DisplayLayout.RefreshFilters();
        }
        #endregion Refresh filters

        #region Printing and export functions
        public void ExportExcel()
        {
            _grid.ExportExcel();
        }
        public void ExportPDF()
        {
            // Orientation, and for printing the page setting, are read from _data.Printing on
            // every call.
            _grid.ExportPDF(_data.Printing.Portrait);
        }
        public void Print()
        {
            _grid.Print(_data.Printing.Portrait, _data.Printing.Pages);
        }
        #endregion Printing and export functions

        #region Check tool status
        #region Layout
        /// <summary>
        /// Read by the grid menu each time it opens.
        /// </summary>
        public bool LayoutOK { get { return _data.LayoutsEnabled; } }
        #endregion Layout

        #region Memorize
        public bool MemorizeOK { get { return _data.Enabled; } }
        #endregion Memorize

        #region Refresh
        public bool ResetViewOK { get { return _loader != null; } }
        #endregion Refresh

        #region Reset filters
        /// <summary>
        /// True only when filtering is explicitly True on the layout override; Default counts as
        /// off, which matches what ApplyListSetting writes.
        /// </summary>
        public bool RefreshFiltersOK { get { return _grid.DisplayLayout.Override.AllowRowFiltering == DefaultableBoolean.True; } }
        #endregion Reset filters
        #endregion Check tool status
    }
}
