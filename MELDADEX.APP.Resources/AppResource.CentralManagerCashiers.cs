/*
 * Publishes the cashier card's captions and user-status messages as read-only static string
 * properties of the partial AppResource class. Each getter passes its own name, produced by nameof
 * at compile time, as the key to ResourceManager.GetString along with Culture. Every read is
 * therefore a fresh lookup in whichever culture is set at that moment.
 */
namespace MELDADEX.APP.Resources
{
    /// <summary>
    /// The captions of the Central Manager's cashier card (072 CashierDetailFormViewManager).
    /// </summary>
    public partial class AppResource
    {
        /// <summary>
        /// Because the key comes from nameof, renaming this property also renames the key that is
        /// looked up; unless the resource entry is renamed to match, the getter returns null
        /// instead of text.
        /// </summary>
        public static string CHK_CASHIER_IS_INACTIVE => ResourceManager.GetString(nameof(CHK_CASHIER_IS_INACTIVE), Culture);

        public static string COL_CASH_DRAWER => ResourceManager.GetString(nameof(COL_CASH_DRAWER), Culture);

        public static string COL_POST_TASKPAD => ResourceManager.GetString(nameof(COL_POST_TASKPAD), Culture);

        public static string FRM_POS_USER_ROLES => ResourceManager.GetString(nameof(FRM_POS_USER_ROLES), Culture);

        public static string GRB_GENERAL_REG_PROP => ResourceManager.GetString(nameof(GRB_GENERAL_REG_PROP), Culture);

        public static string LBL_GENERAL_POS => ResourceManager.GetString(nameof(LBL_GENERAL_POS), Culture);

        public static string LBL_LOGINID => ResourceManager.GetString(nameof(LBL_LOGINID), Culture);

        public static string LBL_POSROLEOVERWRITE => ResourceManager.GetString(nameof(LBL_POSROLEOVERWRITE), Culture);

        public static string LBL_RMHPOSROLE => ResourceManager.GetString(nameof(LBL_RMHPOSROLE), Culture);

        public static string LBL_STOREMANAGERROLE => ResourceManager.GetString(nameof(LBL_STOREMANAGERROLE), Culture);

        public static string LBL_USERDETAILS => ResourceManager.GetString(nameof(LBL_USERDETAILS), Culture);

        public static string LBL_USE_REGISTER_DEFAULT => ResourceManager.GetString(nameof(LBL_USE_REGISTER_DEFAULT), Culture);

        public static string MSG_ACTIVE_USER => ResourceManager.GetString(nameof(MSG_ACTIVE_USER), Culture);

        public static string MSG_INACTIVE_USER => ResourceManager.GetString(nameof(MSG_INACTIVE_USER), Culture);
    }
}
