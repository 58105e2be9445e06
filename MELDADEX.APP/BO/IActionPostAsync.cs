using MELDADEX.APP.DB;

namespace MELDADEX.APP.BO
{
    /// <summary>
    /// An access object that a remote request can call: a long write, run on a background worker.
    /// </summary>
    public interface IActionPostAsync
    {
        object PostAsync(object record, object query, string param, DatabaseWorker worker);
    }
}
