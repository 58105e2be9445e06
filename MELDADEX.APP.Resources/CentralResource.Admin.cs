using System.Drawing;
using System.Resources;

namespace MELDADEX.APP.Resources
{
    /// <summary>
    /// The captions and messages of the Central Admin program (007) and its controllers (009),
    /// read from CentralAdminResource.resx in the current UI culture. Its images are blank (none given).
    /// </summary>
    public partial class CentralResource
    {
        private static ResourceManager adminResources;

        private static ResourceManager AdminResources =>
            adminResources ?? (adminResources = new ResourceManager("MELDADEX.APP.Resources.CentralAdminResource", typeof(CentralResource).Assembly));

        private static string Admin(string name) => AdminResources.GetString(name, Culture);

        public static string MSG_EXPORTED_STORE_FROM_CENTRAL_DB => Admin(nameof(MSG_EXPORTED_STORE_FROM_CENTRAL_DB));

        public static string MSG_NEW_STORE_BASED_ON_TEMPLATE_DB => Admin(nameof(MSG_NEW_STORE_BASED_ON_TEMPLATE_DB));

        public static string MSG_NEW_STORE_IN_DB => Admin(nameof(MSG_NEW_STORE_IN_DB));

        public static string MSG_NEW_STORE_DB_BACKED_UP_TO_FILE => Admin(nameof(MSG_NEW_STORE_DB_BACKED_UP_TO_FILE));

        public static string ERRMSG_SELECT_IMPORTSTOREDB => Admin(nameof(ERRMSG_SELECT_IMPORTSTOREDB));

        public static string LBL_WELCOME_EXPORTDB => Admin(nameof(LBL_WELCOME_EXPORTDB));

        public static string LBL_SELECTDESTINATION_STORE => Admin(nameof(LBL_SELECTDESTINATION_STORE));

        public static string LBL_SELECTSTORE_CREATEDB => Admin(nameof(LBL_SELECTSTORE_CREATEDB));

        public static string LBL_SELECT_TEMPLATE_DB => Admin(nameof(LBL_SELECT_TEMPLATE_DB));

        public static string LBL_SELECTDBTEMPLATE_SETTING => Admin(nameof(LBL_SELECTDBTEMPLATE_SETTING));

        public static string LBL_CREATENEW_STOREDB => Admin(nameof(LBL_CREATENEW_STOREDB));

        public static string MSG_CLICKTO_CREATENEWSTORE => Admin(nameof(MSG_CLICKTO_CREATENEWSTORE));

        public static string LBL_BACKUPNEW_STOREDB => Admin(nameof(LBL_BACKUPNEW_STOREDB));

        public static string MSG_BACKUPDB_DELETEDB => Admin(nameof(MSG_BACKUPDB_DELETEDB));

        public static string MSG_IMPORTSTOREDB_SUCCESS => Admin(nameof(MSG_IMPORTSTOREDB_SUCCESS));

        public static string LBL_IMPORTSTOREDB => Admin(nameof(LBL_IMPORTSTOREDB));
    }
}
