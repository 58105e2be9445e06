using System.Reflection;

namespace MELDADEX.APP.Core
{
    /// <summary>
    /// Facts about the running application that every screen shows: its version.
    /// </summary>
    public static class SharedData
    {
        /// <summary>
        /// The version of the program that runs (its entry assembly), e.g. "2.85.0.0".
        /// </summary>
        public static string Version
        {
            get
            {
                Assembly app = Assembly.GetEntryAssembly() ?? typeof(SharedData).Assembly;
                return app.GetName().Version.ToString();
            }
        }
    }
}
