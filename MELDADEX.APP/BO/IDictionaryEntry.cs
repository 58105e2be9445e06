namespace MELDADEX.APP.BO
{
    /// <summary>
    /// A record of a code list: its key, code, name and whether it is inactive.
    /// </summary>
    public interface IDictionaryEntry
    {
        int ID { get; }
        string Code { get; }
        string Name { get; }
        bool Inactive { get; }
    }
}
