namespace MELDADEX.APP.Resources
{
    /// <summary>
    /// The captions of the item creation settings screen and the dimension dialog (072).
    /// </summary>
    public partial class CentralResource
    {
        public static string LBL_DIMENSION_VALUES => ResourceManager.GetString(nameof(LBL_DIMENSION_VALUES), Culture);

        public static string LBL_ITEMCREATION_WIZARDSETTING => ResourceManager.GetString(nameof(LBL_ITEMCREATION_WIZARDSETTING), Culture);

        public static string MSG_RESTART_CENTRAL_MANAGER_TO_EFFECTIVE_CHANGES => ResourceManager.GetString(nameof(MSG_RESTART_CENTRAL_MANAGER_TO_EFFECTIVE_CHANGES), Culture);
    }
}
