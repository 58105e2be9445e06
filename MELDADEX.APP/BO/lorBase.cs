namespace MELDADEX.APP.BO
{
    /// <summary>
    /// A record that lookups list: its key, code and name.
    /// </summary>
    [System.Serializable]
    public abstract class lorBase
    {
        /// <summary>
        /// The names of the record's fields, for binding.
        /// </summary>
        public static class Field
        {
            public const string ID = "ID";
            public const string Code = "Code";
            public const string Name = "Name";
        }

        public int ID { get; set; }

        public string Code { get; set; }

        public string Name { get; set; }
    }
}
