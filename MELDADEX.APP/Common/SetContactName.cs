namespace MELDADEX.APP.Common
{
    /// <summary>
    /// Receives the name parts the user confirmed in the name editor.
    /// </summary>
    public delegate void SetContactName(string title, string first, string middle, string last, string suffix);
}
