using MELDADEX.APP.DB;

namespace MELDADEX.APP.BO
{
    /// <summary>
    /// An access object that a remote request can call: The record of the key.
    /// </summary>
    public interface IActionGet
    {
        object Get(string key, string param);
    }
}
