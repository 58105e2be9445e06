using MELDADEX.APP.DB;

namespace MELDADEX.APP.BO
{
    /// <summary>
    /// An access object that a remote request can call: Writes the record; gives what was written.
    /// </summary>
    public interface IActionPost
    {
        object Post(object record, string key, string param);
    }
}
