namespace MELDADEX.APP.Resources
{
    /// <summary>
    /// The captions of the item creation wizard's screens and the component picker (072).
    /// </summary>
    public partial class AppResource
    {
        public static string LBL_EXISTING_ITEM => ResourceManager.GetString(nameof(LBL_EXISTING_ITEM), Culture);

        public static string LBL_CREATE_ITEM_TO_ADD => ResourceManager.GetString(nameof(LBL_CREATE_ITEM_TO_ADD), Culture);
    }
}
