namespace MELDADEX.APP.Resources
{
    /// <summary>
    /// The captions of the Central Manager's grid window dialogs (072 ChooseColumns).
    /// </summary>
    public partial class AppResource
    {
        public static string LBL_SHOW_FIELDS => ResourceManager.GetString(nameof(LBL_SHOW_FIELDS), Culture);
    }
}
