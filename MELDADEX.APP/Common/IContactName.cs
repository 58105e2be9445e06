namespace MELDADEX.APP.Common
{
    /// <summary>
    /// A contact's name in its parts, as the name editor shows them.
    /// </summary>
    public interface IContactName
    {
        string Title { get; }
        string First { get; }
        string Middle { get; }
        string Last { get; }
        string Suffix { get; }
    }
}
