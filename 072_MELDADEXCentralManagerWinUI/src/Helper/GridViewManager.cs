/*
 * Connects one list's stored data and settings to an UltraGrid and carries out the grid menu's
 * actions. ApplyListSetting and ApplyListLayout move settings and layouts from the data object
 * into the grid's DisplayLayout, and the dialog methods reapply them after the user confirms. The
 * OnSettingsChange and OnLayoutChange delegates are invoked after changes are applied. The OK
 * properties report which menu actions are currently possible.
 */
using System;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using MELDADEX.RMSPOP.Forms;
using MELDADEX.Central.Manager.WinUI.Forms.Layout;
using rrListDataExt = MELDADEX.APP.Forms.rrListDataExt;

namespace MELDADEX.Central.Manager.WinUI.Helper
{
	public class GridViewManager
	{
		private rrListDataExt _data;
		private UltraGrid _grid;
		/// <summary>
		/// Optional delegate that returns a layout for a layout index. It is used when the data
		/// object supplies no layout of its own.
		/// </summary>
		private GridLayoutReader _reader;
		/// <summary>
		/// Optional delegate run by ResetView. When it is null, ResetViewOK is false.
		/// </summary>
		private GridViewHandler _loader;
        public GridViewHandler OnSettingsChange;
        public GridViewHandler OnLayoutChange;

        public GridViewManager(rrListDataExt data,UltraGrid grid,GridLayoutReader reader,GridViewHandler loader)
		{
			if (data==null)
				throw new ArgumentNullException("data");
			if (grid==null)
				throw new ArgumentNullException("grid");
			_data=data;
			_grid=grid;
			_reader=reader;
			_loader=loader;
		}

		public rrListDataExt Data {
			get { return _data; }
		}

		public void ApplyListSetting()
		{
			// Each grid option changes only when its feature is enabled on the data object, so
			// disabled features keep the grid's current value.
			if (!_data.SettingsEnabled) 
				return;
			var layout=_grid.DisplayLayout;
			var settings=_data.Settings;
			if (settings==null)
				return;
			if (_data.IsSettingsFeatureOK(rrListSettingsFeature.AutoFit))
				switch (settings.AutoFit) {
					case rrGridAutoFit.All:
						layout.AutoFitStyle=AutoFitStyle.ResizeAllColumns;
						break;
					case rrGridAutoFit.Last:
						layout.AutoFitStyle=AutoFitStyle.ExtendLastColumn;
						break;
					default:
						layout.AutoFitStyle=AutoFitStyle.None;
						break;
				}
			// Row deletion is turned off and the filter row UI is set, regardless of settings.
			layout.Override.AllowDelete=Infragistics.Win.DefaultableBoolean.False;
			if (_data.IsSettingsFeatureOK(rrListSettingsFeature.Filtering))
				layout.Override.AllowRowFiltering=(settings.Filtering ? Infragistics.Win.DefaultableBoolean.True : Infragistics.Win.DefaultableBoolean.False);
			layout.Override.FilterUIType=FilterUIType.FilterRow;
			if (_data.IsSettingsFeatureOK(rrListSettingsFeature.FixHeaders))
				layout.Override.FixedHeaderIndicator=(settings.FixHeaders ? FixedHeaderIndicator.Button : FixedHeaderIndicator.None);
			if (_data.IsSettingsFeatureOK(rrListSettingsFeature.FixRows))
				layout.Override.FixedRowIndicator=(settings.FixRows ? FixedRowIndicator.Button : FixedRowIndicator.None);
			if (_data.IsSettingsFeatureOK(rrListSettingsFeature.Summaries)) {
				layout.Override.AllowRowSummaries=(settings.Summaries ? AllowRowSummaries.True : AllowRowSummaries.False);
				layout.Override.SummaryDisplayArea=(settings.Summaries ? SummaryDisplayAreas.BottomFixed : SummaryDisplayAreas.None);
			}
			if (_data.IsSettingsFeatureOK(rrListSettingsFeature.SearchBox)&&(SearchBox!=null))
				SearchBox.Visible=settings.SearchBox;
			ApplyListSettingGroupBy();
		}

		public void ApplyListSettingGroupBy()
		{
			if (!_data.SettingsEnabled) 
				return;
			if (!_data.IsSettingsFeatureOK(rrListSettingsFeature.GroupBy)) 
				return;
			var layout=_grid.DisplayLayout;
			var settings=_data.Settings;
			// The box is shown only when settings exist, request group-by, and GroupByOK allows
			// it. For example, GroupBy true with GroupByOK false still hides the box.
			layout.GroupByBox.Hidden=((settings==null)||(!settings.GroupBy)||(!GroupByOK));
		}

