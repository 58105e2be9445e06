namespace MELDADEX.APP.Common
{
    /// <summary>
    /// The application's modules as the module list shows them.
    /// </summary>
    public static class rhAppModule
    {
        /// <summary>
        /// The captions of the module list's columns.
        /// </summary>
        public static class Field
        {
            public static string Number { get { return MELDADEX.APP.Resources.AppResource.LBL_NUMBER; } }
            public static string Title { get { return MELDADEX.APP.Resources.AppResource.DESCRIPTION_CAPTION; } }
            public static string Version { get { return MELDADEX.APP.Resources.AppResource.COL_VERSION; } }
            public static string Enabled { get { return MELDADEX.APP.Resources.AppResource.LBL_ENABLED; } }
        }
    }
}
