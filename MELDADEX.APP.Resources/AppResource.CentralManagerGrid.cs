namespace MELDADEX.APP.Resources
{
    /// <summary>
    /// The captions of the Central Manager's grid window dialogs and legacy cards (072 ChooseColumns, frmBaseCard).
    /// </summary>
    public partial class AppResource
    {
        public static string MSG_ASK_SAVE => ResourceManager.GetString(nameof(MSG_ASK_SAVE), Culture);

        public static string LBL_SHOW_FIELDS => ResourceManager.GetString(nameof(LBL_SHOW_FIELDS), Culture);
    }
}
