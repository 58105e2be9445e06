namespace MELDADEX.APP.BO
{
    /// <summary>
    /// A record a lookup returned; its code is what a field shows.
    /// </summary>
    public interface ILookupable
    {
        string LookupCode { get; }
    }
}