		public void ApplyListLayout()
		{
			// A layout held by the data object takes precedence when layouts are enabled.
			// Otherwise the reader is asked for the layout at LayoutIndex, and with neither the
			// grid is left unchanged.
			rrListLayout t=null;
			if (_data.LayoutsEnabled)
				t=_data.Layout;
			if ((t==null)&&(_reader!=null))
				t=_reader(_data.LayoutIndex);
			if (t==null)
				return;
			var lay=new rrListLayoutExt(t);
			lay.Apply(_grid.DisplayLayout,true);
			if (OnLayoutChange!=null)
				OnLayoutChange();
		}

		public void ShowSettings()
		{
			using (var frm=new frmListSettings(_data)) {
				if (frm.ShowDialog()==DialogResult.OK)
				{
					ApplyListSetting();
					if (OnSettingsChange!=null)
						OnSettingsChange();
					IsSettingApplied = true;
				}
				else
                {
					// Any result other than OK resets the flag, so IsSettingApplied describes only
					// the most recent dialog.
					IsSettingApplied = false;
                }
            }
        }

		public void ShowLayout()
		{
			if (!_data.LayoutsEnabled) 
				return;
			var l=_grid.DisplayLayout;
			// The dialog edits a layout object read from the grid's current layout. Its changes
			// reach the grid only when the dialog returns OK.
			var lay=new rrListLayoutExt(l,false);
			using (var frm=new frmListLayout(lay)) {
				if (frm.ShowDialog()==DialogResult.OK)
				{
					lay.Apply(l,false);
					if (OnLayoutChange!=null)
						OnLayoutChange();
				}
			}
		}

		public void Memorize()
		{
			if (!_data.Enabled) 
				return;
			using (var frm=new frmListMemorize(_data)) {
				var d=frm.ShowDialog();
				switch (d) {
					case DialogResult.OK:
						// What selects the target: 0 saves the grid's current layout, 1 the
						// settings, 2 the record limit.
						switch ((int)frm.What) {
							case 0:
								_data.SaveLayout(new rrListLayoutExt(_grid.DisplayLayout,true).GetData());
								break;
							case 1:
								_data.SaveSettings();
								break;
							case 2:
								_data.SaveRecLimit();
								break;
						}
						break;
					// Abort restores the saved layout (0) or settings (1) and reapplies it to the
					// grid. Other values of What and other dialog results change nothing.
					case DialogResult.Abort:
						switch ((int)frm.What) {
							case 0:
								_data.RestoreLayout();
								ApplyListLayout();
								break;
							case 1:
								_data.RestoreSettings();
								ApplyListSetting();
								break;
						}
						break;
				}
			}
		}
		
		public void ResetView()
		{
			if (_loader!=null)
				_loader();
		}

		public void ExportExcel()
		{
			_grid.ExportExcel(false);
		}
		
		public void ExportPDF()
		{
			// A separate data object, built without layout settings, carries only the filter text
			// and store details to the exporter.
			var rDat=new rrListDataExt((FormLayoutSettings)null);
			rDat.FilterStr=_data.FilterStr;
			rDat.StoreName=_data.StoreName;
			rDat.StoreAddress=_data.StoreAddress;
			rDat.StoreLogo=_data.StoreLogo;
			_grid.ExportPDF(_data.Printing.Portrait,rDat);
		}
		
		public void Print()
		{
			var rDat=new rrListDataExt((FormLayoutSettings)null);
			rDat.FilterStr=_data.FilterStr;
			rDat.StoreName=_data.StoreName;
			rDat.StoreAddress=_data.StoreAddress;
			rDat.StoreLogo=_data.StoreLogo;
			_grid.Print(_data.Printing.Portrait,_data.Printing.Pages,rDat,true);
		}

		public bool LayoutOK {
			get { return (_data.LayoutsEnabled); }
		}
		
		public bool MemorizeOK {
			get { return (_data.Enabled); }
		}
		
		public bool ResetViewOK {
			get { return (_loader!=null); }
		}
		
		public bool RefreshFiltersOK {
			// Reads the grid's actual filtering state rather than the stored setting, so it also
			// reflects filtering set elsewhere.
			get { return (_grid.DisplayLayout.Override.AllowRowFiltering==Infragistics.Win.DefaultableBoolean.True); }
		}

		/// <summary>
		/// Set by the owner to keep the group-by box hidden even when the settings ask for it.
		/// </summary>
		public bool GroupByOK = true;

		/// <summary>
		/// Optional control whose visibility ApplyListSetting ties to the SearchBox setting. Null
		/// skips that step.
		/// </summary>
		public Control SearchBox;

		public bool IsSettingApplied { get; set; }
	}
}
