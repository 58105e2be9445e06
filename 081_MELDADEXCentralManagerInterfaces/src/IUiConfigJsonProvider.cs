/*
 * Declares one method that returns UI configuration as a JSON string.
 */
namespace MELDADEX.Central.Manager.Interfaces
{
    public interface IUiConfigJsonProvider
    {
        string GetConfigJson();
    }
}
