using System.IO;

namespace MELDADEX.Central.Admin.WinUI.Helpers
{
    /// <summary>
    /// Keeps the result of a store database import in a log file.
    /// </summary>
    public static class LogHelper
    {
        /// <summary>
        /// Writes the text to the named file in the temporary folder, replacing one of that name,
        /// and gives the file's path.
        /// </summary>
        public static string LogImportResultToFile(string text, string fileName)
        {
            string path = Path.Combine(Path.GetTempPath(), fileName);
            File.WriteAllText(path, text);
            return path;
        }
    }
}
