namespace MELDADEX.APP.Resources
{
    /// <summary>
    /// The captions and messages of the Central Manager program's screens (072).
    /// </summary>
    public partial class AppResource
    {
        public static string FLD_ITEM_DEP => ResourceManager.GetString(nameof(FLD_ITEM_DEP), Culture);

        public static string MSG_ASK_DELETE => ResourceManager.GetString(nameof(MSG_ASK_DELETE), Culture);
    }
}
