namespace MELDADEX.APP.Common
{
    /// <summary>
    /// An access right that a user role can grant: its token (key), its caption, and the two
    /// flags it is made with.
    /// </summary>
    public class rrAccessRule
    {
        public rrAccessRule(string key, string name, bool readOnly, bool hidden)
        {
            Key = key;
            Name = name;
            ReadOnly = readOnly;
            Hidden = hidden;
        }

        public string Key { get; }

        public string Name { get; }

        public bool ReadOnly { get; }

        public bool Hidden { get; }
    }
}
