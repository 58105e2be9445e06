namespace MELDADEX.AR.AddIn
{
    /// <summary>
    /// The payment profile of a journal line: none chosen yet (Undefined), or a custom one.
    /// </summary>
    public enum PaymentProfileType
    {
        Undefined,
        Custom
    }
}
