namespace MELDADEX.APP.Resources
{
    /// <summary>
    /// The captions of the Central Manager's worksheet dialogs: the purchase order header, the wizard and the lists (072).
    /// </summary>
    public partial class AppResource
    {
        public static string LBL_TRANSFER_OUT_DETAILS => ResourceManager.GetString(nameof(LBL_TRANSFER_OUT_DETAILS), Culture);

        public static string CTL_CMD_NONE => ResourceManager.GetString(nameof(CTL_CMD_NONE), Culture);

        public static string FRM_CREATE_CMD_ALL => ResourceManager.GetString(nameof(FRM_CREATE_CMD_ALL), Culture);

        public static string LBL_NONE1 => ResourceManager.GetString(nameof(LBL_NONE1), Culture);
    }
}
