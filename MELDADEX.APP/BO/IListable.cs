namespace MELDADEX.APP.BO
{
    /// <summary>
    /// An entry of a title list (a department, a category ...): its key, its title, and a tag
    /// the list keeps with it.
    /// </summary>
    public interface IListable
    {
        int ID { get; }
        string Title { get; }
        object Tag { get; }
    }
}
