/*
 * Builds a shared Grid popup menu on a toolbars manager and routes its dropdown and click events
 * to a GridViewManager. CreateMenu must run first, because BeforePopup looks up the child buttons
 * by key. The key constants tie the three methods together: BeforePopup enables buttons from the
 * manager's flags, and ToolbarClicked maps keys to manager actions. Both event methods return
 * whether they handled the event, so callers can pass other tools on.
 */
using MELDADEX.APP.Resources;
using MELDADEX.Central.Manager.WinUI.Forms.Layout;
using MELDADEX.RMSPOP.Forms;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolbars;

namespace MELDADEX.Central.Manager.WinUI.Helper
{
	public static class GridMenuManager
	{
		public const string TOOL_MENU="GridMenu";
		public const string TOOL_OPTION="GridOpt";
		private const string TOOL_LAYOUT="GridView";
		private const string TOOL_SAVE="GridSave";
		private const string TOOL_EXPORT1="GridExport1";
		private const string TOOL_EXPORT2="GridExport2";
		private const string TOOL_PRINT="GridPrint";
		private const string TOOL_SORT="GridSort";
		private const string TOOL_FILTER="GridFilt";
		
		public static void CreateMenu(UltraToolbarsManager manager)
		{
			// Returns early when the key already exists, so calling this again on the same manager
			// adds no duplicate menu.
			if (manager.Tools.Exists(TOOL_MENU)) 
				return;
			var t1=new PopupMenuTool(TOOL_MENU);
			t1.SharedProps.Caption="Grid";
			t1.SharedProps.DisplayStyle=ToolDisplayStyle.ImageAndText;
			t1.SharedProps.Category=CentralResource.LBL_GENERAL;
			var t2=new ButtonTool(TOOL_OPTION);
			t2.SharedProps.Caption=CentralResource.LBL_SETTINGS;
			var t3=new ButtonTool(TOOL_LAYOUT);
			t3.SharedProps.Caption=CentralResource.LBL_LAYOUT;
			var t4=new ButtonTool(TOOL_SAVE);
			t4.SharedProps.Caption=CentralResource.LBL_MEMORIZE;
			var t5=new ButtonTool(TOOL_EXPORT1);
			t5.SharedProps.Caption=CentralResource.LBL_EXPORT_TO_EXCEL;
			var t6=new ButtonTool(TOOL_EXPORT2);
			t6.SharedProps.Caption=CentralResource.LBL_EXPORT_TO_PDF;
			var t7=new ButtonTool(TOOL_PRINT);
			t7.SharedProps.Caption=CentralResource.LBL_PRINT;
			var t8=new ButtonTool(TOOL_SORT);
			t8.SharedProps.Caption=CentralResource.LBL_RESET_VIEW;
			var t9=new ButtonTool(TOOL_FILTER);
			t9.SharedProps.Caption=CentralResource.LBL_REFRESH_FILTER;
			t1.Tools.AddRange(new ToolBase[] {
				t2,
				t3,
				t4,
				t5,
				t6,
				t7,
				t8,
				t9
			});
			// Starts new groups at the export and reset-view buttons so separators appear above
			// them.
			t1.Tools[TOOL_EXPORT1].InstanceProps.IsFirstInGroup=true;
			t1.Tools[TOOL_SORT].InstanceProps.IsFirstInGroup=true;
			manager.Tools.Add(t1);
		}
		
		public static bool BeforePopup(GridViewManager manager,BeforeToolDropdownEventArgs e)
		{
			// A false result tells the caller the dropdown belongs to some other tool.
			if (e.Tool.Key!=TOOL_MENU) 
				return false;
			var t=e.Tool as PopupMenuTool;
			// Without a manager there is nothing to act on, so the dropdown is cancelled but still
			// reported as handled.
			if ((manager==null)||(t==null)) {
				e.Cancel=true;
				return true;
			}
			// Only these four buttons depend on manager flags. The settings, export and print
			// buttons are not changed here.
			t.Tools[TOOL_LAYOUT].SharedProps.Enabled=manager.LayoutOK;
			t.Tools[TOOL_SAVE].SharedProps.Enabled=manager.MemorizeOK;
			t.Tools[TOOL_SORT].SharedProps.Enabled=manager.ResetViewOK;
			t.Tools[TOOL_FILTER].SharedProps.Enabled=manager.RefreshFiltersOK;
			return true;
		}

		public static bool ToolbarClicked(GridViewManager manager,ToolClickEventArgs e)
		{
			switch (e.Tool.Key) {
				case TOOL_OPTION:
					if (manager!=null)
						manager.ShowSettings();
					break;
				case TOOL_LAYOUT:
					if (manager!=null)
						manager.ShowLayout();
					break;
				case TOOL_SAVE:
					if (manager!=null)
						manager.Memorize();
					break;
				case TOOL_EXPORT1:
					if (manager!=null)
						manager.ExportExcel();
					break;
				case TOOL_EXPORT2:
					if (manager!=null)
						manager.ExportPDF();
					break;
				case TOOL_PRINT:
					if (manager!=null)
						manager.Print();
					break;
				case TOOL_SORT:
					if (manager!=null)
						manager.ResetView();
					break;
				// Any key without a case returns false. A matched key returns true even when the
				// manager is null and nothing runs.
				default:
					return false;
			}
			return true;
		}
	}
}
