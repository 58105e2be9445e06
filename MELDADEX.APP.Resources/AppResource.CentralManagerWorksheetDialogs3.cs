namespace MELDADEX.APP.Resources
{
    /// <summary>
    /// The captions of the Central Manager's worksheet dialogs: the purchase order header, the wizard and the lists (072).
    /// </summary>
    public partial class AppResource
    {
        public static string LBL_TRANSFER_OUT_DETAILS => ResourceManager.GetString(nameof(LBL_TRANSFER_OUT_DETAILS), Culture);
    }
}
