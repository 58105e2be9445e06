/*
 * Two real product kinds, user and store, plus aliases of user.
 */
namespace CYVANO.MultiLicensingManager.Models
{
    public enum LicenseProductType
    {
        user,
        store,
        /// <summary>
        /// Member, app and terminal share user's value, so comparisons and stored numbers cannot
        /// tell them apart.
        /// </summary>
        member = user,
        app = user,
        terminal = user
    }
}
