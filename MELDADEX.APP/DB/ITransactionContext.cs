namespace MELDADEX.APP.DB
{
    /// <summary>
    /// A context the records of a card are saved in; the business context is one.
    /// </summary>
    public interface ITransactionContext
    {
    }
}
