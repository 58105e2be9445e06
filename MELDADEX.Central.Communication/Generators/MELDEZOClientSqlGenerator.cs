namespace MELDADEX.Central.Communication.Generators
{
    /// <summary>
    /// A store's SQL generator (the POS's): the commands that write a business object from central
    /// into the store database, as central's generator writes them into its own.
    /// </summary>
    public class MELDEZOClientSqlGenerator : MELDEZOServerSqlGenerator
    {
    }
}
