namespace MELDADEX.APP.Common
{
    /// <summary>
    /// The application's texts as the framework's common layer reads them: the same texts as
    /// MELDADEX.APP.Resources.ResAppText.
    /// </summary>
    public static partial class ResAppText
    {
        public static string Text(string key, params object[] args)
        {
            return MELDADEX.APP.Resources.ResAppText.Text(key, args);
        }

        public static System.Globalization.CultureInfo Culture
        {
            get { return MELDADEX.APP.Resources.ResAppText.Culture; }
            set { MELDADEX.APP.Resources.ResAppText.Culture = value; }
        }

        public static string ErrorVariableIsNull(string name)
        {
            return MELDADEX.APP.Resources.ResAppText.ErrorVariableIsNull(name);
        }

        public static string QuestionSave()
        {
            return MELDADEX.APP.Resources.ResAppText.QuestionSave();
        }
    }
}
