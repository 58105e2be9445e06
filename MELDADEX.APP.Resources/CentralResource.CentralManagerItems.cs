/*
 * Supplies four item-card captions as static strings. Each read looks up its own name through
 * ResourceManager for Culture and yields null if the entry is missing.
 */
namespace MELDADEX.APP.Resources
{
    /// <summary>
    /// The captions of the Central Manager's standard item card (072).
    /// </summary>
    public partial class CentralResource
    {
        public static string LBL_FORM_ON_LOADING => ResourceManager.GetString(nameof(LBL_FORM_ON_LOADING), Culture);

        public static string LBL_RECEIVED => ResourceManager.GetString(nameof(LBL_RECEIVED), Culture);

        public static string LBL_SOLD => ResourceManager.GetString(nameof(LBL_SOLD), Culture);

        public static string LBL_SUPPLIER_ITEMCOST => ResourceManager.GetString(nameof(LBL_SUPPLIER_ITEMCOST), Culture);
    }
}
