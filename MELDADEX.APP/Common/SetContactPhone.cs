namespace MELDADEX.APP.Common
{
    /// <summary>
    /// Receives the phone number the user confirmed in the phone editor.
    /// </summary>
    public delegate void SetContactPhone(string number);
}
