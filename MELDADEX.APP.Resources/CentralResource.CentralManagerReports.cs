namespace MELDADEX.APP.Resources
{
    /// <summary>
    /// The messages of the Central Manager's report screens (072).
    /// </summary>
    public partial class CentralResource
    {
        public static string MSG_VALID_SMPT_SETTINGS => ResourceManager.GetString(nameof(MSG_VALID_SMPT_SETTINGS), Culture);
    }
}
