/*
 * Serves the admin captions and messages from a second resource manager of its own, built on first
 * use over the AppAdminResource table embedded in the same assembly as AppResource. Every public
 * property passes its own name to Admin, which looks that key up for Culture, so each identifier
 * and its resource key must stay spelled exactly alike. Nothing is cached at this level: each read
 * asks the manager again, so a change of Culture shows on the next read.
 */
using System.Drawing;
using System.Resources;

namespace MELDADEX.APP.Resources
{
    /// <summary>
    /// The captions and messages of the Central Admin program (007) and its controllers (009),
    /// read from AppAdminResource.resx in the current UI culture. Its images are blank (none given).
    /// </summary>
    public partial class AppResource
    {
        /// <summary>
        /// Stays null until AdminResources is first read, and only that getter assigns it, so other
        /// code should read the property rather than this field.
        /// </summary>
        private static ResourceManager adminResources;

        /// <summary>
        /// The base name joins the namespace and the table name. If no embedded resource matches it
        /// for any culture, GetString throws MissingManifestResourceException instead of returning
        /// null.
        /// </summary>
        private static ResourceManager AdminResources =>
            adminResources ?? (adminResources = new ResourceManager("MELDADEX.APP.Resources.AppAdminResource", typeof(AppResource).Assembly));

        /// <summary>
        /// Returns null when the key is absent for Culture and all of its parent cultures. When
        /// Culture is null, the manager uses the thread's current UI culture.
        /// </summary>
        private static string Admin(string name) => AdminResources.GetString(name, Culture);

        public static string APP_ABOUT => Admin(nameof(APP_ABOUT));

        public static string AR_ACC_STATEMENT => Admin(nameof(AR_ACC_STATEMENT));

        public static string BTN_FINISH => Admin(nameof(BTN_FINISH));

        public static string BTN_NEXT => Admin(nameof(BTN_NEXT));

        public static string CMD_PROPERTY => Admin(nameof(CMD_PROPERTY));

        public static string FRM_LNG_LNG => Admin(nameof(FRM_LNG_LNG));

        public static string FRM_REINDEX => Admin(nameof(FRM_REINDEX));

        public static string FRM_SETUP_CN5 => Admin(nameof(FRM_SETUP_CN5));

        public static string LBL_CONFIRM => Admin(nameof(LBL_CONFIRM));

        public static string LBL_LABELS => Admin(nameof(LBL_LABELS));

        public static string LBL_OWNER => Admin(nameof(LBL_OWNER));

        public static string LBL_PASSWORD => Admin(nameof(LBL_PASSWORD));

        public static string LBL_PORT_NO => Admin(nameof(LBL_PORT_NO));

        public static string LBL_PURCHASE_ORDER => Admin(nameof(LBL_PURCHASE_ORDER));

        public static string LBL_RESOURCE_FILE => Admin(nameof(LBL_RESOURCE_FILE));

        public static string LBL_SELECT_DATABASE => Admin(nameof(LBL_SELECT_DATABASE));

        public static string LBL_SERVER_ADDRESS => Admin(nameof(LBL_SERVER_ADDRESS));

        public static string LBL_TEST => Admin(nameof(LBL_TEST));

        public static string MENU_TOOLS => Admin(nameof(MENU_TOOLS));

        public static string MNU_CREATE => Admin(nameof(MNU_CREATE));

        public static string MSG_BACKUP_COMPLETE => Admin(nameof(MSG_BACKUP_COMPLETE));

        public static string MSG_DB_REMOVE => Admin(nameof(MSG_DB_REMOVE));

        public static string MSG_DELETE_CONFIRMATION => Admin(nameof(MSG_DELETE_CONFIRMATION));

        public static string MSG_DELETE_DATABASE => Admin(nameof(MSG_DELETE_DATABASE));

        public static string MSG_DELETE_DB_HEADER => Admin(nameof(MSG_DELETE_DB_HEADER));

        public static string MSG_EXECUTE_SCRIPTS_TO_RECREATE_CUSTOM_TABLES => Admin(nameof(MSG_EXECUTE_SCRIPTS_TO_RECREATE_CUSTOM_TABLES));

        public static string MSG_OPRT_CANCELLED => Admin(nameof(MSG_OPRT_CANCELLED));

        public static string MSG_REINDEX_SUCCESSFULLY => Admin(nameof(MSG_REINDEX_SUCCESSFULLY));

        public static string TAB_DATABASE => Admin(nameof(TAB_DATABASE));

        public static string TAB_SERVER => Admin(nameof(TAB_SERVER));

        public static string TENDER_COLUMN_SERVICENAME => Admin(nameof(TENDER_COLUMN_SERVICENAME));

        public static string TOOL_DISCONNECT => Admin(nameof(TOOL_DISCONNECT));


        public static string ULTRA_GRP_BOX_SUMMARY => Admin(nameof(ULTRA_GRP_BOX_SUMMARY));

        /// <summary>
        /// The _1 and _2 entries are two separate keys, each fetched on its own; nothing in this
        /// file joins them.
        /// </summary>
        public static string VAL_BACKUP_OF_DATABASE_1 => Admin(nameof(VAL_BACKUP_OF_DATABASE_1));

        public static string VAL_BACKUP_OF_DATABASE_2 => Admin(nameof(VAL_BACKUP_OF_DATABASE_2));

        public static string VAL_INVALID_DB1 => Admin(nameof(VAL_INVALID_DB1));

        public static string VAL_INVALID_DB2 => Admin(nameof(VAL_INVALID_DB2));
    }
}
