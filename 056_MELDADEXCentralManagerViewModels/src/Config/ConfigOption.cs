namespace MELDADEX.Central.Manager.ViewModels.Config
{
    public class ConfigOption
    {
        public string Key { get; set; }
        
        public string Name { get; set; }

        public UiType UiType { get; set; }

        public string Icon { get; set; }

        public bool Disabled { get; set; }


        public bool PrefixSeparator { get; set; }

        public string PrefixLabel { get; set; }

        /// <summary>
        /// Child options, nesting the same structure to any depth.
        /// </summary>
        public ConfigOption[] Items { get; set; }
        public string Token { get; set; }

        /// <summary>
        /// The entity a menu entry opens (its grid's kind); the main window keeps it in the entry's
        /// tag and opens it by that key.
        /// </summary>
        public string Entity { get; set; }
    }
}
