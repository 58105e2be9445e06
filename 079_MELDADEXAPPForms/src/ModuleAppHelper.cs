/*
 * Builds and parses string keys for menu items, forms, worksheets, jobs, dialogs, reports and
 * extension applications, and names the main-menu group keys.
 */
using MELDADEX.APP.Common;

namespace MELDADEX.APP.Forms {
	public static class ModuleAppHelper {
		public const string MENU_KEY = "M";
		public const string FORM_KEY = "F";
		public const string WKSH_KEY = "W";
		public const string JOB_KEY = "J";
		public const string DLG_KEY = "D";
		public const string REPORT_KEY = "R";
		public const string EXTAPP_KEY = "E";
		
		// If the main menu is changed the groups below have to be changed too!
		public const string MENU_GRP_SETUP = "GSETUP";
		public const string MENU_GRP_JOB = "GJOB";
		public const string MENU_GRP_REPORT = "GREPORT";
		public const string MENU_GRP_MAINT = "GMAINT";
		public const string MENU_GRP_DB = "GDATABSAE";
		public const string MENU_GRP_STORE_CONFIG = "GSTORECONFIG";
		public const string MENU_GRP_FIN_CONFIG = "FIN_CONFIG";
		public const string MENU_GRP_MERCH = "GMERCH";
		public const string MENU_GRP_SECURITY = "GSECURITY";
		public const string MENU_GRP_INV = "GINV";
		public const string MENU_GRP_FIN = "GFINANCIAL";
		public const string MENU_GRP_HDW = "GHARDWARE";
		public const string MENU_GRP_MISC = "GMISC";
		public const string MENU_GRP_CUST = "GCUST";
		public const string MENU_GRP_AR = "GACCREC";
		public const string MENU_GRP_CUST_POLICY = "GCUST_POLICY";
		public const string MENU_GRP_ITEM = "GITEM";
		public const string MENU_GRP_STOREDETAILS = "GSTORE";
		public const string MENU_GRP_POS = "GPOS";
		public const string MENU_GRP_PAYPROFILE = "GPAYMENTPROFILE";
		/// <summary>
		/// Prefixes the module number, e.g. number 12 and key 5 give "12:M5".
		/// </summary>
		public static string CreateMenuKey(int number, int key) {
			return string.Format("{0}:{1}{2}", number, MENU_KEY, key);
		}
		/// <summary>
		/// Each Create*Key method joins a one-letter type prefix to the number, e.g.
		/// CreateFormKey(5) gives "F5".
		/// </summary>
		public static string CreateFormKey(int key) {
			return string.Format("{0}{1}", FORM_KEY, key);
		}
		public static string CreateWorksheetKey(int key) {
			return string.Format("{0}{1}", WKSH_KEY, key);
		}
		public static string CreateJobKey(int key) {
			return string.Format("{0}{1}", JOB_KEY, key);
		}
		public static string CreateDialogKey(int key) {
			return string.Format("{0}{1}", DLG_KEY, key);
		}
		public static string CreateReportKey(int key) {
			return string.Format("{0}{1}", REPORT_KEY, key);
		}
		public static string CreateExtAppKey(int key) {
			return string.Format("{0}{1}", EXTAPP_KEY, key);
		}
		/// <summary>
		/// Returns the first character, e.g. "F5" gives "F", and null for null or empty input; for
		/// a menu key such as "12:M5" it gives "1", not "M".
		/// </summary>
		public static string GetKeyType(string key) {
			if (string.IsNullOrEmpty(key) || key.Length < 1) {
				return null;
			}
			return key.Substring(0, 1);
		}
		/// <summary>
		/// Parses everything after the first character: "F5" gives 5, while null, empty or a
		/// non-numeric rest such as "2:M5" from a menu key gives 0, because a failed TryParse
		/// leaves res at 0.
		/// </summary>
		public static int GetKeyNumber(string key) {
			if (string.IsNullOrEmpty(key) || key.Length < 1) {
				return 0;
			}
			int res = 0;
			int.TryParse(key.Substring(1), out res);
			return res;
		}
	}
}
