using System.Globalization;
using System.Resources;

namespace MELDADEX.APP.Resources
{
    /// <summary>
    /// The application's texts looked up by key (ResAppText.resx), and the common messages built
    /// from them. A key with no text gives the key itself.
    /// </summary>
    public static class ResAppText
    {
        private static ResourceManager resourceMan;

        public static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new ResourceManager("MELDADEX.APP.Resources.ResAppText", typeof(ResAppText).Assembly);
                return resourceMan;
            }
        }

        public static CultureInfo Culture { get; set; }

        public static string Text(string key, params object[] args)
        {
            string text = ResourceManager.GetString(key, Culture) ?? key;
            return args == null || args.Length == 0 ? text : string.Format(text, args);
        }

        /// <summary>
        /// The user's rights do not open the named screen.
        /// </summary>
        public static string ErrorAccessDenied(string name)
        {
            return Text("ERR_ACCESS_DENIED", name);
        }

        public static string QuestionSave()
        {
            return Text("QUESTION_SAVE");
        }

        public static string ValueNotBlank(string name)
        {
            return Text("VALUE_NOT_BLANK", name);
        }

        public static string MessageInvalidCellValue()
        {
            return Text("INVALID_CELL_VALUE");
        }

        public static string ErrorVariableIsNull(string name)
        {
            return Text("VARIABLE_IS_NULL", name);
        }

        public static string ErrorFileNotFound(string name)
        {
            return Text("FILE_NOT_FOUND", name);
        }
    }
}
