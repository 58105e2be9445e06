namespace MELDADEX.APP.Common
{
    /// <summary>
    /// A module of an application as its config file names it: the module's number, name, the
    /// type of its builder and whether it is enabled.
    /// </summary>
    public class rrappModule
    {
        public rrappModule(int number, string name, string type, bool enabled)
        {
            Number = number;
            Name = name;
            Type = type;
            Enabled = enabled;
        }

        public int Number { get; }

        public string Name { get; }

        public string Type { get; }

        public bool Enabled { get; }
    }
}
