namespace MELDADEX.APP.BO
{
    /// <summary>
    /// A user's saved data for one list: its type (1 record limit, 2 settings, 3 layout), the
    /// layout's number, and the data as text or XML.
    /// </summary>
    public class recSysLoginData
    {
        public int Type { get; set; }

        public int Number { get; set; }

        public string Text { get; set; }

        public string Data { get; set; }
    }
}
