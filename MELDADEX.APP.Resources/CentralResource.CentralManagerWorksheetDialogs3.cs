namespace MELDADEX.APP.Resources
{
    /// <summary>
    /// The captions and messages of the Central Manager's worksheet dialogs: the purchase order header, the wizard and the lists (072).
    /// </summary>
    public partial class CentralResource
    {
        public static string LBL_PURCHASE_ORDER_DETAILS => ResourceManager.GetString(nameof(LBL_PURCHASE_ORDER_DETAILS), Culture);

        public static string WKSH_SUPP_CURRENCY_IS_DIFF_CONFIRM_CHANGE_PO_TO_USE_NEW_CURR_EXCHANGE_RATE => ResourceManager.GetString(nameof(WKSH_SUPP_CURRENCY_IS_DIFF_CONFIRM_CHANGE_PO_TO_USE_NEW_CURR_EXCHANGE_RATE), Culture);
    }
}
