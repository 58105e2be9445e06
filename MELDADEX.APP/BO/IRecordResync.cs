namespace MELDADEX.APP.BO
{
    /// <summary>
    /// A list record that reads itself again from the database; true when it did, and the list
    /// needs nothing more.
    /// </summary>
    public interface IRecordResync
    {
        bool Resync();
    }
}
