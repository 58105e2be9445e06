using MELDADEX.APP.DB;

namespace MELDADEX.APP.BO
{
    /// <summary>
    /// An access object that a remote request can call: The records that the query (or the record given) selects.
    /// </summary>
    public interface IActionSelect
    {
        object Select(rrTableQuery query, object record, string key, string param);
    }
}
