namespace MELDADEX.APP.BO
{
    /// <summary>
    /// A module of the application: its number, key, title, version and whether it is enabled.
    /// </summary>
    public class recSysAppModule
    {
        public recSysAppModule(int number, int key, string title, string version, bool enabled)
        {
            ID = number;
            Key = key;
            Title = title;
            Version = version;
            Enabled = enabled;
        }

        public int ID { get; }

        public int Key { get; }

        public string Title { get; }

        public string Version { get; }

        public bool Enabled { get; set; }
    }
}
