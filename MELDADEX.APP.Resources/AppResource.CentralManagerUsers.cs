/*
 * Exposes captions for user, role and cashier settings as static string properties of the partial
 * AppResource class, each one a lookup in the shared ResourceManager. Every property passes its
 * own identifier, through nameof, as the resource key and the static Culture as the culture. The
 * text is therefore resolved afresh on each read and follows whatever Culture holds at that
 * moment. No state lives here beyond the shared manager and culture, and no call order is needed,
 * because the first read of any caption creates the manager.
 */
namespace MELDADEX.APP.Resources
{
    /// <summary>
    /// The captions of the Central Manager's user, role and cashier screens (072).
    /// </summary>
    public partial class AppResource
    {
        /// <summary>
        /// The key is the property name, so renaming this property without renaming the matching
        /// entry in the resource file makes the lookup miss, and GetString then returns null
        /// instead of text.
        /// </summary>
        public static string COL_ALLOWED => ResourceManager.GetString(nameof(COL_ALLOWED), Culture);

        public static string COL_CASHIERRIGHT => ResourceManager.GetString(nameof(COL_CASHIERRIGHT), Culture);

        public static string GRP_OVER_LIMIT => ResourceManager.GetString(nameof(GRP_OVER_LIMIT), Culture);

        public static string LBL_OVER_SHORT_AMT => ResourceManager.GetString(nameof(LBL_OVER_SHORT_AMT), Culture);

        public static string LBL_ROLE_NAME => ResourceManager.GetString(nameof(LBL_ROLE_NAME), Culture);

        /// <summary>
        /// The message is returned exactly as stored; no formatting or argument substitution
        /// happens here, so any placeholders in the stored text are left for the caller to fill.
        /// </summary>
        public static string MSG_CONFIRM_OVERWRITE_USERROLES => ResourceManager.GetString(nameof(MSG_CONFIRM_OVERWRITE_USERROLES), Culture);

        public static string PREVILEGES_ALLOWEDTOABOUTTRANS => ResourceManager.GetString(nameof(PREVILEGES_ALLOWEDTOABOUTTRANS), Culture);

        public static string PRIVILEGES_ADMINRIGHTS => ResourceManager.GetString(nameof(PRIVILEGES_ADMINRIGHTS), Culture);

        public static string PRIVILEGES_ALLOWDTOGENERATEXREPORTS => ResourceManager.GetString(nameof(PRIVILEGES_ALLOWDTOGENERATEXREPORTS), Culture);

        public static string PRIVILEGES_ALLOWEDTOACCESSPRICING => ResourceManager.GetString(nameof(PRIVILEGES_ALLOWEDTOACCESSPRICING), Culture);

        public static string PRIVILEGES_ALLOWEDTOCHANGETAXSTATUS => ResourceManager.GetString(nameof(PRIVILEGES_ALLOWEDTOCHANGETAXSTATUS), Culture);

        public static string PRIVILEGES_ALLOWEDTODELETEENTRIESFROMTRANS => ResourceManager.GetString(nameof(PRIVILEGES_ALLOWEDTODELETEENTRIESFROMTRANS), Culture);

        public static string PRIVILEGES_ALLOWEDTOEDITTIMECLOCKENTRIES => ResourceManager.GetString(nameof(PRIVILEGES_ALLOWEDTOEDITTIMECLOCKENTRIES), Culture);

        public static string PRIVILEGES_ALLOWEDTOENTERCLOSINGAMT => ResourceManager.GetString(nameof(PRIVILEGES_ALLOWEDTOENTERCLOSINGAMT), Culture);

        public static string PRIVILEGES_ALLOWEDTOENTEROPENINGAMT => ResourceManager.GetString(nameof(PRIVILEGES_ALLOWEDTOENTEROPENINGAMT), Culture);

        public static string PRIVILEGES_ALLOWEDTOEXITPOS => ResourceManager.GetString(nameof(PRIVILEGES_ALLOWEDTOEXITPOS), Culture);

        /// <summary>
        /// Like every caption here, this is a property, not a field, so each read performs a new
        /// lookup; a caller that keeps the returned string keeps the text of whatever culture was
        /// current when it read it.
        /// </summary>
        public static string PRIVILEGES_ALLOWEDTOGENERATEZANDZZREPORTS => ResourceManager.GetString(nameof(PRIVILEGES_ALLOWEDTOGENERATEZANDZZREPORTS), Culture);

        public static string PRIVILEGES_ALLOWEDTOPERFORMCLOSEOUTS => ResourceManager.GetString(nameof(PRIVILEGES_ALLOWEDTOPERFORMCLOSEOUTS), Culture);

        public static string PRIVILEGES_ALLOWEDTOPERFORMDROPSANDPAYOUTS => ResourceManager.GetString(nameof(PRIVILEGES_ALLOWEDTOPERFORMDROPSANDPAYOUTS), Culture);

        public static string PRIVILEGES_ALLOWEDTOPERFORMNOSALES => ResourceManager.GetString(nameof(PRIVILEGES_ALLOWEDTOPERFORMNOSALES), Culture);

        public static string PRIVILEGES_ALLOWEDTOPOSTEMPTYTRANS => ResourceManager.GetString(nameof(PRIVILEGES_ALLOWEDTOPOSTEMPTYTRANS), Culture);

        public static string PRIVILEGES_ALLOWEDTOPUTTRANSONHOLD => ResourceManager.GetString(nameof(PRIVILEGES_ALLOWEDTOPUTTRANSONHOLD), Culture);

        public static string PRIVILEGES_ALLOWEDTOREVIEWPRINTEDJOURNALS => ResourceManager.GetString(nameof(PRIVILEGES_ALLOWEDTOREVIEWPRINTEDJOURNALS), Culture);

        public static string PRIVILEGES_ALLOWEDTOSELLTOEMPSWITHDIS => ResourceManager.GetString(nameof(PRIVILEGES_ALLOWEDTOSELLTOEMPSWITHDIS), Culture);

        public static string PRIVILEGES_ALLOWEDTOVIEWANDEDITALLCUSTS => ResourceManager.GetString(nameof(PRIVILEGES_ALLOWEDTOVIEWANDEDITALLCUSTS), Culture);

        public static string PRIVILEGES_ALLOWEDTOVIEWCOSTINFOR => ResourceManager.GetString(nameof(PRIVILEGES_ALLOWEDTOVIEWCOSTINFOR), Culture);

        public static string PRIVILEGES_ALLOWEDTOVIEWOTHERSTIMECLOCKENTRIES => ResourceManager.GetString(nameof(PRIVILEGES_ALLOWEDTOVIEWOTHERSTIMECLOCKENTRIES), Culture);

        public static string PRIVILEGES_ALLOWEDTOVIEWSALESGRAPHS => ResourceManager.GetString(nameof(PRIVILEGES_ALLOWEDTOVIEWSALESGRAPHS), Culture);

        /// <summary>
        /// When an entry is missing only from a translated resource file, lookup falls back to the
        /// neutral resources before giving up, so the caption still shows the neutral text.
        /// </summary>
        public static string PRIVILEGES_MANAGERRIGHTS => ResourceManager.GetString(nameof(PRIVILEGES_MANAGERRIGHTS), Culture);

        /// <summary>
        /// Reads with the same static Culture as every other caption, so there is no per-caller
        /// language choice in these properties.
        /// </summary>
        public static string RD_NO_LIMIT => ResourceManager.GetString(nameof(RD_NO_LIMIT), Culture);
    }
}
